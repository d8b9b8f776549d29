using System;
using System.IO;

/// <summary>
/// Record carried inside the messages: the cash-flow totals of one account on the dashboard,
/// today's and the month's income and expense up to the report day.
/// </summary>
internal sealed class AccountSummary
{
    internal int Number;
    internal decimal TodayIncome;
    internal decimal TodayUsed;
    internal decimal MonthIncome;
    internal decimal MonthUsed;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public AccountSummary()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public AccountSummary(int number)
    {
        this.Number = number;
    }

    /// <summary>
    /// Returns the account number.
    /// </summary>
    public int GetNumber()
    {
        return this.Number;
    }

    /// <summary>
    /// Returns today's income.
    /// </summary>
    public decimal GetTodayIncome()
    {
        return this.TodayIncome;
    }

    /// <summary>
    /// Returns today's expense.
    /// </summary>
    public decimal GetTodayUsed()
    {
        return this.TodayUsed;
    }

    /// <summary>
    /// Returns the month's income.
    /// </summary>
    public decimal GetMonthIncome()
    {
        return this.MonthIncome;
    }

    /// <summary>
    /// Returns the month's expense.
    /// </summary>
    public decimal GetMonthUsed()
    {
        return this.MonthUsed;
    }

    /// <summary>
    /// Sets the today used.
    /// </summary>
    public void SetTodayUsed(decimal value)
    {
        this.TodayUsed = value;
    }

    /// <summary>
    /// Sets the today income.
    /// </summary>
    public void SetTodayIncome(decimal value)
    {
        this.TodayIncome = value;
    }

    /// <summary>
    /// Sets the month used.
    /// </summary>
    public void SetMonthUsed(decimal value)
    {
        this.MonthUsed = value;
    }

    /// <summary>
    /// Sets the month income.
    /// </summary>
    public void SetMonthIncome(decimal value)
    {
        this.MonthIncome = value;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.Number);
        writer.Write(this.TodayIncome);
        writer.Write(this.TodayUsed);
        writer.Write(this.MonthIncome);
        writer.Write(this.MonthUsed);
    }

    /// <summary>
    /// Reads a AccountSummary written by WriteTo.
    /// </summary>
    public static AccountSummary ReadFrom(BinaryReader reader)
    {
        AccountSummary result = new AccountSummary();
        result.Number = reader.ReadInt32();
        result.TodayIncome = reader.ReadDecimal();
        result.TodayUsed = reader.ReadDecimal();
        result.MonthIncome = reader.ReadDecimal();
        result.MonthUsed = reader.ReadDecimal();
        return result;
    }
}
