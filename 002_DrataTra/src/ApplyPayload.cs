using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ApplyPayload
{
    internal int position;
    internal int tbfValue;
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
        this.position = position;
    }

    /// <summary>
    /// Returns the position.
    /// </summary>
    public int GetPosition()
    {
        return this.position;
    }

    /// <summary>
    /// Returns the tbf value.
    /// </summary>
    public int tbf()
    {
        return this.tbfValue;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.position);
        writer.Write(this.tbfValue);
        writer.Write(this.Value);
    }

    /// <summary>
    /// Reads a ApplyPayload written by WriteTo.
    /// </summary>
    public static ApplyPayload ReadFrom(BinaryReader reader)
    {
        ApplyPayload result = new ApplyPayload();
        result.position = reader.ReadInt32();
        result.tbfValue = reader.ReadInt32();
        result.Value = reader.ReadInt32();
        return result;
    }
}
