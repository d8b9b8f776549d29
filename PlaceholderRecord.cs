//---------------------------------------------------------------------------
/// <summary>
/// Empty node
/// </summary>
internal sealed class PlaceholderRecord : NodeBase
{
  /// <summary>
  /// Has no fields of its own.
  /// </summary>
  public PlaceholderRecord()
  {
  }
}
