/*
 * Represents one item in a tree of budget entries, holding an amount, a second total, a tag
 * object, a grid row and an optional history array. Rollup walks the tree depth-first and sets
 * each node's amount and/or total to the sum of its children's, after first recomputing those
 * children. It returns null on success, or stops at the first error message.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Data.Common;

sealed class Node
{
    string name;
    decimal value;
    object rowId;
    bool isParent;
    TreeGridRow sheet;
    decimal[] monthBudget;
    decimal monthBudget12;
    /// <summary>
    /// GetChildren returns this list itself, so callers build the tree by adding to it directly.
    /// </summary>
    List<Node> children = new List<Node>();
    public Node(string name, decimal value, object rowId, bool isParent, TreeGridRow sheet, decimal monthBudget12)
    {
        this.name = name;
        this.value = value;
        this.rowId = rowId;
        this.isParent = isParent;
        this.sheet = sheet;
        this.monthBudget12 = monthBudget12;
    }
    public string GetName()
    {
        return name;
    }
    public decimal GetAmount()
    {
        return value;
    }

    public void SetAmount(decimal value)
    {
        this.value = value;
    }

    public object GetTag()
    {
        return rowId;
    }
    public List<Node> GetChildren() { return children; }
    public bool IsAutoReset() { return isParent; }
    public TreeGridRow GetSource() { return sheet; }
    public decimal[] GetHistory() { return monthBudget; }
    public void SetHistory(decimal[] monthBudget) { this.monthBudget = monthBudget; }
    public decimal GetTotal() { return monthBudget12; }
    public void SetTotal(decimal monthBudget12) { this.monthBudget12 = monthBudget12; }
    public String Rollup(bool calulateMonthBudget, bool calculateAnnualBudget)
    {
        //Generate new data after modification
        if (isParent)
        {
            // Auto-reset nodes are cleared first, so one with no children ends at zero for each
            // chosen figure.
            if (calculateAnnualBudget)
            {
                this.value = 0;
            }
            if (calulateMonthBudget)
            {
                this.monthBudget12 = 0;
            }
        }
        if (children.Count == 0)
        {
            return null;
        }
        if (!calulateMonthBudget && !calculateAnnualBudget)
        {
            return null;
        }
        decimal annualBudgetSum = 0;
        decimal monthBudgetSum = 0;
        try
        {
            // Each child is rolled up before it is read, so the sums use refreshed values; for
            // example, children at 10 and 5 give this node 15.
            foreach (Node child in children)
            {
                String error = child.Rollup(calulateMonthBudget, calculateAnnualBudget);
                if (error != null)
                {
                    return error;
                }
                if (calculateAnnualBudget)
                {
                    annualBudgetSum += child.GetAmount();
                }
                if (calulateMonthBudget)
                {
                    monthBudgetSum += child.GetTotal();
                }
            }

        }
        catch (OverflowException)
        {
            // Decimal addition throws OverflowException when a sum exceeds the decimal range, and
            // this turns it into a message.
            return UiText.GetOverflowError();
        }
        // Any node with children takes the sums here, whether or not it is auto-reset.
        if (calculateAnnualBudget)
        {
            this.value = annualBudgetSum;
        }
        if (calulateMonthBudget)
        {
            this.monthBudget12 = monthBudgetSum;
        }
        return null;
    }

    

}
