/*
 * Node that holds a single integer Index, which the constructor sets and GetIndex returns.
 */
using System;
using System.Data.SqlServerCe;
using System.Windows.Forms;

internal sealed class IndexNode : NodeBase
{
  internal int Index;

  public IndexNode()
  {
  }

  public IndexNode(int index)
  {
    this.Index = index;
  }

  public int GetIndex()
  {
    return Index;
  }
}
