/// <summary>
/// Значение с порядковым номером
/// </summary>
internal sealed class IndexedValue : NodeBase
{
    internal int Ordinal;

    public IndexedValue()
    {
    }

    /// <summary>
    /// Stores the ordinal as given; no range check is done.
    /// </summary>
    public IndexedValue(int ordinal)
    {
        Ordinal = ordinal;
    }

    public int GetOrdinal()
    {
        return Ordinal;
    }
}
