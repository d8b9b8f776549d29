using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class EditApplyResult : ItemBase
{
    internal int modeValue;
    internal int descriptionValue;
    internal int value2;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EditApplyResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public EditApplyResult(int modeValue, int descriptionValue, int value2)
    {
        this.modeValue = modeValue;
        this.descriptionValue = descriptionValue;
        this.value2 = value2;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public EditApplyResult(ResultCode mode, string description, int modeValue) : base(mode, description)
    {
        this.modeValue = modeValue;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.modeValue; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.modeValue);
        writer.Write(this.descriptionValue);
        writer.Write(this.value2);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a EditApplyResult written by WriteTo.
    /// </summary>
    public static EditApplyResult ReadFrom(BinaryReader reader)
    {
        EditApplyResult result = new EditApplyResult();
        result.modeValue = reader.ReadInt32();
        result.descriptionValue = reader.ReadInt32();
        result.value2 = reader.ReadInt32();
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
