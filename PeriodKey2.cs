/// <summary>
/// Lock key of a period, made of two ints (e.g. month and year). Both take part in equality.
/// </summary>
internal sealed class PeriodKey2 : EmptyHolder
{
    private int first;

    private int second;

    public PeriodKey2(int first, int second)
    {
        this.first = first;
        this.second = second;
    }

    public override bool Equals(object obj)
    {
        PeriodKey2 other = obj as PeriodKey2;
        if (other == null)
        {
            return false;
        }
        return this.first == other.first && this.second == other.second;
    }

    public override int GetHashCode()
    {
        return (this.first * 10000 + this.second).GetHashCode();
    }
}
