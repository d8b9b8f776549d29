using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class FaultDetail
{
    internal int id;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public FaultDetail()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public FaultDetail(int id)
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
    /// Reads a FaultDetail written by WriteTo.
    /// </summary>
    public static FaultDetail ReadFrom(BinaryReader reader)
    {
        FaultDetail result = new FaultDetail();
        result.id = reader.ReadInt32();
        return result;
    }
}
