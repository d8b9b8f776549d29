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
}
