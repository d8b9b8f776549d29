using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ConfigRequest4 : BinaryPayload2
{
    internal int month;
    internal int year;
    internal bool isWholeYear;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConfigRequest4()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ConfigRequest4(int revision, byte[] payload, int month, int year, bool isWholeYear) : base(revision, payload)
    {
        this.month = month;
        this.year = year;
        this.isWholeYear = isWholeYear;
    }

    /// <summary>
    /// Returns the month.
    /// </summary>
    public int GetMonth()
    {
        return this.month;
    }

    /// <summary>
    /// Returns the year.
    /// </summary>
    public int GetYear()
    {
        return this.year;
    }

    /// <summary>
    /// Returns the is whole year.
    /// </summary>
    public bool GetIsWholeYear()
    {
        return this.isWholeYear;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.month);
        writer.Write(this.year);
        writer.Write(this.isWholeYear);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ConfigRequest4 written by Serialize.
    /// </summary>
    public static ConfigRequest4 Deserialize(BinaryReader reader)
    {
        ConfigRequest4 result = new ConfigRequest4();
        result.month = reader.ReadInt32();
        result.year = reader.ReadInt32();
        result.isWholeYear = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
