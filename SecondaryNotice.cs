/// <summary>
/// SaltedKey that passes its value to the base and reports KeyOffset 90000000.
/// </summary>
internal sealed class SecondaryNotice : SaltedKey
{
    public SecondaryNotice(int value) : base(value)
    {
    }

    public override int KeyOffset()
    {
        return 90000000;
    }
}
