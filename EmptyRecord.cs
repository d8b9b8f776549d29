using TortaRo;
using TortaRo.Common;

internal sealed class EmptyRecord:NodeBase
{
	public EmptyRecord(): base() { }
}
