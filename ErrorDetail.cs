/// <summary>
/// Holds an id, code, optional row limit, name, ordinal, message, details and hidden flag, all set
/// together by the full constructor or left at their defaults by the empty one. The base-class
/// overrides map onto these fields: GetIdentifier returns id, GetMaxRows and SetMaxRows read and
/// write rowLimit, and GetSource and SetSource read and write parent. Neither constructor sets
/// parent; it comes only from SetParent or SetSource. SetSource casts its argument to TreeNode3, so
/// any other TreeItem throws InvalidCastException, while null passes through.
/// </summary>
public sealed class ErrorDetail : StatefulRecordBase, IValidatable
{
    internal TreeNode3 parent;
    internal int id;
    internal string code;
    internal int? rowLimit;
    internal string name;
    internal int ordinal;
    internal string message;
    internal string details;
    internal bool isHidden;

    public ErrorDetail()
    {
    }

    public ErrorDetail(int id, string code, int? rowLimit, string name, int ordinal, string message, string details, bool isHidden)
    {
        this.id = id;
        this.code = code;
        this.rowLimit = rowLimit;
        this.name = name;
        this.ordinal = ordinal;
        this.message = message;
        this.details = details;
        this.isHidden = isHidden;
    }

    public bool GetIsHidden()
    {
        return isHidden;
    }

    public int GetId()
    {
        return id;
    }

    public string GetCode()
    {
        return code;
    }

    public int? GetRowLimit()
    {
        return rowLimit;
    }

    public string GetName()
    {
        return name;
    }

    public int GetOrdinal()
    {
        return ordinal;
    }

    public string GetMessage()
    {
        return message;
    }

    public string GetDetails()
    {
        return details;
    }

    public override int GetIdentifier()
    {
        return id;
    }

    public override int? GetMaxRows()
    {
        return GetRowLimit();
    }

    public override void SetMaxRows(int? value)
    {
        rowLimit = value;
    }

    public TreeNode3 GetParent()
    {
        return parent;
    }

    public void SetParent(TreeNode3 value)
    {
        parent = value;
    }

    public override TreeItem GetSource()
    {
        return parent;
    }

    public override void SetSource(TreeItem value)
    {
        parent = (TreeNode3)value;
    }
}
