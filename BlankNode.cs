/*
 * Node subclass that adds nothing to NodeBase, so its instances carry no data.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;

internal sealed class BlankNode : NodeBase
{
  public BlankNode()
  {
  }
}
