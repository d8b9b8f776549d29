/// <summary>
/// SaltedKey variant whose override returns a fixed 60000000.
/// </summary>
internal sealed class LongTimeoutSettings : SaltedKey
{
    public LongTimeoutSettings(int value) : base(value)
    {
    }

    public override int __nd1981cdecf78e0f9d90cf766()
    {
        return 60000000;
    }
}
