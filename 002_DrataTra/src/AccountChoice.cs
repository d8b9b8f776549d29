using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class AccountChoice : StatefulRecordBase
{
    internal int id;
    internal string name;
    internal int? aavfValue;
    internal string aavtValue;
    internal string aavhValue;
    internal string aavsValue;
    internal string fullName;
    internal string inn;
    internal string kpp;
    internal string address;
    internal string bank;
    internal string bik;
    internal string settlementAccount;
    internal string correspondentAccount;
    internal bool aavgValue;
    internal bool isHidden;
    internal int aavkValue;
    internal int aavlValue;
    internal int aavmValue;
    internal int aavnValue;
    internal int aavoValue;
    internal int aavpValue;
    internal int aavqValue;
    internal int aavrValue;
    internal int? identifier;
    internal int number;
    internal bool inHolding;
    internal string comment;
    internal NavigationNode aauo;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AccountChoice()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AccountChoice(int id, string name, int? aavfValue, string aavtValue, string aavhValue, string aavsValue, string fullName, string inn, string kpp, string address, string bank, string bik, string settlementAccount, string correspondentAccount, bool aavgValue, bool isHidden)
    {
        this.id = id;
        this.name = name;
        this.aavfValue = aavfValue;
        this.aavtValue = aavtValue;
        this.aavhValue = aavhValue;
        this.aavsValue = aavsValue;
        this.fullName = fullName;
        this.inn = inn;
        this.kpp = kpp;
        this.address = address;
        this.bank = bank;
        this.bik = bik;
        this.settlementAccount = settlementAccount;
        this.correspondentAccount = correspondentAccount;
        this.aavgValue = aavgValue;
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
    /// Returns the aavf value.
    /// </summary>
    public int? aavf()
    {
        return this.aavfValue;
    }

    /// <summary>
    /// Returns the aavt value.
    /// </summary>
    public string aavt()
    {
        return this.aavtValue;
    }

    /// <summary>
    /// Sets the code the link/copy selection matches contractors by (the value aavt returns).
    /// </summary>
    public void SetCode(string code)
    {
        this.aavtValue = code;
    }

    /// <summary>
    /// Returns the aavh value.
    /// </summary>
    public string aavh()
    {
        return this.aavhValue;
    }

    /// <summary>
    /// Returns the aavs value.
    /// </summary>
    public string aavs()
    {
        return this.aavsValue;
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
    /// Returns the aavg value.
    /// </summary>
    public bool aavg()
    {
        return this.aavgValue;
    }

    /// <summary>
    /// Returns the is hidden.
    /// </summary>
    public bool GetIsHidden()
    {
        return this.isHidden;
    }

    /// <summary>
    /// Returns the aavk value.
    /// </summary>
    public int aavk()
    {
        return this.aavkValue;
    }

    /// <summary>
    /// Returns the aavl value.
    /// </summary>
    public int aavl()
    {
        return this.aavlValue;
    }

    /// <summary>
    /// Returns the aavm value.
    /// </summary>
    public int aavm()
    {
        return this.aavmValue;
    }

    /// <summary>
    /// Returns the aavn value.
    /// </summary>
    public int aavn()
    {
        return this.aavnValue;
    }

    /// <summary>
    /// Returns the aavo value.
    /// </summary>
    public int aavo()
    {
        return this.aavoValue;
    }

    /// <summary>
    /// Returns the aavp value.
    /// </summary>
    public int aavp()
    {
        return this.aavpValue;
    }

    /// <summary>
    /// Returns the aavq value.
    /// </summary>
    public int aavq()
    {
        return this.aavqValue;
    }

    /// <summary>
    /// Returns the aavr value.
    /// </summary>
    public int aavr()
    {
        return this.aavrValue;
    }

    /// <summary>
    /// Returns the identifier.
    /// </summary>
    public override int GetIdentifier()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the number.
    /// </summary>
    public int GetNumber()
    {
        return this.number;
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
        return this.aavfValue;
    }

    public override void SetMaxRows(int? value)
    {
        this.aavfValue = value;
    }

    public override TreeItem GetSource()
    {
        return this.aauo;
    }

    public override void SetSource(TreeItem source)
    {
        this.aauo = (NavigationNode)source;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.aavfValue);
        BinaryFieldIO.WriteString(writer, this.aavtValue);
        BinaryFieldIO.WriteString(writer, this.aavhValue);
        BinaryFieldIO.WriteString(writer, this.aavsValue);
        BinaryFieldIO.WriteString(writer, this.fullName);
        BinaryFieldIO.WriteString(writer, this.inn);
        BinaryFieldIO.WriteString(writer, this.kpp);
        BinaryFieldIO.WriteString(writer, this.address);
        BinaryFieldIO.WriteString(writer, this.bank);
        BinaryFieldIO.WriteString(writer, this.bik);
        BinaryFieldIO.WriteString(writer, this.settlementAccount);
        BinaryFieldIO.WriteString(writer, this.correspondentAccount);
        writer.Write(this.aavgValue);
        writer.Write(this.isHidden);
        writer.Write(this.aavkValue);
        writer.Write(this.aavlValue);
        writer.Write(this.aavmValue);
        writer.Write(this.aavnValue);
        writer.Write(this.aavoValue);
        writer.Write(this.aavpValue);
        writer.Write(this.aavqValue);
        writer.Write(this.aavrValue);
        BinaryFieldIO.WriteNullableInt(writer, this.identifier);
        writer.Write(this.number);
        writer.Write(this.inHolding);
        BinaryFieldIO.WriteString(writer, this.comment);
        // this.aauo cannot be written: no writer for NavigationNode
    }

    /// <summary>
    /// Reads a AccountChoice written by WriteTo.
    /// </summary>
    public static AccountChoice ReadFrom(BinaryReader reader)
    {
        AccountChoice result = new AccountChoice();
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.aavfValue = BinaryFieldIO.ReadNullableInt(reader);
        result.aavtValue = BinaryFieldIO.ReadString(reader);
        result.aavhValue = BinaryFieldIO.ReadString(reader);
        result.aavsValue = BinaryFieldIO.ReadString(reader);
        result.fullName = BinaryFieldIO.ReadString(reader);
        result.inn = BinaryFieldIO.ReadString(reader);
        result.kpp = BinaryFieldIO.ReadString(reader);
        result.address = BinaryFieldIO.ReadString(reader);
        result.bank = BinaryFieldIO.ReadString(reader);
        result.bik = BinaryFieldIO.ReadString(reader);
        result.settlementAccount = BinaryFieldIO.ReadString(reader);
        result.correspondentAccount = BinaryFieldIO.ReadString(reader);
        result.aavgValue = reader.ReadBoolean();
        result.isHidden = reader.ReadBoolean();
        result.aavkValue = reader.ReadInt32();
        result.aavlValue = reader.ReadInt32();
        result.aavmValue = reader.ReadInt32();
        result.aavnValue = reader.ReadInt32();
        result.aavoValue = reader.ReadInt32();
        result.aavpValue = reader.ReadInt32();
        result.aavqValue = reader.ReadInt32();
        result.aavrValue = reader.ReadInt32();
        result.identifier = BinaryFieldIO.ReadNullableInt(reader);
        result.number = reader.ReadInt32();
        result.inHolding = reader.ReadBoolean();
        result.comment = BinaryFieldIO.ReadString(reader);
        // result.aauo cannot be read: no reader for NavigationNode
        return result;
    }
}
