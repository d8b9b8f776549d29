using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnDefinition3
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
    internal TreeNode4 Owner;
    internal int Id;
    internal string Title;
    internal int? Threshold;
    internal string Label;
    internal string Description;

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
}
