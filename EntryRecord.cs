using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (document id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class EntryRecord : BinaryPayload2
{
    internal int itemIdValue;
    internal int? maxquantity;
    internal decimal quantity;
    internal decimal price;
    internal string comment;
    internal string reference;
    internal string details;
    internal bool flagged;
    internal int? reorderlevel;
    internal int? value10;
    internal bool value11;
    internal int itemId;
    internal int connectionId;
    internal int ckuValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EntryRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public EntryRecord(int documentId, int itemIdValue, int? maxquantity, decimal quantity, decimal price, string comment, string reference, string details, bool flagged, int? reorderlevel, int? value10, bool value11, int itemId, int connectionId)
    {
        this.revision = documentId;
        this.itemIdValue = itemIdValue;
        this.maxquantity = maxquantity;
        this.quantity = quantity;
        this.price = price;
        this.comment = comment;
        this.reference = reference;
        this.details = details;
        this.flagged = flagged;
        this.reorderlevel = reorderlevel;
        this.value10 = value10;
        this.value11 = value11;
        this.itemId = itemId;
        this.connectionId = connectionId;
    }

    /// <summary>
    /// Returns the quantity.
    /// </summary>
    public decimal GetQuantity()
    {
        return this.quantity;
    }

    /// <summary>
    /// Returns the price.
    /// </summary>
    public decimal GetPrice()
    {
        return this.price;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    /// <summary>
    /// Returns the reference.
    /// </summary>
    public string GetReference()
    {
        return this.reference;
    }

    /// <summary>
    /// Returns the details.
    /// </summary>
    public string GetDetails()
    {
        return this.details;
    }

    /// <summary>
    /// Returns the item id.
    /// </summary>
    public int GetItemId()
    {
        return this.itemIdValue;
    }

    /// <summary>
    /// Returns the connection id.
    /// </summary>
    public int GetConnectionId()
    {
        return this.connectionId;
    }

    /// <summary>
    /// Returns the flag.
    /// </summary>
    public bool IsFlagged()
    {
        return this.flagged;
    }

    /// <summary>
    /// Returns the criteria id.
    /// </summary>
    public int? GetCriteriaId()
    {
        return this.maxquantity;
    }

    /// <summary>
    /// Returns the config id.
    /// </summary>
    public int? GetConfigId()
    {
        return this.reorderlevel;
    }

    /// <summary>
    /// Returns the key.
    /// </summary>
    public int GetKey()
    {
        return this.itemId;
    }

    /// <summary>
    /// Returns the cku value.
    /// </summary>
    public int cku()
    {
        return this.ckuValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.itemIdValue);
        BinaryFieldIO.WriteNullableInt(writer, this.maxquantity);
        writer.Write(this.quantity);
        writer.Write(this.price);
        BinaryFieldIO.WriteString(writer, this.comment);
        BinaryFieldIO.WriteString(writer, this.reference);
        BinaryFieldIO.WriteString(writer, this.details);
        writer.Write(this.flagged);
        BinaryFieldIO.WriteNullableInt(writer, this.reorderlevel);
        BinaryFieldIO.WriteNullableInt(writer, this.value10);
        writer.Write(this.value11);
        writer.Write(this.itemId);
        writer.Write(this.connectionId);
        writer.Write(this.ckuValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a EntryRecord written by WriteTo.
    /// </summary>
    public static EntryRecord ReadFrom(BinaryReader reader)
    {
        EntryRecord result = new EntryRecord();
        result.itemIdValue = reader.ReadInt32();
        result.maxquantity = BinaryFieldIO.ReadNullableInt(reader);
        result.quantity = reader.ReadDecimal();
        result.price = reader.ReadDecimal();
        result.comment = BinaryFieldIO.ReadString(reader);
        result.reference = BinaryFieldIO.ReadString(reader);
        result.details = BinaryFieldIO.ReadString(reader);
        result.flagged = reader.ReadBoolean();
        result.reorderlevel = BinaryFieldIO.ReadNullableInt(reader);
        result.value10 = BinaryFieldIO.ReadNullableInt(reader);
        result.value11 = reader.ReadBoolean();
        result.itemId = reader.ReadInt32();
        result.connectionId = reader.ReadInt32();
        result.ckuValue = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
