/*
 * Holds one row of product values as plain fields on a NodeBase, set by the constructor and read
 * back through getters. Only MinQuantity, MaxQuantity, ReorderLevel and Rank have setters; the
 * constructor leaves them at null, null, null and 0, and the other fields change only by direct
 * field access within the assembly.
 */
using System.Windows.Forms;

internal sealed class ProductRecord : NodeBase
{
    internal string Code;
    internal string Name;
    internal string Category;
    internal string Description;
    internal string Unit;
    internal decimal Price;
    internal decimal Cost;
    internal decimal Discount;
    internal string Notes;
    /// <summary>
    /// Null means no value was set; these three are never filled by either constructor.
    /// </summary>
    internal int? MinQuantity;
    internal int? MaxQuantity;
    internal int? ReorderLevel;
    /// <summary>
    /// Starts at 0 and changes only through SetRank or direct field access.
    /// </summary>
    internal int Rank;
    internal string Tag;
    internal bool IsActive;
    internal int Level;
    internal string Reference;

    public ProductRecord()
    {
    }

    /// <summary>
    /// Parameters map to fields by position, not by name: amountType to Code, currentBudget to
    /// Name, payDrivenBudget to Category, funStaffBudget to Description, result to Unit, the three
    /// decimals to Price, Cost and Discount, numAmounts to Notes, rowColor to IsActive, columnIndex
    /// to Level, xLabelText to Reference and xAmountText to Tag.
    /// </summary>
    public ProductRecord(string amountType, string currentBudget, string payDrivenBudget, string funStaffBudget, string result,
        decimal numCurrentBudget, decimal numPayDrivenBudget, decimal numFunStaffBudget, string numAmounts,
        bool rowColor, int columnIndex, string xLabelText, string xAmountText) : base()
    {
        Code = amountType;
        Name = currentBudget;
        Category = payDrivenBudget;
        Description = funStaffBudget;
        Unit = result;
        Price = numCurrentBudget;
        Cost = numPayDrivenBudget;
        Discount = numFunStaffBudget;
        Notes = numAmounts;
        IsActive = rowColor;
        Level = columnIndex;
        Reference = xLabelText;
        Tag = xAmountText;
    }

    public int GetLevel()
    {
        return Level;
    }

    public string GetReference()
    {
        return Reference;
    }

    public string GetCode()
    {
        return Code;
    }

    public bool GetIsActive()
    {
        return IsActive;
    }

    public string GetName()
    {
        return Name;
    }

    public string GetCategory()
    {
        return Category;
    }

    public string GetDescription()
    {
        return Description;
    }

    public string GetUnit()
    {
        return Unit;
    }

    public decimal GetPrice()
    {
        return Price;
    }

    public decimal GetCost()
    {
        return Cost;
    }

    public decimal GetDiscount()
    {
        return Discount;
    }

    public string GetNotes()
    {
        return Notes;
    }

    public int? GetMinQuantity()
    {
        return MinQuantity;
    }

    public void SetMinQuantity(int? value)
    {
        MinQuantity = value;
    }

    public int? GetMaxQuantity()
    {
        return MaxQuantity;
    }

    public void SetMaxQuantity(int? value)
    {
        MaxQuantity = value;
    }

    public int? GetReorderLevel()
    {
        return ReorderLevel;
    }

    public void SetReorderLevel(int? value)
    {
        ReorderLevel = value;
    }

    public int GetRank()
    {
        return Rank;
    }

    public void SetRank(int value)
    {
        Rank = value;
    }

    public string GetTag()
    {
        return Tag;
    }
}
