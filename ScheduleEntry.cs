/*
 * A simple holder pairing an Int32 id with a DateTime and an ordinal. The fields are set by the
 * constructor or internally and are read back through getters.
 */
using System;

internal sealed class ScheduleEntry
{
    internal Int32 id;
    internal DateTime date;
    internal Int32 ordinal;

    public ScheduleEntry()
    {
    }

    public ScheduleEntry(Int32 id, DateTime date, Int32 ordinal)
    {
        this.id = id;
        this.date = date;
        this.ordinal = ordinal;
    }

    public Int32 GetId()
    {
        return id;
    }
    public DateTime GetDate()
    {
        return date;
    }
    public Int32 GetOrdinal()
    {
        return ordinal;
    }
}
