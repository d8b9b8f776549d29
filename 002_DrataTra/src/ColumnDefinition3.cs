using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnDefinition3 : OptionRecord
{
    internal string nxmValue;
    internal string nxoValue;
    internal string nxpValue;
    internal string nxqValue;
    internal string nxrValue;
    internal string nxsValue;
    internal string nxtValue;
    internal string nxuValue;
    internal string nxvValue;
    internal int nxnValue;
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
    /// Returns the nxm value.
    /// </summary>
    public string nxm()
    {
        return this.nxmValue;
    }

    /// <summary>
    /// Returns the nxo value.
    /// </summary>
    public string nxo()
    {
        return this.nxoValue;
    }

    /// <summary>
    /// Returns the nxp value.
    /// </summary>
    public string nxp()
    {
        return this.nxpValue;
    }

    /// <summary>
    /// Returns the nxq value.
    /// </summary>
    public string nxq()
    {
        return this.nxqValue;
    }

    /// <summary>
    /// Returns the nxr value.
    /// </summary>
    public string nxr()
    {
        return this.nxrValue;
    }

    /// <summary>
    /// Returns the nxs value.
    /// </summary>
    public string nxs()
    {
        return this.nxsValue;
    }

    /// <summary>
    /// Returns the nxt value.
    /// </summary>
    public string nxt()
    {
        return this.nxtValue;
    }

    /// <summary>
    /// Returns the nxu value.
    /// </summary>
    public string nxu()
    {
        return this.nxuValue;
    }

    /// <summary>
    /// Returns the nxv value.
    /// </summary>
    public string nxv()
    {
        return this.nxvValue;
    }

    /// <summary>
    /// Returns the nxn value.
    /// </summary>
    public int nxn()
    {
        return this.nxnValue;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.nxmValue);
        BinaryFieldIO.WriteString(writer, this.nxoValue);
        BinaryFieldIO.WriteString(writer, this.nxpValue);
        BinaryFieldIO.WriteString(writer, this.nxqValue);
        BinaryFieldIO.WriteString(writer, this.nxrValue);
        BinaryFieldIO.WriteString(writer, this.nxsValue);
        BinaryFieldIO.WriteString(writer, this.nxtValue);
        BinaryFieldIO.WriteString(writer, this.nxuValue);
        BinaryFieldIO.WriteString(writer, this.nxvValue);
        writer.Write(this.nxnValue);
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
        result.nxmValue = BinaryFieldIO.ReadString(reader);
        result.nxoValue = BinaryFieldIO.ReadString(reader);
        result.nxpValue = BinaryFieldIO.ReadString(reader);
        result.nxqValue = BinaryFieldIO.ReadString(reader);
        result.nxrValue = BinaryFieldIO.ReadString(reader);
        result.nxsValue = BinaryFieldIO.ReadString(reader);
        result.nxtValue = BinaryFieldIO.ReadString(reader);
        result.nxuValue = BinaryFieldIO.ReadString(reader);
        result.nxvValue = BinaryFieldIO.ReadString(reader);
        result.nxnValue = reader.ReadInt32();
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
