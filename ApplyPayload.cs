using System;
using System.IO;

/// <summary>
/// Record carried inside the messages: the id of the row an insert has just created.
/// </summary>
internal sealed class ApplyPayload
{
    internal int Value;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ApplyPayload()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ApplyPayload(int position)
    {
        this.Value = position;
    }

    /// <summary>
    /// Returns the position.
    /// </summary>
    public int GetPosition()
    {
        return this.Value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.Value);
    }

    /// <summary>
    /// Reads a ApplyPayload written by WriteTo.
    /// </summary>
    public static ApplyPayload ReadFrom(BinaryReader reader)
    {
        ApplyPayload result = new ApplyPayload();
        result.Value = reader.ReadInt32();
        return result;
    }
}
