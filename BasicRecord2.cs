/// <summary>
/// Declares no members of its own, so it behaves exactly like NodeBase under a separate type.
/// </summary>
internal sealed class BasicRecord2 : NodeBase
{
}
