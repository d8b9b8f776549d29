/// <summary>
/// Adds a start and end value to the base id and payload. No relation between them is checked.
/// </summary>
internal sealed class RangeRecord2 : BinaryPayload2
{
    internal int start;
    internal int end;

    public RangeRecord2()
    { }

    public RangeRecord2(int id, byte[] data, int rangeStart, int rangeEnd)
        : base(id, data)
    {
        start = rangeStart;
        end = rangeEnd;
    }

    public int GetStart()
    {
        return start;
    }

    public int GetEnd()
    {
        return end;
    }
}
