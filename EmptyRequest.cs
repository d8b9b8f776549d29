/// <summary>
/// Request node that carries no data and has only a parameterless constructor.
/// </summary>
internal sealed class EmptyRequest : NodeBase
{
    public EmptyRequest()
    {
    }
}
