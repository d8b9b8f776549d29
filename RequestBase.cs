/// <summary>
/// The base of the request records that carry no fields of their own, such as EmptyRequest3.
/// </summary>
internal abstract class RequestBase
{
}
