/// <summary>
/// Node with no fields of its own, used where a NodeBase is needed but carries no data.
/// </summary>
internal sealed class BaseMarker : NodeBase
{
    public BaseMarker()
    {
    }
}
