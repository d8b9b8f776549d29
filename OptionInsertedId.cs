using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class OptionInsertedId
{
    internal int lxpValue;
    internal int Id;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public OptionInsertedId()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public OptionInsertedId(int id)
    {
        this.Id = id;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.Id;
    }

    /// <summary>
    /// Returns the lxp value.
    /// </summary>
    public int lxp()
    {
        return this.lxpValue;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.lxpValue);
        writer.Write(this.Id);
    }

    /// <summary>
    /// Reads a OptionInsertedId written by WriteTo.
    /// </summary>
    public static OptionInsertedId ReadFrom(BinaryReader reader)
    {
        OptionInsertedId result = new OptionInsertedId();
        result.lxpValue = reader.ReadInt32();
        result.Id = reader.ReadInt32();
        return result;
    }
}
