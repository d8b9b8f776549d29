/// <summary>
/// Request node carrying one integer value, read back through GetValue.
/// </summary>
internal sealed class IdRequest : NodeBase
{
    internal int Value;
    public IdRequest()
    {
    }

    public IdRequest(int value)
    {
        this.Value = value;
    }

    public int GetValue()
    {
        return this.Value;
    }
}
