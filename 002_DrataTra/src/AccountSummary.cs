using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class AccountSummary
{
    internal int qhhValue;
    internal decimal qhiValue;
    internal decimal qhkValue;
    internal decimal qhmValue;
    internal decimal qhoValue;
    internal decimal todayUsed;
    internal decimal todayIncome;
    internal decimal monthUsed;
    internal decimal monthIncome;
    internal int Number;
    internal decimal OpeningAmount;
    internal decimal DebitAmount;
    internal decimal CreditAmount;
    internal decimal ClosingAmount;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AccountSummary()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AccountSummary(int qhhValue)
    {
        this.qhhValue = qhhValue;
    }

    /// <summary>
    /// Returns the qhh value.
    /// </summary>
    public int qhh()
    {
        return this.qhhValue;
    }

    /// <summary>
    /// Returns the qhi value.
    /// </summary>
    public decimal qhi()
    {
        return this.qhiValue;
    }

    /// <summary>
    /// Returns the qhk value.
    /// </summary>
    public decimal qhk()
    {
        return this.qhkValue;
    }

    /// <summary>
    /// Returns the qhm value.
    /// </summary>
    public decimal qhm()
    {
        return this.qhmValue;
    }

    /// <summary>
    /// Returns the qho value.
    /// </summary>
    public decimal qho()
    {
        return this.qhoValue;
    }

    /// <summary>
    /// Sets the today used.
    /// </summary>
    public void SetTodayUsed(decimal value)
    {
        this.todayUsed = value;
    }

    /// <summary>
    /// Sets the today income.
    /// </summary>
    public void SetTodayIncome(decimal value)
    {
        this.todayIncome = value;
    }

    /// <summary>
    /// Sets the month used.
    /// </summary>
    public void SetMonthUsed(decimal value)
    {
        this.monthUsed = value;
    }

    /// <summary>
    /// Sets the month income.
    /// </summary>
    public void SetMonthIncome(decimal value)
    {
        this.monthIncome = value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.qhhValue);
        writer.Write(this.qhiValue);
        writer.Write(this.qhkValue);
        writer.Write(this.qhmValue);
        writer.Write(this.qhoValue);
        writer.Write(this.todayUsed);
        writer.Write(this.todayIncome);
        writer.Write(this.monthUsed);
        writer.Write(this.monthIncome);
        writer.Write(this.Number);
        writer.Write(this.OpeningAmount);
        writer.Write(this.DebitAmount);
        writer.Write(this.CreditAmount);
        writer.Write(this.ClosingAmount);
    }

    /// <summary>
    /// Reads a AccountSummary written by WriteTo.
    /// </summary>
    public static AccountSummary ReadFrom(BinaryReader reader)
    {
        AccountSummary result = new AccountSummary();
        result.qhhValue = reader.ReadInt32();
        result.qhiValue = reader.ReadDecimal();
        result.qhkValue = reader.ReadDecimal();
        result.qhmValue = reader.ReadDecimal();
        result.qhoValue = reader.ReadDecimal();
        result.todayUsed = reader.ReadDecimal();
        result.todayIncome = reader.ReadDecimal();
        result.monthUsed = reader.ReadDecimal();
        result.monthIncome = reader.ReadDecimal();
        result.Number = reader.ReadInt32();
        result.OpeningAmount = reader.ReadDecimal();
        result.DebitAmount = reader.ReadDecimal();
        result.CreditAmount = reader.ReadDecimal();
        result.ClosingAmount = reader.ReadDecimal();
        return result;
    }
}
