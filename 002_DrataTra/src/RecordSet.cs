/// <summary>
/// A table-shaped node whose content and children are the same Items array.
/// </summary>
internal sealed class RecordSet : ItemBase
{
	internal PayDirection[] Items;
	public RecordSet() {}
	
	public RecordSet(ResultCode mode, string description, PayDirection[] items) : base(mode, description)
	{
		Items = items;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	ViewMode2 get_Cardinality()
	{
		return ViewMode2.Table;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	object get_Content()
	{
		return Items;
	}
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	NodeBase[] get_Children()
	{
		return Items;
	}
	
	public PayDirection[] GetItemArray()
	{
		return Items;
	}
}
