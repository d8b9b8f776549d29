using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class LedgerRequest : BinaryPayload2
{
    internal CatalogKind catalogKind;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public LedgerRequest()
    {
    }

    /// <summary>
    /// Asks for the import formats of a catalog kind, with their groups.
    /// </summary>
    public LedgerRequest(int revision, byte[] payload, CatalogKind catalogKind) : base(revision, payload)
    {
        this.catalogKind = catalogKind;
    }

    /// <summary>
    /// Returns the catalog kind.
    /// </summary>
    public CatalogKind GetCatalogKind()
    {
        return this.catalogKind;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write((int)this.catalogKind);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a LedgerRequest written by WriteTo.
    /// </summary>
    public static LedgerRequest ReadFrom(BinaryReader reader)
    {
        LedgerRequest result = new LedgerRequest();
        result.catalogKind = (CatalogKind)reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
