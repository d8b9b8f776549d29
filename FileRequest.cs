using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class FileRequest : BinaryPayload2
{
    internal string title;
    internal int? parentnodeid;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public FileRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public FileRequest(int revision, byte[] payload, string title, int? parentnodeid, string descriptionValue) : base(revision, payload)
    {
        this.title = title;
        this.parentnodeid = parentnodeid;
        this.descriptionValue = descriptionValue;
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
        return this.parentnodeid;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.parentnodeid);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a FileRequest written by Serialize.
    /// </summary>
    public static FileRequest Deserialize(BinaryReader reader)
    {
        FileRequest result = new FileRequest();
        result.title = BinaryFieldIO.ReadString(reader);
        result.parentnodeid = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
