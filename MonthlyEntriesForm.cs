/*
 * Shows one period's budget entries in a modal dialog and submits the edited amounts to the
 * server. ShowForPeriod loads the data, sets the form's fields and fills the tree grid, then shows
 * the dialog and returns whether a submit succeeded. Each row is either a group or an item, with a
 * reference amount and an editable amount, and every group is summed from its children. A cell
 * edit passes through parsing, validation and value-changed handling into m_actual, and the new
 * amount is summed up through the row's ancestors into the total row. Notifications from the
 * shared context trigger m_ResubmitBudget, gated by a data-version stamp, and closing asks about
 * unsaved edits and unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Keeps the loaded period, two amount dictionaries and the row maps as instance state. Every
/// reload rebuilds all rows from m_balance.
/// </summary>
public sealed class MonthlyEntriesForm : Form
{
    #region Data Members
    /// <summary>
    /// Set only after a successful submit and never cleared, so ShowForPeriod returns true if any
    /// submit during the dialog's life succeeded.
    /// </summary>
    private bool m_resultOk;
    /// <summary>
    /// The last successful server load. m_ResubmitBudget replaces it, and its IsClosed result
    /// decides whether rows are read-only.
    /// </summary>
    private PricedLineItemsMessage m_balance = null;
    /// <summary>
    /// Set by each accepted edit to the editable column and cleared by a successful submit. The
    /// closing handler prompts only while it is set.
    /// </summary>
    private bool m_changed;
    /// <summary>
    /// Fiscal year and month of the period shown. Both go into every server request, the title and
    /// the period matching of notifications.
    /// </summary>
    private int m_fiscalYear;
    private int m_budgetMonth;
    private bool m_externalBudget;
    /// <summary>
    /// Selects the matching rule in m_IsMatch, the title format and which notifications apply. When
    /// set, matching compares only years; otherwise it compares the month before m_budgetMonth.
    /// </summary>
    private bool m_isMonthly;
    /// <summary>
    /// Data version seen at the last reload. It starts at zero, so before any reload every
    /// notification passes the version check as long as the counter is above zero.
    /// </summary>
    private ulong m_databaseChangeId;
    /// <summary>
    /// Owning form, asked through CanEditNow whether editing is allowed and, for editable forms,
    /// told the total through SetAmount.
    /// </summary>
    private BudgetForm m_databaseAccessChecker;
    /// <summary>
    /// View-only forms show reference amounts for empty lines, never flag differences, hide the
    /// reference column and do not report the total.
    /// </summary>
    private bool m_viewOnly;
    /// <summary>
    /// Copied into a set on every fill and passed, with the loaded items and lines, to
    /// BudgetForm.ReleaseMatchedEntries.
    /// </summary>
    private int[] m_buildTree;
    #endregion


    #region Construction/Destruction

    /// <summary>
    /// Editable amounts, shown in the third column. The server's values are loaded only on the
    /// first fill or a forced refresh, so unsaved entries survive other refreshes.
    /// </summary>
    private Dictionary<int, decimal> m_actual = new Dictionary<int, decimal>();
    /// <summary>
    /// Reference amounts shown in the second column, replaced from the server on every fill.
    /// </summary>
    private Dictionary<int, decimal> m_basis = new Dictionary<int, decimal>();
    /// <summary>
    /// Group rows by node identifier and item rows by item identifier. Both maps are rebuilt on
    /// each fill and used to find the previously selected row after a reload.
    /// </summary>
    private Dictionary<int, TreeGridRow> m_parentRowMap = new Dictionary<int, TreeGridRow>();
    private Dictionary<int, TreeGridRow> m_childRowMap = new Dictionary<int, TreeGridRow>();
    /// <summary>
    /// Colour of an editable cell whose amount differs from the reference amount. m_fontColor
    /// restores the normal look.
    /// </summary>
    private readonly Color m_propertyOverrideColor = Color.Red;
    private readonly Color m_fontColor;
    /// <summary>
    /// The grid reuses its editing control, so this flag stops the key handlers from being attached
    /// again on each edit.
    /// </summary>
    private bool m_editHandlersAttached;
    /// <summary>
    /// Written by the editing control's KeyDown and read by its KeyPress. Starting true means no
    /// character filtering happens until the first KeyDown arrives.
    /// </summary>
    private bool m_ignoreCharacterEditEvent = true;

    // Summary row
    private TreeGridRow m_summaryRow;

    /// <summary>
    /// InitializeComponent runs first so that ForeColor already holds the designer value when it is
    /// captured. The three context subscriptions made here are removed in m_OnFormClosed, and until
    /// then notifications can reload this form.
    /// </summary>
    public MonthlyEntriesForm()
    {
        //
        // Required for Windows Form Designer support
        //
        InitializeComponent();
        AppContext.SubscribeItem(m_OnBudgetUpdated);
        AppContext.SubscribeNode(m_OnDatabaseChanged);
        AppContext.SubscribeResult(m_OnForceBudgetSubmit);
        m_fontColor = ForeColor;
    }

    #endregion

    #region Event Routing
    /// <summary>
    /// Reloads stamp m_databaseChangeId with the current counter. Notifications arriving before the
    /// counter moves past that stamp are therefore dropped, so one change does not trigger repeated
    /// reloads.
    /// </summary>
    private bool m_IsUserModified()
    {
        // Example: with a stamp of 7, a counter still at 7 returns false, and once the counter
        // reaches 8 notifications pass again.
        if (m_databaseChangeId >= AppContext.GetDataVersion())
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Read-only events only reach yearly forms, and the others only reach monthly ones. A reload
    /// then needs either the preceding period or this form's own year (and month).
    /// </summary>
    private void m_OnForceBudgetSubmit(ValidationRule f_event)
    {
        // The version check runs first, so a notification that arrives right after this form's own
        // reload is dropped before any period matching.
        if (!m_IsUserModified())
        {
            return;
        }

        // Read-only events apply only when m_isMonthly is set. The period must then be the prior
        // fiscal year by m_IsMatch, or the event's first value must equal m_fiscalYear.
        if (f_event.GetIsReadOnly())
        {
            if (!m_isMonthly)
            {
                return;
            }

            if (m_IsMatch(f_event.GetMinLength(), f_event.GetMaxLength()))
            {
                m_ResubmitBudget();
                return;
            }

            // Only the year is compared here, and the second value is ignored in this branch.
            if (f_event.GetMinLength() == m_fiscalYear)
            {
                m_ResubmitBudget();
            }
        }
        else
        {
            // Other events apply only when m_isMonthly is clear. Example: for fiscal year 2024 and
            // month 5, an event carrying 2024 and 4 matches through m_IsMatch, and 2024 and 5
            // matches the form's own period.
            if (m_isMonthly)
            {
                return;
            }

            if (m_IsMatch(f_event.GetMinLength(), f_event.GetMaxLength()))
            {
                m_ResubmitBudget();
                return;
            }

            if (f_event.GetMinLength() == m_fiscalYear 
                && f_event.GetMaxLength() == m_budgetMonth)
            {
                m_ResubmitBudget();
            }
        }
    }

    // On database changed
    private void m_OnDatabaseChanged(AuditEntry e)
    {
        // Only posted, non-deleted entries are considered, and these two checks come before the
        // version check.
        if (!e.GetIsPosted())
        {
            return;
        }

        if (e.GetIsDeleted())
        {
            return;
        }

        if (!m_IsUserModified())
        {
            return;
        }

        // An entry whose start or end date falls in the matching period triggers one reload. The
        // return prevents a second reload when both dates match.
        if (m_IsMatch(e.GetStartDate().Year, e.GetStartDate().Month))
        {
            m_ResubmitBudget();
            return;
        }

        if (m_IsMatch(e.GetEndDate().Year, e.GetEndDate().Month))
        {
            m_ResubmitBudget();
        }
    }

    /// <summary>
    /// Only cascading updates are considered. The ascending flag picks yearly versus monthly forms
    /// in the same way as the force-submit handler.
    /// </summary>
    private void m_OnBudgetUpdated(SortOptions e)
    {
        if (!e.GetCascade())
        {
            return;
        }

        if (!m_IsUserModified())
        {
            return;
        }

        if (e.GetAscending())
        {
            if (!m_isMonthly)
            {
                return;
            }

            // Unlike the force-submit handler there is no own-period fallback, so only m_IsMatch
            // can trigger the reload here.
            if (m_IsMatch(e.GetOffset(), e.GetLimit()))
            {
                m_ResubmitBudget();
            }

            return;
        }

        if (m_isMonthly)
        {
            return;
        }

        if (m_IsMatch(e.GetOffset(), e.GetLimit()))
        {
            m_ResubmitBudget();
        }
    }

    /// <summary>
    /// A yearly form matches the prior fiscal year. A monthly form matches the month just before
    /// its own, e.g. fiscal year 2024 and month 1 match 2023 and 12. AddMonths handles the year
    /// rollover.
    /// </summary>
    private bool m_IsMatch(int year, int month)
    {
        // With m_isMonthly set only the year is compared and the month is ignored, e.g. fiscal
        // year 2024 matches any event with year 2023.
        if (m_isMonthly)
        {
            if (year == (m_fiscalYear - 1))
            {
                return true;
            }
            return false;
        }
        // Otherwise the month before m_budgetMonth is computed, e.g. 2024 and 3 give 2024-02-01,
        // which matches year 2024 and month 2.
        DateTime moveTo = new DateTime(m_fiscalYear, m_budgetMonth, 1);
        moveTo = moveTo.AddMonths(-1);
        if (moveTo.Year == year
            && moveTo.Month == month)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns null for a missing cell, an empty value or a value that is not a decimal, such as
    /// text left over after parsing failed.
    /// </summary>
    private decimal? m_GetCellValue(DataGridViewRow row, int col)
    {
        DataGridViewCell cell = row.Cells[col];
        if (cell == null)
            return null;
        Object o = cell.Value;
        if (o == null)
            return null;

        if (!(o is decimal))
            return null;

        return (decimal)o;
    }
    /// <summary>
    /// A missing or non-decimal value on either side counts as a match, so empty rows are never
    /// flagged.
    /// </summary>
    private bool m_PropertyMatch(DataGridViewRow row)
    {
        decimal? actual = m_GetCellValue(row, m_actualColumn.Index);
        if (actual == null)
            return true;

        decimal? budget = m_GetCellValue(row, m_roundedColumn.Index);
        if (budget == null)
            return true;

        // Decimal equality ignores scale, so 5.0 and 5.00 count as equal and are not flagged.
        return (actual == budget);
    }

    /// <summary>
    /// Flags the editable amount in red with a tooltip when it differs from the reference amount.
    /// View-only forms never flag.
    /// </summary>
    private void m_UpdateRoundedBasis(DataGridViewRow row)
    {
        // Called again whenever a row's amounts change, so the colour follows the latest values.
        DataGridViewCell cell = row.Cells[m_roundedColumn.Index];
        if (m_viewOnly || m_PropertyMatch(row))
        {
            cell.Style.ForeColor = m_fontColor;
            cell.ToolTipText = null;
        }
        else
        {
            cell.Style.ForeColor = m_propertyOverrideColor;
            cell.ToolTipText = UiText.AmountDiffersToolTip();
        }
    }

    /// <summary>
    /// Adds one group's rows depth first. Child groups are built and summed recursively before this
    /// group's own items, and a hidden node or item is skipped along with everything below it. Each
    /// row is tagged with its source object, which later handlers use to tell groups, items and the
    /// summary row apart.
    /// </summary>
    private void m_buildRowItems(TreeGridRow row, ReportNode f_row)
    {
        if (f_row.GetChildren11() == null)
        {
            return;
        }

        foreach (ReportNode child in f_row.GetChildren11())
        {
            if (child.GetIsHidden() == true)
                continue;
            TreeGridRow item = row.GetChildRows().AddTextRow(child.GetName());
            item.SetImageIndex(0);
            item.Tag = child;
            item.SetMarked(false);
            // Rows follow the period's closed state. The grid-wide ReadOnly set later in
            // m_fill_tree can still lock everything.
            if (!m_balance.IsClosed())
            {
                item.ReadOnly = false;
            }
            else
            {
                item.ReadOnly = true;
            }


            m_parentRowMap[child.GetIdentifier()] = item;

            // The group row has no sums yet, so this only resets its colour. m_RecomputeColumns
            // checks it again once its children exist.
            m_UpdateRoundedBasis(item);
            m_buildRowItems(item, child);
        }

        foreach (ItemDetails adjustment in f_row.GetItems())
        {
            if (adjustment.GetIsHidden() == true)
                continue;
            decimal parentValue = 0;
            // TryGetValue leaves 0 when no reference amount exists, so such a line shows 0.
            m_basis.TryGetValue(adjustment.GetNumber(), out parentValue);

            decimal childValue = 0;
            // When no entry exists and the form is editable, the line shows 0 and m_actual gets no
            // entry for it, so a submit does not send that line.
            bool set = m_actual.TryGetValue(adjustment.GetNumber(), out childValue);
            // In view-only mode a line with no entered amount shows the reference amount. That
            // value is also stored in m_actual, so a later submit includes it.
            if (!set && m_viewOnly)
            {
                childValue = parentValue;
                m_actual[adjustment.GetNumber()] = childValue;
            }

            // Column order is label, reference amount from m_basis, editable amount from m_actual.
            TreeGridRow item = row.GetChildRows().AddValuesRow(new object[] { 
                adjustment.GetLabel(), 
                parentValue, 
                childValue});
            item.Tag = adjustment;
            item.SetImageIndex(2);
            
            if (false == m_balance.IsClosed())
            {
                item.ReadOnly = false;
            }
            else
            {
                item.ReadOnly = true;
            }
        

            m_childRowMap[adjustment.GetIdentifier()] = item;
            m_UpdateRoundedBasis(item);
        }

        // Called without recursion. The parent's own call sums this row once all siblings exist,
        // and the summary is computed once at the end of filling.
        m_RecomputeColumns(row, false);
    }

    /// <summary>
    /// Each title template takes one argument: the year alone when m_isMonthly is set, otherwise
    /// the month name and year formatted together.
    /// </summary>
    private void m_updateTitle()
    {
        String caption = null;
        if (m_viewOnly)
        {
            if (m_externalBudget)
            {
                caption = UiText.MonthlyEntriesExternalViewTitle();
            }
            else
            {
                caption = UiText.MonthlyEntriesViewTitle();
            }
        }
        else
        {
            if (m_externalBudget)
            {
                caption = UiText.ExternalBudgetEditTitleFormat();
            }
            else
            {
                caption = UiText.BudgetEditTitleFormat();
            }
        }

        if (m_isMonthly)
        {
            caption = string.Format(caption, m_fiscalYear.ToString());
        }
        else
        {
            caption = string.Format(caption, string.Format(UiText.PeriodYearFormat(), DateComboHelper.GetMonthName(m_budgetMonth), m_fiscalYear.ToString()));
        }
        Text = caption;
    }

    /// <summary>
    /// With refresh false this is the first fill and also sets up the title, columns and edit mode.
    /// On a refresh the editable amounts are reloaded from the server only when balanceRefresh is
    /// set. Otherwise the user's unsaved entries in m_actual are kept, while reference amounts are
    /// always reloaded.
    /// </summary>
    private void m_fill_tree(bool refresh, bool balanceRefresh)
    {
        if (!refresh)
        {
            m_updateTitle();

            // Programmatic sort mode lets m_OnColumnHeaderMouseClick sort these columns itself,
            // overriding the designer's NotSortable setting.
            m_budgetParentColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            m_actualColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            m_roundedColumn.SortMode = DataGridViewColumnSortMode.Programmatic;
            m_actualColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
            m_roundedColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
            // The designer makes both amount columns read-only. They are opened here, and
            // m_EditingControlShowing then decides per cell whether typing is allowed.
            m_actualColumn.ReadOnly = false;
            m_roundedColumn.ReadOnly = false;

            // Replaces the designer's EditProgrammatically so that a cell enters edit mode as soon
            // as it is selected.
            m_saveTree.EditMode = DataGridViewEditMode.EditOnEnter;
        }

        // At this point we should have everything loaded, fill in our actual parameter fields first from our base record
        if (!refresh || balanceRefresh)
        {
            // Clearing first drops entries the server no longer returns, which overwriting by key
            // alone would keep.
            m_actual.Clear();
            foreach (AmountRecord item in m_balance.GetRates())
            {
                m_actual[item.GetId()] = (decimal)item.GetAmount();
            }

        }

        // Reference amounts are always replaced, even when unsaved edits are kept.
        m_basis.Clear();
        foreach (AmountRecord item in m_balance.GetDiscounts())
        {
            m_basis[item.GetId()] = (decimal)item.GetAmount();
        }

        // Row maps are rebuilt on every fill, because the rows are recreated and the old
        // TreeGridRow objects are discarded.
        var parentRows = new HashSet<int>(m_buildTree);
        
        BudgetForm.ReleaseMatchedEntries(parentRows, m_balance.GetItems(), m_balance.GetLines());

        // Build out the root node
        m_childRowMap.Clear();
        m_parentRowMap.Clear();
        // Clearing the root rows also removes the old summary row, and a new one is added below.
        m_saveTree.GetRootRows().Clear();
        // Top-level groups come first, each with its subtree, followed by top-level items that
        // belong to no group.
        foreach (ReportNode node in m_balance.GetItems())
        {
            if (node.GetIsHidden() == true)
                continue;
            TreeGridRow nodeRow = m_saveTree.GetRootRows().AddTextRow(node.GetName());

            nodeRow.SetImageIndex(0); // Budget Item
            nodeRow.Tag = node;
            nodeRow.SetMarked(false);
            if (!m_balance.IsClosed())
            {
                nodeRow.ReadOnly = false;
            }
            else
            {
                nodeRow.ReadOnly = true;
            }

            m_parentRowMap[node.GetIdentifier()] = nodeRow;


            m_UpdateRoundedBasis(nodeRow);
            m_buildRowItems(nodeRow, node);
        }

        foreach (ItemDetails template in m_balance.GetLines())
        {
            if (template.GetIsHidden() == true)
                continue;
            decimal parentValue = 0;
            m_basis.TryGetValue(template.GetNumber(), out parentValue);

            decimal childValue = 0;
            bool set = m_actual.TryGetValue(template.GetNumber(), out childValue);
            if (!set && m_viewOnly)
            {
                childValue = parentValue;
                m_actual[template.GetNumber()] = childValue;
            }

            TreeGridRow item = m_saveTree.GetRootRows().AddValuesRow(new object[] { 
                    template.GetLabel(), 
                    parentValue, 
                    childValue});
            item.Tag = template;
            item.SetImageIndex(2);
            if (false == m_balance.IsClosed())
            {
                item.ReadOnly = false;
            }
            else
            {
                item.ReadOnly = true;
            }

            m_childRowMap[template.GetIdentifier()] = item;

            m_UpdateRoundedBasis(item);
        }

        // A closed period, or an owner that cannot edit now, hides the submit button and locks the
        // grid.
        if (m_balance.IsClosed() || false == m_databaseAccessChecker.CanEditNow())
        {
            m_submitBudget.Visible = false;
            m_saveTree.ReadOnly = true;
        }
        else
        {
            m_submitBudget.Visible = true;
            m_saveTree.ReadOnly = false;
        }

        // The grid is expanded before the summary row is appended, so the summary stays the last
        // row.
        m_saveTree.ExpandAll();

        // The zero placeholders are decimals, so the casts in the summing methods succeed before
        // the first sum is written.
        m_summaryRow = m_saveTree.GetRootRows().AddValuesRow(new object[] { 
            UiText.TotalRowLabel(),
            (decimal)0,
            (decimal)0});

        m_summaryRow.Tag = null;
        m_summaryRow.SetImageIndex(3);

        // The row is marked editable, but its editing box is made read-only and value changes on
        // it are ignored, so the total cannot be typed over.
        m_summaryRow.ReadOnly = false;

        m_ComputeSummaryRow();

        // Reads the total of the editable column. After an overflow this is the 0 written by
        // m_ComputeSummaryRow.
        decimal total = (decimal)m_summaryRow.GetCells()[m_roundedColumn.Index].Value;
        // Only an editable form reports its total back to the owning form.
        if (!m_viewOnly)
        {
            m_databaseAccessChecker.SetAmount(total);
        }

        if (m_viewOnly)
        {
            // The reference column is hidden for view-only forms, where empty lines already show
            // the reference amount in the editable column.
            m_actualColumn.Visible = false;
        }
    }

    /// <summary>
    /// Totals only the top-level rows. Each of them already holds the sum of its own subtree, so
    /// adding deeper rows would count amounts twice.
    /// </summary>
    private void m_ComputeSummaryRow()
    {

        // The (decimal) casts require every root row to hold decimals. Group rows get them from
        // m_buildRowItems, and item rows get them when they are created.
        decimal actual = 0;
        decimal ratioApplied = 0;
        try
        {
            foreach (TreeGridRow item in m_saveTree.GetRootRows())
            {
                // Compared as object so that the check is by reference, whatever operator the row
                // type defines.
                if ((object)item != (object)m_summaryRow)
                {
                    decimal _actual = (decimal)item.GetCells()[m_actualColumn.Index].Value;
                    decimal _ratioAmount = (decimal)item.GetCells()[m_roundedColumn.Index].Value;
                    // Decimal addition throws OverflowException instead of wrapping around. The
                    // catch below then writes zero totals and puts error text on both cells.
                    actual += _actual;
                    ratioApplied += _ratioAmount;
                }
            }

            m_summaryRow.GetCells()[m_actualColumn.Index].ErrorText = null;
            m_summaryRow.GetCells()[m_roundedColumn.Index].ErrorText = null;
            m_summaryRow.GetCells()[m_actualColumn.Index].Value = actual;
            m_summaryRow.GetCells()[m_roundedColumn.Index].Value = ratioApplied;
        }
        catch (OverflowException )
        {
            m_summaryRow.GetCells()[m_actualColumn.Index].Value = (decimal)0.0;
            m_summaryRow.GetCells()[m_roundedColumn.Index].Value = (decimal)0.0;
            m_summaryRow.GetCells()[m_actualColumn.Index].ErrorText = UiText.AmountOverflowError();
            m_summaryRow.GetCells()[m_roundedColumn.Index].ErrorText = UiText.AmountOverflowError();
        }

        // Recolours the total when its two sums differ.
        m_UpdateRoundedBasis(m_summaryRow);
    }

    /// <summary>
    /// Sums the direct children of a row into that row's two amount columns. With recursiveCall the
    /// sums go up through every ancestor, and reaching the top also recomputes the summary row.
    /// Child rows must already hold final values, which is why row building sums only after its
    /// children are built.
    /// </summary>
    private void m_RecomputeColumns(TreeGridRow row, bool recursiveCall)
    {
        // Reaching the root, or the null parent of a top-level row, ends the climb. Only a
        // recursive call then recomputes the total, because the fill computes it once itself.
        if (row == null || (object)row == (object)m_saveTree.GetRootRow())
        {
            if (recursiveCall)
            {
                m_ComputeSummaryRow();
            }
            return;
        }

        decimal actual = 0;
        decimal rounded = 0;
        try
        {
            // Example: children holding 10 and 0 in the reference column and 10 and 5 in the
            // editable column give this row 10 and 15, and the row is flagged red.
            foreach (TreeGridRow child in row.GetChildRows())
            {
                decimal _actual = (decimal)child.GetCells()[m_actualColumn.Index].Value;
                decimal _ratioAmount = (decimal)child.GetCells()[m_roundedColumn.Index].Value;
                actual += _actual;
                rounded += _ratioAmount;
            }

            row.GetCells()[m_actualColumn.Index].ErrorText = null;
            row.GetCells()[m_roundedColumn.Index].ErrorText = null;
            row.GetCells()[m_actualColumn.Index].Value = actual;
            row.GetCells()[m_roundedColumn.Index].Value = rounded;
            m_UpdateRoundedBasis(row);
            // The climb sits inside the try, so an overflow at this level leaves the ancestors and
            // the total unchanged.
            if (recursiveCall)
            {
                m_RecomputeColumns(row.GetParentRow(), true);
            }
        }
        catch (OverflowException)
        {
            // On overflow the previous sums stay in place, and only the error text marks the row.
            row.GetCells()[m_actualColumn.Index].ErrorText = UiText.AmountOverflowError();
            row.GetCells()[m_roundedColumn.Index].ErrorText = UiText.AmountOverflowError();
        }
    }
    #endregion


    #region Static Functions
    // Returns true if we made the change
    public static bool ShowForPeriod(int fiscalYear, int budgetMonth, bool isMonthlyBudget, bool isExternalBudget, BudgetForm databaseAccessChecker, bool viewOnly, int[] buildTree)
    {
        // Loads the period's data before any form exists. The last argument asks for read-only
        // data when the owner cannot edit now, and a failed load shows the error and returns false
        // without opening the dialog.
        PricedLineItemsMessage error = DelegateBridge.ConvertTaggedBlockToPricedLineItemsMessage(new TaggedBlock(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), fiscalYear, budgetMonth, isExternalBudget, isMonthlyBudget, !databaseAccessChecker.CanEditNow()));
        if (error.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(error.GetDescription());
            return false;
        }

        // The closed and active states only show information. The dialog still opens, and in a
        // closed period all rows are read-only.
        if (error.IsClosed())
        {
            if (error.GetReference() != null)
            {
                AppContext.ShowInfo(string.Format(UiText.MonthlyEntriesClosedFormat(), error.GetReference()));
            }
        }

        if (error.IsActive())
        {
            AppContext.ShowInfo(UiText.MonthlyEntriesActiveInfo());
        }

        // All fields must be set before m_fill_tree, which reads every one of them.
        using (MonthlyEntriesForm selector = new MonthlyEntriesForm())
        {
            selector.m_fiscalYear = fiscalYear;
            selector.m_budgetMonth = budgetMonth;
            selector.m_isMonthly = isMonthlyBudget;
            selector.m_externalBudget = isExternalBudget;
            selector.m_balance = error;
            selector.m_databaseAccessChecker = databaseAccessChecker;
            selector.m_viewOnly = viewOnly;
            selector.m_buildTree = buildTree;

            selector.m_fill_tree(false, true);
            // ShowDialog blocks until the form closes. The using block then disposes the form, and
            // m_resultOk reflects any successful submit.
            selector.ShowDialog();
            return selector.m_resultOk;
        }
    }
    #endregion

    #region Event Sinks 
    #region Data
    /// <summary>
    /// Closing goes through m_OnFormClosing, so unsaved edits still prompt.
    /// </summary>
    private void m_OnResetClicked(object sender, EventArgs e)
    {
        Close();
    }
    #endregion

    #region Update
    /// <summary>
    /// With ignoreWarning set, the user is asked to confirm first. A false argument submits without
    /// asking, which is how the closing prompt's Yes path avoids a second question. Every entry in
    /// m_actual is sent, not only edited ones.
    /// </summary>
    private bool m_OnApplyClicked(bool ignoreWarning)
    {
        String txt;
        if (ignoreWarning)
        {
            txt = null;
            if (m_isMonthly)
            {
                txt = string.Format(UiText.ConfirmApplyBudgetFormat(), m_fiscalYear.ToString());
            }
            else
            {
                txt = string.Format(UiText.ConfirmApplyBudgetFormat(), string.Format(UiText.PeriodYearFormat(), DateComboHelper.GetMonthName(m_budgetMonth), m_fiscalYear.ToString()));
            }

            if (AppContext.AskYesNo(txt) != System.Windows.Forms.DialogResult.Yes)
            {
                return false;
            }
        }

        // Entries that were copied from reference amounts in view-only mode are part of this list.
        List<AmountRecord> buildList = new List<AmountRecord>();
        foreach (KeyValuePair<int, decimal> predicate in m_actual)
        {
            buildList.Add(new AmountRecord(predicate.Key, predicate.Value));
        }

        // The final argument is true only for view-only forms of an external budget. A failed
        // submit shows the error and leaves m_changed set, so closing still prompts.
        ErrorResult error = DelegateBridge.ConvertRecordRequestToErrorResult(new RecordRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), m_fiscalYear, m_budgetMonth, m_externalBudget, m_isMonthly, buildList.ToArray(), m_viewOnly && m_externalBudget));
        if (error.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(error.GetDescription());
            return false;
        }

        // Clearing m_changed stops the closing handler from prompting again after a successful
        // submit. m_resultOk becomes the return value of ShowForPeriod.
        m_resultOk = true;
        m_changed = false;
        // Tells other views that this period changed, after the save has succeeded.
        AppContext.NotifyViewState(m_fiscalYear, m_budgetMonth, m_isMonthly, m_externalBudget);

        AppContext.ShowInfo(UiText.MonthlyEntriesSaved());

        return true;
    }

    private void m_OnSubmitClicked(object sender, EventArgs e)
    {
        // The form closes only after a confirmed and successful submit. A declined prompt or a
        // server error keeps it open.
        if (m_OnApplyClicked(true))
        {
            Close();
        }
    }

    private void m_OnExpandClicked(object sender, EventArgs e)
    {
        m_ExpandAll();
    }

    /// <summary>
    /// The change stamp is taken before the reload so that the notifications it causes are ignored.
    /// A closed period reloads the editable amounts as well. Otherwise unsaved entries survive the
    /// refresh.
    /// </summary>
    private void m_ResubmitBudget()
    {
        m_databaseChangeId = AppContext.GetDataVersion();
        // closed comes from the data loaded before this reload. A closed period, or an owner that
        // cannot edit now, requests read-only data.
        bool closed = m_balance.IsClosed();
        bool readOnly = false;
        if (!m_databaseAccessChecker.CanEditNow() || closed)
        {
            readOnly = true;
        }

        PricedLineItemsMessage error = DelegateBridge.ConvertTaggedBlockToPricedLineItemsMessage(new TaggedBlock(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), m_fiscalYear, m_budgetMonth, m_externalBudget, m_isMonthly, readOnly));
        if (error.GetMode() != ResultCode.Success)
        {
            // On failure the previous data and rows stay as they were.
            AppContext.ShowError(error.GetDescription());
            return;
        }

        m_balance = error;

        // Rows are rebuilt, so the current cell is remembered by key and found again in the new
        // maps. Key -1 stands for the summary row, which has no tag.
        SelectedRowKey selected = null;
        // Only a real cell position is remembered, and a current cell with a negative index is
        // skipped.
        if (m_saveTree.GetCurrentCell() != null && m_saveTree.GetCurrentCell().ColumnIndex >= 0 && m_saveTree.GetCurrentCell().RowIndex >= 0)
        {
            ReportNode curNode = m_saveTree.GetCurrentCell().OwningRow.Tag as ReportNode;
            if (curNode != null)
            {
                selected = new SelectedRowKey();
                selected.IsGroupRow = true;
                selected.RowKey = curNode.GetIdentifier();
            }
            else
            {
                ItemDetails adj = m_saveTree.GetCurrentCell().OwningRow.Tag as ItemDetails;
                if (adj != null)
                {
                    selected = new SelectedRowKey();
                    selected.IsGroupRow = false;
                    selected.RowKey = adj.GetIdentifier();
                }
                else if ((object)m_saveTree.GetCurrentCell().OwningRow == (object)m_summaryRow)
                {
                    selected = new SelectedRowKey();
                    selected.IsGroupRow = false;
                    selected.RowKey = -1;
                }
            }
        }

        bool recomputeTotal = false;
        if (closed)
        {
            recomputeTotal = true;
        }

        m_fill_tree(true, recomputeTotal);
        if (selected != null)
        {
            TreeGridRow newRow = null;
            if (selected.IsGroupRow)
            {
                // TryGetValue leaves null when the key is gone, which drops the selection.
                m_parentRowMap.TryGetValue(selected.RowKey, out newRow);
            }
            else if (selected.RowKey < 0)
            {
                newRow = m_summaryRow;
            }
            else
            {
                m_childRowMap.TryGetValue(selected.RowKey, out newRow);
            }

            if (newRow != null)
            {
                // Nothing is selected if the row no longer exists or is hidden after the reload.
                m_saveTree.SetCurrentCell(newRow.GetCells()[0]);
            }
        }
    }

    /// <summary>
    /// The toolbar refresh reloads at once, without the data-version check the notification
    /// handlers use.
    /// </summary>
    private void m_OnNewClicked(object sender, EventArgs e)
    {
        m_ResubmitBudget();
    }
    #endregion

    #region Clipboard Copy/Print/Find
    private void m_Find()
    {
        GridFinder.Show(m_saveTree);
    }

    private void m_Print()
    {
        AppContext.PrintGrid(m_saveTree, Text);
    }

    private void m_CopyToClipboard()
    {
        ClipboardHelper.CopyGrid(m_saveTree, Text);
    }

    private void m_ExpandAll()
    {
        m_saveTree.ExpandAll();
    }

    private void m_CollapseAll()
    {
        m_saveTree.CollapseAll();
    }

    private void m_PrintPreview()
    {
        AppContext.PrintGridPreview(m_saveTree, Text);
    }

    private void m_OnFindClicked(object sender, EventArgs e)
    {
        m_Find();
    }

    private void m_OnCollapseClicked(object sender, EventArgs e)
    {
        m_CollapseAll();
    }

    private void m_OnCopyClicked(object sender, EventArgs e)
    {
        m_CopyToClipboard();
    }

    private void m_OnPrintClicked(object sender, EventArgs e)
    {
        m_Print();
    }

    private void m_OnPrintPreviewClicked(object sender, EventArgs e)
    {
        m_PrintPreview();
    }

    private void m_OnGridKeyDown(object sender, KeyEventArgs e)
    {
        // Each key combination is checked by its own if, so the checks are independent. Ctrl+X
        // copies the grid rather than cutting it.
        if (e.KeyCode == Keys.F5)
        {
            m_ResubmitBudget();
        }
        if (e.Control && e.KeyCode == Keys.F)
        {
            m_Find();
        }
        if (e.Control && e.KeyCode == Keys.P)
        {
            m_Print();
        }
        if (e.Control && e.KeyCode == Keys.X)
        {
            m_CopyToClipboard();
        }
        if (e.Control && e.KeyValue == 187)
        {
            m_ExpandAll();
        }
        if (e.Control && e.KeyValue == 189)
        {
            m_CollapseAll();
        }
    }

    private void m_OnColumnHeaderMouseClick(object sender, DataGridViewCellMouseEventArgs e)
    {
        // A negative column index is ignored.
        if (e.ColumnIndex < 0)
        {
            return;
        }

        // CatalogPickerForm.SortGridByColumn does the sort, and this method only restores the
        // summary row's position afterwards.
        DataGridViewColumn column = m_saveTree.Columns[e.ColumnIndex];
        CatalogPickerForm.SortGridByColumn(m_saveTree, column);
        // The programmatic sort also moves the summary row, so it is taken out and appended again
        // to keep it last. Its cached index is cleared first so the grid does not treat it as
        // still placed.
        m_saveTree.GetRootRows().Remove(m_summaryRow);
        m_summaryRow.SetCachedIndex(-1);
        m_saveTree.GetRootRows().Add(m_summaryRow);
    }
    #endregion
    #endregion

    #region Cell Changes

    /// <summary>
    /// The grid reuses one editing control, so the key handlers are attached only once, guarded by
    /// the flag. Only item rows in the editable amount column accept typing. Group rows and the
    /// summary row get a read-only text box.
    /// </summary>
    private void m_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        if (!m_editHandlersAttached)
        {
            // The anonymous KeyDown handler records whether the key is a control key, so the
            // KeyPress that follows skips filtering for it.
            e.Control.KeyDown += new KeyEventHandler(
                delegate(Object o, KeyEventArgs kE)
                {
                    m_ignoreCharacterEditEvent = AppContext.IsControlKey(kE);
                }
                );
            e.Control.KeyPress += new KeyPressEventHandler(m_EditItemKeyDown);
            m_editHandlersAttached = true;
        }

        // The decision uses the grid's current cell, because this event carries no row or column
        // index.
        Object tag = m_saveTree.GetCurrentCell().OwningRow.Tag;
        // A null tag marks the summary row.
        if (tag == null)
        {
            ((TextBox)e.Control).ReadOnly = true;
            return;
        }
        else
        {
            ItemDetails item = tag as ItemDetails;
            // Only item rows in the editable amount column get a writable box. Group rows and the
            // other columns stay read-only.
            if (item != null && m_saveTree.GetCurrentCell().ColumnIndex == m_roundedColumn.Index)
            {
                ((TextBox)e.Control).ReadOnly = false;
                return;
            }
            else
            {
                ((TextBox)e.Control).ReadOnly = true;
            }
        }
    }

    /// <summary>
    /// Characters are filtered only when the preceding KeyDown did not mark the keystroke to be
    /// ignored.
    /// </summary>
    private void m_EditItemKeyDown(object sender, KeyPressEventArgs e)
    {
        if (m_ignoreCharacterEditEvent == true)
            return;

        // Setting Handled drops the character, so the box only receives characters that
        // IsDecimalChar accepts.
        if (!AppContext.IsDecimalChar(e.KeyChar))
            e.Handled = true;
    }

    /// <summary>
    /// Turns typed text into a decimal so the cell stores a decimal. The value-changed handler
    /// ignores anything else.
    /// </summary>
    private void m_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
    {
        // Only string input to the editable column is converted, and other columns keep the grid's
        // default parsing.
        if (e.ColumnIndex == m_roundedColumn.Index)
        {
            if (e.Value == null)
                return;

            if (!(e.Value is string))
                return;

            decimal num = 0;
            // When TryParseDecimal fails the value stays a string, which m_CellValueChanged
            // ignores.
            if (AppContext.TryParseDecimal(e.Value.ToString(), out num))
            {
                e.Value = num;
                e.ParsingApplied = true;
            }
        }
    }
    /// <summary>
    /// Cancelling keeps the cell in edit mode until the text parses.
    /// </summary>
    private void m_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        if (e.ColumnIndex == m_roundedColumn.Index)
        {
            // EditedFormattedValue is the text still being edited, not the committed value. Text
            // such as 12a cancels the commit and shows an error.
            DataGridViewCell cell = m_saveTree.GetRows()[e.RowIndex].Cells[e.ColumnIndex];
            Object _formatObject = cell.EditedFormattedValue;
            // A null edited value passes without a check.
            if (_formatObject == null)
            {
                return;
            }

            String _formatString = _formatObject.ToString();
            decimal _decimal = 0;
            if (!AppContext.TryParseDecimal(_formatString, out _decimal))
            {
                e.Cancel = true;
                AppContext.ShowError(UiText.InvalidDecimalError());
            }
        }
    }

    /// <summary>
    /// Only edits to the editable column of item rows are recorded. The parent chain and the
    /// summary are then resummed, and the form is marked as changed for the closing prompt.
    /// </summary>
    private void m_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Negative indices come from header positions and are ignored.
        if (e.RowIndex < 0 || e.ColumnIndex < 0)
            return;

        if (e.ColumnIndex != m_roundedColumn.Index)
            return;

        DataGridViewRow row = m_saveTree.GetRows()[e.RowIndex];

        Object tag = row.Tag;
        // A null tag is the summary row and a ReportNode tag is a group row. Writes that the
        // summing methods make to those rows stop at these checks.
        if (tag == null)
        {
            return;
        }

        ItemDetails child = tag as ItemDetails;
        if (child == null)
        {
            return;
        }

        Object val = row.Cells[e.ColumnIndex].Value;
        if (val == null)
        {
            return;
        }

        if (!(val is decimal))
        {
            return;
        }

        decimal value = (decimal)val;
        // Stored under the item identifier, so each edit replaces the earlier entry for the same
        // item.
        m_actual[child.GetIdentifier()] = value;

        // Starts at the parent because the edited row is a leaf, and the climb ends with the
        // total.
        m_RecomputeColumns(((TreeGridRow)row).GetParentRow(), true);

        // Recolours the edited row now that its value is stored.
        m_UpdateRoundedBasis(row);
        m_changed = true;

    }
    #endregion

    /// <summary>
    /// Cancel keeps the form open. Yes submits and keeps the form open if the submit fails. Any
    /// other answer closes and discards the edits.
    /// </summary>
    private void m_OnFormClosing(object sender, FormClosingEventArgs e)
    {
        // With no unsaved change the form closes without asking.
        if (m_changed)
        {

            DialogResult result = AppContext.AskYesNoCancel(UiText.MonthlyEntriesSaveQuestion());
            if (result == System.Windows.Forms.DialogResult.Cancel)
            {
                e.Cancel = true;
                return;
            }
            else if (result == System.Windows.Forms.DialogResult.Yes)
            {
                // False skips the confirmation, since the user has just answered Yes.
                if (m_OnApplyClicked(false))
                {
                    e.Cancel = false;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                // Discarding leaves m_resultOk as it was, so an earlier successful submit still
                // counts.
                e.Cancel = false;
            }
        }
    }

    /// <summary>
    /// These unsubscribe exactly the handlers added in the constructor. Without them the shared
    /// context would keep calling into a closed form.
    /// </summary>
    private void m_OnFormClosed(object sender, FormClosedEventArgs e)
    {
        // Sends a status request for this period on close, and its result is not read.
        DelegateBridge.ConvertStatusRequestToKeyedTextEntry(new StatusRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), m_fiscalYear, m_budgetMonth, m_externalBudget, m_isMonthly));
        AppContext.UnsubscribeItem(m_OnBudgetUpdated);
        AppContext.UnsubscribeNode(m_OnDatabaseChanged);
        AppContext.UnsubscribeResult(m_OnForceBudgetSubmit);
    }

    #region Destruction
    /// <summary>
    /// Disposes the designer container, which holds the image list, and then the form itself.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    private IContainer components;
    private TableLayoutPanel m_tableLayoutPanel;
    private Panel m_buttonPanel;
    private Panel m_gridPanel;
    private ToolStrip m_toolStrip;
    /// <summary>
    /// Tree grid whose root rows hold the top-level groups, the top-level items and, last, the
    /// summary row.
    /// </summary>
    private RecordGrid m_saveTree;
    private ImageList m_imageList;
    private Button m_closeButton;
    private Button m_submitBudget;
    private NameColumn m_budgetParentColumn;
    /// <summary>
    /// Holds the reference amounts. m_PropertyMatch reads it as the reference side, and view-only
    /// forms hide it.
    /// </summary>
    private DataGridViewTextBoxColumn m_actualColumn;
    /// <summary>
    /// Holds the editable amounts, and it is the only column whose edits reach m_actual.
    /// </summary>
    private DataGridViewTextBoxColumn m_roundedColumn;
    private ToolStripButton m_refreshButton;
    private ToolStripSeparator m_toolStripSeparator1;
    private ToolStripButton m_expandAllButton;
    private ToolStripButton m_collapseAllButton;
    private ToolStripSeparator m_toolStripSeparator2;
    private ToolStripButton m_findButton;
    private ToolStripButton m_copyButton;
    private ToolStripSplitButton m_printButton;
    private ToolStripMenuItem m_printPreviewMenuItem;

    /// <summary>
    /// Lays out the toolbar above the grid and a 40-pixel button row below it. It wires the grid's
    /// cell and key events and the form's closing events to the handlers above, and starts the grid
    /// in EditProgrammatically mode until m_fill_tree changes it.
    /// </summary>
    private void InitializeComponent()
    {
        this.components = new Container();
        ComponentResourceManager resources = new ComponentResourceManager(typeof(MonthlyEntriesForm));
        this.m_tableLayoutPanel = new TableLayoutPanel();
        this.m_buttonPanel = new Panel();
        this.m_submitBudget = new Button();
        this.m_closeButton = new Button();
        this.m_gridPanel = new Panel();
        this.m_saveTree = new RecordGrid();
        this.m_budgetParentColumn = new NameColumn();
        this.m_actualColumn = new DataGridViewTextBoxColumn();
        this.m_roundedColumn = new DataGridViewTextBoxColumn();
        this.m_imageList = new ImageList(this.components);
        this.m_toolStrip = new ToolStrip();
        this.m_refreshButton = new ToolStripButton();
        this.m_toolStripSeparator1 = new ToolStripSeparator();
        this.m_expandAllButton = new ToolStripButton();
        this.m_collapseAllButton = new ToolStripButton();
        this.m_toolStripSeparator2 = new ToolStripSeparator();
        this.m_findButton = new ToolStripButton();
        this.m_copyButton = new ToolStripButton();
        this.m_printButton = new ToolStripSplitButton();
        this.m_printPreviewMenuItem = new ToolStripMenuItem();
        this.m_tableLayoutPanel.SuspendLayout();
        this.m_buttonPanel.SuspendLayout();
        this.m_gridPanel.SuspendLayout();
        ((ISupportInitialize)(this.m_saveTree)).BeginInit();
        this.m_toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // m_tableLayoutPanel
        // 
        this.m_tableLayoutPanel.ColumnCount = 1;
        this.m_tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.m_tableLayoutPanel.Controls.Add(this.m_buttonPanel, 0, 1);
        this.m_tableLayoutPanel.Controls.Add(this.m_gridPanel, 0, 0);
        this.m_tableLayoutPanel.Dock = DockStyle.Fill;
        this.m_tableLayoutPanel.Location = new Point(0, 0);
        this.m_tableLayoutPanel.Name = ResourceStore.ResolveString(-415535620);
        this.m_tableLayoutPanel.RowCount = 2;
        this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.m_tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        this.m_tableLayoutPanel.Size = new Size(592, 326);
        this.m_tableLayoutPanel.TabIndex = 0;
        // 
        // m_buttonPanel
        // 
        this.m_buttonPanel.Controls.Add(this.m_submitBudget);
        this.m_buttonPanel.Controls.Add(this.m_closeButton);
        this.m_buttonPanel.Dock = DockStyle.Fill;
        this.m_buttonPanel.Location = new Point(3, 289);
        this.m_buttonPanel.Name = ResourceStore.ResolveString(-415535719);
        this.m_buttonPanel.Size = new Size(586, 34);
        this.m_buttonPanel.TabIndex = 0;
        // 
        // m_submitBudget
        // 
        this.m_submitBudget.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.m_submitBudget.Location = new Point(423, 9);
        this.m_submitBudget.Name = ResourceStore.ResolveString(-415536784);
        this.m_submitBudget.Size = new Size(75, 23);
        this.m_submitBudget.TabIndex = 1;
        this.m_submitBudget.Text = UiText.SubmitButtonText();
        this.m_submitBudget.UseVisualStyleBackColor = true;
        this.m_submitBudget.Click += new EventHandler(this.m_OnSubmitClicked);
        // 
        // m_closeButton
        // 
        this.m_closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.m_closeButton.Location = new Point(504, 9);
        this.m_closeButton.Name = ResourceStore.ResolveString(-415536299);
        this.m_closeButton.Size = new Size(75, 23);
        this.m_closeButton.TabIndex = 0;
        this.m_closeButton.Text = UiText.CancelButtonText();
        this.m_closeButton.UseVisualStyleBackColor = true;
        this.m_closeButton.Click += new EventHandler(this.m_OnResetClicked);
        // 
        // m_gridPanel
        // 
        this.m_gridPanel.Controls.Add(this.m_saveTree);
        this.m_gridPanel.Controls.Add(this.m_toolStrip);
        this.m_gridPanel.Dock = DockStyle.Fill;
        this.m_gridPanel.Location = new Point(3, 3);
        this.m_gridPanel.Name = ResourceStore.ResolveString(-415535740);
        this.m_gridPanel.Size = new Size(586, 280);
        this.m_gridPanel.TabIndex = 1;
        // 
        // m_saveTree
        // 
        this.m_saveTree.AllowUserToAddRows = false;
        this.m_saveTree.AllowUserToDeleteRows = false;
        this.m_saveTree.ClipboardCopyMode = DataGridViewClipboardCopyMode.Disable;
        this.m_saveTree.ColumnHeadersHeight = 35;
        this.m_saveTree.Columns.AddRange(new DataGridViewColumn[] {
            this.m_budgetParentColumn,
            this.m_actualColumn,
            this.m_roundedColumn});
        this.m_saveTree.Dock = DockStyle.Fill;
        this.m_saveTree.EditMode = DataGridViewEditMode.EditProgrammatically;
        this.m_saveTree.SetImageList(this.m_imageList);
        this.m_saveTree.Location = new Point(0, 25);
        this.m_saveTree.Name = ResourceStore.ResolveString(-415536283);
        this.m_saveTree.RowHeadersVisible = false;
        this.m_saveTree.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
        this.m_saveTree.Size = new Size(586, 255);
        this.m_saveTree.TabIndex = 1;
        this.m_saveTree.CellParsing += new DataGridViewCellParsingEventHandler(this.m_CellParsing);
        this.m_saveTree.CellValidating += new DataGridViewCellValidatingEventHandler(this.m_CellValidating);
        this.m_saveTree.CellValueChanged += new DataGridViewCellEventHandler(this.m_CellValueChanged);
        this.m_saveTree.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.m_OnColumnHeaderMouseClick);
        this.m_saveTree.EditingControlShowing += new DataGridViewEditingControlShowingEventHandler(this.m_EditingControlShowing);
        this.m_saveTree.KeyDown += new KeyEventHandler(this.m_OnGridKeyDown);
        // 
        // m_budgetParentColumn
        // 
        this.m_budgetParentColumn.SetImage(null);
        this.m_budgetParentColumn.HeaderText = UiText.ItemNameHeader();
        this.m_budgetParentColumn.Name = ResourceStore.ResolveString(-415602088);
        this.m_budgetParentColumn.ReadOnly = true;
        this.m_budgetParentColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.m_budgetParentColumn.Width = 200;
        // 
        // m_actualColumn
        // 
        this.m_actualColumn.HeaderText = UiText.ActualHeader();
        this.m_actualColumn.Name = ResourceStore.ResolveString(-415536372);
        this.m_actualColumn.ReadOnly = true;
        this.m_actualColumn.Resizable = DataGridViewTriState.True;
        this.m_actualColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.m_actualColumn.Width = 150;
        // 
        // m_roundedColumn
        // 
        this.m_roundedColumn.HeaderText = UiText.BudgetHeader();
        this.m_roundedColumn.Name = ResourceStore.ResolveString(-415536337);
        this.m_roundedColumn.ReadOnly = true;
        this.m_roundedColumn.Resizable = DataGridViewTriState.True;
        this.m_roundedColumn.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.m_roundedColumn.Width = 150;
        // 
        // m_imageList
        // 
        this.m_imageList.ImageStream = ((ImageListStreamer)(resources.GetObject(ResourceStore.ResolveString(-415536180))));
        this.m_imageList.TransparentColor = Color.Transparent;
        this.m_imageList.Images.SetKeyName(0, ResourceStore.ResolveString(-415536175));
        this.m_imageList.Images.SetKeyName(1, ResourceStore.ResolveString(-415536158));
        this.m_imageList.Images.SetKeyName(2, ResourceStore.ResolveString(-415536248));
        this.m_imageList.Images.SetKeyName(3, ResourceStore.ResolveString(-415536230));
        // 
        // m_toolStrip
        // 
        this.m_toolStrip.Items.AddRange(new ToolStripItem[] {
            this.m_refreshButton,
            this.m_toolStripSeparator1,
            this.m_expandAllButton,
            this.m_collapseAllButton,
            this.m_toolStripSeparator2,
            this.m_findButton,
            this.m_copyButton,
            this.m_printButton});
        this.m_toolStrip.Location = new Point(0, 0);
        this.m_toolStrip.Name = ResourceStore.ResolveString(-415535337);
        this.m_toolStrip.Size = new Size(586, 25);
        this.m_toolStrip.TabIndex = 0;
        this.m_toolStrip.Text = ResourceStore.ResolveString(-415535337);
        // 
        // m_refreshButton
        // 
        this.m_refreshButton.Image = ((Image)(Images.RefreshImage()));
        this.m_refreshButton.ImageTransparentColor = Color.Transparent;
        this.m_refreshButton.Name = ResourceStore.ResolveString(-415536216);
        this.m_refreshButton.Size = new Size(77, 22);
        this.m_refreshButton.Text = UiText.RefreshButtonText();
        this.m_refreshButton.Click += new EventHandler(this.m_OnNewClicked);
        // 
        // m_toolStripSeparator1
        // 
        this.m_toolStripSeparator1.Name = ResourceStore.ResolveString(-415536204);
        this.m_toolStripSeparator1.Size = new Size(6, 25);
        // 
        // m_expandAllButton
        // 
        this.m_expandAllButton.Image = ((Image)(Images.ExpandAllImage()));
        this.m_expandAllButton.ImageTransparentColor = Color.Transparent;
        this.m_expandAllButton.Name = ResourceStore.ResolveString(-415535328);
        this.m_expandAllButton.Size = new Size(106, 22);
        this.m_expandAllButton.Text = UiText.ExpandAllButtonText();
        this.m_expandAllButton.Click += new EventHandler(this.m_OnExpandClicked);
        // 
        // m_collapseAllButton
        // 
        this.m_collapseAllButton.Image = ((Image)(Images.CollapseAllImage()));
        this.m_collapseAllButton.ImageTransparentColor = Color.Transparent;
        this.m_collapseAllButton.Name = ResourceStore.ResolveString(-415536546);
        this.m_collapseAllButton.Size = new Size(96, 22);
        this.m_collapseAllButton.Text = UiText.CollapseAllButtonText();
        this.m_collapseAllButton.Click += new EventHandler(this.m_OnCollapseClicked);
        // 
        // m_toolStripSeparator2
        // 
        this.m_toolStripSeparator2.Name = ResourceStore.ResolveString(-415536538);
        this.m_toolStripSeparator2.Size = new Size(6, 25);
        // 
        // m_findButton
        // 
        this.m_findButton.Image = ((Image)(Images.FindImage()));
        this.m_findButton.ImageTransparentColor = Color.Transparent;
        this.m_findButton.Name = ResourceStore.ResolveString(-415535154);
        this.m_findButton.Size = new Size(57, 22);
        this.m_findButton.Text = UiText.FindButtonText();
        this.m_findButton.Click += new EventHandler(this.m_OnFindClicked);
        // 
        // m_copyButton
        // 
        this.m_copyButton.Image = ((Image)(Images.CopyGridImage()));
        this.m_copyButton.ImageTransparentColor = Color.Transparent;
        this.m_copyButton.Name = ResourceStore.ResolveString(-415536632);
        this.m_copyButton.Size = new Size(106, 22);
        this.m_copyButton.Text = UiText.CopyButtonText();
        this.m_copyButton.Click += new EventHandler(this.m_OnCopyClicked);
        // 
        // m_printButton
        // 
        this.m_printButton.DropDownItems.AddRange(new ToolStripItem[] {
            this.m_printPreviewMenuItem});
        this.m_printButton.Image = ((Image)(Images.PrintButtonImage()));
        this.m_printButton.ImageTransparentColor = Color.Transparent;
        this.m_printButton.Name = ResourceStore.ResolveString(-415535125);
        this.m_printButton.Size = new Size(76, 22);
        this.m_printButton.Text = UiText.PrintMenuText();
        this.m_printButton.ButtonClick += new EventHandler(this.m_OnPrintClicked);
        // 
        // m_printPreviewMenuItem
        // 
        this.m_printPreviewMenuItem.Name = ResourceStore.ResolveString(-415535115);
        this.m_printPreviewMenuItem.Size = new Size(229, 22);
        this.m_printPreviewMenuItem.Text = UiText.PrintPreviewItem();
        this.m_printPreviewMenuItem.Click += new EventHandler(this.m_OnPrintPreviewClicked);
        // 
        // MonthlyEntriesForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(592, 326);
        this.Controls.Add(this.m_tableLayoutPanel);
        this.Icon = ((Icon)(resources.GetObject(ResourceStore.ResolveString(-415536972))));
        this.MinimumSize = new Size(600, 360);
        this.Name = ResourceStore.ResolveString(-415536622);
        this.Text = UiText.MonthlyEntriesTitle();
        this.FormClosing += new FormClosingEventHandler(this.m_OnFormClosing);
        this.FormClosed += new FormClosedEventHandler(this.m_OnFormClosed);
        this.m_tableLayoutPanel.ResumeLayout(false);
        this.m_buttonPanel.ResumeLayout(false);
        this.m_gridPanel.ResumeLayout(false);
        this.m_gridPanel.PerformLayout();
        ((ISupportInitialize)(this.m_saveTree)).EndInit();
        this.m_toolStrip.ResumeLayout(false);
        this.m_toolStrip.PerformLayout();
        this.ResumeLayout(false);
    }
    #endregion

    /// <summary>
    /// Identifies a row across a rebuild. Group rows use the node identifier, item rows the item
    /// identifier, and the summary row -1.
    /// </summary>
    private sealed class SelectedRowKey
    {
        public int RowKey;
        /// <summary>
        /// False covers both item rows and the summary row, and m_ResubmitBudget tells them apart
        /// by the key's sign.
        /// </summary>
        public bool IsGroupRow;
    }
}
