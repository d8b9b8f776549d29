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
}
