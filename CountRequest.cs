/// <summary>
/// Request node carrying one integer count, read back through GetCount.
/// </summary>
internal sealed class CountRequest : NodeBase
{
    internal int Count;
    public CountRequest()
    {
    }

    public CountRequest(int count)
    {
        this.Count = count;
    }

    public int GetCount()
    {
        return this.Count;
    }
}
