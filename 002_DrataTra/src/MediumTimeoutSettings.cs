/// <summary>
/// SaltedKey variant whose override returns a fixed 50000000.
/// </summary>
internal sealed class MediumTimeoutSettings : SaltedKey
{
    public MediumTimeoutSettings(int value) : base(value)
    {
    }

    public override int __nd1981cdecf78e0f9d90cf766()
    {
        return 50000000;
    }
}
