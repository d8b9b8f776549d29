using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class DocumentRecord : BinaryPayload2
{
    internal string number;
    internal System.DateTime createdDate;
    internal int selectedvalue;
    internal string text;
    internal int? parentId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DocumentRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public DocumentRecord(int revision, byte[] payload, string number, System.DateTime createdDate, int selectedvalue, string text, int? parentId) : base(revision, payload)
    {
        this.number = number;
        this.createdDate = createdDate;
        this.selectedvalue = selectedvalue;
        this.text = text;
        this.parentId = parentId;
    }

    /// <summary>
    /// Returns the created date.
    /// </summary>
    public System.DateTime GetCreatedDate()
    {
        return this.createdDate;
    }

    /// <summary>
    /// Returns the parent id.
    /// </summary>
    public int? GetParentId()
    {
        return this.parentId;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.number;
    }

    /// <summary>
    /// Returns the version.
    /// </summary>
    public int GetVersion()
    {
        return this.selectedvalue;
    }

    /// <summary>
    /// Returns the source.
    /// </summary>
    public string GetSource()
    {
        return this.text;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.number);
        writer.Write(this.createdDate.ToBinary());
        writer.Write(this.selectedvalue);
        BinaryFieldIO.WriteString(writer, this.text);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a DocumentRecord written by Save.
    /// </summary>
    public static DocumentRecord Load(BinaryReader reader)
    {
        DocumentRecord result = new DocumentRecord();
        result.number = BinaryFieldIO.ReadString(reader);
        result.createdDate = System.DateTime.FromBinary(reader.ReadInt64());
        result.selectedvalue = reader.ReadInt32();
        result.text = BinaryFieldIO.ReadString(reader);
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
