/*
 * Holds a timestamp paired with an integer sequence number, set together by the constructor and
 * read back through two getters.
 */
using System;

public sealed class DateStamp
{
    internal DateTime Timestamp;
    internal int Sequence;

    public DateStamp()
    {
    }

    public DateStamp(DateTime timestamp, int sequence)
    {
        this.Timestamp = timestamp;
        this.Sequence = sequence;
    }

    public DateTime GetTimestamp()
    {
        return this.Timestamp;
    }

    public int GetSequence()
    {
        return this.Sequence;
    }
}
