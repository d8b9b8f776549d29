/// <summary>
/// Line item of a document, as DocumentPayload writes it: document, item and account ids, the two
/// amounts, three texts, the active flag, the group and linked ids, the selected flag and the kind.
/// </summary>
internal class LineItem
{
    /// <summary>Id of the document the line belongs to.</summary>
    public int? GroupId;
    /// <summary>Id of the item (table) the line books.</summary>
    public int LineId;
    /// <summary>Id of the account, or null.</summary>
    public int? AccountId;
    public decimal Amount;
    public decimal Balance;
    public string Code;
    public string Title;
    public string Description;
    public bool IsActive;
    /// <summary>Id of the line's group, or null.</summary>
    public int? Sequence;
    /// <summary>Id of the stored line this one is linked to; null for a new line.</summary>
    public int? Offset;
    /// <summary>Set by the service from the document state before the line is stored.</summary>
    public bool IsSelected;
    public int Kind;

    public LineItem()
    {
    }

    public LineItem(int? groupId, int lineId, int? accountId, decimal amount, decimal balance, string code, string title, string description, bool isActive, int? sequence, int? offset, int kind)
    {
        this.GroupId = groupId;
        this.LineId = lineId;
        this.AccountId = accountId;
        this.Amount = amount;
        this.Balance = balance;
        this.Code = code;
        this.Title = title;
        this.Description = description;
        this.IsActive = isActive;
        this.Sequence = sequence;
        this.Offset = offset;
        this.Kind = kind;
    }

    /// <summary>
    /// Returns the id of the stored line this one is linked to; null for a new line.
    /// </summary>
    public int? GetLinkedId()
    {
        return Offset;
    }

    /// <summary>
    /// Returns the id of the document the line belongs to.
    /// </summary>
    public int? GetLevel()
    {
        return GroupId;
    }

    /// <summary>
    /// Returns the id of the item (table) the line books.
    /// </summary>
    public int GetTableId()
    {
        return LineId;
    }

    /// <summary>
    /// Sets whether the line is stored as ready.
    /// </summary>
    public void SetIsSelected(bool value)
    {
        IsSelected = value;
    }
}
