using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class CommandRequest66 : BinaryPayload2
{
    internal System.DateTime reportDate;
    internal int dayRange;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CommandRequest66()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public CommandRequest66(int revision, byte[] payload, System.DateTime reportDate, int dayRange) : base(revision, payload)
    {
        this.reportDate = reportDate;
        this.dayRange = dayRange;
    }

    /// <summary>
    /// Returns the report date.
    /// </summary>
    public System.DateTime GetReportDate()
    {
        return this.reportDate;
    }

    /// <summary>
    /// Returns the day range.
    /// </summary>
    public int GetDayRange()
    {
        return this.dayRange;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.reportDate.ToBinary());
        writer.Write(this.dayRange);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a CommandRequest66 written by WriteTo.
    /// </summary>
    public static CommandRequest66 ReadFrom(BinaryReader reader)
    {
        CommandRequest66 result = new CommandRequest66();
        result.reportDate = System.DateTime.FromBinary(reader.ReadInt64());
        result.dayRange = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
