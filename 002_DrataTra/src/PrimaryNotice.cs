/// <summary>
/// Limit key whose fixed value is 190000000.
/// </summary>
internal sealed class PrimaryNotice : SaltedKey
{
    public PrimaryNotice(int value) : base(value)
    {
    }

    public override int __nd1981cdecf78e0f9d90cf766()
    {
        return 190000000;
    }
}
