using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class AccountChoice : StatefulRecordBase
{
    internal int id;
    internal string name;
    internal int? groupId;
    internal string groupName;
    internal string fullName;
    internal string inn;
    internal string kpp;
    internal string address;
    internal string bank;
    internal string bik;
    internal string settlementAccount;
    internal string correspondentAccount;
    internal string comment;
    internal string code;
    internal bool inHolding;
    internal bool isHidden;
    internal NavigationNode node;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AccountChoice()
    {
    }

    /// <summary>
    /// Creates the record from its values, in the order of the contractor row: id, name, the
    /// group's id and name, the requisites, comment, code, in-holding flag and hidden flag.
    /// </summary>
    public AccountChoice(int id, string name, int? groupId, string groupName, string fullName, string inn, string kpp, string address, string bank, string bik, string settlementAccount, string correspondentAccount, string comment, string code, bool inHolding, bool isHidden)
    {
        this.id = id;
        this.name = name;
        this.groupId = groupId;
        this.groupName = groupName;
        this.fullName = fullName;
        this.inn = inn;
        this.kpp = kpp;
        this.address = address;
        this.bank = bank;
        this.bik = bik;
        this.settlementAccount = settlementAccount;
        this.correspondentAccount = correspondentAccount;
        this.comment = comment;
        this.code = code;
        this.inHolding = inHolding;
        this.isHidden = isHidden;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the code the link/copy selection matches contractors by.
    /// </summary>
    public string GetCode()
    {
        return this.code;
    }

    /// <summary>
    /// Sets the code the link/copy selection matches contractors by.
    /// </summary>
    public void SetCode(string code)
    {
        this.code = code;
    }

    /// <summary>
    /// Returns the full name.
    /// </summary>
    public string GetFullName()
    {
        return this.fullName;
    }

    /// <summary>
    /// Returns the inn.
    /// </summary>
    public string GetInn()
    {
        return this.inn;
    }

    /// <summary>
    /// Returns the kpp.
    /// </summary>
    public string GetKpp()
    {
        return this.kpp;
    }

    /// <summary>
    /// Returns the address.
    /// </summary>
    public string GetAddress()
    {
        return this.address;
    }

    /// <summary>
    /// Returns the bank.
    /// </summary>
    public string GetBank()
    {
        return this.bank;
    }

    /// <summary>
    /// Returns the bik.
    /// </summary>
    public string GetBik()
    {
        return this.bik;
    }

    /// <summary>
    /// Returns the settlement account.
    /// </summary>
    public string GetSettlementAccount()
    {
        return this.settlementAccount;
    }

    /// <summary>
    /// Returns the correspondent account.
    /// </summary>
    public string GetCorrespondentAccount()
    {
        return this.correspondentAccount;
    }

    /// <summary>
    /// Returns the is hidden.
    /// </summary>
    public bool GetIsHidden()
    {
        return this.isHidden;
    }

    /// <summary>
    /// Returns the identifier.
    /// </summary>
    public override int GetIdentifier()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the in holding.
    /// </summary>
    public bool GetInHolding()
    {
        return this.inHolding;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    public override int? GetMaxRows()
    {
        return this.groupId;
    }

    public override void SetMaxRows(int? value)
    {
        this.groupId = value;
    }

    public override TreeItem GetSource()
    {
        return this.node;
    }

    public override void SetSource(TreeItem source)
    {
        this.node = (NavigationNode)source;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.groupId);
        BinaryFieldIO.WriteString(writer, this.groupName);
        BinaryFieldIO.WriteString(writer, this.fullName);
        BinaryFieldIO.WriteString(writer, this.inn);
        BinaryFieldIO.WriteString(writer, this.kpp);
        BinaryFieldIO.WriteString(writer, this.address);
        BinaryFieldIO.WriteString(writer, this.bank);
        BinaryFieldIO.WriteString(writer, this.bik);
        BinaryFieldIO.WriteString(writer, this.settlementAccount);
        BinaryFieldIO.WriteString(writer, this.correspondentAccount);
        BinaryFieldIO.WriteString(writer, this.comment);
        BinaryFieldIO.WriteString(writer, this.code);
        writer.Write(this.inHolding);
        writer.Write(this.isHidden);
        // this.node cannot be written: no writer for NavigationNode
    }

    /// <summary>
    /// Reads a AccountChoice written by WriteTo.
    /// </summary>
    public static AccountChoice ReadFrom(BinaryReader reader)
    {
        AccountChoice result = new AccountChoice();
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.groupId = BinaryFieldIO.ReadNullableInt(reader);
        result.groupName = BinaryFieldIO.ReadString(reader);
        result.fullName = BinaryFieldIO.ReadString(reader);
        result.inn = BinaryFieldIO.ReadString(reader);
        result.kpp = BinaryFieldIO.ReadString(reader);
        result.address = BinaryFieldIO.ReadString(reader);
        result.bank = BinaryFieldIO.ReadString(reader);
        result.bik = BinaryFieldIO.ReadString(reader);
        result.settlementAccount = BinaryFieldIO.ReadString(reader);
        result.correspondentAccount = BinaryFieldIO.ReadString(reader);
        result.comment = BinaryFieldIO.ReadString(reader);
        result.code = BinaryFieldIO.ReadString(reader);
        result.inHolding = reader.ReadBoolean();
        result.isHidden = reader.ReadBoolean();
        // result.node cannot be read: no reader for NavigationNode
        return result;
    }
}
