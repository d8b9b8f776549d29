/// <summary>
/// Flag record that always reports the StateError category.
/// </summary>
internal sealed class SortOptions : FlagRecordBase
{
    /// <summary>
    /// These fields are internal, so code in the same assembly can change them after construction,
    /// and the getters only read them back.
    /// </summary>
    internal bool Ascending;
    internal int Offset;
    internal int Limit;
    internal int GroupLevel;
    internal int Priority;
    internal bool Cascade;

    internal bool Locked;

    /// <summary>
    /// Every field keeps its default here, false for the three flags and 0 for the four counts.
    /// </summary>
    public SortOptions()
        : base()
    { }

    /// <summary>
    /// The parameters map to the fields by position. For example, canDelete sets Ascending and
    /// wrongCombination sets Locked.
    /// </summary>
    public SortOptions(bool canDelete, int staffCashflowCount, int staffSinkingForecastCount, int turnoverCashflowCount, int turnoverSinkingForecastCount, bool isOutOfDate, bool wrongCombination)
    {
        this.Ascending = canDelete;

        // Offset and Limit receive the staff counts, and GroupLevel and Priority receive the
        // turnover counts, in argument order.
        this.Offset = staffCashflowCount;
        this.Limit = staffSinkingForecastCount;

        this.GroupLevel = turnoverCashflowCount;
        this.Priority = turnoverSinkingForecastCount;

        // Cascade takes isOutOfDate, the sixth argument.
        this.Cascade = isOutOfDate;
        this.Locked = wrongCombination;
    }

    #region Public Property
    public bool GetAscending()
    {
        return this.Ascending;
    }
    public int GetOffset()
    {
        return this.Offset;
    }
    public int GetLimit()
    {
        return this.Limit;
    }
    public int GetGroupLevel()
    {
        return this.GroupLevel;
    }
    public int GetPriority()
    {
        return this.Priority;
    }
    public bool GetCascade()
    {
        return this.Cascade;
    }

    #endregion

    public override RecordKind GetRecordKind()
    {
        return RecordKind.StateError;
    }

    /// <summary>
    /// Locked has no setter in this class; only the constructor or direct field access sets it.
    /// </summary>
    public bool GetLocked()
    {
        return this.Locked;
    }
}
