/*
 * Keeps a budget tree grid and its entry list in step with the data behind them. Change handlers
 * (the Apply…Filter methods) test the view mode, the dirty, locked and busy flags and the selected
 * year and month, and call ShowCurrentView only when the change touches what is on screen. The
 * Release methods unhide matched definitions or items and disable every group above them.
 * EnsureGroupRows and EnsureEntryRows add missing rows on demand, keeping a header tree and an
 * optional footer tree registered in the row dictionaries. PopulateDetailRows turns a clicked cell
 * into detail rows in EntryTable, which ColorRowsByDirection then colours.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortaRo.Common;

public sealed partial class BudgetForm : Form
{
	/// <summary>
	/// Both the node trees and the top-level items of CurrentResult are scanned, so an id matches
	/// whether or not its definition sits under a category.
	/// </summary>
	void ReleaseMatchedLedgerEntries(HashSet<int> ids)
	{
		foreach (CategoryNode3 node in CurrentResult.GetNodes())
		{
			ReleaseMatchedEntriesIn(ids, node);
		}
		foreach (TableDefinition3 definition in CurrentResult.GetItems())
		{
			if (ids.Contains(definition.GetId()))
				definition.SetIsHidden(false);
		}
	}

	/// <summary>
	/// Post-order walk that reports whether any definition in this subtree matched; every node on
	/// the path from a match up to the root gets SetEnabled(false), while nodes with no match below
	/// them are left as they were.
	/// </summary>
	bool ReleaseMatchedEntriesIn(HashSet<int> ids, CategoryNode3 node)
	{
		bool found = false;
		foreach (CategoryNode3 child in node.GetChildren10())
		{
			// Compound |= always evaluates the recursive call, so every child subtree is processed
			// even after an earlier sibling has already matched.
			found |= ReleaseMatchedEntriesIn(ids, child);
		}
		foreach (TableDefinition3 definition in node.GetItems())
		{
			if (ids.Contains(definition.GetId()))
			{
				found = true;
				definition.SetIsHidden(false);
			}
		}
		if (found)
			node.SetEnabled(false);
		return found;
	}

	/// <summary>
	/// Same unhide-and-disable pass as ReleaseMatchedLedgerEntries, but for ReportNode groups and
	/// ItemDetails matched by GetNumber; being static, it needs only the arrays passed in.
	/// </summary>
	public static void ReleaseMatchedEntries(HashSet<int> ids, ReportNode[] groups, ItemDetails[] items)
	{
		foreach (ReportNode group in groups)
		{
			ReleaseMatchedGroupEntries(ids, group);
		}
		foreach (ItemDetails item in items)
		{
			if (ids.Contains(item.GetNumber()))
			{
				item.SetHidden(false);
			}
		}
	}

	/// <summary>
	/// Returns true when this group or any descendant held a matching item; a match three levels
	/// down disables all three enclosing groups.
	/// </summary>
	static bool ReleaseMatchedGroupEntries(HashSet<int> ids, ReportNode group)
	{
		bool found = false;
		foreach (ReportNode child in group.GetChildren11())
		{
			found |= ReleaseMatchedGroupEntries(ids, child);
		}
		foreach (ItemDetails item in group.GetItems())
		{
			if (ids.Contains(item.GetNumber()))
			{
				found = true;
				item.SetHidden(false);
			}
		}
		if (found)
			group.SetEnabled(false);
		return found;
	}

	void ReleaseMatchedGroups(HashSet<int> ids)
	{
		ReleaseMatchedEntries(ids, CurrentResult.GetGroups(), CurrentResult.GetMembers());
	}

	/// <summary>
	/// Only Period view with no unsaved edits, no lock and the limit reached goes on. In ad hoc
	/// mode an enabled change refreshes when its start index equals selectedYear; otherwise a
	/// disabled change must match selectedYear on its start index and month on its end index.
	/// </summary>
	void ApplyAccountFilter(FlagTriple change)
	{
		if (viewMode != ViewMode.Period)
			return;
		if (IsDirty)
			return;
		if (IsLocked)
			return;
		if (!IsLimitReached())
			return;
		if (IsAdHoc)
		{
			if (!change.IsEnabled())
				return;
			if (selectedYear == change.GetStartIndex())
				ShowCurrentView();
		}
		else
		{
			if (change.IsEnabled())
				return;
			if (selectedYear == change.GetStartIndex() &&
				month == change.GetEndIndex())
				ShowCurrentView();
		}
	}

	/// <summary>
	/// Both branches format the total with the same number format; only the surrounding text
	/// differs between the yearly and monthly modes.
	/// </summary>
	void ShowTotal(decimal total)
	{
		if (IsAdHoc)
			AccountButton.Text = string.Format(UiText.GetYearTotalFormat(), total.ToString(DateComboHelper.GetNumberFormat(false)));
		else
			AccountButton.Text = string.Format(UiText.GetMonthTotalFormat(), total.ToString(DateComboHelper.GetNumberFormat(false)));
	}

	/// <summary>
	/// Refreshes only in Budget view when a live, undeleted budget item is the one currently
	/// selected and the form can save; every other case returns without touching the grid.
	/// </summary>
	void ApplyTransactionFilter(FlagItem item)
	{
		if (viewMode != ViewMode.Budget)
			return;
		if (item.GetKind() != EventKind.Budget)
			return;
		if (ActiveSelection3 == null)
			return;
		if (!CanSaveChanges())
			return;
		if (item.GetIsDeleted())
			return;
		if (!IsLimitReached())
			return;
		if (ActiveSelection3.GetId() == item.GetId())
			ShowCurrentView();
	}

	/// <summary>
	/// The three blocks need IsRequired with no edits, not required with edits, or not required
	/// with no edits while locked; these cannot hold together, so the view is shown at most once
	/// per call.
	/// </summary>
	void ApplyScheduleFilter(ValidationRule rule)
	{
		if (!IsLimitReached())
			return;
		if (IsBusy)
			return;
		if (rule.GetIsRequired() && viewMode == ViewMode.Period && !IsDirty)
		{
			// GetIsReadOnly picks the yearly test (GetMinLength against selectedYear) or the
			// monthly test (GetMinLength and GetMaxLength against selectedYear and month); IsAdHoc
			// must agree with it.
			if (rule.GetIsReadOnly() && IsAdHoc && rule.GetMinLength() == selectedYear)
				ShowCurrentView();
			if (!rule.GetIsReadOnly() && !IsAdHoc && rule.GetMinLength() == selectedYear &&
				rule.GetMaxLength() == month)
				ShowCurrentView();
		}
		if (!rule.GetIsRequired() && IsDirty && viewMode == ViewMode.Period)
		{
			if (rule.GetIsReadOnly() && IsAdHoc && rule.GetMinLength() == selectedYear)
				ShowCurrentView();
			if (!rule.GetIsReadOnly() && !IsAdHoc && rule.GetMinLength() == selectedYear &&
				rule.GetMaxLength() == month)
				ShowCurrentView();
		}
		if (!rule.GetIsRequired() && !IsDirty && viewMode == ViewMode.Period && IsLocked)
		{
			if (rule.GetIsReadOnly() && IsAdHoc && rule.GetMinLength() == selectedYear)
				ShowCurrentView();
			if (!rule.GetIsReadOnly() && !IsAdHoc && rule.GetMinLength() == selectedYear &&
				rule.GetMaxLength() == month)
				ShowCurrentView();
		}
	}

	/// <summary>
	/// Only posted, undeleted entries with the limit reached go on. An entry counts if either its
	/// start or its end date falls in the selected year, or year and month in monthly mode.
	/// </summary>
	void ApplyDateFilter(AuditEntry entry)
	{
		if (!entry.GetIsPosted())
			return;
		if (entry.GetIsDeleted())
			return;
		if (!IsLimitReached())
			return;
		// In Summary view only the BatchAlt and LedgerAlt statuses react, and the method ends here
		// whatever the outcome, so the later dirty and locked tests never apply to Summary.
		if (viewMode == ViewMode.Summary)
		{
			if (Status == BudgetPeriod.BatchAlt || Status == BudgetPeriod.LedgerAlt)
			{
				if (IsAdHoc)
				{
					if (selectedYear == entry.GetStartDate().Year || selectedYear == entry.GetEndDate().Year)
						ShowCurrentView();
				}
				else
				{
					if ((selectedYear == entry.GetStartDate().Year && month == entry.GetStartDate().Month) ||
						(selectedYear == entry.GetEndDate().Year && month == entry.GetEndDate().Month))
						ShowCurrentView();
				}
			}
			return;
		}
		// With unsaved edits the date test runs in any non-Summary view mode; this block and the
		// locked block below need opposite IsDirty values, so at most one of them runs.
		if (IsDirty)
		{
			if (IsAdHoc)
			{
				if (selectedYear == entry.GetStartDate().Year || selectedYear == entry.GetEndDate().Year)
					ShowCurrentView();
			}
			else
			{
				if ((selectedYear == entry.GetStartDate().Year && month == entry.GetStartDate().Month) ||
					(selectedYear == entry.GetEndDate().Year && month == entry.GetEndDate().Month))
					ShowCurrentView();
			}
		}
		// In the locked, unedited Period view a date counts only if it also falls on or before
		// LastDate, so an entry starting in the selected month after that cut-off does not
		// refresh.
		if (!IsDirty && viewMode == ViewMode.Period && IsLocked)
		{
			if (IsBusy)
				return;
			if (IsAdHoc)
			{
				if (selectedYear == entry.GetStartDate().Year && entry.GetStartDate() <= LastDate.Value)
					ShowCurrentView();
				else if (selectedYear == entry.GetEndDate().Year && entry.GetEndDate() <= LastDate.Value)
					ShowCurrentView();
			}
			else
			{
				if (selectedYear == entry.GetStartDate().Year)
					if (month == entry.GetStartDate().Month && entry.GetStartDate() <= LastDate.Value)
					{
						// Returning here keeps an entry whose start and end both fall in the
						// selected month from refreshing the view twice.
						ShowCurrentView();
						return;
					}
				if (selectedYear == entry.GetEndDate().Year)
					if (month == entry.GetEndDate().Month && entry.GetEndDate() <= LastDate.Value)
						ShowCurrentView();
			}
		}
	}

	/// <summary>
	/// Summary and Period views require the cascade flag; Budget view does not check it. View modes
	/// without a case do nothing.
	/// </summary>
	void ApplyPeriodFilter(SortOptions options)
	{
		if (!IsLimitReached())
			return;
		switch (viewMode)
		{
			case ViewMode.Summary:
				if (!options.GetCascade())
					return;
				// GetAscending stands in for the yearly case here: ad hoc mode pairs with true and
				// compares only the year, monthly mode pairs with false and also compares GetLimit
				// with month.
				if (IsAdHoc && options.GetAscending())
				{
					// Batch status compares the Period number with GetPriority, Ledger status
					// compares the Profile number with GetGroupLevel; other statuses never
					// refresh.
					if (Status == BudgetPeriod.Batch)
					{
						if (selectedYear == options.GetOffset() && Period.GetNumber() == options.GetPriority())
							ShowCurrentView();
					}
					else if (Status == BudgetPeriod.Ledger)
					{
						if (selectedYear == options.GetOffset() && Profile.GetNumber() == options.GetGroupLevel())
							ShowCurrentView();
					}
				}
				if (!IsAdHoc && !options.GetAscending())
				{
					if (Status == BudgetPeriod.Batch)
					{
						if (selectedYear == options.GetOffset() && month == options.GetLimit() &&
							Period.GetNumber() == options.GetPriority())
							ShowCurrentView();
					}
					else if (Status == BudgetPeriod.Ledger)
					{
						if (selectedYear == options.GetOffset() && month == options.GetLimit() &&
							Profile.GetNumber() == options.GetGroupLevel())
							ShowCurrentView();
					}
				}
				break;
			case ViewMode.Period:
				if (!options.GetCascade())
					return;
				if (IsBusy)
					return;
				if (!IsDirty)
				{
					if (IsAdHoc && options.GetAscending() &&
						selectedYear == options.GetOffset())
						ShowCurrentView();
					if (!IsAdHoc && !options.GetAscending() &&
						selectedYear == options.GetOffset() && month == options.GetLimit())
						ShowCurrentView();
				}
				break;
			case ViewMode.Budget:
				// Budget view refreshes only with nothing selected and saving allowed, and all
				// four values (profile, period, year, month) must match.
				if (ActiveSelection3 == null && CanSaveChanges())
				{
					if (Profile.GetNumber() == options.GetGroupLevel() &&
						Period.GetNumber() == options.GetPriority() &&
						selectedYear == options.GetOffset() && month == options.GetLimit())
						ShowCurrentView();
				}
				break;
		}
	}

	/// <summary>
	/// Mirrors the visible part of a ReportNode tree under parentRow, with subgroups first and then
	/// items. A hidden group is skipped together with its whole subtree. When footerParent is null,
	/// footerChild stays null for every level, so no footer rows are built at all.
	/// </summary>
	void BuildChildRows(TreeGridRow parentRow, ReportNode group, TreeGridRow footerParent)
	{
		foreach (ReportNode child in group.GetChildren11())
		{
			if (!child.GetIsHidden())
			{
				TreeGridRow childRow = parentRow.GetChildRows().AddTextRow(child.GetName());
				childRow.GetCells()[0].Value = child.GetName();
				childRow.Tag = child;
				childRow.DefaultCellStyle.BackColor = ColorGrey;
				childRow.SetImageIndex(0);
				// Group rows are registered in RowsByMonth (header) and RowsByGroup (footer), item
				// rows in RowsByYear and RowsByAccount; EnsureGroupRows and EnsureEntryRows look
				// here before adding anything.
				RowsByMonth[child.GetIdentifier()] = childRow;
				TreeGridRow footerChild = null;
				if (footerParent != null)
				{
					footerChild = footerParent.GetChildRows().AddTextRow(child.GetName());
					footerChild.GetCells()[0].Value = child.GetName();
					footerChild.Tag = child;
					footerChild.DefaultCellStyle.BackColor = ColorGrey;
					footerChild.SetImageIndex(0);
					RowsByGroup[child.GetIdentifier()] = footerChild;
				}
				BuildChildRows(childRow, child, footerChild);
			}
		}
		foreach (ItemDetails item in group.GetItems())
		{
			if (!item.GetIsHidden())
			{
				TreeGridRow itemRow = parentRow.GetChildRows().AddTextRow(item.GetLabel());
				itemRow.GetCells()[0].Value = item.GetLabel();
				itemRow.Tag = item;
				itemRow.DefaultCellStyle.BackColor = ColorGrey;
				// Image index 5 marks item rows and 0 marks group rows, the same split
				// EnsureGroupRows and EnsureEntryRows use.
				itemRow.SetImageIndex(5);
				RowsByYear[item.GetIdentifier()] = itemRow;
				if (footerParent != null)
				{
					TreeGridRow footerItem = footerParent.GetChildRows().AddTextRow(item.GetLabel());
					footerItem.GetCells()[0].Value = item.GetLabel();
					footerItem.Tag = item;
					footerItem.DefaultCellStyle.BackColor = ColorGrey;
					footerItem.SetImageIndex(5);
					RowsByAccount[item.GetIdentifier()] = footerItem;
				}
			}
		}
	}

	/// <summary>
	/// Rewrites every definition/period cell from its AmountTable, then rebuilds styles, footer,
	/// propagated columns and totals. The change handler is off for the whole pass, so these
	/// programmatic writes are not treated as user edits through OnCellValueEdited.
	/// </summary>
	void RefreshGridValues()
	{
		treeGrid.CellValueChanged -= OnGridCellValueChanged;
		foreach (int rowId in rowsById.Keys)
		{
			foreach (int columnId in columnsById.Keys)
			{
				AmountTable amounts = GetTable(rowId, columnId);
				bool hasError = false;
				decimal sum = amounts.SumAmounts(out hasError);
				System.Windows.Forms.DataGridViewCell cell = GetCell(rowId, columnId);
				TableDefinition3 definition = (TableDefinition3)rowsById[rowId].Tag;
				// Receipt rows show the stored sum as is and all other directions show it negated,
				// so a non-receipt sum of 150 appears as -150.
				if (PayDirectionConverter.ToPayDirection(definition.GetLevel()) == FMAPayDirection.Receipts)
				{
					cell.Value = sum;
				}
				else
				{
					cell.Value = -sum;
				}
				// SumAmounts reports a problem through hasError; the cell gets error text and a
				// pending error naming the row definition and the column id.
				if (hasError)
				{
					cell.ErrorText = UiText.GetErrorText();
					System.Windows.Forms.DataGridViewRow gridRow = treeGrid.GetRows()[
						cell.RowIndex];
					TableDefinition3 rowDefinition = (TableDefinition3)gridRow.Tag;
					int column = columnId;
					SetPendingError(string.Format(UiText.GetErrorFormat(),
						rowDefinition.GetName(), column), cell);
				}
			}
		}
		// Order matters: styles and footer first, then each period column (int-tagged) is
		// propagated, and the total column is recalculated only after those values are final.
		ApplyAllColumnStyles();
		RecalculateFooterFrom(0);
		for (int columnIndex = 0; columnIndex < treeGrid.Columns.Count; columnIndex++)
		{
			object columnTag = treeGrid.Columns[columnIndex].Tag;
			if (columnTag != null && columnTag is int)
				PropagateColumnValues(columnIndex);
		}
		RecalculateFromColumn(totalColumn.Index);
		// Row totals are rebuilt last, after the column totals, and the handler is attached again
		// only once all writes are done.
		SetChildRowsVisibility(treeGrid.GetRootRows());
		treeGrid.CellValueChanged += OnGridCellValueChanged;
	}

	/// <summary>
	/// Same three exclusive cases as ApplyScheduleFilter with isShared in place of IsRequired:
	/// unshared and unedited, shared and edited, or shared, unedited and locked. Only Period view
	/// reacts in any case.
	/// </summary>
	void ApplyRowFilter(int year, int monthNumber, bool isYearly, bool isShared)
	{
		if (!isShared)
		{
			if (viewMode == ViewMode.Period && !IsDirty)
			{
				if (isYearly && IsAdHoc && year == selectedYear)
					ShowCurrentView();
				if (!isYearly && !IsAdHoc && year == selectedYear &&
					monthNumber == month)
					ShowCurrentView();
			}
		}
		if (isShared)
		{
			if (IsDirty && viewMode == ViewMode.Period)
			{
				if (isYearly && IsAdHoc && year == selectedYear)
					ShowCurrentView();
				if (!isYearly && !IsAdHoc && year == selectedYear &&
					monthNumber == month)
					ShowCurrentView();
			}
		}
		if (isShared)
		{
			if (!IsDirty && viewMode == ViewMode.Period && IsLocked)
			{
				// A busy form skips the locked case entirely; the earlier blocks need different
				// IsDirty or isShared values, so returning here loses nothing.
				if (IsBusy)
					return;
				if (isYearly && IsAdHoc && year == selectedYear)
					ShowCurrentView();
				if (!isYearly && !IsAdHoc && year == selectedYear &&
					monthNumber == month)
					ShowCurrentView();
			}
		}
	}

	/// <summary>
	/// Same decision tree as ApplyDateFilter, but with the dates passed in: only shared entries
	/// that closedBy does not mark go on.
	/// </summary>
	void ApplyDateRangeFilter(int id, System.DateTime start, System.DateTime end,
		int? closedBy, bool isShared)
	{
		if (!isShared)
			return;
		if (closedBy.HasValue)
			return;
		if (viewMode == ViewMode.Summary)
		{
			if (Status == BudgetPeriod.BatchAlt || Status == BudgetPeriod.LedgerAlt)
			{
				if (IsAdHoc)
				{
					if (selectedYear == start.Year || selectedYear == end.Year)
						ShowCurrentView();
				}
				else
				{
					if ((selectedYear == start.Year && month == start.Month) ||
						(selectedYear == end.Year && month == end.Month))
						ShowCurrentView();
				}
			}
			return;
		}
		if (IsDirty)
		{
			if (IsAdHoc)
			{
				if (selectedYear == start.Year || selectedYear == end.Year)
					ShowCurrentView();
			}
			else
			{
				if ((selectedYear == start.Year && month == start.Month) ||
					(selectedYear == end.Year && month == end.Month))
					ShowCurrentView();
			}
		}
		if (!IsDirty && viewMode == ViewMode.Period && IsLocked)
		{
			if (IsBusy)
				return;
			if (IsAdHoc)
			{
				if (selectedYear == start.Year && start <= LastDate.Value)
					ShowCurrentView();
				else if (selectedYear == end.Year && end <= LastDate.Value)
					ShowCurrentView();
			}
			else
			{
				// The else-if keeps a range that starts and ends in the selected month from
				// triggering two refreshes.
				if (selectedYear == start.Year && month == start.Month && start <= LastDate.Value)
					ShowCurrentView();
				else if (selectedYear == end.Year && month == end.Month && end <= LastDate.Value)
					ShowCurrentView();
			}
		}
	}

	/// <summary>
	/// Summary view compares pageNumber with the Period number (Batch) or listingNumber with the
	/// Profile number (Ledger). Period view needs an idle, unedited form. Budget view never
	/// refreshes here.
	/// </summary>
	void ApplyYearMonthFilter(int pageNumber, int listingNumber, int year, int monthNumber,
		bool isYearly, bool isShared)
	{
		if (!isShared)
			return;
		switch (viewMode)
		{
			case ViewMode.Summary:
				if (IsAdHoc)
				{
					if (isYearly == true)
					{
						if (Status == BudgetPeriod.Batch)
						{
							if (selectedYear == year && Period.GetNumber() == pageNumber)
								ShowCurrentView();
						}
						else if (Status == BudgetPeriod.Ledger)
						{
							if (selectedYear == year && Profile.GetNumber() == listingNumber)
								ShowCurrentView();
						}
					}
				}
				if (!IsAdHoc && !isYearly)
				{
					if (Status == BudgetPeriod.Batch)
					{
						if (selectedYear == year && month == monthNumber &&
							Period.GetNumber() == pageNumber)
							ShowCurrentView();
					}
					else if (Status == BudgetPeriod.Ledger)
					{
						if (selectedYear == year && month == monthNumber &&
							Profile.GetNumber() == listingNumber)
						{
							ShowCurrentView();
						}
					}
				}
				break;
			case ViewMode.Period:
				if (IsBusy)
					return;
				if (!IsDirty)
				{
					if (IsAdHoc)
					{
						if (isYearly == true && selectedYear == year)
							ShowCurrentView();
					}
					if (!IsAdHoc && isYearly == false &&
						selectedYear == year && month == monthNumber)
						ShowCurrentView();
				}
				break;
		}
	}

	/// <summary>
	/// Post-order walk that calls RecalculateRowTotal on every row below the given collection after
	/// its own children. FooterRow and everything under it are skipped.
	/// </summary>
	void SetChildRowsVisibility(DataRowCollection rows)
	{
		foreach (System.Windows.Forms.DataGridViewRow gridRow in rows)
		{
			TreeGridRow row = (TreeGridRow)gridRow;
			if (row != FooterRow)
			{
				SetChildRowsVisibility(row.GetChildRows());
				RecalculateRowTotal(row, false);
			}
		}
	}

	/// <summary>
	/// Resizes the edited column, then forwards only edits on definition rows in period
	/// (int-tagged) columns. Group, item, header and footer rows and the total column stop here.
	/// </summary>
	void OnGridCellValueChanged(object sender, System.Windows.Forms.DataGridViewCellEventArgs e)
	{
		if (e.ColumnIndex >= 0)
			treeGrid.AutoResizeColumn(e.ColumnIndex,
				System.Windows.Forms.DataGridViewAutoSizeColumnMode.
				AllCells);
		System.Windows.Forms.DataGridViewRow row = treeGrid.GetRows()[
			e.RowIndex];
		if (row.Tag == null)
			return;
		if (!(row.Tag is TableDefinition3))
			return;
		System.Windows.Forms.DataGridViewColumn column = treeGrid.Columns[e.
			ColumnIndex];
		if (column.Tag == null)
			return;
		if (!(column.Tag is int))
			return;
		OnCellValueEdited(treeGrid.GetRows()[e.RowIndex].Cells[e.ColumnIndex]);
	}

	/// <summary>
	/// Returns the header and footer rows for a group, creating any missing ones. The parent is
	/// handled first, recursing up to a root group that hangs directly under HeaderRow and
	/// FooterRow. A call on a deep group therefore builds the whole missing chain.
	/// </summary>
	RowPair EnsureGroupRows(ReportNode group)
	{
		RowPair result = new RowPair();
		TreeGridRow row = null;
		TreeGridRow footerRow = null;
		RowsByMonth.TryGetValue(group.GetId(), out row);
		if (FooterRow != null)
			RowsByGroup.TryGetValue(group.GetId(), out footerRow);
		if (row != null)
		{
			// Existing rows are enough when there is no footer tree or the footer row also exists;
			// otherwise the code falls through and adds only the missing half.
			if (FooterRow == null || footerRow != null)
			{
				result.HeaderBranch = row;
				result.FooterBranch = footerRow;
				return result;
			}
		}
		if (group.GetParent() != null)
		{
			RowPair parentRows = EnsureGroupRows(group.GetParent());
			if (row == null)
			{
				row = parentRows.HeaderBranch.GetChildRows().AddTextRow(
					group.GetName());
				row.GetCells()[0].Value = group.GetName();
				row.Tag = group;
				row.DefaultCellStyle.BackColor = ColorGrey;
				row.SetImageIndex(0);
				RowsByMonth[group.GetIdentifier()] = row;
				// New group rows start with zeroes in every period and the total column and are
				// expanded so that items added under them are visible at once.
				InitializeRowValues(row);
				treeGrid.ExpandRow(row);
			}
			if (FooterRow != null)
			{
				if (footerRow == null)
				{
					footerRow = parentRows.FooterBranch.GetChildRows().AddTextRow(
						group.GetName());
					footerRow.GetCells()[0].Value = group.GetName();
					footerRow.Tag = group;
					footerRow.DefaultCellStyle.BackColor = ColorGrey;
					footerRow.SetImageIndex(0);
					RowsByGroup[group.GetIdentifier()] = footerRow;
					InitializeRowValues(footerRow);
					treeGrid.ExpandRow(footerRow);
				}
			}
		}
		else
		{
			if (row == null)
			{
				row = HeaderRow.GetChildRows().AddTextRow(
					group.GetName());
				row.GetCells()[0].Value = group.GetName();
				row.Tag = group;
				row.DefaultCellStyle.BackColor = ColorGrey;
				row.SetImageIndex(0);
				RowsByMonth[group.GetIdentifier()] = row;
				InitializeRowValues(row);
				treeGrid.ExpandRow(row);
			}
			if (FooterRow != null)
			{
				if (footerRow == null)
				{
					footerRow = FooterRow.GetChildRows().AddTextRow(
						group.GetName());
					footerRow.GetCells()[0].Value = group.GetName();
					footerRow.Tag = group;
					footerRow.DefaultCellStyle.BackColor = ColorGrey;
					footerRow.SetImageIndex(0);
					RowsByGroup[group.GetIdentifier()] = footerRow;
					InitializeRowValues(footerRow);
					treeGrid.ExpandRow(footerRow);
				}
			}
		}
		result.HeaderBranch = row;
		result.FooterBranch = footerRow;
		return result;
	}

	/// <summary>
	/// Adds the header and, when a footer tree exists, the footer row for one item. An item with no
	/// content sits directly under HeaderRow/FooterRow; otherwise EnsureGroupRows first supplies
	/// its group's branches. Item rows are not expanded.
	/// </summary>
	void EnsureEntryRows(ItemDetails item)
	{
		TreeGridRow row = null;
		TreeGridRow footerRow = null;
		RowsByYear.TryGetValue(item.GetNumber(), out row);
		if (FooterRow != null)
			RowsByAccount.TryGetValue(item.GetNumber(), out footerRow);
		if (row != null)
		{
			if (FooterRow == null || footerRow != null)
				return;
		}
		if (item.GetContent() == null)
		{
			if (row == null)
			{
				row = HeaderRow.GetChildRows().AddTextRow(item.GetLabel());
				row.GetCells()[0].Value = item.GetLabel();
				row.Tag = item;
				row.DefaultCellStyle.BackColor = ColorGrey;
				row.SetImageIndex(5);
				RowsByYear[item.GetIdentifier()] = row;
				InitializeRowValues(row);
			}
			if (FooterRow != null)
			{
				if (footerRow == null)
				{
					footerRow = FooterRow.GetChildRows().AddTextRow(item.GetLabel());
					footerRow.GetCells()[0].Value = item.GetLabel();
					footerRow.Tag = item;
					footerRow.DefaultCellStyle.BackColor = ColorGrey;
					footerRow.SetImageIndex(5);
					RowsByAccount[item.GetIdentifier()] = footerRow;
					InitializeRowValues(footerRow);
				}
			}
		}
		else
		{
			RowPair parentRows = EnsureGroupRows(item.GetContent());
			if (row == null)
			{
				row = parentRows.HeaderBranch.GetChildRows().AddTextRow(item.GetLabel());
				row.GetCells()[0].Value = item.GetLabel();
				row.Tag = item;
				row.DefaultCellStyle.BackColor = ColorGrey;
				row.SetImageIndex(5);
				RowsByYear[item.GetIdentifier()] = row;
				InitializeRowValues(row);
			}
			if (FooterRow != null)
			{
				if (footerRow == null)
				{
					footerRow = parentRows.FooterBranch.GetChildRows().AddTextRow(item.GetLabel());
					footerRow.GetCells()[0].Value = item.GetLabel();
					footerRow.Tag = item;
					footerRow.DefaultCellStyle.BackColor = ColorGrey;
					footerRow.SetImageIndex(5);
					RowsByAccount[item.GetIdentifier()] = footerRow;
					InitializeRowValues(footerRow);
				}
			}
		}
	}

	/// <summary>
	/// Zeroes each period cell and the total. In monthly mode a cell takes the draft colour when
	/// its column's default style has it, so new rows match the shading of draft columns.
	/// </summary>
	void InitializeRowValues(TreeGridRow row)
	{
		foreach (DataGridViewColumn column in columnsById.Values)
		{
			row.GetCells()[column.Index].Value = new decimal(0);
			if (IsAdHoc == false)
				if (column.DefaultCellStyle.BackColor == ColorDraft)
					row.GetCells()[column.Index].Style.BackColor = ColorDraft;
		}
		row.GetCells()[totalColumn.
			Index].Value = new decimal(0);
	}

	/// <summary>
	/// ShowTotals is set only around detaching the data source and is false again afterwards. The
	/// entry grid is left read-only with its side panel and action controls disabled until data is
	/// loaded again.
	/// </summary>
	void ClearGrid()
	{
		ShowTotals = true;
		EntryGrid.DataSource = null;
		ShowTotals = false;
		EntryGrid.ReadOnly = true;
		SidePanel.Visible = false;
		NextButton.Enabled = false;
		ExtraButton.Enabled = false;
		deleteButton.Enabled = false;
		MonthDropDown.Enabled = false;
		DateButton.Enabled = false;
		ToggleButton.Enabled = false;
	}

	/// <summary>
	/// Fills EntryTable with the detail rows behind one grid cell. Definition rows copy from their
	/// AmountTable, and category rows recurse into their children. Group and item rows, as well as
	/// header and footer, are resolved to the definition rows they cover. An optional filter keeps
	/// only source rows whose key column appears among its keys.
	/// </summary>
	void PopulateDetailRows(int columnIndex, TreeGridRow row, System.Collections.Generic.Dictionary<int, string> filter)
	{
		System.Windows.Forms.DataGridViewCell cell = row.GetCells()[columnIndex];
		System.Windows.Forms.DataGridViewColumn column = treeGrid.Columns[cell.ColumnIndex];
		object columnTag = column.Tag;
		if (columnTag != null && columnTag is int)
		{
			int period = (int)columnTag;
			object rowTag = row.Tag;
			if (rowTag != null)
			{
				TableDefinition3 definition = rowTag as TableDefinition3;
				if (definition != null)
				{
					AmountTable amounts = GetTable(definition.GetId(), period);
					if (amounts.HasTable() == true)
					{
						foreach (System.Data.DataRow source in amounts.GetTable().Rows)
						{
							// Deleted source rows are never copied, so they do not show up in the
							// detail list.
							if (source.RowState != System.Data.DataRowState.Deleted)
							{
								if (filter == null || filter.ContainsKey((int)source[ResourceStore.ResolveString(-415531201)]))
								{
									System.Data.DataRow target = EntryTable.NewRow();
									target[ResourceStore.ResolveString(-415544763)] = definition.GetName();
									target[ResourceStore.ResolveString(-415531220)] = source[ResourceStore.ResolveString(-415531220)];
									target[ResourceStore.ResolveString(-415611920)] = source[ResourceStore.ResolveString(-415611920)];
									target[ResourceStore.ResolveString(-415535447)] = source[ResourceStore.ResolveString(-415535447)];
									target[ResourceStore.ResolveString(-415531041)] = source[ResourceStore.ResolveString(-415531041)];
									target[ResourceStore.ResolveString(-415531255)] = source[ResourceStore.ResolveString(-415531255)];
									target[ResourceStore.ResolveString(-415531031)] = source[ResourceStore.ResolveString(-415531031)];
									target[ResourceStore.ResolveString(-415531057)] = source[ResourceStore.ResolveString(-415531057)];
									target[ResourceStore.ResolveString(-415539141)] = source[ResourceStore.ResolveString(-415539141)];
									target[ResourceStore.ResolveString(-415531201)] = source[ResourceStore.ResolveString(-415531201)];
									target[ResourceStore.ResolveString(-415602088)] = source[ResourceStore.ResolveString(-415602088)];
									// The period column shows a month name from DateComboHelper in
									// ad hoc mode and the raw period number otherwise.
									if (IsAdHoc)
									{
										target[ResourceStore.ResolveString(-415544722)] = DateComboHelper.GetMonthName(period);
									}
									else
									{
										target[ResourceStore.ResolveString(-415544722)] = period.ToString();
									}
									target[ResourceStore.ResolveString(-415535375)] = source[ResourceStore.ResolveString(-415535375)];
									target[ResourceStore.ResolveString(-415531013)] = source[ResourceStore.ResolveString(-415531013)];
									target[ResourceStore.ResolveString(-415593741)] = source[ResourceStore.ResolveString(-415593741)];
									target[ResourceStore.ResolveString(-415544705)] = PayDirectionConverter.ToPayDirection(definition.GetLevel());
									EntryTable.Rows.Add(target);
									// Rows.Add leaves the copy as Added; accepting and then
									// re-marking it makes its row state mirror the source:
									// Unchanged stays Unchanged, Modified stays Modified, Added
									// stays Added.
									if (source.RowState == System.Data.DataRowState.Unchanged ||
										source.RowState == System.Data.DataRowState.Modified)
									{
										target.AcceptChanges();
										if (source.RowState == System.Data.DataRowState.Modified)
											target.SetModified();
									}
								}
							}
						}
					}
				}
				else
				{
					CategoryNode3 category = rowTag as CategoryNode3;
					if (category != null)
					{
						foreach (TreeGridRow childRow in row.GetChildRows())
						{
							PopulateDetailRows(columnIndex, childRow, filter);
						}
						return;
					}
					else
					{
						RowKind kind = RowKind.None;
						if (FooterRow == null)
						{
							kind = RowKind.Header;
						}
						else
						{
							kind = GetRowKind(row);
						}
						// For group and item rows the incoming filter is replaced, not narrowed,
						// by the item numbers collected from this row's subtree.
						Dictionary<int, string> keys = new Dictionary<int, string>();
						CollectKeys(row, keys);
						ReportNode group = rowTag as ReportNode;
						if (group != null)
						{
							// A header-side group or item is answered by scanning every ordinary
							// root row with its own keys, so matching definitions are found
							// wherever they sit.
							if (kind == RowKind.Header)
							{
								foreach (TreeGridRow rootRow in treeGrid.GetRootRows())
								{
									if (rootRow != HeaderRow && rootRow != FooterRow)
										PopulateDetailRows(columnIndex, rootRow, keys);
								}
								return;
							}
							else if (kind == RowKind.Footer)
							{
								// Footer values build up over time: the footer at a period is the
								// footer one column to the left plus the header at this period,
								// stopping at period 1. With consecutive period columns, the
								// footer at period 3 gathers header periods 1, 2 and 3.
								if (period == 1)
									PopulateDetailRows(columnIndex, HeaderRow, keys);
								else
								{
									PopulateDetailRows(columnIndex - 1, FooterRow, keys);
									PopulateDetailRows(columnIndex, HeaderRow, keys);
								}
								return;
							}
						}
						else
						{
							ItemDetails item = rowTag as ItemDetails;
							if (item != null)
							{
								if (kind == RowKind.Header)
								{
									foreach (TreeGridRow rootRow in treeGrid.GetRootRows())
									{
										if (rootRow != HeaderRow && rootRow != FooterRow)
											PopulateDetailRows(columnIndex, rootRow, keys);
									}
									return;
								}
								else if (kind == RowKind.Footer)
								{
									if (period == 1)
										PopulateDetailRows(columnIndex, HeaderRow, keys);
									else
									{
										PopulateDetailRows(columnIndex - 1, FooterRow, keys);
										PopulateDetailRows(columnIndex, HeaderRow, keys);
									}
									return;
								}
							}
						}
					}
				}
			}
			else
			{
				if (row == HeaderRow)
				{
					foreach (TreeGridRow rootRow in treeGrid.GetRootRows())
					{
						if (rootRow != HeaderRow && rootRow != FooterRow)
							PopulateDetailRows(columnIndex, rootRow, filter);
					}
					return;
				}
				else if (row == FooterRow)
				{
					if (period == 1)
						PopulateDetailRows(columnIndex, HeaderRow, filter);
					else
					{
						PopulateDetailRows(columnIndex - 1, FooterRow, filter);
						PopulateDetailRows(columnIndex, HeaderRow, filter);
					}
					return;
				}
			}
		}
		else
		{
			// In the total column, footer-side rows ask the header row's total column for the same
			// keys; other rows gather every period column of the same row in turn.
			if (column == totalColumn)
			{
				RowKind kind = RowKind.None;
				if (row.Tag is ItemDetails || row.Tag is ReportNode)
				{
					if (FooterRow != null)
						kind = GetRowKind(row);
					else
						kind = RowKind.Header;
				}
				if (row == FooterRow || kind == RowKind.Footer)
				{
					Dictionary<int, string> footerKeys = null;
					if (row != FooterRow)
					{
						footerKeys = new Dictionary<int, string>();
						CollectKeys(row, footerKeys);
					}
					else
						footerKeys = filter;
					PopulateDetailRows(columnIndex, HeaderRow, footerKeys);
					return;
				}
				else
				{
					Dictionary<int, string> rowKeys = null;
					// Only header-side groups and items outside HeaderRow narrow to their own
					// keys; HeaderRow, definition and category rows pass the incoming filter on.
					if (kind == RowKind.Header && row != HeaderRow)
					{
						rowKeys = new Dictionary<int, string>();
						CollectKeys(row, rowKeys);
					}
					else
						rowKeys = filter;
					foreach (int columnKey in columnsById.Keys)
					{
						int key = columnKey;
						PopulateDetailRows(columnsById[key].Index, row, rowKeys);
					}
					return;
				}
			}
		}
	}

	/// <summary>
	/// Each bound row's line amount is recalculated with ShowTotals set true for that call only;
	/// rows without a bound item are skipped.
	/// </summary>
	void ReloadBoundRows()
	{
		foreach (DataGridViewRow row in EntryGrid.Rows)
		{
			if (row.DataBoundItem != null)
			{
				ShowTotals = true;
				RecalculateLineAmount(row.Index);
				ShowTotals = false;
			}
		}
	}

	/// <summary>
	/// Reads the pay direction that PopulateDetailRows stored in each detail row: receipts turn
	/// green and every other direction yellow. Rows without a bound DataRowView or without a
	/// direction keep their colour.
	/// </summary>
	void ColorRowsByDirection()
	{
		foreach (DataGridViewRow row in EntryGrid.Rows)
		{
			System.Data.DataRowView rowView =
				row.DataBoundItem as System.Data.DataRowView;
			if (rowView != null &&
				rowView[ResourceStore.ResolveString(-415544705)] != null)
			{
				FMAPayDirection direction =
					(FMAPayDirection)rowView[ResourceStore.ResolveString(-415544705)];
				if (direction == FMAPayDirection.Receipts)
				{
					row.DefaultCellStyle.BackColor = ColorGreen;
				}
				else
				{
					row.DefaultCellStyle.BackColor = ColorYellow;
				}
			}
		}
	}

	/// <summary>
	/// Climbs parent rows until it reaches HeaderRow or FooterRow, which gives the side of the tree
	/// a row belongs to. Reaching null or the grid's root row first yields None.
	/// </summary>
	RowKind GetRowKind(TreeGridRow row)
	{
		if (row == HeaderRow)
		{
			return RowKind.Header;
		}
		else if (row == FooterRow)
		{
			return RowKind.Footer;
		}
		else if ((row == null) || (row == treeGrid.GetRootRow()))
		{
			return RowKind.None;
		}
		return GetRowKind(row.GetParentRow());
	}

	/// <summary>
	/// Uses the dictionary as a set of item numbers, with null values, from the subtree. An item
	/// row ends its branch, and a row with no tag adds nothing below it.
	/// </summary>
	void CollectKeys(TreeGridRow row, Dictionary<int, string> keys)
	{
		object rowTag = row.Tag;
		if (rowTag == null)
			return;
		ItemDetails item = rowTag as ItemDetails;
		if (item != null)
			keys[item.GetNumber()] = null;
		else
		{
			foreach (TreeGridRow childRow in row.GetChildRows())
				CollectKeys(childRow, keys);
		}
	}

	/// <summary>
	/// Appends a separator and a formatted group or item name to the status text. Groups are
	/// checked first, and rows with any other tag leave the text unchanged.
	/// </summary>
	void AppendRowDetail(DataGridViewRow row)
	{
		if (row.Tag == null)
			return;
		ReportNode group = row.Tag as ReportNode;
		if (group != null)
		{
			statusLabel.Text = statusLabel.Text + ResourceStore.ResolveString(-415565613) + string.Format(UiText.GetGroupFormat(),
				group.GetName());
			return;
		}
		ItemDetails item = row.Tag as ItemDetails;
		if (item != null)
		{
			statusLabel.Text = statusLabel.Text + ResourceStore.ResolveString(-415565613) + string.Format(UiText.GetEntryFormat(),
				item.GetLabel());
		}
	}
}
