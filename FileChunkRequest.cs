using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class FileChunkRequest : BinaryPayload2
{
    internal string fileName;
    internal long offset;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public FileChunkRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public FileChunkRequest(string fileName, long offset)
    {
        this.fileName = fileName;
        this.offset = offset;
    }

    /// <summary>
    /// Returns the file name.
    /// </summary>
    public string GetFileName()
    {
        return this.fileName;
    }

    /// <summary>
    /// Returns the offset.
    /// </summary>
    public long GetOffset()
    {
        return this.offset;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.fileName);
        writer.Write(this.offset);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a FileChunkRequest written by WriteTo.
    /// </summary>
    public static FileChunkRequest ReadFrom(BinaryReader reader)
    {
        FileChunkRequest result = new FileChunkRequest();
        result.fileName = BinaryFieldIO.ReadString(reader);
        result.offset = reader.ReadInt64();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
