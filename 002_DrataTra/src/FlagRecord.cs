using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class FlagRecord
{
    internal int id;
    internal bool valueValue;
    internal int flag;
    internal int FieldID;
    internal bool Checked;
    internal int Value;
    internal bool IsSet;
    internal int zqu;
    internal bool zqv;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public FlagRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public FlagRecord(int id, bool valueValue)
    {
        this.id = id;
        this.valueValue = valueValue;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public bool GetValue()
    {
        return this.valueValue;
    }

    /// <summary>
    /// Returns the flag.
    /// </summary>
    public int GetFlag()
    {
        return this.flag;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        writer.Write(this.valueValue);
        writer.Write(this.flag);
        writer.Write(this.FieldID);
        writer.Write(this.Checked);
        writer.Write(this.Value);
        writer.Write(this.IsSet);
        writer.Write(this.zqu);
        writer.Write(this.zqv);
    }

    /// <summary>
    /// Reads a FlagRecord written by WriteTo.
    /// </summary>
    public static FlagRecord ReadFrom(BinaryReader reader)
    {
        FlagRecord result = new FlagRecord();
        result.id = reader.ReadInt32();
        result.valueValue = reader.ReadBoolean();
        result.flag = reader.ReadInt32();
        result.FieldID = reader.ReadInt32();
        result.Checked = reader.ReadBoolean();
        result.Value = reader.ReadInt32();
        result.IsSet = reader.ReadBoolean();
        result.zqu = reader.ReadInt32();
        result.zqv = reader.ReadBoolean();
        return result;
    }
}
