using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class RecordEntry3 : BinaryPayload2
{
    internal int number;
    internal string title;
    internal int? rank;
    internal bool isActive;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public RecordEntry3()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public RecordEntry3(int revision, byte[] payload, int number, string title, int? rank, bool isActive, string descriptionValue) : base(revision, payload)
    {
        this.number = number;
        this.title = title;
        this.rank = rank;
        this.isActive = isActive;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Returns the number.
    /// </summary>
    public int GetNumber()
    {
        return this.number;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the rank.
    /// </summary>
    public int? GetRank()
    {
        return this.rank;
    }

    /// <summary>
    /// Returns the is active.
    /// </summary>
    public bool GetIsActive()
    {
        return this.isActive;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        writer.Write(this.number);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.rank);
        writer.Write(this.isActive);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a RecordEntry3 written by Save.
    /// </summary>
    public static RecordEntry3 Load(BinaryReader reader)
    {
        RecordEntry3 result = new RecordEntry3();
        result.number = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.rank = BinaryFieldIO.ReadNullableInt(reader);
        result.isActive = reader.ReadBoolean();
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
