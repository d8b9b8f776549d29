using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class AddedRecord
{
    internal int rowid;
    internal System.DateTime columnid;
    internal int? resolvestring;
    internal decimal amount;
    internal decimal balance;
    internal string tostring;
    internal string tostring2;
    internal string tostring3;
    internal bool isPosted;
    internal int? id;
    internal int? resolvestring2;
    internal int resolvestring3;
    internal int parentId;
    internal int date;
    internal int? groupId;
    internal int memo;
    internal int category;
    internal int status;
    internal int? referenceId;
    internal int? secondaryId;
    internal int flags;
    internal int aavx;
    internal System.DateTime aavy;
    internal int? aavz;
    internal decimal aawa;
    internal decimal aawb;
    internal string aawc;
    internal string aawd;
    internal string aawe;
    internal bool aawf;
    internal int? aawg;
    internal int? aawh;
    internal int aawi;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AddedRecord()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AddedRecord(int rowid, System.DateTime columnid, int? resolvestring, decimal amount, decimal balance, string tostring, string tostring2, string tostring3, bool isPosted, int? id, int? resolvestring2, int resolvestring3)
    {
        this.rowid = rowid;
        this.columnid = columnid;
        this.resolvestring = resolvestring;
        this.amount = amount;
        this.balance = balance;
        this.tostring = tostring;
        this.tostring2 = tostring2;
        this.tostring3 = tostring3;
        this.isPosted = isPosted;
        this.id = id;
        this.resolvestring2 = resolvestring2;
        this.resolvestring3 = resolvestring3;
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
    /// Returns the is posted.
    /// </summary>
    public bool GetIsPosted()
    {
        return this.isPosted;
    }

    /// <summary>
    /// Returns the parent id.
    /// </summary>
    public int GetParentId()
    {
        return this.parentId;
    }

    /// <summary>
    /// Returns the date.
    /// </summary>
    public int GetDate()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the group id.
    /// </summary>
    public int? GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the memo.
    /// </summary>
    public int GetMemo()
    {
        return this.memo;
    }

    /// <summary>
    /// Returns the category.
    /// </summary>
    public int GetCategory()
    {
        return this.category;
    }

    /// <summary>
    /// Returns the status.
    /// </summary>
    public int GetStatus()
    {
        return this.status;
    }

    /// <summary>
    /// Returns the reference id.
    /// </summary>
    public int? GetReferenceId()
    {
        return this.referenceId;
    }

    /// <summary>
    /// Returns the secondary id.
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
        writer.Write(this.rowid);
        writer.Write(this.columnid.ToBinary());
        BinaryFieldIO.WriteNullableInt(writer, this.resolvestring);
        writer.Write(this.amount);
        writer.Write(this.balance);
        BinaryFieldIO.WriteString(writer, this.tostring);
        BinaryFieldIO.WriteString(writer, this.tostring2);
        BinaryFieldIO.WriteString(writer, this.tostring3);
        writer.Write(this.isPosted);
        BinaryFieldIO.WriteNullableInt(writer, this.id);
        BinaryFieldIO.WriteNullableInt(writer, this.resolvestring2);
        writer.Write(this.resolvestring3);
        writer.Write(this.parentId);
        writer.Write(this.date);
        BinaryFieldIO.WriteNullableInt(writer, this.groupId);
        writer.Write(this.memo);
        writer.Write(this.category);
        writer.Write(this.status);
        BinaryFieldIO.WriteNullableInt(writer, this.referenceId);
        BinaryFieldIO.WriteNullableInt(writer, this.secondaryId);
        writer.Write(this.flags);
        writer.Write(this.aavx);
        writer.Write(this.aavy.ToBinary());
        BinaryFieldIO.WriteNullableInt(writer, this.aavz);
        writer.Write(this.aawa);
        writer.Write(this.aawb);
        BinaryFieldIO.WriteString(writer, this.aawc);
        BinaryFieldIO.WriteString(writer, this.aawd);
        BinaryFieldIO.WriteString(writer, this.aawe);
        writer.Write(this.aawf);
        BinaryFieldIO.WriteNullableInt(writer, this.aawg);
        BinaryFieldIO.WriteNullableInt(writer, this.aawh);
        writer.Write(this.aawi);
    }

    /// <summary>
    /// Reads a AddedRecord written by WriteTo.
    /// </summary>
    public static AddedRecord ReadFrom(BinaryReader reader)
    {
        AddedRecord result = new AddedRecord();
        result.rowid = reader.ReadInt32();
        result.columnid = System.DateTime.FromBinary(reader.ReadInt64());
        result.resolvestring = BinaryFieldIO.ReadNullableInt(reader);
        result.amount = reader.ReadDecimal();
        result.balance = reader.ReadDecimal();
        result.tostring = BinaryFieldIO.ReadString(reader);
        result.tostring2 = BinaryFieldIO.ReadString(reader);
        result.tostring3 = BinaryFieldIO.ReadString(reader);
        result.isPosted = reader.ReadBoolean();
        result.id = BinaryFieldIO.ReadNullableInt(reader);
        result.resolvestring2 = BinaryFieldIO.ReadNullableInt(reader);
        result.resolvestring3 = reader.ReadInt32();
        result.parentId = reader.ReadInt32();
        result.date = reader.ReadInt32();
        result.groupId = BinaryFieldIO.ReadNullableInt(reader);
        result.memo = reader.ReadInt32();
        result.category = reader.ReadInt32();
        result.status = reader.ReadInt32();
        result.referenceId = BinaryFieldIO.ReadNullableInt(reader);
        result.secondaryId = BinaryFieldIO.ReadNullableInt(reader);
        result.flags = reader.ReadInt32();
        result.aavx = reader.ReadInt32();
        result.aavy = System.DateTime.FromBinary(reader.ReadInt64());
        result.aavz = BinaryFieldIO.ReadNullableInt(reader);
        result.aawa = reader.ReadDecimal();
        result.aawb = reader.ReadDecimal();
        result.aawc = BinaryFieldIO.ReadString(reader);
        result.aawd = BinaryFieldIO.ReadString(reader);
        result.aawe = BinaryFieldIO.ReadString(reader);
        result.aawf = reader.ReadBoolean();
        result.aawg = BinaryFieldIO.ReadNullableInt(reader);
        result.aawh = BinaryFieldIO.ReadNullableInt(reader);
        result.aawi = reader.ReadInt32();
        return result;
    }
}
