/// <summary>
/// Line item record. Ids default to -1, and parentId defaults to null.
/// </summary>
internal class LineItem
{
    internal decimal amount;
    internal decimal plannedAmount;
    internal string code;
    internal string name;
    internal string note;
    internal bool isActive;
    /// <summary>
    /// Set by callers through SetChanged. No constructor sets it.
    /// </summary>
    internal bool isChanged;
    internal int sortOrder;
    /// <summary>
    /// Nullable ids may hold -1 or null, so callers should handle both.
    /// </summary>
    internal int? id = -1;
    internal int accountId = -1;
    internal int? categoryId = -1;
    internal int? groupId = -1;
    /// <summary>
    /// Null means no parent, unlike the -1 default on the other ids.
    /// </summary>
    internal int? parentId = null;

    public LineItem()
    {
    }

    public LineItem(int? id, int accountId, int? categoryId, decimal amount, decimal plannedAmount, string code, string name, string note, bool isActive, int? groupId, int? parentId, int sortOrder)
    {
        this.id = id;
        this.accountId = accountId;
        this.categoryId = categoryId;
        this.amount = amount;
        this.plannedAmount = plannedAmount;
        this.code = code;
        this.name = name;
        this.note = note;
        this.isActive = isActive;
        this.groupId = groupId;
        this.parentId = parentId;
        this.sortOrder = sortOrder;
    }

    public bool IsChanged()
    {
        return isChanged;
    }

    public void SetChanged(bool value)
    {
        isChanged = value;
    }

    public int? GetParentId()
    {
        return parentId;
    }

    public int GetSortOrder()
    {
        return sortOrder;
    }

    public int GetAccountId()
    {
        return accountId;
    }

    public int? GetId()
    {
        return id;
    }

    public int? GetCategoryId()
    {
        return categoryId;
    }

    public decimal GetAmount()
    {
        return amount;
    }

    public decimal GetPlannedAmount()
    {
        return plannedAmount;
    }

    public string GetCode()
    {
        return code;
    }

    public string GetName()
    {
        return name;
    }

    public string GetNote()
    {
        return note;
    }

    public bool IsActive()
    {
        return isActive;
    }

    public int? GetGroupId()
    {
        return groupId;
    }
}
