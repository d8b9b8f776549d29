using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnDefinition3 : OptionRecord
{
    internal string Text1;
    internal string Text2;
    internal string Text3;
    internal string Text4;
    internal string Text5;
    internal string Text6;
    internal string Text7;
    internal string Text8;
    internal string Text9;
    internal bool Flag;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnDefinition3()
    {
    }

    /// <summary>
    /// Returns the full name.
    /// </summary>
    public string GetFullName()
    {
        return this.Text1;
    }

    /// <summary>
    /// Returns the INN.
    /// </summary>
    public string GetInn()
    {
        return this.Text2;
    }

    /// <summary>
    /// Returns the KPP.
    /// </summary>
    public string GetKpp()
    {
        return this.Text3;
    }

    /// <summary>
    /// Returns the address.
    /// </summary>
    public string GetAddress()
    {
        return this.Text4;
    }

    /// <summary>
    /// Returns the bank.
    /// </summary>
    public string GetBank()
    {
        return this.Text5;
    }

    /// <summary>
    /// Returns the BIK.
    /// </summary>
    public string GetBik()
    {
        return this.Text6;
    }

    /// <summary>
    /// Returns the settlement account.
    /// </summary>
    public string GetSettlementAccount()
    {
        return this.Text7;
    }

    /// <summary>
    /// Returns the correspondent account.
    /// </summary>
    public string GetCorrespondentAccount()
    {
        return this.Text8;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.Text9;
    }

    /// <summary>
    /// Returns the in-holding flag.
    /// </summary>
    public bool GetInHolding()
    {
        return this.Flag;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.Text1);
        BinaryFieldIO.WriteString(writer, this.Text2);
        BinaryFieldIO.WriteString(writer, this.Text3);
        BinaryFieldIO.WriteString(writer, this.Text4);
        BinaryFieldIO.WriteString(writer, this.Text5);
        BinaryFieldIO.WriteString(writer, this.Text6);
        BinaryFieldIO.WriteString(writer, this.Text7);
        BinaryFieldIO.WriteString(writer, this.Text8);
        BinaryFieldIO.WriteString(writer, this.Text9);
        writer.Write(this.Flag);
    }

    /// <summary>
    /// Reads a ColumnDefinition3 written by WriteTo.
    /// </summary>
    public static ColumnDefinition3 ReadFrom(BinaryReader reader)
    {
        ColumnDefinition3 result = new ColumnDefinition3();
        result.Text1 = BinaryFieldIO.ReadString(reader);
        result.Text2 = BinaryFieldIO.ReadString(reader);
        result.Text3 = BinaryFieldIO.ReadString(reader);
        result.Text4 = BinaryFieldIO.ReadString(reader);
        result.Text5 = BinaryFieldIO.ReadString(reader);
        result.Text6 = BinaryFieldIO.ReadString(reader);
        result.Text7 = BinaryFieldIO.ReadString(reader);
        result.Text8 = BinaryFieldIO.ReadString(reader);
        result.Text9 = BinaryFieldIO.ReadString(reader);
        result.Flag = reader.ReadBoolean();
        return result;
    }
}
