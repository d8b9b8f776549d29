/// <summary>
/// Holds a row index; the parameterless constructor starts it at -1.
/// </summary>
internal sealed class RowCursor
{
	internal int RowIndex;

	public RowCursor()
	{
		RowIndex = -1;
	}

	public RowCursor(int rowIndex)
	{
		RowIndex = rowIndex;
	}

	public int GetRowIndex()
	{
		return RowIndex;
	}
}
