using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class BatchEntry
{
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
        this.Number3 = scheduleId;
        this.Number4 = inttypeid;
        this.Date2 = modifieddate;
        this.OptionalNumber1 = groupid;
        this.Text8 = strcode;
        this.Amount1 = amount;
        this.Amount2 = total;
        this.Text9 = strnote;
        this.Text10 = strcomment;
        this.Text11 = strreference;
        this.Number2 = intownerid;
        this.Flag1 = islocked;
        this.Text7 = strname;
        this.OptionalNumber2 = methodid;
        this.Text12 = strmethodname;
        this.Flag2 = isapproved;
        this.Date = modifieddate2;
        this.Text1 = strattribute1;
        this.Text2 = strattribute3;
        this.Text3 = strattribute2;
        this.Text4 = strattribute5;
        this.Text5 = strattribute4;
        this.Number1 = intsourceid;
        this.Text6 = strsourcename;
        this.Text13 = strremark;
    }

    /// <summary>
    /// Returns the schedule id.
    /// </summary>
    public int GetScheduleId()
    {
        return this.Number3;
    }

    /// <summary>
    /// Sets the date.
    /// </summary>
    public void SetDate(System.DateTime value)
    {
        this.Date = value;
    }

    /// <summary>
    /// Sets the ordinal.
    /// </summary>
    public void SetOrdinal(int value)
    {
        this.Number5 = value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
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
