/*
 * Keeps an entry form's grid, running totals, summary tree and save/reload cycle in step. Cell
 * edits and picker dialogs write values into the entry grid and then call RecalculateTotals.
 * RecalculateTotals folds the row amounts into per-item sums, a running balance and per-category
 * caches, then pushes them into the detail tree through ApplyRowAmounts and ApplyRowTotals.
 * SaveChanges turns the pending rows of changeTable into added, modified and deleted requests and
 * submits them. After a successful submit it accepts the changes and notifies other windows, whose
 * save events come back through the ReloadIf handlers. The agreement and currentParent fields are
 * shared by nearly every method, and they pick between the project mode, the document mode and the
 * filtered variants of each.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using TortaRo.Common;

public sealed partial class EntryForm : Form
{
	#region Reload on external changes

	/// <summary>
	/// Handles another window's save. It is ignored in project mode, when the change carries no
	/// balance effect, when that save was filtered, or when it came from this same document.
	/// Otherwise only the start and end months of the period are compared with the shown date. For
	/// example, a shown date of 15 March with a period from 20 February to 10 March matches the end
	/// month and reloads, while a period from January to March does not reload for a February date.
	/// </summary>
	private void ReloadIfInPeriod(int documentId, DateTime periodStart, DateTime periodEnd, int? filterId, bool includesBalance)
	{
		if (agreement != null) {
			return;
		}
		if (!includesBalance) {
			return;
		}
		if (filterId.HasValue) {
			return;
		}
		if (documentId == context.GetId()) {
			return;
		}
		// Only the date part matters, since the comparison uses year and month alone.
		DateTime shown = datePicker.Value.Date;
		if (shown.Year == periodStart.Year && shown.Month == periodStart.Month || shown.Year == periodEnd.Year && shown.Month == periodEnd.Month) {
			// Passes false, so in document mode the header context kept by the form is not
			// replaced.
			Reload(false);
		}
	}

	/// <summary>
	/// Month-based variant of ReloadIfInPeriod: it reloads when the shown date falls in exactly the
	/// given year and month, with the same mode and filter exclusions.
	/// </summary>
	private void ReloadIfMonthMatches(int documentId, int projectId, int year, int month, bool filtered, bool includesBalance)
	{
		if (!includesBalance) {
			return;
		}
		if (agreement != null) {
			return;
		}
		if (filtered) {
			return;
		}
		DateTime shown = datePicker.Value.Date;
		if (shown.Year == year && shown.Month == month) {
			Reload(false);
		}
	}

	#endregion

	#region Totals

	/// <summary>
	/// Shows only the line items that some grid row references and hides every other entry in
	/// itemsByCode.
	/// </summary>
	private void MarkUsedLineItems()
	{
		// Used as a set: only the keys matter, and repeated ids simply overwrite the same key.
		Dictionary<int, string> usedIds = new Dictionary<int, string>();
		foreach (DataGridViewRow row in entryGrid.Rows) {
			object value = row.Cells[idColumn.Index].Value;
			// Rows without an id, such as the new-row placeholder, contribute nothing.
			if (value != null && value != DBNull.Value) {
				int id = (int)value;
				usedIds[id] = null;
			}
		}
		foreach (SessionScope item in itemsByCode.Values) {
			if (usedIds.ContainsKey(item.GetSession().GetId())) {
				item.SetVisible(true);
			} else {
				item.SetVisible(false);
			}
		}
	}

	/// <summary>
	/// Recomputes every total the form shows from the current grid contents. It returns at once
	/// until isLoaded is set, so cell events raised while the grid is being filled do no work.
	/// </summary>
	private void RecalculateTotals()
	{
		if (!isLoaded) {
			return;
		}
		// Shared across both passes: once any running sum overflows, the labels show the overflow
		// text instead of numbers.
		bool overflowed = false;
		// A filtered or project view first shows a plain sum of every row amount, ignoring
		// direction and check state.
		if (currentParent != null || agreement != null) {
			decimal selectedTotal = 0m;
			foreach (DataGridViewRow row in entryGrid.Rows) {
				object itemValue = row.Cells[ResourceStore.ResolveString(-415504619)].Value;
				if (itemValue != null && itemValue != DBNull.Value) {
					object amountValue = row.Cells[ResourceStore.ResolveString(-415535447)].Value;
					if (amountValue != DBNull.Value) {
						decimal amount = (decimal)amountValue;
						// Decimal addition always throws on overflow, so the sum is reset, the
						// user is told once, and the loop stops.
						try {
							selectedTotal += amount;
						} catch (OverflowException) {
							AppContext.ShowInfo(UiText.OverflowError());
							selectedTotal = 0m;
							overflowed = true;
						}
						if (overflowed) {
							break;
						}
					}
				}
			}
			if (overflowed) {
				statusLabel.Text = UiText.OverflowError();
			} else {
				statusLabel.Text = string.Format(UiText.SelectedTotalFormat(), selectedTotal.ToString(DateComboHelper.GetNumberFormat(false)));
			}
			// In project mode the selected total is the only figure shown, so the balance pass
			// below is skipped.
			if (agreement != null) {
				return;
			}
		}

		decimal checkedTotal = 0m;
		decimal markedTotal = 0m;
		// The balances start from the form's opening figures, so the rows only adjust them. For
		// example, netTotal 100 with a checked expenditure of 30 and a checked income of 20 gives
		// a balance of 90.
		decimal balance = netTotal;
		decimal accountBalance = balanceAmount;
		// In the unfiltered document view the per-node and per-category caches are rolled over
		// before ApplyAmount feeds them this pass's rows.
		if (currentParent == null && agreement == null) {
			foreach (DataWrapper totals in balancesById.Values) {
				totals.Rollover();
			}
			foreach (CachedCode totals in extraItemsById.Values) {
				totals.Rollover();
			}
		}
		// Per-item signed sums and per-item overflow messages, both keyed by item id and read
		// later by ApplyRowAmounts.
		Dictionary<int, decimal> totalsById = new Dictionary<int, decimal>();
		Dictionary<int, string> errorsById = new Dictionary<int, string>();
		foreach (DataGridViewRow row in entryGrid.Rows) {
			object itemValue = row.Cells[ResourceStore.ResolveString(-415504619)].Value;
			if (itemValue != null && itemValue != DBNull.Value) {
				int itemId = (int)itemValue;
				int categoryId = -1;
				// In the unfiltered view a row without a category is skipped entirely; in a
				// filtered view categoryId stays -1 and is not used.
				if (currentParent == null) {
					object categoryValue = row.Cells[ResourceStore.ResolveString(-415504815)].Value;
					if (categoryValue == null || categoryValue == DBNull.Value) {
						continue;
					}
					categoryId = (int)categoryValue;
				}
				object amountValue = row.Cells[ResourceStore.ResolveString(-415535447)].Value;
				if (amountValue != DBNull.Value) {
					decimal amount = (decimal)amountValue;
					// The edited formatted value is read so that a checkbox toggled but not yet
					// committed already counts.
					object checkedValue = row.Cells[ResourceStore.ResolveString(-415556898)].GetEditedFormattedValue(row.Index, DataGridViewDataErrorContexts.Formatting);
					// Any row whose check cell yields a bool, checked or not, is added to
					// checkedTotal, so that figure counts unchecked rows too.
					if (checkedValue != null && checkedValue != DBNull.Value && checkedValue is bool) {
						bool isChecked = (bool)checkedValue;
						try {
							checkedTotal += amount;
						} catch (OverflowException) {
							AppContext.ShowInfo(UiText.OverflowError());
							checkedTotal = 0m;
							overflowed = true;
						}
						decimal itemTotal = 0m;
						totalsById.TryGetValue(itemId, out itemTotal);
						// The item's level decides the sign: expenditures subtract from the item
						// sum and from both balances, and everything else adds. The indexer throws
						// if the item id is missing from itemsByCode.
						FMAPayDirection direction = PayDirectionConverter.ToPayDirection(itemsByCode[itemId].GetSession().GetLevel());
						// Every row updates the category caches with its check state, but in the
						// unfiltered view only checked rows go on to the item sums and balances.
						if (currentParent == null) {
							if (direction == FMAPayDirection.Expenditure) {
								ApplyAmount(categoryId, -amount, false, true, isChecked);
							} else {
								ApplyAmount(categoryId, amount, false, true, isChecked);
							}
							if (!isChecked) {
								continue;
							}
						}
						try {
							if (direction == FMAPayDirection.Expenditure) {
								itemTotal -= amount;
								balance -= amount;
								accountBalance -= amount;
							} else {
								itemTotal += amount;
								balance += amount;
								accountBalance += amount;
							}
						} catch (OverflowException) {
							errorsById[itemId] = UiText.OverflowError();
						}
						try {
							// markedTotal adds the unsigned amount, so expenditures and incomes
							// both raise it.
							markedTotal += amount;
						} catch (OverflowException) {
							AppContext.ShowInfo(UiText.OverflowError());
							markedTotal = 0m;
							overflowed = true;
						}
						totalsById[itemId] = itemTotal;
					}
				}
			}
		}
		// Only root rows are passed, and ApplyRowAmounts does not descend into child rows.
		foreach (TreeGridRow treeRow in detailGrid.GetRootRows()) {
			ApplyRowAmounts(treeRow, totalsById, errorsById);
		}
		if (currentParent == null) {
			if (overflowed) {
				statusLabel.Text = UiText.OverflowError();
				dateLabel.Text = UiText.OverflowError();
				balanceLabel.Text = UiText.OverflowError();
			} else {
				statusLabel.Text = string.Format(UiText.TotalsFormat(), checkedTotal.ToString(DateComboHelper.GetNumberFormat(false)), markedTotal.ToString(DateComboHelper.GetNumberFormat(false)));
				dateLabel.Text = string.Format(UiText.BalanceFormat(), balance.ToString(DateComboHelper.GetNumberFormat(false)));
				// A negative balance is drawn in red; otherwise the form's own colour is restored,
				// because the label keeps whatever colour it was given last.
				if (balance < 0m) {
					dateLabel.ForeColor = BudgetForm.ColorRed;
				} else {
					dateLabel.ForeColor = this.ForeColor;
				}
				balanceLabel.Text = string.Format(UiText.AccountBalanceFormat(), accountBalance.ToString(DateComboHelper.GetNumberFormat(false)));
				if (accountBalance < 0m) {
					balanceLabel.ForeColor = BudgetForm.ColorRed;
				} else {
					balanceLabel.ForeColor = this.ForeColor;
				}
			}
			// Nodes and categories with no cached totals receive null, which ApplyRowTotals shows
			// as zeros.
			foreach (KeyValuePair<int, TreeGridRow> pair in nodeRows) {
				DataWrapper totals = null;
				balancesById.TryGetValue(pair.Key, out totals);
				ApplyRowTotals(pair.Value, totals);
			}
			foreach (KeyValuePair<int, TreeGridRow> pair in categoryRows) {
				CachedCode totals = null;
				extraItemsById.TryGetValue(pair.Key, out totals);
				ApplyRowTotals(pair.Value, totals);
			}
		}
		detailTree.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
	}

	/// <summary>
	/// Writes one tree row's period figures. A null totals object gives four zeros. When
	/// GetIsActive is true, all four cells get zero with the overflow text. When GetWasActive is
	/// true, debits and credits are shown but the two balance cells get zero with the overflow
	/// text.
	/// </summary>
	private void ApplyRowTotals(TreeGridRow row, PeriodTotals totals)
	{
		DataGridViewCellCollection cells = row.GetCells();
		// The colours are reset first because they are only set to red below, and a stale red
		// would otherwise survive a change back to a positive value.
		cells[amountColumn.Index].Style.ForeColor = this.ForeColor;
		cells[balanceColumn.Index].Style.ForeColor = this.ForeColor;
		if (totals == null) {
			cells[inflowColumn.Index].Value = 0m;
			cells[inflowColumn.Index].ErrorText = null;
			cells[dateColumn.Index].Value = 0m;
			cells[dateColumn.Index].ErrorText = null;
			cells[amountColumn.Index].Value = 0m;
			cells[amountColumn.Index].ErrorText = null;
			cells[balanceColumn.Index].Value = 0m;
			cells[balanceColumn.Index].ErrorText = null;
			return;
		}
		if (totals.GetIsActive()) {
			cells[inflowColumn.Index].Value = 0m;
			cells[inflowColumn.Index].ErrorText = UiText.OverflowError();
			cells[dateColumn.Index].Value = 0m;
			cells[dateColumn.Index].ErrorText = UiText.OverflowError();
			cells[amountColumn.Index].Value = 0m;
			cells[amountColumn.Index].ErrorText = UiText.OverflowError();
			cells[balanceColumn.Index].Value = 0m;
			cells[balanceColumn.Index].ErrorText = UiText.OverflowError();
			return;
		}
		cells[inflowColumn.Index].Value = totals.GetDebits();
		cells[inflowColumn.Index].ErrorText = null;
		cells[dateColumn.Index].Value = totals.GetCredits();
		cells[dateColumn.Index].ErrorText = null;
		if (totals.GetWasActive()) {
			cells[amountColumn.Index].Value = 0m;
			cells[amountColumn.Index].ErrorText = UiText.OverflowError();
			cells[balanceColumn.Index].Value = 0m;
			cells[balanceColumn.Index].ErrorText = UiText.OverflowError();
			return;
		}
		cells[amountColumn.Index].Value = totals.GetPreviousBalance();
		cells[amountColumn.Index].ErrorText = null;
		if (totals.GetPreviousBalance() < 0m) {
			cells[amountColumn.Index].Style.ForeColor = BudgetForm.ColorRed;
		}
		cells[balanceColumn.Index].Value = totals.GetPreviousTotal();
		cells[balanceColumn.Index].ErrorText = null;
		if (totals.GetPreviousTotal() < 0m) {
			cells[balanceColumn.Index].Style.ForeColor = BudgetForm.ColorRed;
		}
	}

	/// <summary>
	/// Fills one item row's sum and three per-unit figures. Rows whose tag is not a
	/// TableDefinition3 are left untouched.
	/// </summary>
	private void ApplyRowAmounts(TreeGridRow row, Dictionary<int, decimal> totalsById, Dictionary<int, string> errorsById)
	{
		TableDefinition3 definition = row.Tag as TableDefinition3;
		if (definition == null) {
			return;
		}
		DataGridViewCellCollection cells = row.GetCells();
		decimal total = 0m;
		// Throws if the row's item id is not a key of itemsByCode, which is why the picker reloads
		// when it selects an unknown item.
		SessionScope item = itemsByCode[definition.GetId()];
		totalsById.TryGetValue(definition.GetId(), out total);
		string error = null;
		// An overflow recorded during totalling puts the error on all five cells and leaves their
		// old values in place.
		if (errorsById.TryGetValue(definition.GetId(), out error)) {
			cells[codeColumn2.Index].ErrorText = error;
			cells[detailDateColumn.Index].ErrorText = error;
			cells[detailAmountColumn.Index].ErrorText = error;
			cells[detailCodeColumn.Index].ErrorText = error;
			cells[detailNoteColumn.Index].ErrorText = error;
			return;
		}
		cells[codeColumn2.Index].ErrorText = null;
		cells[detailDateColumn.Index].ErrorText = null;
		cells[detailAmountColumn.Index].ErrorText = null;
		cells[detailCodeColumn.Index].ErrorText = null;
		cells[detailNoteColumn.Index].ErrorText = null;
		cells[detailDateColumn.Index].Value = total;

		object perQuantity = null;
		error = null;
		cells[detailAmountColumn.Index].ErrorText = null;
		// A zero divisor leaves perQuantity null, so the cell shows empty rather than dividing.
		// For example, a total of 90 with shipping 10 and quantity 4 gives 25.
		if (item.GetQuantity() != 0m) {
			try {
				perQuantity = (total + item.GetShipping()) / item.GetQuantity();
			} catch (OverflowException) {
				error = UiText.OverflowError();
			}
		}
		if (string.IsNullOrEmpty(error)) {
			cells[detailAmountColumn.Index].Value = perQuantity;
		} else {
			cells[detailAmountColumn.Index].Value = 0m;
			cells[detailAmountColumn.Index].ErrorText = error;
		}

		cells[detailCodeColumn.Index].ErrorText = null;
		object perDiscount = null;
		error = null;
		// Same pattern: the total plus the grand total, divided by the discount, and only when the
		// discount is nonzero.
		if (item.GetDiscount() != 0m) {
			try {
				perDiscount = (total + item.GetGrandTotal()) / item.GetDiscount();
			} catch (OverflowException) {
				error = UiText.OverflowError();
			}
		}
		if (string.IsNullOrEmpty(error)) {
			cells[detailCodeColumn.Index].Value = perDiscount;
		} else {
			cells[detailCodeColumn.Index].Value = 0m;
			cells[detailCodeColumn.Index].ErrorText = error;
		}

		cells[detailNoteColumn.Index].ErrorText = null;
		object perSubtotal = null;
		error = null;
		// Same pattern with the tax and the subtotal; only this last block returns early, because
		// it is the final one.
		if (item.GetSubtotal() != 0m) {
			try {
				perSubtotal = (total + item.GetTax()) / item.GetSubtotal();
			} catch (OverflowException) {
				error = UiText.OverflowError();
			}
		}
		if (string.IsNullOrEmpty(error)) {
			cells[detailNoteColumn.Index].Value = perSubtotal;
			return;
		}
		cells[detailNoteColumn.Index].Value = 0m;
		cells[detailNoteColumn.Index].ErrorText = error;
	}

	#endregion

	#region Grid editing

	/// <summary>
	/// Reacts to committed cell edits in the entry grid. Any change marks the form dirty unless
	/// currentRowEdited is set.
	/// </summary>
	private void HandleCellChange(object sender, DataGridViewCellEventArgs e)
	{
		if (currentRowEdited) {
			return;
		}
		markDirty();
		// For these two columns recalcRow rewrites the row, which raises this event again.
		// deleteAllowed is set around the call so that the nested event returns at once instead of
		// recursing.
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415531041)].Index || e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415531031)].Index) {
			if (deleteAllowed) {
				// This return leaves the whole method, so the later column checks are skipped
				// while the flag is set.
				return;
			}
			deleteAllowed = true;
			recalcRow(entryGrid.Rows[e.RowIndex]);
			deleteAllowed = false;
			RecalculateTotals();
		}
		// Editing the amount column (the one RecalculateTotals reads as the row amount) writes 1
		// and the amount into the two columns handled above, under the same guard so those writes
		// do not trigger recalcRow.
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415535447)].Index) {
			if (deleteAllowed) {
				return;
			}
			DataGridViewRow row = entryGrid.Rows[e.RowIndex];
			deleteAllowed = true;
			row.Cells[ResourceStore.ResolveString(-415531041)].Value = 1m;
			row.Cells[ResourceStore.ResolveString(-415531031)].Value = row.Cells[ResourceStore.ResolveString(-415535447)].Value;
			deleteAllowed = false;
			RecalculateTotals();
		}
		// The item-name and check columns only affect totals, so they recalculate without touching
		// other cells.
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415539227)].Index) {
			RecalculateTotals();
		}
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415556898)].Index) {
			RecalculateTotals();
		}
	}

	/// <summary>
	/// Filter for the item dialog. It accepts only TableDefinition3 nodes whose level matches the
	/// document's pay direction, or the agreement's filter ordinal in project mode, and under a
	/// parent it also requires the width to equal the parent's number.
	/// </summary>
	private bool IsSelectableItem(NodeBase node)
	{
		TableDefinition3 definition = node as TableDefinition3;
		if (definition == null) {
			return false;
		}
		if (agreement == null) {
			if (definition.GetLevel() != context.GetPayDirection()) {
				return false;
			}
		} else if (definition.GetLevel() != agreement.GetFilter().GetOrdinal()) {
			return false;
		}
		if (currentParent != null && definition.GetWidth() != currentParent.Context.GetNumber()) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Returns the tree row for a report node, creating it and, through recursion, every missing
	/// ancestor first, so a child always lands under its parent's row. New rows are read-only,
	/// unmarked and use image 0. They are stored under GetIdentifier() and looked up by GetId().
	/// </summary>
	private TreeGridRow EnsureNodeRow(ReportNode node)
	{
		TreeGridRow row = null;
		nodeRows.TryGetValue(node.GetId(), out row);
		if (row != null) {
			return row;
		}
		if (node.GetParent() == null) {
			row = detailTree.GetRootRows().AddTextRow(node.GetName());
			row.SetImageIndex(0);
			row.Tag = node;
			row.SetMarked(false);
			row.ReadOnly = true;
			nodeRows[node.GetIdentifier()] = row;
		} else {
			TreeGridRow parentRow = EnsureNodeRow(node.GetParent());
			row = parentRow.GetChildRows().AddTextRow(node.GetName());
			row.SetImageIndex(0);
			row.Tag = node;
			row.SetMarked(false);
			row.ReadOnly = true;
			nodeRows[node.GetIdentifier()] = row;
		}
		// Expands the ancestors so the row is visible.
		detailTree.ExpandToRow(row);
		return row;
	}

	/// <summary>
	/// When the unfiltered document view has no tree row for the chosen category, the form reloads
	/// so the tree gains one. Filtered and project views never reload here.
	/// </summary>
	private void ReloadIfCategoryMissing(ItemDetails category)
	{
		if (currentParent != null || agreement != null) {
			return;
		}
		TreeGridRow row = null;
		categoryRows.TryGetValue(category.GetNumber(), out row);
		if (row != null) {
			return;
		}
		Reload(false);
	}

	/// <summary>
	/// Opens the matching picker dialog when a lookup cell in the entry grid is activated. It
	/// ignores header clicks, closed documents outside project mode, and events raised while
	/// loading.
	/// </summary>
	private void HandleCellPicker(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex < 0) {
			return;
		}
		if (agreement == null && context.IsClosed()) {
			return;
		}
		if (isLoading) {
			return;
		}
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415539227)].Index) {
			DataGridViewRow row = entryGrid.Rows[e.RowIndex];
			bool accepted = false;
			int? selectedId = null;
			object idValue = row.Cells[ResourceStore.ResolveString(-415504619)].Value;
			if (idValue != null && idValue != DBNull.Value) {
				int id = (int)idValue;
				// Negative ids mean no current choice, so the dialog opens without a preselection.
				if (id >= 0) {
					selectedId = id;
				}
			}
			TableDefinition3 item = FmaListForm.ShowRecordDialogWithFilter(selectedId, null, out accepted, new ItemPredicate(IsSelectableItem));
			if (accepted) {
				// Accepting with no item is rejected and the dialog reopens until the user picks
				// an item or cancels.
				while (item == null) {
					AppContext.ShowError(UiText.SelectItemRequired());
					item = FmaListForm.ShowRecordDialogWithFilter(selectedId, null, out accepted, new ItemPredicate(IsSelectableItem));
					if (!accepted) {
						break;
					}
				}
				if (accepted) {
					// An item unknown to itemsByCode would make the later dictionary lookups
					// throw, so the form reloads before the id is written.
					if (!itemsByCode.ContainsKey(item.GetId())) {
						Reload(false);
					}
					row.Cells[ResourceStore.ResolveString(-415504619)].Value = item.GetId();
					row.Cells[ResourceStore.ResolveString(-415539227)].Value = item.GetName();
					// The false and then true calls toggle the current cell's dirty state, so the
					// grid registers the value written in code as a pending edit.
					entryGrid.NotifyCurrentCellDirty(false);
					entryGrid.NotifyCurrentCellDirty(true);
					MarkUsedLineItems();
				}
			}
			return;
		}
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415535486)].Index) {
			DataGridViewRow row = entryGrid.Rows[e.RowIndex];
			bool accepted = false;
			int? selectedId = null;
			object idValue = row.Cells[ResourceStore.ResolveString(-415542928)].Value;
			if (idValue != null && idValue != DBNull.Value) {
				int id = (int)idValue;
				if (id >= 0) {
					selectedId = id;
				}
			}
			AccountChoice contractor = ContractorForm.SelectItem(selectedId, null, out accepted);
			if (accepted) {
				// Choosing none writes -1 and an empty name, and SaveChanges later turns -1 into a
				// null contractor.
				if (contractor == null) {
					row.Cells[ResourceStore.ResolveString(-415542928)].Value = -1;
					row.Cells[ResourceStore.ResolveString(-415535486)].Value = string.Empty;
				} else {
					row.Cells[ResourceStore.ResolveString(-415542928)].Value = contractor.GetId();
					row.Cells[ResourceStore.ResolveString(-415535486)].Value = contractor.GetName();
				}
				entryGrid.NotifyCurrentCellDirty(false);
				entryGrid.NotifyCurrentCellDirty(true);
			}
			return;
		}
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415544791)].Index) {
			DataGridViewRow row = entryGrid.Rows[e.RowIndex];
			bool accepted = false;
			int? selectedId = null;
			object idValue = row.Cells[ResourceStore.ResolveString(-415543015)].Value;
			if (idValue != null && idValue != DBNull.Value) {
				int id = (int)idValue;
				if (id >= 0) {
					selectedId = id;
				}
			}
			ReportRow project = ProjectBrowserForm.SelectItem(selectedId, null, out accepted);
			if (accepted) {
				// As with contractors, -1 stands for no project and is sent as null.
				if (project == null) {
					row.Cells[ResourceStore.ResolveString(-415543015)].Value = -1;
					row.Cells[ResourceStore.ResolveString(-415544791)].Value = string.Empty;
				} else {
					row.Cells[ResourceStore.ResolveString(-415543015)].Value = project.GetId();
					row.Cells[ResourceStore.ResolveString(-415544791)].Value = project.GetTitle();
				}
				entryGrid.NotifyCurrentCellDirty(false);
				entryGrid.NotifyCurrentCellDirty(true);
			}
			return;
		}
		if (e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415544803)].Index) {
			DataGridViewRow row = entryGrid.Rows[e.RowIndex];
			bool accepted = false;
			int? selectedId = null;
			object idValue = row.Cells[ResourceStore.ResolveString(-415504815)].Value;
			if (idValue != null && idValue != DBNull.Value) {
				int id = (int)idValue;
				if (id >= 0) {
					selectedId = id;
				}
			}
			ItemDetails category = CategoryLookup.SelectItem(selectedId, null, out accepted);
			if (accepted) {
				// A category is mandatory, so an accepted empty choice is refused and the cell
				// keeps its value.
				if (category == null) {
					AppContext.ShowError(UiText.CategoryRequired());
					return;
				}
				row.Cells[ResourceStore.ResolveString(-415504815)].Value = category.GetNumber();
				row.Cells[ResourceStore.ResolveString(-415544803)].Value = category.GetLabel();
				// Reload first, so the tree row for a new category exists before RecalculateTotals
				// writes to it.
				ReloadIfCategoryMissing(category);
				RecalculateTotals();
				entryGrid.NotifyCurrentCellDirty(false);
				entryGrid.NotifyCurrentCellDirty(true);
			}
			return;
		}
		// Shows a hint about the checkbox column in the unfiltered view when there are no changes
		// yet and saving is allowed.
		if (currentParent == null && e.ColumnIndex == entryGrid.Columns[ResourceStore.ResolveString(-415556898)].Index && !hasChanges && allowsSave) {
			AppContext.ShowInfo(UiText.CheckboxHint());
		}
	}

	#endregion

	#region Saving and loading

	/// <summary>
	/// Asks one of four confirmations, chosen by project mode and filtering, then saves without
	/// closing and reloads with a header refresh. Declining returns before anything is sent.
	/// </summary>
	private void ConfirmAndDelete(object sender, EventArgs e)
	{
		if (agreement != null) {
			if (currentParent == null) {
				if (AppContext.AskYesNo(UiText.ConfirmApplyProject()) != DialogResult.Yes) {
					return;
				}
			} else if (AppContext.AskYesNo(UiText.ConfirmApplyProjectFiltered()) != DialogResult.Yes) {
				return;
			}
		} else if (currentParent == null) {
			if (AppContext.AskYesNo(UiText.ConfirmApply()) != DialogResult.Yes) {
				return;
			}
		} else if (AppContext.AskYesNo(UiText.ConfirmApplyFiltered()) != DialogResult.Yes) {
			return;
		}
		if (SaveChanges(false, false)) {
			Reload(true);
		}
	}

	/// <summary>
	/// Collects the pending rows of changeTable into add, modify and delete requests, runs the lock
	/// checks, submits the requests and, on success, accepts them locally and notifies other
	/// windows. It returns false on any refusal or failure, leaving the table's pending state
	/// intact so a retry sends the same rows again.
	/// </summary>
	private bool SaveChanges(bool closing, bool checkLock)
	{
		// Maps each bound DataRow back to its grid row, so a validation error can move the focus
		// to the offending cell.
		Dictionary<DataRow, DataGridViewRow> gridRows = new Dictionary<DataRow, DataGridViewRow>();
		foreach (DataGridViewRow gridRow in entryGrid.Rows) {
			object bound = gridRow.DataBoundItem;
			if (bound != null) {
				DataRowView view = bound as DataRowView;
				if (view != null) {
					gridRows[view.Row] = gridRow;
				}
			}
		}

		List<PaymentDetails> modified = new List<PaymentDetails>();
		List<LineItem> added = new List<LineItem>();
		List<DeleteRequest3> deleted = new List<DeleteRequest3>();
		foreach (DataRow row in changeTable.Rows) {
			if (row.RowState == DataRowState.Unchanged) {
				continue;
			}
			int? contractorId = null;
			int itemId = -1;
			int? projectId = null;
			int categoryId = -1;
			// Added and modified rows need their foreign keys. A negative contractor or project
			// becomes null, but a negative category aborts the whole save before anything is sent.
			if (row.RowState == DataRowState.Added || row.RowState == DataRowState.Modified) {
				int contractor = (int)row[ResourceStore.ResolveString(-415504429)];
				if (contractor < 0) {
					contractorId = null;
				} else {
					contractorId = contractor;
				}
				int project = (int)row[ResourceStore.ResolveString(-415504467)];
				if (project < 0) {
					projectId = null;
				} else {
					projectId = project;
				}
				int category = (int)row[ResourceStore.ResolveString(-415504769)];
				if (category < 0) {
					AppContext.ShowError(UiText.CategoryRequired());
					DataGridViewRow errorRow = null;
					if (gridRows.TryGetValue(row, out errorRow) && errorRow != null) {
						entryGrid.CurrentCell = errorRow.Cells[ResourceStore.ResolveString(-415544803)];
					}
					return false;
				}
				categoryId = category;
				itemId = (int)row[ResourceStore.ResolveString(-415504601)];
			}
			// For a deleted row only its original id is sent, because the current values of a
			// deleted DataRow cannot be read.
			int? documentId = context != null ? context.GetId() : (int?)null;
			int? agreementId = agreement != null ? agreement.GetFilter().GetId() : (int?)null;
			switch (row.RowState) {
			case DataRowState.Added:
				added.Add(new LineItem(documentId, itemId, contractorId, (decimal)row[ResourceStore.ResolveString(-415504656)], (decimal)row[ResourceStore.ResolveString(-415504657)], row[ResourceStore.ResolveString(-415593741)].ToString(), row[ResourceStore.ResolveString(-415504861)].ToString(), row[ResourceStore.ResolveString(-415504693)].ToString(), (bool)row[ResourceStore.ResolveString(-415504628)], projectId, agreementId, categoryId));
				break;
			case DataRowState.Modified:
				modified.Add(new PaymentDetails((int)row[ResourceStore.ResolveString(-415504538)], documentId, (int)row[ResourceStore.ResolveString(-415504601)], contractorId, (decimal)row[ResourceStore.ResolveString(-415504656)], (decimal)row[ResourceStore.ResolveString(-415504657)], row[ResourceStore.ResolveString(-415593741)].ToString(), row[ResourceStore.ResolveString(-415504861)].ToString(), row[ResourceStore.ResolveString(-415504693)].ToString(), (bool)row[ResourceStore.ResolveString(-415504628)], projectId, agreementId, categoryId));
				break;
			case DataRowState.Deleted:
				deleted.Add(new DeleteRequest3((int)row[ResourceStore.ResolveString(-415504538), DataRowVersion.Original]));
				break;
			}
		}

		bool forceSave = false;
		// The lock checks apply only to the unfiltered document view. Changes count as the row
		// requests plus any edit to the name, the note or the date.
		if (agreement == null && currentParent == null) {
			bool changed = false;
			if (added.Count != 0 || modified.Count != 0 || deleted.Count != 0 || nameBox.Text != document.GetHeader().GetName() || focusSink.Text != document.GetHeader().GetNote() || datePicker.Value != document.GetHeader().GetDate()) {
				changed = true;
			}
			if (busy) {
				if (changed && AppContext.AskYesNo(UiText.ConfirmBusySave()) != DialogResult.Yes) {
					return false;
				}
			}
			// The lock and pending checks run only for a closing save that asks for them. Without
			// the right to force, the user is only told why the save was refused.
			if (checkLock && closing) {
				if (isLocked || pending && changed) {
					if (canForceSave) {
						if (AppContext.AskYesNo(UiText.ConfirmForceSave()) != DialogResult.Yes) {
							return false;
						}
						forceSave = true;
					} else {
						if (!isLocked) {
							AppContext.ShowInfo(UiText.PeriodPending());
						} else {
							AppContext.ShowInfo(UiText.PeriodLocked());
						}
						return false;
					}
				}
			}
		}

		ScalarEntry result;
		// Document mode sends the rows with the header fields and closing flags; project mode
		// sends the agreement id and the selected account instead.
		if (agreement == null) {
			result = DelegateBridge.ConvertTableSnapshotRecordToScalarEntry(new TableSnapshotRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), added.ToArray(), modified.ToArray(), deleted.ToArray(), context.GetId(), closing, checkLock, nameBox.Text, datePicker.Value, focusSink.Text, forceSave));
		} else {
			result = DelegateBridge.ConvertDocumentPayloadToScalarEntry(new DocumentPayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), added.ToArray(), modified.ToArray(), deleted.ToArray(), agreement.GetFilter().GetId(), nameBox.Text, account.GetSelectedId(), focusSink.Text));
		}
		if (result.GetMode() != ResultCode.Success) {
			AppContext.ShowError(result.GetDescription());
			return false;
		}
		// Cleared only after a successful result, so a failed save leaves the form dirty and the
		// save button enabled.
		dirty = false;
		saveButton.Enabled = false;
		// Accepting the changes resets every row to Unchanged, so the next save sends only later
		// edits.
		changeTable.AcceptChanges();
		if (agreement != null) {
			if (currentParent != null) {
				AppContext.ShowInfo(UiText.ProjectSavedFiltered());
			} else {
				AppContext.ShowInfo(UiText.ProjectSaved());
			}
			int savedAgreementId = agreement.GetFilter().GetId();
			int? parentId = currentParent != null ? currentParent.Context.GetNumber() : (int?)null;
			AppContext.NotifyProjectSaved(savedAgreementId, parentId);
		} else {
			if (closing) {
				if (currentParent != null) {
					AppContext.ShowInfo(UiText.ClosedFiltered());
				} else {
					AppContext.ShowInfo(UiText.Closed());
				}
			} else if (currentParent != null) {
				AppContext.ShowInfo(UiText.SavedFiltered());
			} else {
				AppContext.ShowInfo(UiText.Saved());
			}
			// Passes both the shown date and the header's stored date, so listeners can refresh
			// either month.
			int savedDocumentId = context.GetId();
			DateTime shownDate = datePicker.Value.Date;
			DateTime previousDate = context.GetDate();
			int? parentId = currentParent != null ? currentParent.Context.GetNumber() : (int?)null;
			AppContext.NotifyEntriesSaved(savedDocumentId, shownDate, previousDate, parentId, checkLock);
		}
		return true;
	}

	/// <summary>
	/// Reloads without a header refresh and returns the fresh document snapshot.
	/// </summary>
	public RecordSnapshot GetSession()
	{
		Reload(false);
		return document;
	}

	/// <summary>
	/// Saves without closing and without the lock checks.
	/// </summary>
	public bool TrySave()
	{
		return SaveChanges(false, false);
	}

	/// <summary>
	/// Passes hasChanges as the show-all flag of LoadSession.
	/// </summary>
	private void Reload(bool refreshHeader)
	{
		LoadSession(refreshHeader, hasChanges);
	}

	/// <summary>
	/// Fetches a fresh snapshot and rebuilds the grid. Each call takes a new loadStamp first. In
	/// project mode nothing else happens unless refreshHeader is true, so Reload(false) there only
	/// renews the stamp.
	/// </summary>
	private void LoadSession(bool refreshHeader, bool showAll)
	{
		loadStamp = AppContext.NextStamp();
		if (agreement != null) {
			if (!refreshHeader) {
				return;
			}
			int? parentId = currentParent != null ? currentParent.Context.GetNumber() : (int?)null;
			EditMode2 projectMode = resolveEditMode(parentId, agreement.GetFilter().GetOrdinal());
			RecordSnapshot projectSnapshot = DelegateBridge.ConvertFlagRecord2ToRecordSnapshot(new FlagRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), agreement.GetFilter().GetId(), showAll));
			// On failure the error is shown, the form is brought back to the front, and the
			// previous document stays in place.
			if (projectSnapshot.GetMode() != ResultCode.Success) {
				AppContext.ShowError(projectSnapshot.GetDescription());
				Activate();
				return;
			}
			document = projectSnapshot;
			// Replaces the agreement's filter with the values of the loaded profile, so later
			// saves and lookups see the server's current data.
			agreement.SetFilter(new ErrorDetail(projectSnapshot.GetProfile().GetId(), projectSnapshot.GetProfile().GetName(), projectSnapshot.GetProfile().GetAccountId(), projectSnapshot.GetProfile().GetDate(), projectSnapshot.GetProfile().GetDirection(), projectSnapshot.GetProfile().GetState(), projectSnapshot.GetProfile().GetNote(), true));
			applyMode(this, projectMode, projectSnapshot.GetActive(), false);
			LoadGrid(true, true);
			// Shows the snapshot's title as a warning when a partial load returned one.
			if (!showAll && projectSnapshot.GetTitle() != null) {
				AppContext.ShowInfo(string.Format(UiText.LoadWarningFormat(), projectSnapshot.GetTitle()));
			}
			return;
		}
		RecordSnapshot snapshot = DelegateBridge.ConvertPrioritizedRecord2ToRecordSnapshot(new PrioritizedRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), context.GetId(), showAll, false));
		if (snapshot.GetMode() != ResultCode.Success) {
			AppContext.ShowError(snapshot.GetDescription());
			Activate();
			return;
		}
		// The header context is replaced only on a refreshing load.
		if (refreshHeader) {
			context = snapshot.GetHeader();
		}
		document = snapshot;
		EditMode2 mode = EditMode2.None;
		// Unfiltered: rights come from the income or expense setting, picked by whether the
		// header's pay direction converts to 0, and administrators always get EditAndReady.
		// Filtered: non-administrators take the end value of the first slot range whose index
		// equals the parent's number, and keep None if no range matches.
		if (currentParent == null) {
			if (PayDirectionConverter.ToPayDirection(snapshot.GetHeader().GetPayDirection()) == 0) {
				mode = AppContext.GetSession().GetIncomeRights();
			} else {
				mode = AppContext.GetSession().GetExpenseRights();
			}
			if (AppContext.GetSession().IsAdministrator()) {
				mode = EditMode2.EditAndReady;
			}
		} else if (AppContext.GetSession().IsAdministrator()) {
			mode = EditMode2.EditAndReady;
		} else {
			SlotRange[] ranges = AppContext.GetSession().GetSlotRanges();
			foreach (SlotRange range in ranges) {
				if (range.GetIndex() == currentParent.Context.GetNumber()) {
					mode = range.GetEnd();
					break;
				}
			}
		}
		applyMode(this, mode, snapshot.GetActive(), snapshot.GetHeader().IsClosed());
		LoadGrid(true, refreshHeader);
		if (!showAll && snapshot.GetTitle() != null) {
			AppContext.ShowInfo(string.Format(UiText.LoadWarningFormat(), snapshot.GetTitle()));
		}
	}

	/// <summary>
	/// Prompts before closing when there are unsaved edits. No closes and discards them, Cancel
	/// keeps the form open, and Yes saves and keeps the form open if the save fails.
	/// </summary>
	private void ConfirmClose(object sender, FormClosingEventArgs e)
	{
		if (dirty || hasChanges2()) {
			DialogResult answer;
			if (agreement == null) {
				if (currentParent == null) {
					answer = AppContext.AskYesNoCancel(UiText.ConfirmCloseUnsaved());
				} else {
					answer = AppContext.AskYesNoCancel(UiText.ConfirmCloseUnsavedFiltered());
				}
			} else if (currentParent == null) {
				answer = AppContext.AskYesNoCancel(UiText.ConfirmCloseProjectUnsaved());
			} else {
				answer = AppContext.AskYesNoCancel(UiText.ConfirmCloseProjectUnsavedFiltered());
			}
			if (answer == DialogResult.No) {
				e.Cancel = false;
				return;
			}
			if (answer == DialogResult.Cancel) {
				e.Cancel = true;
				return;
			}
			if (answer == DialogResult.Yes && !SaveChanges(false, false)) {
				e.Cancel = true;
			}
		}
	}

	#endregion
}
