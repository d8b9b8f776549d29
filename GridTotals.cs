/*
 * Keeps six decimal running totals bound to one TreeGridRow and lets a caller add another
 * instance's totals into this one. Accumulate sums them field by field. If a decimal sum
 * overflows, it marks every visible cell in the row with overflow error text instead of throwing.
 * The Get and Set pairs expose each total and the row's visibility.
 */
using System;
using System.Windows.Forms;

internal abstract class GridTotals
{
    private TreeGridRow grid;
    private decimal amount;
    private decimal paymentVoucher;
    private decimal receiptVoucher;
    private decimal contraVoucher;
    private decimal debitAmount;
    private decimal creditAmount;

    public GridTotals(TreeGridRow g)
    {
        this.grid = g;
    }

    /// <summary>
    /// The additions run in a fixed order, and those before an overflowing one stay applied, so
    /// after an overflow some totals include rhs and others do not. rhs must be non-null, since a
    /// null value would throw outside the catch.
    /// </summary>
    public void Accumulate(GridTotals rhs)
    {
        try
        {
            this.paymentVoucher += rhs.paymentVoucher;
            this.amount += rhs.amount;
            this.receiptVoucher += rhs.receiptVoucher;
            this.debitAmount += rhs.debitAmount;
            this.contraVoucher += rhs.contraVoucher;
            this.creditAmount += rhs.creditAmount;
        }
        catch (OverflowException)
        {
            // Only cells in visible columns receive the error text; cells in hidden columns are
            // left unchanged.
            foreach (DataGridViewCell cell in this.GetRow().GetCells())
            {
                if (cell.OwningColumn.Visible)
                {
                    cell.ErrorText = UiText.GetOverflowText();
                    cell.ErrorText = UiText.GetOverflowText();
                    cell.ErrorText = UiText.GetOverflowText();
                    cell.ErrorText = UiText.GetOverflowText();
                    cell.ErrorText = UiText.GetOverflowText();
                }
            }
        }
    }

    public TreeGridRow GetRow()
    {
        return this.grid;
    }

    public decimal  GetSubtotal()
    {
        return this.amount;
    }

    public void SetSubtotal(decimal value)
    {
        this.amount = value;
    }

    public decimal GetQuantity()
    {
        return this.paymentVoucher;
    }

    public void SetQuantity(decimal value)
    {
        this.paymentVoucher = value;
    }

    public decimal GetDiscount()
    {
        return this.receiptVoucher;
    }

    public void SetDiscount(decimal value)
    {
        this.receiptVoucher = value;
    }

    public decimal GetTax()
    {
        return this.contraVoucher;
    }

    public void SetTax(decimal value)
    {
        this.contraVoucher = value;
    }

    public decimal GetShipping()
    {
        return this.debitAmount;
    }

    public void SetShipping(decimal value)
    {
        this.debitAmount = value;
    }

    public decimal GetGrandTotal()
    {
        return this.creditAmount;
    }

    public void SetGrandTotal(decimal value)
    {
        this.creditAmount = value;
    }

    /// <summary>
    /// Reads and writes the row's own Visible property, so hiding these totals hides the grid row.
    /// </summary>
    public bool GetVisible()
    {
        return this.grid.Visible;
    }

    public void SetVisible(bool value)
    {
        this.grid.Visible = value;
    }
}
