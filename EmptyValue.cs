/// <summary>
/// Sealed NodeBase subclass with no state of its own, built only through a parameterless
/// constructor.
/// </summary>
internal sealed class EmptyValue : NodeBase
{
    public EmptyValue()
    {
    }
}
