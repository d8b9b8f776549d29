using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class DetailRow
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
    internal int? descriptionValue;
    internal int startDate;
    internal string endDate;
    internal string budget;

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
    /// Returns the description value.
    /// </summary>
    public int? GetDescription()
    {
        return this.descriptionValue;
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

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.value0);
        BinaryFieldIO.WriteString(writer, this.date);
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.accountId);
        BinaryFieldIO.WriteString(writer, this.state);
        writer.Write(this.direction);
        BinaryFieldIO.WriteString(writer, this.level);
        BinaryFieldIO.WriteString(writer, this.note);
        BinaryFieldIO.WriteNullableInt(writer, this.descriptionValue);
        writer.Write(this.startDate);
        BinaryFieldIO.WriteString(writer, this.endDate);
        BinaryFieldIO.WriteString(writer, this.budget);
    }

    /// <summary>
    /// Reads a DetailRow written by WriteTo.
    /// </summary>
    public static DetailRow ReadFrom(BinaryReader reader)
    {
        DetailRow result = new DetailRow();
        result.value0 = reader.ReadBoolean();
        result.date = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.accountId = BinaryFieldIO.ReadNullableInt(reader);
        result.state = BinaryFieldIO.ReadString(reader);
        result.direction = reader.ReadInt32();
        result.level = BinaryFieldIO.ReadString(reader);
        result.note = BinaryFieldIO.ReadString(reader);
        result.descriptionValue = BinaryFieldIO.ReadNullableInt(reader);
        result.startDate = reader.ReadInt32();
        result.endDate = BinaryFieldIO.ReadString(reader);
        result.budget = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
