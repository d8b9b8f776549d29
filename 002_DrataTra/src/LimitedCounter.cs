/// <summary>
/// Counter whose override returns a fixed value of 100000000.
/// </summary>
internal sealed class LimitedCounter : SaltedKey
{
    public LimitedCounter(int value) : base(value)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int __nd1981cdecf78e0f9d90cf766()
    {
        return 100000000;
    }
}
