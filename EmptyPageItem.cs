/// <summary>
/// Node type that adds no members of its own to NodeBase.
/// </summary>
sealed class EmptyPageItem:NodeBase
{
}
