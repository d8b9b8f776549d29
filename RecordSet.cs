/// <summary>
/// Presents an array of PayDirection items as a table-shaped node. Content, Children and
/// GetItemArray all return the same Items array, so a change made through one is seen through the
/// others.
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
	public override	ViewMode2 Cardinality
	{ get {
		return ViewMode2.Table;
	} }
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	object Content
	{ get {
		return Items;
	} }
	
	[System.Runtime.CompilerServices.SpecialName]
	public override	NodeBase[] Children
	{ get {
		return Items;
	} }
	
	public PayDirection[] GetItemArray()
	{
		return Items;
	}
}
