using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class FlagRecord
{
    internal int FieldID;
    internal bool Checked;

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
        this.FieldID = id;
        this.Checked = valueValue;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.FieldID;
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public bool GetValue()
    {
        return this.Checked;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.FieldID);
        writer.Write(this.Checked);
    }

    /// <summary>
    /// Reads a FlagRecord written by WriteTo.
    /// </summary>
    public static FlagRecord ReadFrom(BinaryReader reader)
    {
        FlagRecord result = new FlagRecord();
        result.FieldID = reader.ReadInt32();
        result.Checked = reader.ReadBoolean();
        return result;
    }
}
