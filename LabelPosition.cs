using TortaRo.Common;

internal sealed class LabelPosition
{
	internal string Label;
	internal long Position;

	public LabelPosition()
	{
	}

	public LabelPosition(string _Id, long _SecIndex)
	{
		Label = _Id;
		Position = _SecIndex;
	}

	public string GetLabel()
	{
		return Label;
	}
	public long GetPosition()
	{
		return Position;
	}
}
