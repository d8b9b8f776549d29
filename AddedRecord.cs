using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class AddedRecord
{
    internal int rowId;
    internal System.DateTime date;
    internal int? groupId;
    internal decimal amount;
    internal decimal balance;
    internal string memo;
    internal string category;
    internal string status;
    internal bool isPosted;
    internal int? referenceId;
    internal int? secondaryId;
    internal int flags;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AddedRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AddedRecord(int rowId, System.DateTime date, int? groupId, decimal amount, decimal balance, string memo, string category, string status, bool isPosted, int? referenceId, int? secondaryId, int flags)
    {
        this.rowId = rowId;
        this.date = date;
        this.groupId = groupId;
        this.amount = amount;
        this.balance = balance;
        this.memo = memo;
        this.category = category;
        this.status = status;
        this.isPosted = isPosted;
        this.referenceId = referenceId;
        this.secondaryId = secondaryId;
        this.flags = flags;
    }

    /// <summary>
    /// Returns the row id.
    /// </summary>
    public int GetParentId()
    {
        return this.rowId;
    }

    /// <summary>
    /// Returns the date.
    /// </summary>
    public System.DateTime GetDate()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the group id, or null.
    /// </summary>
    public int? GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the amount.
    /// </summary>
    public decimal GetAmount()
    {
        return this.amount;
    }

    /// <summary>
    /// Returns the balance.
    /// </summary>
    public decimal GetBalance()
    {
        return this.balance;
    }

    /// <summary>
    /// Returns the memo.
    /// </summary>
    public string GetMemo()
    {
        return this.memo;
    }

    /// <summary>
    /// Returns the category.
    /// </summary>
    public string GetCategory()
    {
        return this.category;
    }

    /// <summary>
    /// Returns the status.
    /// </summary>
    public string GetStatus()
    {
        return this.status;
    }

    /// <summary>
    /// Returns the posted flag.
    /// </summary>
    public bool GetIsPosted()
    {
        return this.isPosted;
    }

    /// <summary>
    /// Returns the document id, or null.
    /// </summary>
    public int? GetReferenceId()
    {
        return this.referenceId;
    }

    /// <summary>
    /// Returns the secondary id, or null.
    /// </summary>
    public int? GetSecondaryId()
    {
        return this.secondaryId;
    }

    /// <summary>
    /// Returns the flags.
    /// </summary>
    public int GetFlags()
    {
        return this.flags;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.rowId);
        writer.Write(this.date.ToBinary());
        BinaryFieldIO.WriteNullableInt(writer, this.groupId);
        writer.Write(this.amount);
        writer.Write(this.balance);
        BinaryFieldIO.WriteString(writer, this.memo);
        BinaryFieldIO.WriteString(writer, this.category);
        BinaryFieldIO.WriteString(writer, this.status);
        writer.Write(this.isPosted);
        BinaryFieldIO.WriteNullableInt(writer, this.referenceId);
        BinaryFieldIO.WriteNullableInt(writer, this.secondaryId);
        writer.Write(this.flags);
    }

    /// <summary>
    /// Reads a AddedRecord written by WriteTo.
    /// </summary>
    public static AddedRecord ReadFrom(BinaryReader reader)
    {
        AddedRecord result = new AddedRecord();
        result.rowId = reader.ReadInt32();
        result.date = System.DateTime.FromBinary(reader.ReadInt64());
        result.groupId = BinaryFieldIO.ReadNullableInt(reader);
        result.amount = reader.ReadDecimal();
        result.balance = reader.ReadDecimal();
        result.memo = BinaryFieldIO.ReadString(reader);
        result.category = BinaryFieldIO.ReadString(reader);
        result.status = BinaryFieldIO.ReadString(reader);
        result.isPosted = reader.ReadBoolean();
        result.referenceId = BinaryFieldIO.ReadNullableInt(reader);
        result.secondaryId = BinaryFieldIO.ReadNullableInt(reader);
        result.flags = reader.ReadInt32();
        return result;
    }
}
