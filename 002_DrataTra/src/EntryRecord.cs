using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class EntryRecord : BinaryPayload2
{
    internal int ttuValue;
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
    internal int? ttwValue;
    internal int? tudValue;
    internal int? criteriaId;
    internal int? configId;
    internal int key;
    internal int? ttvValue;
    internal int ckuValue;
    internal bool IsChecked;
    internal int Id;
    internal int? ParentId;
    internal int GroupId;
    internal int? PositionId;
    internal decimal Amount;
    internal decimal PlannedAmount;
    internal string Code;
    internal string Name;
    internal string Note;
    internal bool IsFixed;
    internal int? StartYear;
    internal int? EndYear;
    internal bool IsActive;
    internal int Order;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public EntryRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public EntryRecord(int ttuValue, int tttValue, int? maxquantity, decimal ttxValue, decimal ttyValue, string ttzValue, string tuaValue, string tubValue, bool valueValue, int? reorderlevel, int? value10, bool value11, int itemId, int connectionId)
    {
        this.ttuValue = ttuValue;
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
    /// Returns the ttu value.
    /// </summary>
    public int ttu()
    {
        return this.ttuValue;
    }

    /// <summary>
    /// Returns the ttt value.
    /// </summary>
    public int ttt()
    {
        return this.tttValue;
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
        return this.itemId;
    }

    /// <summary>
    /// Returns the connection id.
    /// </summary>
    public int GetConnectionId()
    {
        return this.connectionId;
    }

    /// <summary>
    /// Returns the ttw value.
    /// </summary>
    public int? ttw()
    {
        return this.ttwValue;
    }

    /// <summary>
    /// Returns the tuc value.
    /// </summary>
    public bool tuc()
    {
        return this.valueValue;
    }

    /// <summary>
    /// Returns the tud value.
    /// </summary>
    public int? tud()
    {
        return this.tudValue;
    }

    /// <summary>
    /// Returns the criteria id.
    /// </summary>
    public int? GetCriteriaId()
    {
        return this.criteriaId;
    }

    /// <summary>
    /// Returns the config id.
    /// </summary>
    public int? GetConfigId()
    {
        return this.configId;
    }

    /// <summary>
    /// Returns the key.
    /// </summary>
    public int GetKey()
    {
        return this.key;
    }

    /// <summary>
    /// Returns the ttv value.
    /// </summary>
    public int? ttv()
    {
        return this.ttvValue;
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
        writer.Write(this.ttuValue);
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
        BinaryFieldIO.WriteNullableInt(writer, this.ttwValue);
        BinaryFieldIO.WriteNullableInt(writer, this.tudValue);
        BinaryFieldIO.WriteNullableInt(writer, this.criteriaId);
        BinaryFieldIO.WriteNullableInt(writer, this.configId);
        writer.Write(this.key);
        BinaryFieldIO.WriteNullableInt(writer, this.ttvValue);
        writer.Write(this.ckuValue);
        writer.Write(this.IsChecked);
        writer.Write(this.Id);
        BinaryFieldIO.WriteNullableInt(writer, this.ParentId);
        writer.Write(this.GroupId);
        BinaryFieldIO.WriteNullableInt(writer, this.PositionId);
        writer.Write(this.Amount);
        writer.Write(this.PlannedAmount);
        BinaryFieldIO.WriteString(writer, this.Code);
        BinaryFieldIO.WriteString(writer, this.Name);
        BinaryFieldIO.WriteString(writer, this.Note);
        writer.Write(this.IsFixed);
        BinaryFieldIO.WriteNullableInt(writer, this.StartYear);
        BinaryFieldIO.WriteNullableInt(writer, this.EndYear);
        writer.Write(this.IsActive);
        writer.Write(this.Order);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a EntryRecord written by WriteTo.
    /// </summary>
    public static EntryRecord ReadFrom(BinaryReader reader)
    {
        EntryRecord result = new EntryRecord();
        result.ttuValue = reader.ReadInt32();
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
        result.ttwValue = BinaryFieldIO.ReadNullableInt(reader);
        result.tudValue = BinaryFieldIO.ReadNullableInt(reader);
        result.criteriaId = BinaryFieldIO.ReadNullableInt(reader);
        result.configId = BinaryFieldIO.ReadNullableInt(reader);
        result.key = reader.ReadInt32();
        result.ttvValue = BinaryFieldIO.ReadNullableInt(reader);
        result.ckuValue = reader.ReadInt32();
        result.IsChecked = reader.ReadBoolean();
        result.Id = reader.ReadInt32();
        result.ParentId = BinaryFieldIO.ReadNullableInt(reader);
        result.GroupId = reader.ReadInt32();
        result.PositionId = BinaryFieldIO.ReadNullableInt(reader);
        result.Amount = reader.ReadDecimal();
        result.PlannedAmount = reader.ReadDecimal();
        result.Code = BinaryFieldIO.ReadString(reader);
        result.Name = BinaryFieldIO.ReadString(reader);
        result.Note = BinaryFieldIO.ReadString(reader);
        result.IsFixed = reader.ReadBoolean();
        result.StartYear = BinaryFieldIO.ReadNullableInt(reader);
        result.EndYear = BinaryFieldIO.ReadNullableInt(reader);
        result.IsActive = reader.ReadBoolean();
        result.Order = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
