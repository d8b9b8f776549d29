using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ListRequest4 : BinaryPayload2
{
    internal CatalogKind catalogKind;
    internal bool isForEdit;
    internal int userId;
    internal byte[] token;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ListRequest4()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ListRequest4(int revision, byte[] payload, CatalogKind catalogKind, bool isForEdit) : base(revision, payload)
    {
        this.catalogKind = catalogKind;
        this.isForEdit = isForEdit;
    }

    /// <summary>
    /// Returns the catalog kind.
    /// </summary>
    public CatalogKind GetCatalogKind()
    {
        return this.catalogKind;
    }

    /// <summary>
    /// Returns the is for edit.
    /// </summary>
    public bool IsForEdit()
    {
        return this.isForEdit;
    }

    /// <summary>
    /// Returns the user id.
    /// </summary>
    public int GetUserId()
    {
        return this.userId;
    }

    /// <summary>
    /// Returns the token.
    /// </summary>
    public byte[] GetToken()
    {
        return this.token;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write((int)this.catalogKind);
        writer.Write(this.isForEdit);
        writer.Write(this.userId);
        BinaryFieldIO.WriteBytes(writer, this.token);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ListRequest4 written by WriteTo.
    /// </summary>
    public static ListRequest4 ReadFrom(BinaryReader reader)
    {
        ListRequest4 result = new ListRequest4();
        result.catalogKind = (CatalogKind)reader.ReadInt32();
        result.isForEdit = reader.ReadBoolean();
        result.userId = reader.ReadInt32();
        result.token = BinaryFieldIO.ReadBytes(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
