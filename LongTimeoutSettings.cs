/// <summary>
/// SaltedKey variant whose override returns a fixed 60000000.
/// </summary>
internal sealed class LongTimeoutSettings : SaltedKey
{
    public LongTimeoutSettings(int value) : base(value)
    {
    }

    public override int KeyOffset()
    {
        return 60000000;
    }
}
