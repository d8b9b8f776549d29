using System;

/// <summary>
/// Result of a store call: the error code and exception of ResultBase, or the data read.
/// </summary>
internal sealed class BalanceResult : ResultBase
{
    private AmountRecord[] amounts;
    private decimal total;

    public BalanceResult(DatabaseErrorCode code, Exception error) : base(code, error)
    {
    }

    /// <summary>
    /// Creates a successful result holding the data read.
    /// </summary>
    public BalanceResult(AmountRecord[] amounts, decimal total) : base(DatabaseErrorCode.NoError, null)
    {
        this.amounts = amounts;
        this.total = total;
    }

    public AmountRecord[] GetAmounts()
    {
        return this.amounts;
    }

    public decimal GetTotal()
    {
        return this.total;
    }

    public override object GetData()
    {
        return this.amounts;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}
