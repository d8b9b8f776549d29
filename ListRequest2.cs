using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ListRequest2 : BinaryPayload2
{
    internal int listId;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ListRequest2()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ListRequest2(int revision, byte[] payload, int listId) : base(revision, payload)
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
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.listId);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ListRequest2 written by Serialize.
    /// </summary>
    public static ListRequest2 Deserialize(BinaryReader reader)
    {
        ListRequest2 result = new ListRequest2();
        result.listId = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
