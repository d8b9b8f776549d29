/// <summary>
/// Passes its value to SaltedKey unchanged and always reports a key offset of 140000000.
/// </summary>
internal sealed class LegacyVersionRecord : SaltedKey
{
    public LegacyVersionRecord(int envValue) : base(envValue)
    {
    }

    public override int KeyOffset()
    {
        return 140000000;
    }
}
