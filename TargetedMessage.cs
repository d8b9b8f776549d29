/*
 * Carries an optional RowIndexTag target on top of the inherited mode and description, and exposes
 * it as the single-item Content. Only the target's RowIndex is serialized, behind a presence byte,
 * followed by mode as Int32 and the description.
 */
using System.IO;

internal sealed class TargetedMessage : ItemBase
{
    internal RowIndexTag Target;

    public TargetedMessage()
    {
    }

    public TargetedMessage(ResultCode mode, string description, RowIndexTag target)
        : base(mode, description)
    {
        Target = target;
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
            return Target;
        }
    }

    public RowIndexTag GetTarget()
    {
        return Target;
    }

    public void WriteTo(BinaryWriter writer)
    {
        if (Target == null)
        {
            // A zero byte marks a null target; no RowIndex follows it.
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Target.RowIndex);
        }
        writer.Write((int)Mode2);
        BinaryFieldIO.WriteString(writer, Description);
    }

    public static TargetedMessage ReadFrom(BinaryReader reader)
    {
        TargetedMessage message = new TargetedMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            Target = null;
        }
        else
        {
            // A fresh tag is built with only RowIndex restored; any other state of the written tag
            // is not carried.
            Target = new RowIndexTag();
            Target.RowIndex = reader.ReadInt32();
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = BinaryFieldIO.ReadString(reader);
    }
}
