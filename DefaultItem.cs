/*
 * Node type adding no fields or behavior beyond NodeBase.
 */
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class DefaultItem : NodeBase
{
	public DefaultItem()
	{
	}
}
