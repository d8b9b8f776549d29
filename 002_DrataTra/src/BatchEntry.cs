using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class BatchEntry
{
    internal int scheduleId;
    internal int inttypeid;
    internal System.DateTime modifieddate;
    internal int? groupid;
    internal string strcode;
    internal decimal amount;
    internal decimal total;
    internal string strnote;
    internal string strcomment;
    internal string strreference;
    internal int intownerid;
    internal bool islocked;
    internal string strname;
    internal int? methodid;
    internal string strmethodname;
    internal bool isapproved;
    internal System.DateTime modifieddate2;
    internal string strattribute1;
    internal string strattribute3;
    internal string strattribute2;
    internal string strattribute5;
    internal string strattribute4;
    internal int intsourceid;
    internal string strsourcename;
    internal string strremark;
    internal System.DateTime date;
    internal int ordinal;
    internal System.DateTime Date;
    internal string Text1;
    internal string Text2;
    internal string Text3;
    internal string Text4;
    internal string Text5;
    internal int Number1;
    internal string Text6;
    internal int Number2;
    internal bool Flag1;
    internal string Text7;
    internal bool Flag2;
    internal int Number3;
    internal int Number4;
    internal System.DateTime Date2;
    internal int? OptionalNumber1;
    internal string Text8;
    internal decimal Amount1;
    internal decimal Amount2;
    internal string Text9;
    internal string Text10;
    internal string Text11;
    internal int? OptionalNumber2;
    internal string Text12;
    internal int Number5;
    internal string Text13;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public BatchEntry()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public BatchEntry(int scheduleId, int inttypeid, System.DateTime modifieddate, int? groupid, string strcode, decimal amount, decimal total, string strnote, string strcomment, string strreference, int intownerid, bool islocked, string strname, int? methodid, string strmethodname, bool isapproved, System.DateTime modifieddate2, string strattribute1, string strattribute3, string strattribute2, string strattribute5, string strattribute4, int intsourceid, string strsourcename, string strremark)
    {
        this.scheduleId = scheduleId;
        this.inttypeid = inttypeid;
        this.modifieddate = modifieddate;
        this.groupid = groupid;
        this.strcode = strcode;
        this.amount = amount;
        this.total = total;
        this.strnote = strnote;
        this.strcomment = strcomment;
        this.strreference = strreference;
        this.intownerid = intownerid;
        this.islocked = islocked;
        this.strname = strname;
        this.methodid = methodid;
        this.strmethodname = strmethodname;
        this.isapproved = isapproved;
        this.modifieddate2 = modifieddate2;
        this.strattribute1 = strattribute1;
        this.strattribute3 = strattribute3;
        this.strattribute2 = strattribute2;
        this.strattribute5 = strattribute5;
        this.strattribute4 = strattribute4;
        this.intsourceid = intsourceid;
        this.strsourcename = strsourcename;
        this.strremark = strremark;
    }

    /// <summary>
    /// Returns the schedule id.
    /// </summary>
    public int GetScheduleId()
    {
        return this.scheduleId;
    }

    /// <summary>
    /// Sets the date.
    /// </summary>
    public void SetDate(System.DateTime value)
    {
        this.date = value;
    }

    /// <summary>
    /// Sets the ordinal.
    /// </summary>
    public void SetOrdinal(int value)
    {
        this.ordinal = value;
    }
}
