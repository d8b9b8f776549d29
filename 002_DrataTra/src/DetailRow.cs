using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class DetailRow
{
    internal bool value0;
    internal string date;
    internal int id;
    internal string name;
    internal int? accountId;
    internal string state;
    internal int direction;
    internal string level;
    internal string note;
    internal int startDate;
    internal string endDate;
    internal string budget;
    internal bool IsEnabled;
    internal string Name;
    internal int Number;
    internal string Caption;
    internal int ParentNumber;
    internal string Format;
    internal int Position;
    internal string Prefix;
    internal string Suffix;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DetailRow()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DetailRow(bool value0, string date, int id, string name, int? accountId, string state, int direction, string level, string note)
    {
        this.value0 = value0;
        this.date = date;
        this.id = id;
        this.name = name;
        this.accountId = accountId;
        this.state = state;
        this.direction = direction;
        this.level = level;
        this.note = note;
    }

    /// <summary>
    /// Returns the date.
    /// </summary>
    public string GetDate()
    {
        return this.date;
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
    /// Returns the account id.
    /// </summary>
    public int? GetAccountId()
    {
        return this.accountId;
    }

    /// <summary>
    /// Returns the state.
    /// </summary>
    public string GetState()
    {
        return this.state;
    }

    /// <summary>
    /// Returns the direction.
    /// </summary>
    public int GetDirection()
    {
        return this.direction;
    }

    /// <summary>
    /// Returns the level.
    /// </summary>
    public string GetLevel()
    {
        return this.level;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.note;
    }

    /// <summary>
    /// Returns the start date.
    /// </summary>
    public int GetStartDate()
    {
        return this.startDate;
    }

    /// <summary>
    /// Returns the end date.
    /// </summary>
    public string GetEndDate()
    {
        return this.endDate;
    }

    /// <summary>
    /// Returns the budget.
    /// </summary>
    public string GetBudget()
    {
        return this.budget;
    }
}
