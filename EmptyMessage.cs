/// <summary>
/// Declares a NodeBase subtype with no members beyond a parameterless constructor.
/// </summary>
internal sealed class EmptyMessage : NodeBase {
    public EmptyMessage() {
    }
}
