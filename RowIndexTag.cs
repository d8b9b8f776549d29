/// <summary>
/// 行号标记
/// </summary>
internal sealed class RowIndexTag : NodeBase
{
    /// <summary>
    /// Stored row index, read back unchanged by GetRowIndex; the parameterless constructor leaves
    /// it zero.
    /// </summary>
    internal int RowIndex;

    public RowIndexTag()
    {
        return;
    }

    public RowIndexTag(int _intRowIndex)
    {
        RowIndex = _intRowIndex;
    }

    public int GetRowIndex() { return RowIndex; }
}
