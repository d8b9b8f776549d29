/// <summary>
/// Carries one ItemSummary together with the result code and description that ItemBase keeps. It
/// reports single-item cardinality and returns the summary both as Content and through
/// GetEntryValue.
/// </summary>
sealed class SingleEntry : ItemBase {
    internal ItemSummary EntryValue;
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public SingleEntry() {
        // NOP
    }

    public SingleEntry(ResultCode mode, string description, ItemSummary value) : base(mode, description) {
        this.EntryValue = value;
    }
    #endregion

    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }

    public override object Content { get {
        return this.EntryValue;
    } }

    /// <summary>
    /// Data object
    /// </summary>
    public ItemSummary GetEntryValue() {
        return this.EntryValue;
    }
}
