using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class EditApplyResult : ItemBase
{
    internal EmptyColumnBase group;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EditApplyResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public EditApplyResult(ResultCode mode, string description, EmptyColumnBase group) : base(mode, description)
    {
        this.group = group;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.group; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.group != null);
        if (this.group != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a EditApplyResult written by Serialize.
    /// </summary>
    public static EditApplyResult Deserialize(BinaryReader reader)
    {
        EditApplyResult result = new EditApplyResult();
        if (reader.ReadBoolean())
        {
            EmptyColumnBase value = new EmptyColumnBase();
            result.group = value;
        }
        else
        {
            result.group = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
