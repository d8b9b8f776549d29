using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class CreatedReport
{
    internal int id;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public CreatedReport()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public CreatedReport(int id)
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
    /// Reads a CreatedReport written by WriteTo.
    /// </summary>
    public static CreatedReport ReadFrom(BinaryReader reader)
    {
        CreatedReport result = new CreatedReport();
        result.id = reader.ReadInt32();
        return result;
    }
}
