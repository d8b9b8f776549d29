using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (document id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class EntryRecord : BinaryPayload2
{
    internal int tttValue;
    internal int? maxquantity;
    internal decimal ttxValue;
    internal decimal ttyValue;
    internal string ttzValue;
    internal string tuaValue;
    internal string tubValue;
    internal bool valueValue;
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
    public EntryRecord(int documentId, int tttValue, int? maxquantity, decimal ttxValue, decimal ttyValue, string ttzValue, string tuaValue, string tubValue, bool valueValue, int? reorderlevel, int? value10, bool value11, int itemId, int connectionId)
    {
        this.revision = documentId;
        this.tttValue = tttValue;
        this.maxquantity = maxquantity;
        this.ttxValue = ttxValue;
        this.ttyValue = ttyValue;
        this.ttzValue = ttzValue;
        this.tuaValue = tuaValue;
        this.tubValue = tubValue;
        this.valueValue = valueValue;
        this.reorderlevel = reorderlevel;
        this.value10 = value10;
        this.value11 = value11;
        this.itemId = itemId;
        this.connectionId = connectionId;
    }

    /// <summary>
    /// Returns the ttx value.
    /// </summary>
    public decimal ttx()
    {
        return this.ttxValue;
    }

    /// <summary>
    /// Returns the tty value.
    /// </summary>
    public decimal tty()
    {
        return this.ttyValue;
    }

    /// <summary>
    /// Returns the ttz value.
    /// </summary>
    public string ttz()
    {
        return this.ttzValue;
    }

    /// <summary>
    /// Returns the tua value.
    /// </summary>
    public string tua()
    {
        return this.tuaValue;
    }

    /// <summary>
    /// Returns the tub value.
    /// </summary>
    public string tub()
    {
        return this.tubValue;
    }

    /// <summary>
    /// Returns the item id.
    /// </summary>
    public int GetItemId()
    {
        return this.tttValue;
    }

    /// <summary>
    /// Returns the connection id.
    /// </summary>
    public int GetConnectionId()
    {
        return this.connectionId;
    }

    /// <summary>
    /// Returns the tuc value.
    /// </summary>
    public bool tuc()
    {
        return this.valueValue;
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
        writer.Write(this.tttValue);
        BinaryFieldIO.WriteNullableInt(writer, this.maxquantity);
        writer.Write(this.ttxValue);
        writer.Write(this.ttyValue);
        BinaryFieldIO.WriteString(writer, this.ttzValue);
        BinaryFieldIO.WriteString(writer, this.tuaValue);
        BinaryFieldIO.WriteString(writer, this.tubValue);
        writer.Write(this.valueValue);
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
        result.tttValue = reader.ReadInt32();
        result.maxquantity = BinaryFieldIO.ReadNullableInt(reader);
        result.ttxValue = reader.ReadDecimal();
        result.ttyValue = reader.ReadDecimal();
        result.ttzValue = BinaryFieldIO.ReadString(reader);
        result.tuaValue = BinaryFieldIO.ReadString(reader);
        result.tubValue = BinaryFieldIO.ReadString(reader);
        result.valueValue = reader.ReadBoolean();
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
