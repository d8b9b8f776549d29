/// <summary>
/// Upper length limit of 300,000,000 that this subclass returns from GetMaxLength; the capacity is
/// passed straight to the base.
/// </summary>
internal sealed class BoundedRecordList : SaltedKey
{
    public BoundedRecordList(int capacity)
        : base(capacity)
    { }

    public override int KeyOffset()
    {
        return 300000000;
    }
}
