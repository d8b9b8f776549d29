/// <summary>
/// Adds an item index to the base id and payload. No range check is made.
/// </summary>
internal sealed class IndexedRecord3 : BinaryPayload2
{
    internal int itemIndex;

    public IndexedRecord3()
    { }

    public IndexedRecord3(int id, byte[] data, int index) : base(id, data)
    {
        itemIndex = index;
    }

    public int GetItemIndex()
    {
        return itemIndex;
    }
}
