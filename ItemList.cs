/// <summary>
/// Holds an ExtendedRecord2 array, and GetItems returns the stored reference unchanged.
/// </summary>
internal sealed class ItemList : NodeBase
{
	internal ExtendedRecord2[] Items;

	public ItemList()
	{
	}

	public ItemList(ExtendedRecord2[] items)
	{
		Items = items;
	}

	public ExtendedRecord2[] GetItems()
	{
		return Items;
	}
}
