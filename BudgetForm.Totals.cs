/*
 * Keeps the budget form's tree grid and its entry grid consistent. Selecting a tree cell binds one
 * of two views to the entry grid: a read-only summary of that row and period, or the editable
 * amount table of a table row. ShowTotals is raised during each binding so MarkDirty ignores the
 * value changes that binding causes. Editing a period cell re-sums its parent chain and the
 * header, recomputes row totals and the footer's running balance, then rebuilds that column's
 * year, account and group rows and carries account balances forward column by column. Overflows
 * and child errors are kept on cells as ErrorText with value 0, and each sum copies the first
 * error it meets and stops.
 */
using System.Windows.Forms;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

/// <summary>
/// GUI for creating and modifying budgets.
/// </summary>
public sealed partial class BudgetForm : Form
{
	/// <summary>
	/// Shows the entries behind the selected cell of the tree grid in the entry grid
	/// </summary>
	private void OnGridSelectionChanged(object sender, EventArgs e)
	{
		// Selection changes that arrive while the form is being disposed or closed are ignored, so
		// no grid is rebound against controls being torn down.
		if (this.Disposing || IsClosing)
			return;

		if (treeGrid.SelectedCells.Count == 0)
		{
			ClearGrid();
			return;
		}

		// EntryTable is emptied before each dispatch; the summary paths refill it through
		// PopulateDetailRows and bind it, while the table path binds a different source.
		EntryTable.Clear();
		// Only the first selected cell counts, even when several are selected. The grid row is
		// cast to TreeGridRow, so every row of treeGrid must be one.
		DataGridViewCell cell = treeGrid.SelectedCells[0];
		DataGridViewRow row = treeGrid.GetRows()[cell.RowIndex];
		TreeGridRow treeRow = (TreeGridRow)row;
		DataGridViewColumn column = treeGrid.Columns[cell.ColumnIndex];
		object columnTag = column.Tag;

		// The column Tag decides the view: null marks a non-period column, of which only the total
		// column has details; an int is the period number; any other Tag shows nothing.
		if (columnTag == null)
		{
			if (column == totalColumn)
			{
				ShowTotalDetails(column, row, treeRow);
				return;
			}
			ClearGrid();
			UpdatePasteState();
			return;
		}

		if (!(columnTag is int))
		{
			ClearGrid();
			UpdatePasteState();
			return;
		}

		// A row tagged with a table definition opens that table's entries for editing; every other
		// row gets a read-only summary instead.
		int period = (int)columnTag;
		TableDefinition3 table = row.Tag as TableDefinition3;
		if (table == null)
			ShowPeriodDetails(cell, row, treeRow, period);
		else
			ShowTableEntries(table, period);
	}

	/// <summary>
	/// Shows the details of the total column for the given row
	/// </summary>
	private void ShowTotalDetails(DataGridViewColumn column, DataGridViewRow row, TreeGridRow treeRow)
	{
		PopulateDetailRows(column.Index, treeRow, null);
		EnterSummaryState();

		// The status text picks a template on two axes: the row kind (table, category, anything
		// else) and the mode, where an active selection wins over ad hoc mode, which wins over the
		// plain budget title.
		TableDefinition3 table = row.Tag as TableDefinition3;
		if (table != null)
		{
			if (ActiveSelection3 != null)
				statusLabel.Text = string.Format(UiText.TableTotalOfSelection(), table.GetName());
			else if (IsAdHoc)
				statusLabel.Text = string.Format(UiText.TableTotalOfYear(), selectedYear.ToString(), table.GetName());
			else
				statusLabel.Text = string.Format(UiText.TableTotalOfBudget(), title, table.GetName());
		}
		else
		{
			CategoryNode3 category = row.Tag as CategoryNode3;
			if (category != null)
			{
				if (ActiveSelection3 != null)
					statusLabel.Text = string.Format(UiText.CategoryTotalOfSelection(), category.GetName());
				else if (IsAdHoc)
					statusLabel.Text = string.Format(UiText.CategoryTotalOfYear(), selectedYear.ToString(), category.GetName());
				else
					statusLabel.Text = string.Format(UiText.CategoryTotalOfBudget(), title, category.GetName());
			}
			else
			{
				if (ActiveSelection3 != null)
					statusLabel.Text = UiText.TotalOfSelection();
				else if (IsAdHoc)
					statusLabel.Text = string.Format(UiText.TotalOfYear(), selectedYear.ToString());
				else
					statusLabel.Text = string.Format(UiText.TotalOfBudget(), title);
				// Only rows that are neither tables nor categories add their own row detail to the
				// summary.
				AppendRowDetail(row);
			}
		}

		// The total column always shows the balance column, unlike a single period.
		BindSummaryDetails(true);
	}

