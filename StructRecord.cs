using System;
using System.IO;

/// <summary>
/// Carries one Item in full. Each nullable field is written as a presence byte followed by the
/// value, and the fields are in the order active, code, number, label, parentId, note, then mode
/// and description.
/// </summary>
internal sealed class StructRecord : ItemBase
{
    internal Item structValue;

    public StructRecord()
    { }

    public StructRecord(ResultCode mode, string description, Item value)
        : base(mode, description)
    {
        structValue = value;
    }

    public override ViewMode2 Cardinality { get { return ViewMode2.Single; } }

    public override object Content { get { return structValue; } }

    public Item GetStructValue()
    {
        return structValue;
    }

    public void Write(BinaryWriter writer)
    {
        if (structValue == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(structValue.active);
            if (structValue.code == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(structValue.code);
            }
            writer.Write(structValue.number);
            if (structValue.label == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(structValue.label);
            }
            // parentId uses the same 1/0 presence byte as the strings, but here it marks HasValue
            // rather than non-null.
            if (structValue.parentId.HasValue)
            {
                writer.Write((byte)1);
                writer.Write(structValue.parentId.Value);
            }
            else
            {
                writer.Write((byte)0);
            }
            if (structValue.note == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(structValue.note);
            }
        }

        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static StructRecord Read(BinaryReader reader)
    {
        StructRecord data = new StructRecord();
        data.FillData_Output(reader);

        return data;
    }

    private void FillData_Output(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            structValue = null;
        }
        else
        {
            structValue = new Item();
            structValue.active = reader.ReadBoolean();
            if (reader.ReadByte() == 0)
            {
                structValue.code = null;
            }
            else
            {
                structValue.code = reader.ReadString();
            }
            structValue.number = reader.ReadInt32();
            if (reader.ReadByte() == 0)
            {
                structValue.label = null;
            }
            else
            {
                structValue.label = reader.ReadString();
            }
            // Any nonzero byte counts as present, matching the == 0 checks used for the other
            // fields.
            if (reader.ReadByte() != 0)
            {
                structValue.parentId = reader.ReadInt32();
            }
            else
            {
                structValue.parentId = null;
            }
            if (reader.ReadByte() == 0)
            {
                structValue.note = null;
            }
            else
            {
                structValue.note = reader.ReadString();
            }
        }

        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }
    }
}
