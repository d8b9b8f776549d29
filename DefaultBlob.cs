/// <summary>
/// NodeBase subclass with no members of its own.
/// </summary>
internal sealed class DefaultBlob : NodeBase
{
    public DefaultBlob()
    {
    }
}
