/*
 * Abstract base for the node types. It declares no fields or behaviour of its own.
 */
using System.Data.SqlServerCe;
using System.Windows.Forms;

public abstract class NodeBase
{
  protected NodeBase()
  {
  }
}
