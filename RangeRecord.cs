/*
 * Adds to OptionRecord a note, passed in through the constructor, and a nullable rank that starts
 * as null and changes through SetRank.
 */
using System;

internal sealed class RangeRecord : OptionRecord
{
    internal string Note;

    internal int? Rank;

	public RangeRecord() {}
    public RangeRecord(int id, String name, int? limit, String path, String tag, String note)
        : base(id, name, limit, path, tag)
    {
        Note = note;
    }

    public string GetNote()
    {
        return Note;
    }

    public int? GetRank()
    {
        return Rank;
    }

    public void SetRank(int? value)
    {
        Rank = value;
    }
}
