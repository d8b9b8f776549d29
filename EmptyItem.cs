/// <summary>
/// Node type with no data, used where a node object is needed without content.
/// </summary>
sealed class EmptyItem : NodeBase {
    /// <summary>
    /// Constructor
    /// </summary>
    public EmptyItem() {
        // NOP
    }
}
