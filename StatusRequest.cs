using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class StatusRequest : BinaryPayload2
{
    internal int year;
    internal int month;
    internal bool isCategoryFilter;
    internal bool isYearly;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public StatusRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public StatusRequest(int revision, byte[] payload, int year, int month, bool isCategoryFilter, bool isYearly) : base(revision, payload)
    {
        this.year = year;
        this.month = month;
        this.isCategoryFilter = isCategoryFilter;
        this.isYearly = isYearly;
    }

    /// <summary>
    /// Returns the year.
    /// </summary>
    public int GetYear()
    {
        return this.year;
    }

    /// <summary>
    /// Returns the month.
    /// </summary>
    public int GetMonth()
    {
        return this.month;
    }

    /// <summary>
    /// Returns the is category filter.
    /// </summary>
    public bool IsCategoryFilter()
    {
        return this.isCategoryFilter;
    }

    /// <summary>
    /// Returns the is yearly.
    /// </summary>
    public bool IsYearly()
    {
        return this.isYearly;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(this.year);
        writer.Write(this.month);
        writer.Write(this.isCategoryFilter);
        writer.Write(this.isYearly);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a StatusRequest written by Write.
    /// </summary>
    public static StatusRequest Read(BinaryReader reader)
    {
        StatusRequest result = new StatusRequest();
        result.year = reader.ReadInt32();
        result.month = reader.ReadInt32();
        result.isCategoryFilter = reader.ReadBoolean();
        result.isYearly = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
