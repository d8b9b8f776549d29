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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.scheduleId);
        writer.Write(this.inttypeid);
        writer.Write(this.modifieddate.ToBinary());
        BinaryFieldIO.WriteNullableInt(writer, this.groupid);
        BinaryFieldIO.WriteString(writer, this.strcode);
        writer.Write(this.amount);
        writer.Write(this.total);
        BinaryFieldIO.WriteString(writer, this.strnote);
        BinaryFieldIO.WriteString(writer, this.strcomment);
        BinaryFieldIO.WriteString(writer, this.strreference);
        writer.Write(this.intownerid);
        writer.Write(this.islocked);
        BinaryFieldIO.WriteString(writer, this.strname);
        BinaryFieldIO.WriteNullableInt(writer, this.methodid);
        BinaryFieldIO.WriteString(writer, this.strmethodname);
        writer.Write(this.isapproved);
        writer.Write(this.modifieddate2.ToBinary());
        BinaryFieldIO.WriteString(writer, this.strattribute1);
        BinaryFieldIO.WriteString(writer, this.strattribute3);
        BinaryFieldIO.WriteString(writer, this.strattribute2);
        BinaryFieldIO.WriteString(writer, this.strattribute5);
        BinaryFieldIO.WriteString(writer, this.strattribute4);
        writer.Write(this.intsourceid);
        BinaryFieldIO.WriteString(writer, this.strsourcename);
        BinaryFieldIO.WriteString(writer, this.strremark);
        writer.Write(this.date.ToBinary());
        writer.Write(this.ordinal);
        writer.Write(this.Date.ToBinary());
        BinaryFieldIO.WriteString(writer, this.Text1);
        BinaryFieldIO.WriteString(writer, this.Text2);
        BinaryFieldIO.WriteString(writer, this.Text3);
        BinaryFieldIO.WriteString(writer, this.Text4);
        BinaryFieldIO.WriteString(writer, this.Text5);
        writer.Write(this.Number1);
        BinaryFieldIO.WriteString(writer, this.Text6);
        writer.Write(this.Number2);
        writer.Write(this.Flag1);
        BinaryFieldIO.WriteString(writer, this.Text7);
        writer.Write(this.Flag2);
        writer.Write(this.Number3);
        writer.Write(this.Number4);
        writer.Write(this.Date2.ToBinary());
        BinaryFieldIO.WriteNullableInt(writer, this.OptionalNumber1);
        BinaryFieldIO.WriteString(writer, this.Text8);
        writer.Write(this.Amount1);
        writer.Write(this.Amount2);
        BinaryFieldIO.WriteString(writer, this.Text9);
        BinaryFieldIO.WriteString(writer, this.Text10);
        BinaryFieldIO.WriteString(writer, this.Text11);
        BinaryFieldIO.WriteNullableInt(writer, this.OptionalNumber2);
        BinaryFieldIO.WriteString(writer, this.Text12);
        writer.Write(this.Number5);
        BinaryFieldIO.WriteString(writer, this.Text13);
    }

    /// <summary>
    /// Reads a BatchEntry written by WriteTo.
    /// </summary>
    public static BatchEntry ReadFrom(BinaryReader reader)
    {
        BatchEntry result = new BatchEntry();
        result.scheduleId = reader.ReadInt32();
        result.inttypeid = reader.ReadInt32();
        result.modifieddate = System.DateTime.FromBinary(reader.ReadInt64());
        result.groupid = BinaryFieldIO.ReadNullableInt(reader);
        result.strcode = BinaryFieldIO.ReadString(reader);
        result.amount = reader.ReadDecimal();
        result.total = reader.ReadDecimal();
        result.strnote = BinaryFieldIO.ReadString(reader);
        result.strcomment = BinaryFieldIO.ReadString(reader);
        result.strreference = BinaryFieldIO.ReadString(reader);
        result.intownerid = reader.ReadInt32();
        result.islocked = reader.ReadBoolean();
        result.strname = BinaryFieldIO.ReadString(reader);
        result.methodid = BinaryFieldIO.ReadNullableInt(reader);
        result.strmethodname = BinaryFieldIO.ReadString(reader);
        result.isapproved = reader.ReadBoolean();
        result.modifieddate2 = System.DateTime.FromBinary(reader.ReadInt64());
        result.strattribute1 = BinaryFieldIO.ReadString(reader);
        result.strattribute3 = BinaryFieldIO.ReadString(reader);
        result.strattribute2 = BinaryFieldIO.ReadString(reader);
        result.strattribute5 = BinaryFieldIO.ReadString(reader);
        result.strattribute4 = BinaryFieldIO.ReadString(reader);
        result.intsourceid = reader.ReadInt32();
        result.strsourcename = BinaryFieldIO.ReadString(reader);
        result.strremark = BinaryFieldIO.ReadString(reader);
        result.date = System.DateTime.FromBinary(reader.ReadInt64());
        result.ordinal = reader.ReadInt32();
        result.Date = System.DateTime.FromBinary(reader.ReadInt64());
        result.Text1 = BinaryFieldIO.ReadString(reader);
        result.Text2 = BinaryFieldIO.ReadString(reader);
        result.Text3 = BinaryFieldIO.ReadString(reader);
        result.Text4 = BinaryFieldIO.ReadString(reader);
        result.Text5 = BinaryFieldIO.ReadString(reader);
        result.Number1 = reader.ReadInt32();
        result.Text6 = BinaryFieldIO.ReadString(reader);
        result.Number2 = reader.ReadInt32();
        result.Flag1 = reader.ReadBoolean();
        result.Text7 = BinaryFieldIO.ReadString(reader);
        result.Flag2 = reader.ReadBoolean();
        result.Number3 = reader.ReadInt32();
        result.Number4 = reader.ReadInt32();
        result.Date2 = System.DateTime.FromBinary(reader.ReadInt64());
        result.OptionalNumber1 = BinaryFieldIO.ReadNullableInt(reader);
        result.Text8 = BinaryFieldIO.ReadString(reader);
        result.Amount1 = reader.ReadDecimal();
        result.Amount2 = reader.ReadDecimal();
        result.Text9 = BinaryFieldIO.ReadString(reader);
        result.Text10 = BinaryFieldIO.ReadString(reader);
        result.Text11 = BinaryFieldIO.ReadString(reader);
        result.OptionalNumber2 = BinaryFieldIO.ReadNullableInt(reader);
        result.Text12 = BinaryFieldIO.ReadString(reader);
        result.Number5 = reader.ReadInt32();
        result.Text13 = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
