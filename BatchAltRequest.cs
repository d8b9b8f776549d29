using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class BatchAltRequest : BinaryPayload2
{
    internal short year;
    internal byte month;
    internal int number;
    internal bool isAdHoc;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public BatchAltRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public BatchAltRequest(int revision, byte[] payload, short year, byte month, int number, bool isAdHoc) : base(revision, payload)
    {
        this.year = year;
        this.month = month;
        this.number = number;
        this.isAdHoc = isAdHoc;
    }

    /// <summary>
    /// Returns the year.
    /// </summary>
    public short GetPriority()
    {
        return this.year;
    }

    /// <summary>
    /// Returns the month.
    /// </summary>
    public byte GetLevel()
    {
        return this.month;
    }

    /// <summary>
    /// Returns whether the batch is ad hoc.
    /// </summary>
    public bool GetIsLocked()
    {
        return this.isAdHoc;
    }

    /// <summary>
    /// Returns the page number.
    /// </summary>
    public int GetParentId()
    {
        return this.number;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.year);
        writer.Write(this.month);
        writer.Write(this.number);
        writer.Write(this.isAdHoc);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a BatchAltRequest written by WriteTo.
    /// </summary>
    public static BatchAltRequest ReadFrom(BinaryReader reader)
    {
        BatchAltRequest result = new BatchAltRequest();
        result.year = reader.ReadInt16();
        result.month = reader.ReadByte();
        result.number = reader.ReadInt32();
        result.isAdHoc = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
