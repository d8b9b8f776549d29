/// <summary>
/// Base of the requests that carry no session fields (EmptyRequest3).
/// </summary>
internal abstract class RequestBase
{
}
