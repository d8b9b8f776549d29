/// <summary>
/// A NodeBase subtype adding no members; construction just runs NodeBase's parameterless
/// constructor.
/// </summary>
internal sealed class DefaultWrapper : NodeBase
{
    public DefaultWrapper()
    {
    }
}
