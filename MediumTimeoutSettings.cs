/// <summary>
/// SaltedKey variant whose override returns a fixed 50000000.
/// </summary>
internal sealed class MediumTimeoutSettings : SaltedKey
{
    public MediumTimeoutSettings(int value) : base(value)
    {
    }

    public override int KeyOffset()
    {
        return 50000000;
    }
}
