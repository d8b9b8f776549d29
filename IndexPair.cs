/// <summary>
/// Holds a row and column index; both stay -1 unless the two-argument constructor sets them.
/// </summary>
internal sealed class IndexPair
{
    internal int Row = -1;
    internal int Column = -1;

    public IndexPair()
    {
    }

    public IndexPair(int row, int column)
    {
        this.Row = row;
        this.Column = column;
    }

    public int GetRow()
    {
        return this.Row;
    }

    public int GetColumn()
    {
        return this.Column;
    }
}
