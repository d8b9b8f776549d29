/// <summary>
/// SaltedKey that passes its value to the base and reports KeyOffset 190000000.
/// </summary>
internal sealed class PrimaryNotice : SaltedKey
{
    public PrimaryNotice(int value) : base(value)
    {
    }

    public override int KeyOffset()
    {
        return 190000000;
    }
}
