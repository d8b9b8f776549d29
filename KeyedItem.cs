/// <summary>
/// Item with an identifier
/// </summary>
public abstract class KeyedItem : NodeBase {

	#region Public abstract methods
	/// <summary>
	/// Key that identifies the item.
	/// </summary>
	public abstract int GetIdentifier();
	#endregion
}
