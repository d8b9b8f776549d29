using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class AccountChoice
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
    internal bool isHidden;
    internal bool inHolding;
    internal int aavkValue;
    internal int aavlValue;
    internal int aavmValue;
    internal int aavnValue;
    internal int aavoValue;
    internal int aavpValue;
    internal int aavqValue;
    internal int aavrValue;
    internal int aavgValue;
    internal int? identifier;
    internal int number;
    internal string comment;
    internal NavigationNode aauo;
    internal int aaup;
    internal string aauq;
    internal int? aaur;
    internal string aaus;
    internal string aaut;
    internal string aauu;
    internal string aauv;
    internal string aauw;
    internal string aaux;
    internal string aauy;
    internal string aauz;
    internal string aava;
    internal string aavb;
    internal string aavc;
    internal bool aavd;
    internal bool aave;
    internal NavigationNode Data;
    internal int Id;
    internal string Label;
    internal int Limit;
    internal string Note;
    internal string Tag;
    internal string Text1;
    internal string Text2;
    internal string Text3;
    internal string Text4;
    internal string Text5;
    internal string Text6;
    internal string Text7;
    internal string Text8;
    internal string Text9;
    internal bool IsFlagged;
    internal bool IsEnabled;
    internal NavigationNode Owner;
    internal string Title;
    internal int? ParentId;
    internal string Code;
    internal string Name;
    internal string Description;
    internal string Category;
    internal string GroupName;
    internal string Unit;
    internal string Reference;
    internal string Remark;
    internal string Extra;
    internal bool IsDefault;
    internal bool IsHidden;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AccountChoice()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AccountChoice(int id, string name, int? aavfValue, string aavtValue, string aavhValue, string aavsValue, string fullName, string inn, string kpp, string address, string bank, string bik, string settlementAccount, string correspondentAccount, bool isHidden, bool inHolding)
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
        this.isHidden = isHidden;
        this.inHolding = inHolding;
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
    /// Returns the is hidden.
    /// </summary>
    public bool GetIsHidden()
    {
        return this.isHidden;
    }

    /// <summary>
    /// Returns the in holding.
    /// </summary>
    public bool GetInHolding()
    {
        return this.inHolding;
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
    /// Returns the aavg value.
    /// </summary>
    public int aavg()
    {
        return this.aavgValue;
    }

    /// <summary>
    /// Returns the identifier.
    /// </summary>
    public int? GetIdentifier()
    {
        return this.identifier;
    }

    /// <summary>
    /// Returns the number.
    /// </summary>
    public int GetNumber()
    {
        return this.number;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }
}
