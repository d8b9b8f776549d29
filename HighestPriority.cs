/// <summary>
/// A SaltedKey built with base argument 1 whose KeyOffset returns a fixed constant.
/// </summary>
internal sealed class HighestPriority : SaltedKey
{
    public HighestPriority() : base(1)
    {
    }

    public override int KeyOffset() => 220000000;
}