	/// <summary>
	/// Shows the details of one period for a row that is not a table row
	/// </summary>
	private void ShowPeriodDetails(DataGridViewCell cell, DataGridViewRow row, TreeGridRow treeRow, int period)
	{
		object rowTag = row.Tag;
		CategoryNode3 category = rowTag as CategoryNode3;
		if (category == null)
		{
			PopulateDetailRows(cell.ColumnIndex, treeRow, null);
			RowKind kind = GetRowKind(treeRow);
			// The footer holds a running balance, so from the second period on its cell is
			// described as a balance; in the first period, and on all other rows, it is described
			// as a period total. Ad hoc mode names the month, otherwise the period number is
			// shown.
			if ((treeRow == FooterRow || kind == RowKind.Footer) && period > 1)
			{
				if (ActiveSelection3 == null)
				{
					if (IsAdHoc)
						statusLabel.Text = string.Format(UiText.MonthBalanceOfYear(), selectedYear.ToString(), DateComboHelper.GetMonthName(period));
					else
						statusLabel.Text = string.Format(UiText.PeriodBalanceOfBudget(), title, period);
				}
				else if (IsAdHoc)
					statusLabel.Text = string.Format(UiText.MonthBalanceOfSelection(), DateComboHelper.GetMonthName(period));
				else
					statusLabel.Text = string.Format(UiText.PeriodBalanceOfSelection(), period);
			}
			else if (IsAdHoc)
				statusLabel.Text = string.Format(UiText.MonthTotal(), DateComboHelper.GetMonthName(period));
			else
				statusLabel.Text = string.Format(UiText.PeriodTotal(), period);
			AppendRowDetail(row);
		}
		else
		{
			// Category rows use the category name in the text and do not append a row detail.
			if (IsAdHoc)
				statusLabel.Text = string.Format(UiText.MonthCategoryTotal(), DateComboHelper.GetMonthName(period), category.GetName());
			else
				statusLabel.Text = string.Format(UiText.PeriodCategoryTotal(), period, category.GetName());
			PopulateDetailRows(cell.ColumnIndex, treeRow, null);
		}

		EnterSummaryState();

		// The balance column is shown for the footer row itself and for report or item rows whose
		// kind is footer, whatever the period.
		bool showBalance = treeRow == FooterRow ||
			((rowTag is ReportNode || rowTag is ItemDetails) && GetRowKind(treeRow) == RowKind.Footer);
		BindSummaryDetails(showBalance);
	}

