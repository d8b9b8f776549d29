/// <summary>
/// Salted key limited to 250,000,000.
/// </summary>
internal sealed class BoundedSaltedKey : SaltedKey
{
    public BoundedSaltedKey(int value)
        : base(value)
    {
    }

    public override int KeyOffset()
    {
        return 250000000;
    }
}
