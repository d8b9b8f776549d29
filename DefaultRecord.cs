//---------------------------------------------------------------------------
/// <summary>
/// Default node
/// </summary>
internal sealed class DefaultRecord : NodeBase
{
  /// <summary>
  /// Has no fields of its own.
  /// </summary>
  public DefaultRecord()
  {
  }
}
