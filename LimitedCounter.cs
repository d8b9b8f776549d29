/// <summary>
/// SaltedKey over an int that reports a fixed key offset of 100000000.
/// </summary>
internal sealed class LimitedCounter : SaltedKey
{
    public LimitedCounter(int value) : base(value)
    {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override int KeyOffset()
    {
        return 100000000;
    }
}
