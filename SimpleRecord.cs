/// <summary>
/// Images subtype that adds no members or behavior of its own.
/// </summary>
internal sealed class SimpleRecord : Images
{
}
