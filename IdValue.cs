/// <summary>
/// Wraps a single int Value as a NodeBase, set by the constructor and read through GetValue.
/// </summary>
internal sealed class IdValue : NodeBase {
    internal int Value;

    public IdValue() {
    }

    public IdValue(int value) {
        Value = value;
    }

    public int GetValue() {
        return Value;
    }
}
