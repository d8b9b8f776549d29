using System;
using System.IO;

/// <summary>
/// Wire layout: presence byte for objectRef, refText (presence byte plus string), mode int32,
/// description (presence byte plus string). Write and FillData_Output must keep this order.
/// </summary>
internal sealed class TextRefRecord : ItemBase
{
    internal PaysCsvImportData objectRef;
    internal string refText;

    public TextRefRecord()
    { }

    public TextRefRecord(ResultCode mode, string description, PaysCsvImportData value) : base(mode, description)
    {
        objectRef = value;
    }

    public TextRefRecord(ResultCode mode, string description, PaysCsvImportData value, string text)
        : base(mode, description)
    {
        objectRef = value;
        refText = text;
    }

    public string GetRefText()
    {
        return refText;
    }

    public override ViewMode2 Cardinality { get { return ViewMode2.Single; } }

    public override object Content { get { return objectRef; } }

    public PaysCsvImportData GetObjectRef()
    {
        return objectRef;
    }

    public void Write(BinaryWriter writer)
    {
        if (objectRef == null)
        {
            // objectRef's contents are not serialized. A reader gets a fresh PaysCsvImportData or
            // null.
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }

        if (refText == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(refText);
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

    public static TextRefRecord Read(BinaryReader reader)
    {
        TextRefRecord data = new TextRefRecord();
        data.FillData_Output(reader);

        return data;
    }

    private void FillData_Output(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            objectRef = null;
        }
        else
        {
            objectRef = new PaysCsvImportData();
        }

        if (reader.ReadByte() == 0)
        {
            refText = null;
        }
        else
        {
            refText = reader.ReadString();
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
