/// <summary>
/// Payload of a successful record delete (ResultException); it carries no data.
/// </summary>
internal sealed class ErrorInfo
{
}