	/// <summary>
	/// Shows the editable entries of a table for one period
	/// </summary>
	private void ShowTableEntries(TableDefinition3 table, int period)
	{
		State = EditState.Editing;
		AmountTable amounts = GetTable(table.GetId(), period);
		if (IsAdHoc)
			statusLabel.Text = string.Format(UiText.MonthTableEntries(), DateComboHelper.GetMonthName(period), table.GetName());
		else
			statusLabel.Text = string.Format(UiText.PeriodTableEntries(), period, table.GetName());

		// ShowTotals is raised while the data source is swapped so that MarkDirty ignores the
		// value changes raised by binding; it is lowered before the grid is made editable.
		ShowTotals = true;
		SetDetailColumnVisibility(false, false);
		// When CanSaveChanges returns false the grid accepts new rows and the extra button is
		// enabled; otherwise the grid keeps its previous add and read-only settings.
		if (!CanSaveChanges())
		{
			EntryGrid.AllowUserToAddRows = true;
			ExtraButton.Enabled = true;
		}
		EntryGrid.DataSource = amounts.GetTable();
		ShowTotals = false;
		if (!CanSaveChanges())
			EntryGrid.ReadOnly = false;

		// These three are the entry-only columns that SetDetailColumnVisibility shows when summary
		// is false; they stay visible but cannot be edited.
		EntryGrid.Columns[ResourceStore.ResolveString(-415535486)].ReadOnly = true;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544791)].ReadOnly = true;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544803)].ReadOnly = true;
		SidePanel.Visible = true;
		ReloadBoundRows();
		UpdatePasteState();
	}

	/// <summary>
	/// Switches to the read-only summary view and disables the editing buttons
	/// </summary>
	private void EnterSummaryState()
	{
		State = EditState.Viewing;
		NextButton.Enabled = false;
		ExtraButton.Enabled = false;
		deleteButton.Enabled = false;
		ToggleButton.Enabled = false;
		MonthDropDown.Enabled = false;
		DateButton.Enabled = false;
	}

	/// <summary>
	/// Binds the summary entries to the entry grid
	/// </summary>
	/// <param name="showBalance">If true, the balance column is shown</param>
	private void BindSummaryDetails(bool showBalance)
	{
		// Same ShowTotals guard as in ShowTableEntries, so rebinding the summary table does not
		// mark the budget dirty.
		ShowTotals = true;
		EntryGrid.DataSource = EntryTable;
		SetDetailColumnVisibility(true, showBalance);
		EntryGrid.AllowUserToAddRows = false;
		ShowTotals = false;
		// Summary rows are derived values, so the grid is made read-only and no new rows can be
		// added.
		EntryGrid.ReadOnly = true;
		SidePanel.Visible = true;
		ColorRowsByDirection();
		ReloadBoundRows();
		UpdatePasteState();
	}

	/// <summary>
	/// Shows either the summary columns or the entry columns of the entry grid
	/// </summary>
	private void SetDetailColumnVisibility(bool summary, bool showBalance)
	{
		// Four columns belong to the summary view and three to the entry view, each group shown
		// exactly when the other is hidden; the balance column depends only on showBalance.
		EntryGrid.Columns[ResourceStore.ResolveString(-415544624)].Visible = summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544580)].Visible = summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415535486)].Visible = !summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544657)].Visible = summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544791)].Visible = !summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544697)].Visible = summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544803)].Visible = !summary;
		EntryGrid.Columns[ResourceStore.ResolveString(-415544722)].Visible = showBalance;
	}

	/// <summary>
	/// Access the entry grid
	/// </summary>
	public DataGridView GetGridView()
	{
		return EntryGrid;
	}

	private void OnGridDataError(object sender, DataGridViewDataErrorEventArgs e)
	{
		// Any invalid value typed into a bound cell is reported with the same message, whatever
		// the column.
		AppContext.ShowError(UiText.InvalidValueMessage());
	}

	/// <summary>
	/// Returns the selected cell of the tree grid if it holds an amount table
	/// </summary>
	private DataGridViewCell GetSelectedTableCell()
	{
		if (treeGrid.SelectedCells.Count == 0)
			return null;

		DataGridViewCell cell = treeGrid.SelectedCells[0];
		// Cells of table rows carry an AmountTable in their Tag; any other selected cell yields
		// null, as does an empty selection.
		if (!(cell.Tag is AmountTable))
			return null;
		return cell;
	}

	private void ApplyColumnStyle(TreeGridRow row, int columnIndex)
	{
		DataGridViewCell cell = row.GetCells()[columnIndex];
		// A column marked with the draft background passes that color to each cell it visits.
		if (treeGrid.Columns[columnIndex].DefaultCellStyle.BackColor == ColorDraft)
			cell.Style.BackColor = ColorDraft;

		// Rows without a Tag are summary rows: all but the footer get the sum of the root rows,
		// while the footer is left to RecalculateFooterFrom.
		if (row.Tag == null)
		{
			if (row != FooterRow)
				SumChildCells(cell, columnIndex, treeGrid.GetRootRows());
			return;
		}

		// Table rows are leaves whose cells already hold their own amounts.
		if (row.Tag is TableDefinition3)
			return;

		// Children are processed before the parent is summed, so nested categories are totaled
		// bottom-up in one pass.
		foreach (TreeGridRow child in row.GetChildRows())
			ApplyColumnStyle(child, columnIndex);
		SumChildCells(cell, columnIndex, row.GetChildRows());
	}

	private void ApplyAllColumnStyles()
	{
		// Only period columns, those in columnsById, are styled and summed here.
		foreach (DataGridViewColumn column in columnsById.Values)
		{
			foreach (TreeGridRow row in treeGrid.GetRootRows())
				ApplyColumnStyle(row, column.Index);
		}
	}

	/// <summary>
	/// Sums the cells of the given rows into the target cell
	/// </summary>
	private void SumChildCells(DataGridViewCell target, int columnIndex, DataRowCollection rows)
	{
		target.ErrorText = null;
		decimal sum = 0m;
		// The footer and the target itself are skipped because the root rows passed for a header
		// target include those rows.
		foreach (TreeGridRow row in rows)
		{
			if (row == FooterRow)
				continue;

			DataGridViewCell cell = row.GetCells()[columnIndex];
			if (cell == target)
				continue;

			// The first child in error stops the sum: its message is copied and the target shows
			// 0. Every other child cell must hold a boxed decimal for the cast to succeed.
			if (!string.IsNullOrEmpty(cell.ErrorText))
			{
				target.ErrorText = cell.ErrorText;
				target.Value = 0m;
				break;
			}

			decimal value = (decimal)cell.Value;
			// Decimal addition throws OverflowException on overflow in any context; it is turned
			// into an error on the target instead of escaping.
			try
			{
				sum += value;
			}
			catch (OverflowException)
			{
				target.ErrorText = UiText.OverflowMessage();
				AppContext.ShowError(UiText.OverflowMessage());
				target.Value = 0m;
				break;
			}
		}

		// Example: children 10, 20 and 5 give 35; if the second child carries an error, the target
		// shows 0 with that error.
		if (string.IsNullOrEmpty(target.ErrorText))
			target.Value = sum;
		else
			target.Value = 0m;
	}

	/// <summary>
	/// Recalculates the cell and all its parents up to the header row
	/// </summary>
	private void RecalculateCellChain(DataGridViewCell cell)
	{
		TreeGridRow row = (TreeGridRow)cell.OwningRow;
		// A negative row index stops the walk without touching any cell.
		if (row.GetRowIndex() < 0)
			return;

		// Each level is re-summed from its children, then the walk moves to the parent; when the
		// parent has no grid index the chain ends at the header cell, summed over the root rows.
		SumChildCells(cell, cell.ColumnIndex, row.GetChildRows());
		TreeGridRow parent = row.GetParentRow();
		if (parent != null)
		{
			if (parent.GetRowIndex() >= 0)
				RecalculateCellChain(parent.GetCells()[cell.ColumnIndex]);
			else
			{
				DataGridViewCell headerCell = HeaderRow.GetCells()[cell.ColumnIndex];
				SumChildCells(headerCell, headerCell.ColumnIndex, treeGrid.GetRootRows());
			}
		}
		// The row total is recomputed after the parents, so on the way back each row from the top
		// down to this one gets a fresh total.
		RecalculateRowTotal(cell.OwningRow, true);
	}

	/// <summary>
	/// Recalculates the running balance of the footer row from the given column on
	/// </summary>
	private void RecalculateFooterFrom(int columnIndex)
	{
		if (FooterRow == null)
			return;

		// The starting balance is the threshold for a non-period start column or period 1,
		// otherwise the footer value already computed for the previous period.
		decimal balance;
		if (columnIndex == IdColumn.Index || columnIndex == NameColumn.Index || !(treeGrid.Columns[columnIndex].Tag is int))
			balance = CurrentResult.GetThreshold();
		else
		{
			int period = (int)treeGrid.Columns[columnIndex].Tag;
			if (period == 1)
				balance = CurrentResult.GetThreshold();
			else
				balance = (decimal)FooterRow.GetCells()[columnsById[period - 1].Index].Value;
		}

		// Example: threshold 100 and header period sums -30, 50 and -150 give footer values 70,
		// 120 and -30, the last in red, and the total column, when reached, receives -30.
		for (int i = columnIndex; i < treeGrid.Columns.Count; i++)
		{
			DataGridViewCell previous = null;
			// The cell to the left is consulted only after the first period column, so the first
			// period never inherits an error.
			if (i > columnsById[1].Index)
				previous = FooterRow.GetCells()[i - 1];
			DataGridViewCell current = FooterRow.GetCells()[i];

			// Among non-period columns only the total column receives a value, the running balance
			// at that point.
			if (!(treeGrid.Columns[i].Tag is int))
			{
				if (i != totalColumn.Index)
					continue;

				if (previous != null && !string.IsNullOrEmpty(previous.ErrorText))
				{
					current.ErrorText = previous.ErrorText;
					current.Value = 0m;
				}
				else
				{
					current.Value = balance;
					current.Style.ForeColor = balance < 0m ? ColorRed : FooterRow.DefaultCellStyle.ForeColor;
				}
			}
			else if (previous == null || string.IsNullOrEmpty(previous.ErrorText))
			{
				// Each period adds the header cell, which holds the sum of the root rows for that
				// period.
				decimal amount = (decimal)HeaderRow.GetCells()[i].Value;
				current.ErrorText = null;
				try
				{
					balance += amount;
				}
				catch (OverflowException)
				{
					// An overflow marks this cell and restarts the balance at 0; the next column
					// then sees the error on its left and copies it, so the error runs on to the
					// total.
					AppContext.ShowError(UiText.OverflowMessage());
					current.ErrorText = UiText.OverflowMessage();
					balance = 0m;
				}
				current.Value = balance;
				current.Style.ForeColor = balance < 0m ? ColorRed : FooterRow.DefaultCellStyle.ForeColor;
			}
			else
			{
				current.ErrorText = previous.ErrorText;
				current.Value = 0m;
			}
		}
	}

	/// <summary>
	/// Recalculates the total column of a row
	/// </summary>
	/// <param name="row">Row to calculate</param>
	/// <param name="showErrors">If true, an overflow is shown at once, else it is kept pending</param>
	private void RecalculateRowTotal(DataGridViewRow row, bool showErrors)
	{
		// The footer's total is a running balance set by RecalculateFooterFrom, not a sum, so it
		// is left alone here.
		if (row == FooterRow)
			return;

		DataGridViewCell totalCell = row.Cells[totalColumn.Index];
		totalCell.Value = 0m;
		totalCell.ErrorText = null;
		decimal total = 0m;

		// The header total takes the first error reported by FindFirstErrorCell before looking at
		// its own cells.
		if (row == HeaderRow)
		{
			DataGridViewCell errorCell = FindFirstErrorCell();
			if (errorCell != null)
			{
				totalCell.Value = 0m;
				totalCell.ErrorText = errorCell.ErrorText;
				return;
			}
		}

		// Otherwise the total is the sum of the period columns; the first cell in error or an
		// overflow ends the loop with total 0, which the final assignment writes.
		foreach (DataGridViewColumn column in columnsById.Values)
		{
			DataGridViewCell cell = row.Cells[column.Index];
			if (!string.IsNullOrEmpty(cell.ErrorText))
			{
				totalCell.ErrorText = cell.ErrorText;
				total = 0m;
				break;
			}

			try
			{
				total += (decimal)cell.Value;
			}
			catch (OverflowException)
			{
				totalCell.ErrorText = UiText.OverflowMessage();
				total = 0m;
				// With showErrors false the overflow is handed to SetPendingError with the cell
				// instead of a message, as RefreshAllTotals does for every year row.
				if (showErrors)
					AppContext.ShowError(UiText.OverflowMessage());
				else
					SetPendingError(UiText.OverflowMessage(), totalCell);
				break;
			}
		}
		totalCell.Value = total;
	}

	/// <summary>
	/// Recalculates everything that depends on an edited period cell
	/// </summary>
	private void OnCellValueEdited(DataGridViewCell cell)
	{
		// Edits outside period columns change no sums.
		if (!(cell.OwningColumn.Tag is int))
			return;

		// The edited row itself is not re-summed: its parent chain is walked, or for a top-level
		// row the header cell is re-summed from the root rows.
		TreeGridRow parent = ((TreeGridRow)cell.OwningRow).GetParentRow();
		if (parent != null && parent.GetRowIndex() >= 0)
			RecalculateCellChain(parent.GetCells()[cell.ColumnIndex]);
		else
		{
			DataGridViewCell headerCell = HeaderRow.GetCells()[cell.ColumnIndex];
			SumChildCells(headerCell, headerCell.ColumnIndex, treeGrid.GetRootRows());
		}

		// Order matters: row and header totals first, then the footer balance, which reads the
		// header cells, then the dependent year, account and group rows.
		RecalculateRowTotal(cell.OwningRow, true);
		RecalculateRowTotal(HeaderRow, true);
		RecalculateFooterFrom(cell.ColumnIndex);
		PropagateEditedCell(cell);
	}

	/// <summary>
	/// Sums the amounts of the entry grid into the selected table cell
	/// </summary>
	private void RecalculateSelectedTotal()
	{
		DataGridViewCell cell = GetSelectedTableCell();
		if (cell == null)
			return;

		cell.ErrorText = null;
		decimal sum = 0m;
		foreach (DataGridViewRow row in EntryGrid.Rows)
		{
			DataGridViewCell amountCell = row.Cells[ResourceStore.ResolveString(-415535447)];
			// An amount in error stops the sum and shows that error on the table cell with value
			// 0.
			if (!string.IsNullOrEmpty(amountCell.ErrorText))
			{
				if (!string.IsNullOrEmpty(cell.ErrorText))
					continue;
				cell.ErrorText = amountCell.ErrorText;
				cell.Value = 0m;
				return;
			}

			// Null amounts, such as the grid's empty new row, are skipped.
			if (amountCell.Value == null)
				continue;

			decimal amount = (decimal)amountCell.Value;
			try
			{
				sum += amount;
			}
			catch (OverflowException)
			{
				cell.ErrorText = UiText.OverflowMessage();
				AppContext.ShowError(UiText.OverflowMessage());
				sum = 0m;
				break;
			}
		}

		// Receipts count as positive and any other direction is negated; a row without a table
		// definition keeps the plain sum. Example: entries 40 and 60 in a table of another
		// direction show -100.
		TableDefinition3 table = cell.OwningRow.Tag as TableDefinition3;
		if (table == null || PayDirectionConverter.ToPayDirection(table.GetLevel()) == TortaRo.Common.FMAPayDirection.Receipts)
			cell.Value = sum;
		else
			cell.Value = -sum;
	}

	/// <summary>
	/// Recalculates all derived rows of one period column
	/// </summary>
	private void PropagateColumnValues(int columnIndex)
	{
		// Out-of-range indexes, the id and total columns and any non-period column are ignored.
		if (columnIndex < 0 || columnIndex >= treeGrid.Columns.Count)
			return;
		if (columnIndex == IdColumn.Index || columnIndex == totalColumn.Index)
			return;

		object tag = treeGrid.Columns[columnIndex].Tag;
		if (!(tag is int))
			return;
		int period = (int)tag;

		// Year and month rows are cleared for this column before being rebuilt; account and group
		// rows exist only when there is a footer.
		foreach (TreeGridRow row in RowsByYear.Values)
		{
			row.GetCells()[columnIndex].Value = 0m;
			row.GetCells()[columnIndex].ErrorText = null;
		}
		foreach (TreeGridRow row in RowsByMonth.Values)
		{
			row.GetCells()[columnIndex].Value = 0m;
			row.GetCells()[columnIndex].ErrorText = null;
		}

		if (FooterRow != null)
		{
			// Account rows start from their opening amount or the previous column, so the table
			// amounts added next yield the balance at the end of this period.
			ResetAccountRows(columnIndex, period);
			foreach (TreeGridRow row in RowsByGroup.Values)
			{
				row.GetCells()[columnIndex].Value = 0m;
				row.GetCells()[columnIndex].ErrorText = null;
			}
		}

		foreach (TreeGridRow row in treeGrid.GetRootRows())
			ApplyTableAmounts(row, period, columnIndex);

		// Report rows under the header and footer are then re-summed from the year and account
		// cells just filled.
		foreach (TreeGridRow child in HeaderRow.GetChildRows())
			ComputeCellResult(child, columnIndex);

		if (FooterRow != null)
		{
			foreach (TreeGridRow child in FooterRow.GetChildRows())
				ComputeCellResult(child, columnIndex);
			ApplyNegativeColors(columnIndex);
		}
	}

	/// <summary>
	/// Sets the account rows of a column to their opening amount (first period)
	/// or to the value of the previous column
	/// </summary>
	private void ResetAccountRows(int columnIndex, int period)
	{
		foreach (KeyValuePair<int, TreeGridRow> pair in RowsByAccount)
		{
			DataGridViewCell cell = pair.Value.GetCells()[columnIndex];
			// Period 1 starts from the account's opening amount in CurrentResult.GetWeights, or 0
			// when no record matches its id.
			if (period == 1)
			{
				int accountId = pair.Key;
				AmountRecord record = Array.Find(CurrentResult.GetWeights(), r => r.GetId() == accountId);
				decimal amount = 0m;
				if (record != null)
					amount = record.GetAmount();
				cell.Value = amount;
				cell.ErrorText = null;
			}
			else
			{
				// Later columns, including the total column when called with period -1, copy the
				// cell to their left, error included. Example: an account closing period 2 at 800
				// opens period 3 at 800.
				DataGridViewCell previous = pair.Value.GetCells()[columnIndex - 1];
				if (!string.IsNullOrEmpty(previous.ErrorText))
				{
					cell.Value = 0m;
					cell.ErrorText = previous.ErrorText;
				}
				else
				{
					cell.Value = previous.Value;
					cell.ErrorText = null;
				}
			}
		}
	}

	/// <summary>
	/// Colors negative amounts of the account and group rows
	/// </summary>
	private void ApplyNegativeColors(int columnIndex)
	{
		if (FooterRow == null)
			return;

		foreach (TreeGridRow row in RowsByAccount.Values.Concat(RowsByGroup.Values))
		{
			DataGridViewCell cell = row.GetCells()[columnIndex];
			// Each cell must hold a boxed decimal; negatives turn red, all others take the row's
			// default color.
			decimal value = (decimal)cell.Value;
			cell.Style.ForeColor = value < 0m ? ColorRed : row.DefaultCellStyle.ForeColor;
		}
	}

	/// <summary>
	/// Calculates the value of a cell from its child rows
	/// </summary>
	private CellResult ComputeCellResult(TreeGridRow row, int columnIndex)
	{
		CellResult result = default(CellResult);
		result.Amount = 0m;
		result.ErrorText = null;

		object tag = row.Tag;
		// Rows without a Tag and rows that are neither item nor report rows contribute 0 and leave
		// their own cell untouched.
		if (tag == null)
			return result;

		DataGridViewCell cell = row.GetCells()[columnIndex];
		// Item rows are leaves: their value or error is passed up as it stands.
		if (tag is ItemDetails)
		{
			if (string.IsNullOrEmpty(cell.ErrorText))
				result.Amount = (decimal)cell.Value;
			else
				result.ErrorText = cell.ErrorText;
			return result;
		}

		if (!(tag is ReportNode))
			return result;

		decimal sum = 0m;
		// A report row sums its children recursively and writes the sum into its own cell.
		foreach (TreeGridRow child in row.GetChildRows())
		{
			CellResult childResult = ComputeCellResult(child, columnIndex);
			string error = childResult.ErrorText;
			if (string.IsNullOrEmpty(error))
			{
				// The continue skips the error handling below, which runs only when a child has an
				// error or the addition overflows.
				try
				{
					sum += childResult.Amount;
					continue;
				}
				catch (OverflowException)
				{
					error = UiText.OverflowMessage();
				}
			}

			// The first failing child ends the sum: the report cell shows 0 with that error, and
			// the error is returned so it climbs to each ancestor.
			result.ErrorText = error;
			cell.Value = 0m;
			cell.ErrorText = error;
			return result;
		}

		result.Amount = sum;
		cell.Value = sum;
		cell.ErrorText = null;
		return result;
	}

	/// <summary>
	/// Adds the amounts of the tables below the row to the year and account rows
	/// </summary>
	private void ApplyTableAmounts(TreeGridRow row, int period, int columnIndex)
	{
		if (row == HeaderRow || row == FooterRow)
			return;

		object tag = row.Tag;
		if (tag == null)
			return;

		// Categories only group tables, so the walk descends through them.
		if (tag is CategoryNode3)
		{
			foreach (TreeGridRow child in row.GetChildRows())
				ApplyTableAmounts(child, period, columnIndex);
			return;
		}

		TableDefinition3 table = tag as TableDefinition3;
		if (table == null)
			return;

		// The table's row is found by its id; if its cell in this column is the tree grid's
		// current cell, the entry grid is showing this table and holds its latest amounts.
		TreeGridRow tableRow = null;
		rowsById.TryGetValue(table.GetId(), out tableRow);
		DataGridViewCell shownCell = null;
		if (tableRow != null)
		{
			shownCell = tableRow.GetCells()[columnIndex];
			if (shownCell != treeGrid.GetCurrentCell())
				shownCell = null;
		}

		List<RowAmount> amounts;
		if (shownCell == null)
		{
			// Otherwise the stored amounts are read; a missing or empty amount table adds nothing.
			// Deleted data rows are skipped because their values can no longer be read.
			AmountTable amountTable = GetTable(table.GetId(), period);
			if (amountTable == null || !amountTable.HasTable())
				return;

			DataTable data = amountTable.GetTable();
			amounts = new List<RowAmount>(data.Rows.Count);
			foreach (DataRow dataRow in data.Rows)
			{
				if (dataRow.RowState == DataRowState.Deleted)
					continue;

				RowAmount amount = default(RowAmount);
				amount.Id = (int)dataRow[ResourceStore.ResolveString(-415531201)];
				amount.Amount = (decimal)dataRow[ResourceStore.ResolveString(-415535447)];
				amounts.Add(amount);
			}
		}
		else
		{
			amounts = new List<RowAmount>(EntryGrid.Rows.Count);
			foreach (DataGridViewRow gridRow in EntryGrid.Rows)
			{
				DataGridViewCell amountCell = gridRow.Cells[ResourceStore.ResolveString(-415535447)];
				// An amount in error in the entry grid marks the shown cell and returns before any
				// amount reaches year or account rows.
				if (!string.IsNullOrEmpty(amountCell.ErrorText))
				{
					if (!string.IsNullOrEmpty(shownCell.ErrorText))
						continue;
					shownCell.ErrorText = amountCell.ErrorText;
					shownCell.Value = 0m;
					return;
				}

				DataGridViewCell idCell = gridRow.Cells[ResourceStore.ResolveString(-415531201)];
				// Rows without an id or amount, such as the empty new row, are skipped.
				if (amountCell.Value != null && idCell.Value != null)
				{
					RowAmount amount = default(RowAmount);
					amount.Id = (int)idCell.Value;
					amount.Amount = (decimal)amountCell.Value;
					amounts.Add(amount);
				}
			}
		}

		// Each amount goes to the year row and, when a footer exists, the account row with the
		// same id; cells already in error are left as they are.
		foreach (RowAmount amount in amounts)
		{
			DataGridViewCell yearCell = null;
			TreeGridRow yearRow = null;
			if (RowsByYear.TryGetValue(amount.Id, out yearRow))
			{
				yearCell = yearRow.GetCells()[columnIndex];
				if (!string.IsNullOrEmpty(yearCell.ErrorText))
					yearCell = null;
			}

			DataGridViewCell accountCell = null;
			TreeGridRow accountRow = null;
			if (FooterRow != null && RowsByAccount.TryGetValue(amount.Id, out accountRow))
			{
				accountCell = accountRow.GetCells()[columnIndex];
				if (!string.IsNullOrEmpty(accountCell.ErrorText))
					accountCell = null;
			}

			if (yearCell != null)
				AddSignedAmount(yearCell, amount.Amount, table);
			if (accountCell != null)
				AddSignedAmount(accountCell, amount.Amount, table);
		}
	}

	/// <summary>
	/// Adds or subtracts an amount to a cell depending on the table's direction
	/// </summary>
	private void AddSignedAmount(DataGridViewCell cell, decimal amount, TableDefinition3 table)
	{
		// Receipts are added and any other direction subtracted. Example: a year cell at 500 and
		// an amount of 120 become 620 for receipts and 380 otherwise.
		decimal value = (decimal)cell.Value;
		try
		{
			if (PayDirectionConverter.ToPayDirection(table.GetLevel()) == TortaRo.Common.FMAPayDirection.Receipts)
				value += amount;
			else
				value -= amount;
			cell.Value = value;
		}
		catch (OverflowException)
		{
			// On overflow the cell shows 0 with an error, and ApplyTableAmounts skips it for the
			// remaining amounts.
			cell.Value = 0m;
			cell.ErrorText = UiText.OverflowMessage();
		}
	}

	/// <summary>
	/// Recalculates the account balances from the given column to the end
	/// </summary>
	private void RecalculateFromColumn(int columnIndex)
	{
		if (FooterRow == null)
			return;

		// A null Tag, as on the total column, leaves period at -1 so ResetAccountRows copies the
		// cell to the left; any other non-int Tag ends the recursion.
		int period = -1;
		DataGridViewColumn column = treeGrid.Columns[columnIndex];
		object tag = column.Tag;
		if (tag != null)
		{
			if (!(tag is int))
				return;
			period = (int)tag;
		}

		ResetAccountRows(columnIndex, period);

		foreach (TreeGridRow row in RowsByGroup.Values)
		{
			row.GetCells()[columnIndex].Value = 0m;
			row.GetCells()[columnIndex].ErrorText = null;
		}

		// The total column carries the last balance over unchanged and ends the recursion.
		if (column == totalColumn)
		{
			foreach (TreeGridRow child in FooterRow.GetChildRows())
				ComputeCellResult(child, columnIndex);
			ApplyNegativeColors(totalColumn.Index);
			return;
		}

		// For each later period an account balance is the carried balance plus that period's net
		// amount in the year row with the same id. Example: 800 carried and a change of 50 give
		// 850. Accounts without a year row keep the carried value.
		foreach (KeyValuePair<int, TreeGridRow> pair in RowsByAccount)
		{
			DataGridViewCell cell = pair.Value.GetCells()[columnIndex];
			if (!string.IsNullOrEmpty(cell.ErrorText))
				continue;

			TreeGridRow yearRow = null;
			RowsByYear.TryGetValue(pair.Key, out yearRow);
			if (yearRow == null)
				continue;

			decimal opening = (decimal)cell.Value;
			decimal change = (decimal)yearRow.GetCells()[columnIndex].Value;
			decimal balance;
			try
			{
				balance = opening + change;
			}
			catch (OverflowException)
			{
				cell.ErrorText = UiText.OverflowMessage();
				cell.Value = 0m;
				continue;
			}
			cell.ErrorText = null;
			cell.Value = balance;
		}

		foreach (TreeGridRow child in FooterRow.GetChildRows())
			ComputeCellResult(child, columnIndex);
		ApplyNegativeColors(columnIndex);
		// The recursion advances one column at a time, so the total column or a column with a
		// non-int Tag must come after the last period column.
		RecalculateFromColumn(columnIndex + 1);
	}

	private void RefreshAllTotals()
	{
		// Year totals defer overflow messages to SetPendingError, so a refresh over many rows does
		// not show one message per row.
		foreach (TreeGridRow row in RowsByYear.Values)
			RecalculateRowTotal(row, false);

		foreach (TreeGridRow child in HeaderRow.GetChildRows())
			ComputeCellResult(child, totalColumn.Index);
	}

	private void PropagateEditedCell(DataGridViewCell cell)
	{
		if (!(cell.OwningColumn.Tag is int))
			return;

		// Order matters: the edited column is rebuilt first, including its account balances, then
		// totals, then the balances of all later columns, which start from this column's values.
		PropagateColumnValues(cell.ColumnIndex);
		RefreshAllTotals();
		RecalculateFromColumn(cell.ColumnIndex + 1);
	}

	private bool IsSaveAllowed()
	{
		// An active selection being printed can always be saved; otherwise saving follows the
		// dirty flag.
		if (ActiveSelection3 != null && IsPrinting)
			return true;
		return isDirty;
	}

	private void MarkDirty()
	{
		// No change is recorded while ShowTotals is set, that is while the entry grid is being
		// rebound, and calls after the first do nothing.
		if (isDirty || ShowTotals)
			return;

		saveButton.Enabled = true;
		isDirty = true;
	}

	private void ClearDirty()
	{
		isDirty = false;
		IsPrinting = false;
		saveButton.Enabled = false;
	}

	/// <summary>
	/// Calculates the amount of an entry row from its two factors
	/// </summary>
	private void RecalculateLineAmount(int rowIndex)
	{
		DataGridViewRow row = EntryGrid.Rows[rowIndex];
		// Quantity and price cells must both hold boxed decimals. Example: 3 times 12.50 gives
		// 37.50.
		decimal quantity = (decimal)row.Cells[ResourceStore.ResolveString(-415531041)].Value;
		decimal price = (decimal)row.Cells[ResourceStore.ResolveString(-415531031)].Value;
		DataGridViewCell amountCell = row.Cells[ResourceStore.ResolveString(-415535447)];
		amountCell.ErrorText = null;
		HasChanges = true;

		decimal amount;
		try
		{
			amount = quantity * price;
		}
		catch (OverflowException)
		{
			// An overflow puts the error on the amount cell with value 0 and moves the current
			// cell there.
			amountCell.ErrorText = UiText.OverflowMessage();
			amountCell.Value = 0m;
			AppContext.ShowError(UiText.OverflowMessage());
			EntryGrid.CurrentCell = amountCell;
			return;
		}

		object current = amountCell.Value;
		// The amount is written only when it differs from the stored value or the stored value is
		// not a decimal.
		if (!(current is decimal) || (decimal)current != amount)
			amountCell.Value = amount;
		HasChanges = false;
	}
}
