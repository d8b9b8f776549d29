/*
 * Node subclass that declares no members of its own beyond those of NodeBase.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;

internal sealed class ItemData : NodeBase
{
  public ItemData()
  {
  }
}
