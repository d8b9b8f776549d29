using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class TagId
{
    internal int id;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public TagId()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public TagId(int id)
    {
        this.id = id;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
    }

    /// <summary>
    /// Reads a TagId written by WriteTo.
    /// </summary>
    public static TagId ReadFrom(BinaryReader reader)
    {
        TagId result = new TagId();
        result.id = reader.ReadInt32();
        return result;
    }
}
