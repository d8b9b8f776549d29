using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class TransferRequest2 : BinaryPayload2
{
    internal CatalogKind catalogKind;
    internal string name;
    internal int? limit;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TransferRequest2()
    {
    }

    /// <summary>
    /// Returns the catalog kind.
    /// </summary>
    public CatalogKind GetCatalogKind()
    {
        return this.catalogKind;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the limit.
    /// </summary>
    public int? GetLimit()
    {
        return this.limit;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write((int)this.catalogKind);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.limit);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a TransferRequest2 written by WriteTo.
    /// </summary>
    public static TransferRequest2 ReadFrom(BinaryReader reader)
    {
        TransferRequest2 result = new TransferRequest2();
        result.catalogKind = (CatalogKind)reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.limit = BinaryFieldIO.ReadNullableInt(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
