/// <summary>
/// Node holding a minimum and maximum; both stay -1 unless given to the two-argument constructor.
/// </summary>
public sealed class RangeKey : NodeBase
{
    internal int Minimum = -1;
    internal int Maximum = -1;

    public RangeKey()
    {
    }

    public RangeKey(int minimum, int maximum)
    {
        this.Minimum = minimum;
        this.Maximum = maximum;
    }

    public int GetMinimum()
    {
        return this.Minimum;
    }

    public int GetMaximum()
    {
        return this.Maximum;
    }
}
