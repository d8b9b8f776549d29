using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class OutboundRequest : BinaryPayload2
{
    internal CatalogKind kind;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public OutboundRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public OutboundRequest(int revision, byte[] payload, CatalogKind kind) : base(revision, payload)
    {
        this.kind = kind;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public CatalogKind GetKind()
    {
        return this.kind;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write((int)this.kind);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a OutboundRequest written by WriteTo.
    /// </summary>
    public static OutboundRequest ReadFrom(BinaryReader reader)
    {
        OutboundRequest result = new OutboundRequest();
        result.kind = (CatalogKind)reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
