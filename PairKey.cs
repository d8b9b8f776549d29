/// <summary>
/// Key made of two ints and two flags. All four fields take part in equality.
/// </summary>
internal sealed class PairKey : EmptyHolder
{
    private int first = -1;

    private int second = -1;

    private bool flag;

    private bool secondFlag;

    public PairKey(int first, int second, bool flag, bool secondFlag)
    {
        this.first = first;
        this.second = second;
        this.flag = flag;
        this.secondFlag = secondFlag;
    }

    public int GetFirst()
    {
        return this.first;
    }

    public int GetSecond()
    {
        return this.second;
    }

    public bool GetFlag()
    {
        return this.flag;
    }

    public bool GetSecondFlag()
    {
        return this.secondFlag;
    }

    /// <summary>
    /// Two keys are equal only when all four fields match. Reference identity short-circuits to
    /// true.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        PairKey other = obj as PairKey;
        if (other == null)
        {
            return false;
        }
        if (other == this)
        {
            return true;
        }
        if (this.secondFlag && this.secondFlag == other.secondFlag && this.first == other.first && this.second == other.second && this.flag == other.flag)
        {
            return true;
        }
        return this.secondFlag == other.secondFlag && this.first == other.first && this.second == other.second && this.flag == other.flag;
    }

    /// <summary>
    /// The hash uses first, second and flag, so keys that differ only in secondFlag share a hash
    /// but still compare unequal. For example, (3, 4, true) gives 7 + 10000000 = 10000007. The sum
    /// wraps on overflow in the default unchecked context.
    /// </summary>
    public override int GetHashCode()
    {
        int sum = this.first + this.second;
        bool flag = this.flag;
        return (sum + (flag ? 10000000 : 20000000)).GetHashCode();
    }
}
