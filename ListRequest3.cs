using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ListRequest3 : BinaryPayload2
{
    internal int listId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ListRequest3()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ListRequest3(int revision, byte[] payload, int listId) : base(revision, payload)
    {
        this.listId = listId;
    }

    /// <summary>
    /// Returns the list id.
    /// </summary>
    public int GetListId()
    {
        return this.listId;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.listId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ListRequest3 written by WriteTo.
    /// </summary>
    public static ListRequest3 ReadFrom(BinaryReader reader)
    {
        ListRequest3 result = new ListRequest3();
        result.listId = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
