/*
 * Holds an owner object and an optional label on top of the inherited mode and description, and
 * exposes the owner as the single-item Content. Serialization writes owner presence, label, mode
 * as Int32 and description, and reading follows that order.
 */
using System.IO;

internal sealed class OwnedLabelMessage : ItemBase
{
    internal EmptyRequest4 Owner;
    internal string Label;

    public OwnedLabelMessage()
    {
    }

    public OwnedLabelMessage(ResultCode mode, string description, EmptyRequest4 owner)
        : base(mode, description)
    {
        Owner = owner;
    }

    public OwnedLabelMessage(ResultCode mode, string description, EmptyRequest4 owner, string label)
        : base(mode, description)
    {
        Owner = owner;
        Label = label;
    }

    public string GetLabel()
    {
        return Label;
    }

    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Single;
        }
    }

    public override object Content
    {
        get
        {
            return Owner;
        }
    }

    public EmptyRequest4 GetOwner()
    {
        return Owner;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // Only whether an owner exists is stored, none of its contents.
        writer.Write(Owner == null ? (byte)0 : (byte)1);
        BinaryFieldIO.WriteString(writer, Label);
        writer.Write((int)Mode2);
        BinaryFieldIO.WriteString(writer, Description);
    }

    public static OwnedLabelMessage ReadFrom(BinaryReader reader)
    {
        OwnedLabelMessage message = new OwnedLabelMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // A set flag yields a new default EmptyRequest4 rather than the instance that was written,
        // so reference identity is not kept.
        Owner = reader.ReadByte() == 0 ? null : new EmptyRequest4();
        Label = BinaryFieldIO.ReadString(reader);
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = BinaryFieldIO.ReadString(reader);
    }
}
