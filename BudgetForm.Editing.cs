/*
 * Lets the user edit, save and close a budget tree grid and its entry grid. FindFirstErrorCell and
 * FindErrorCell walk the tree depth-first to find the first cell with error text. SaveChanges asks
 * about that cell, gathers every added, modified and deleted DataRow from all row and column
 * amount tables into one request sent through DelegateBridge, and calls itself again after an
 * unlock. Closing asks whether to save, then removes this form's key from one of several open-form
 * collections chosen by viewMode and Status, and drops its event handlers. The other handlers
 * filter and parse money input, drag entry rows onto tree cells, and capture and restore tree
 * expansion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;

using VENetStream;

public sealed partial class BudgetForm : System.Windows.Forms.Form
{
	/// <summary>
	/// Checks the row's own cells in columnsById key order, then its total cell, then each child
	/// subtree in turn. A parent's total-cell error is therefore found before any error in its
	/// children. Returns null when no cell in the subtree has error text.
	/// </summary>
	private System.Windows.Forms.DataGridViewCell FindErrorCell(TreeGridRow row)
	{
		foreach (int columnId in columnsById.Keys)
		{
			System.Windows.Forms.DataGridViewCell cell = row.GetCells()[columnsById[columnId].Index];
			if (!string.IsNullOrEmpty(cell.ErrorText))
			{
				return cell;
			}
		}
		
		System.Windows.Forms.DataGridViewCell totalCell = row.GetCells()[totalColumn.Index];
		if (!string.IsNullOrEmpty(totalCell.ErrorText))
		{
			return totalCell;
		}
		
		foreach (TreeGridRow child in row.GetChildRows())
		{
			System.Windows.Forms.DataGridViewCell childCell = FindErrorCell(child);
			if (childCell != null)
			{
				return childCell;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns the first error cell across all root rows in order, or null. SaveChanges and
	/// SaveAndOpen both use this to decide whether to warn or refuse.
	/// </summary>
	private System.Windows.Forms.DataGridViewCell FindFirstErrorCell()
	{
		foreach (TreeGridRow row in treeGrid.GetRootRows())
		{
			System.Windows.Forms.DataGridViewCell cell = FindErrorCell(row);
			if (cell != null)
			{
				return cell;
			}
		}
		
		return null;
	}
	
	/// <summary>
	/// Returns true only when the service reports success and the budget is not reported as locked.
	/// replaceExisting and reopen reach the request only when there is no ActiveSelection3; with a
	/// selection they are sent as false.
	/// </summary>
	private bool SaveChanges(bool replaceExisting, bool reopen)
	{
		// An error cell does not block the save by itself. Only the first error is shown, and the
		// save goes on only if the user answers Yes.
		System.Windows.Forms.DataGridViewCell errorCell = FindFirstErrorCell();
		if (errorCell != null)
		{
			System.Windows.Forms.DataGridViewRow errorRow = errorCell.OwningRow;
			object rowTag = errorRow.Tag;
			
			CategoryNode3 category = null;
			TableDefinition3 table = null;
			
			// The row tag is tried as a CategoryNode3 first, then as a TableDefinition3. Any other
			// tag, or null, gives the generic unknown-row name.
			category = rowTag as CategoryNode3;
			string rowName = null;
			if (category != null)
			{
				rowName = category.GetName();
			}
			else
			{
				table = rowTag as TableDefinition3;
				if (table != null)
				{
					rowName = table.GetName();
				}
				else
				{
					rowName = UiText.UnknownRowName();
				}
			}
			
			System.Windows.Forms.DataGridViewColumn errorColumn = errorCell.OwningColumn;
			
			System.Windows.Forms.DialogResult answer;
			// A column with no Tag is taken to be the total column. Any other column must carry an
			// int Tag, which is shown as the column number; the cast on the next branch throws if
			// the Tag is not an int.
			if (errorColumn.Tag == null)
			{
				answer = AppContext.AskWarning(UiText.InvalidDataTitle(), string.Format(UiText.InvalidTotalCellFormat(), errorCell.ErrorText, rowName, UiText.TotalColumnName()));
			}
			else
			{
				int columnNumber = (int) errorColumn.Tag;
				answer = AppContext.AskWarning(UiText.InvalidDataTitle(), string.Format(UiText.InvalidCellFormat(), errorCell.ErrorText, rowName, columnNumber));
			}
			
			if (answer != System.Windows.Forms.DialogResult.Yes)
			{
				return false;
			}
		}
		
		List<AddedRecord> added = new List<AddedRecord>();
		List<PaymentEntry> modified = new List<PaymentEntry>();
		List<RowCursor> deleted = new List<RowCursor>();
		
		// Read once so that every entry built in this save uses the same current year.
		System.DateTime now = System.DateTime.Now;
		
		// Visits every row id paired with every column id. Pairs whose AmountTable holds no table
		// are skipped, so untouched cells add nothing to the request.
		foreach (int rowId in rowsById.Keys)
		{
			foreach (int columnId in columnsById.Keys)
			{
				AmountTable amounts = GetTable(rowId, columnId);
				if (!amounts.HasTable())
				{
					continue;
				}
				
				foreach (System.Data.DataRow dataRow in amounts.GetTable().Rows)
				{
					switch (dataRow.RowState)
					{
						case System.Data.DataRowState.Added:
							// In ad hoc mode the column id is the month and the day is fixed at 1.
							// For example, column 7 becomes day 1 of month 7 of selectedYear, or
							// of the current year when a selection is active. Column ids must
							// therefore be valid months here, or the DateTime constructor throws.
							if (IsAdHoc)
							{
								added.Add(new AddedRecord(rowId, (ActiveSelection3 == null) ? new System.DateTime(selectedYear, columnId, 1) : new System.DateTime(now.Year, columnId, 1), ((int)dataRow[ResourceStore.ResolveString(-415531220)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531220)]), (decimal)dataRow[ResourceStore.ResolveString(-415531041)], (decimal)dataRow[ResourceStore.ResolveString(-415531031)], dataRow[ResourceStore.ResolveString(-415593741)].ToString(), dataRow[ResourceStore.ResolveString(-415535375)].ToString(), dataRow[ResourceStore.ResolveString(-415531013)].ToString(), IsAdHoc, (ActiveSelection3 == null) ? ((int?)null) : new int?(ActiveSelection3.GetId()), ((int)dataRow[ResourceStore.ResolveString(-415531057)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531057)]), (int)dataRow[ResourceStore.ResolveString(-415531201)]));
							}
							else
							{
								added.Add(new AddedRecord(rowId, (ActiveSelection3 == null) ? new System.DateTime(selectedYear, month, columnId) : new System.DateTime(now.Year, 1, columnId), ((int)dataRow[ResourceStore.ResolveString(-415531220)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531220)]), (decimal)dataRow[ResourceStore.ResolveString(-415531041)], (decimal)dataRow[ResourceStore.ResolveString(-415531031)], dataRow[ResourceStore.ResolveString(-415593741)].ToString(), dataRow[ResourceStore.ResolveString(-415535375)].ToString(), dataRow[ResourceStore.ResolveString(-415531013)].ToString(), IsAdHoc, (ActiveSelection3 == null) ? ((int?)null) : new int?(ActiveSelection3.GetId()), ((int)dataRow[ResourceStore.ResolveString(-415531057)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531057)]), (int)dataRow[ResourceStore.ResolveString(-415531201)]));
							}
							break;
						
						// Modified rows carry the same fields as added rows plus their existing
						// record id, which comes first. In the PaymentEntry constructor the date
						// follows the third text field rather than the row id.
						case System.Data.DataRowState.Modified:
							if (IsAdHoc)
							{
								modified.Add(new PaymentEntry((int)dataRow[ResourceStore.ResolveString(-415531255)], rowId, ((int)dataRow[ResourceStore.ResolveString(-415531220)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531220)]), (decimal)dataRow[ResourceStore.ResolveString(-415531041)], (decimal)dataRow[ResourceStore.ResolveString(-415531031)], dataRow[ResourceStore.ResolveString(-415593741)].ToString(), (ActiveSelection3 == null) ? new System.DateTime(selectedYear, columnId, 1) : new System.DateTime(now.Year, columnId, 1), dataRow[ResourceStore.ResolveString(-415535375)].ToString(), dataRow[ResourceStore.ResolveString(-415531013)].ToString(), IsAdHoc, (ActiveSelection3 == null) ? ((int?)null) : new int?(ActiveSelection3.GetId()), ((int)dataRow[ResourceStore.ResolveString(-415531057)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531057)]), (int)dataRow[ResourceStore.ResolveString(-415531201)]));
							}
							else
							{
								modified.Add(new PaymentEntry((int)dataRow[ResourceStore.ResolveString(-415531255)], rowId, ((int)dataRow[ResourceStore.ResolveString(-415531220)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531220)]), (decimal)dataRow[ResourceStore.ResolveString(-415531041)], (decimal)dataRow[ResourceStore.ResolveString(-415531031)], dataRow[ResourceStore.ResolveString(-415593741)].ToString(), (ActiveSelection3 == null) ? new System.DateTime(selectedYear, month, columnId) : new System.DateTime(now.Year, 1, columnId), dataRow[ResourceStore.ResolveString(-415535375)].ToString(), dataRow[ResourceStore.ResolveString(-415531013)].ToString(), IsAdHoc, (ActiveSelection3 == null) ? ((int?)null) : new int?(ActiveSelection3.GetId()), ((int)dataRow[ResourceStore.ResolveString(-415531057)] < 0) ? ((int?)null) : new int?((int)dataRow[ResourceStore.ResolveString(-415531057)]), (int)dataRow[ResourceStore.ResolveString(-415531201)]));
							}
							break;
							
						case System.Data.DataRowState.Deleted:
							// A deleted DataRow throws if its current values are read, so the id
							// is taken from the Original version.
							deleted.Add(new RowCursor((int)dataRow[ResourceStore.ResolveString(-415531255), System.Data.DataRowVersion.Original]));
							break;
					}
				}
			}
		}
		
		SchemaDefinition3 request = null;
		// Without a selection, the request carries selectedYear, month and the two flags, and its
		// last four values are null. With a selection, year and month are sent as 0 and the flags
		// as false. The selection id and the FromBox, AmountBox and ToBox values are sent instead.
		if (ActiveSelection3 == null)
		{
			request = new SchemaDefinition3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), added.ToArray(), modified.ToArray(), deleted.ToArray(), Profile.GetNumber(), Period.GetNumber(), selectedYear, month, replaceExisting, reopen, IsAdHoc, null, null, null, null);
		}
		else
		{
			request = new SchemaDefinition3(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), added.ToArray(), modified.ToArray(), deleted.ToArray(), Profile.GetNumber(), Period.GetNumber(), 0, 0, false, false, IsAdHoc, new int?(ActiveSelection3.GetId()), FromBox.Text, AmountBox.GetSelectedId(), ToBox.Text);
		}
		
		FlaggedTextRecord response = DelegateBridge.ConvertSchemaDefinition3ToFlaggedTextRecord(request);
		
		bool result;
		
		// On failure the service's description is shown and false is returned.
		if (response.GetMode() != ResultCode.Success)
		{
			result = false;
			AppContext.ShowError(response.GetDescription());
		}
		else
		{
			// A success reply with GetEnabled set, and no selection, means the budget is locked
			// and nothing was saved. Only administrators and super users are offered an unlock.
			// After a successful unlock the whole method runs again, repeating the error prompt
			// and collecting the rows again.
			if (response.GetEnabled() && ActiveSelection3 == null)
			{
				result = false;
				if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().IsSuperUser())
				{
					if (AppContext.AskYesNo(UiText.UnlockBudgetQuestion()) == System.Windows.Forms.DialogResult.Yes)
					{
						// Year and month are narrowed to short and byte for the unlock request.
						SaveResponse unlockResponse = DelegateBridge.ConvertStatusRecord2ToSaveResponse(new StatusRecord2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), (short) selectedYear, (byte) month, IsAdHoc, false));
						// A failed unlock shows the error and falls through to return false.
						if (unlockResponse.GetMode() != ResultCode.Success)
						{
							AppContext.ShowError(unlockResponse.GetDescription());
						}
						else
						{
							AppContext.ShowInfo(UiText.BudgetUnlocked());
							return SaveChanges(replaceExisting, reopen);
						}
					}
				}
				else
				{
					AppContext.ShowInfo(UiText.BudgetLocked());
				}
			}
			else
			{
				result = true;
				// Which message appears depends on the mode. Without a selection it depends on
				// replaceExisting. With a selection the ad hoc entry is also refreshed in the
				// wider application.
				if (ActiveSelection3 == null)
				{
					if (replaceExisting)
					{
						AppContext.ShowInfo(UiText.BudgetUpdated());
					}
					else
					{
						AppContext.ShowInfo(UiText.BudgetSaved());
					}
				}
				else
				{
					AppContext.ShowInfo(UiText.AdHocSaved());
					AppContext.RefreshAdHocEntry(ActiveSelection3.GetId(), Profile.GetNumber(), Period.GetNumber());
				}
			}
		}
		
		return result;
	}
	
	/// <summary>
	/// The save prompt appears only when saving is allowed, CanSaveChanges returns false and the
	/// form is not busy. Cancel keeps the form open. Yes saves with both flags false and keeps the
	/// form open if the save fails. No closes without saving.
	/// </summary>
	private void HandleFormClosing(object sender, System.Windows.Forms.FormClosingEventArgs args)
	{
		if (!IsSaveAllowed())
		{
			return;
		}
		
		if (CanSaveChanges())
		{
			return;
		}
		
		if (IsBusy)
		{
			return;
		}
		
		System.Windows.Forms.DialogResult answer;
		if (ActiveSelection3 == null)
		{
			answer = AppContext.AskYesNoCancel(UiText.BudgetSaveChangesQuestion());
		}
		else
		{
			answer = AppContext.AskYesNoCancel(UiText.SaveAdHocChangesQuestion());
		}
		
		if (answer == System.Windows.Forms.DialogResult.Cancel)
		{
			args.Cancel = true;
			return;
		}
		
		if (answer == System.Windows.Forms.DialogResult.Yes)
		{
			if (!SaveChanges(false, false))
			{
				args.Cancel = true;
				return;
			}
			
			// Cleared only after a save that returned true.
			isDirty = false;
		}
	}
	
	/// <summary>
	/// Runs on every key event. While ShowDetails is true, both key-press filters below let any
	/// character through.
	/// </summary>
	private void TrackShortcutKey(object sender, System.Windows.Forms.KeyEventArgs args)
	{
		ShowDetails = AppContext.IsControlKey(args);
	}
	
	/// <summary>
	/// Setting Handled stops the grid from receiving any character that AppContext.IsDecimalChar
	/// rejects.
	/// </summary>
	private void FilterDigitKeys(object sender, System.Windows.Forms.KeyPressEventArgs args)
	{
		if (ShowDetails)
		{
			return;
		}
		
		if (!AppContext.IsDecimalChar(args.KeyChar))
		{
			args.Handled = true;
		}
	}
	
	/// <summary>
	/// Same pattern as FilterDigitKeys, but the test is AppContext.IsAllowedChar with true as its
	/// second argument.
	/// </summary>
	private void FilterNumericKeys(object sender, System.Windows.Forms.KeyPressEventArgs args)
	{
		if (ShowDetails)
		{
			return;
		}
		
		if (!AppContext.IsAllowedChar(args.KeyChar, true))
		{
			args.Handled = true;
		}
	}
	
	/// <summary>
	/// Applies only to the three columns resolved by name, and only to string values. The first
	/// column must parse as non-negative; the other two take any decimal. Setting ParsingApplied
	/// skips the grid's default parsing. A failed parse leaves the value to the default parsing.
	/// </summary>
	private void ParseMoneyCell(object sender, System.Windows.Forms.DataGridViewCellParsingEventArgs args)
	{
		if (args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415531041)].Index || args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415531031)].Index || args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415535447)].Index)
		{
			if (args.Value == null)
			{
				return;
			}
			
			if (!(args.Value is string))
			{
				return;
			}
			
			decimal parsed = 0M;
			
			if (args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415531041)].Index)
			{
				if (AppContext.TryParseNonNegative(args.Value.ToString(), out parsed))
				{
					args.Value = parsed;
					args.ParsingApplied = true;
					return;
				}
			}
			else
			{
				if (AppContext.TryParseDecimal(args.Value.ToString(), out parsed))
				{
					args.Value = parsed;
					args.ParsingApplied = true;
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Each guard quietly leaves when deletion does not apply: the side panel is hidden,
	/// CanSaveChanges is true, there is no single-row selection, or the entries shown are not being
	/// edited. An unbound row gets an error message instead.
	/// </summary>
	private void DeleteSelectedRow()
	{
		if (!SidePanel.Visible)
		{
			return;
		}
		
		if (CanSaveChanges())
		{
			return;
		}
		
		if (GetSelectedRowIndex() < 0)
		{
			return;
		}
		
		if (State != EditState.Editing)
		{
			return;
		}
		
		if (EntryGrid.Rows[GetSelectedRowIndex()].DataBoundItem == null)
		{
			AppContext.ShowError(UiText.RowCannotBeDeleted());
			return;
		}
		
		if (AppContext.AskWarning(UiText.DeleteRowTitle(), UiText.DeleteRowQuestion()) != System.Windows.Forms.DialogResult.Yes)
		{
			return;
		}
		
		// The row is removed through the grid. The selected total is then recalculated before the
		// form is marked dirty.
		EntryGrid.Rows.RemoveAt(GetSelectedRowIndex());
		
		RecalculateSelectedTotal();
		MarkDirty();
	}
	
	/// <summary>
	/// Returns -1 when nothing is selected, when the selected cells span more than one row, or when
	/// that row has no bound item. For example, cells selected in rows 3 and 4 give -1.
	/// </summary>
	private int GetSelectedRowIndex()
	{
		if (EntryGrid.SelectedCells.Count == 0)
		{
			return -1;
		}
		
		int rowIndex = EntryGrid.SelectedCells[0].RowIndex;
		foreach (System.Windows.Forms.DataGridViewCell cell in EntryGrid.SelectedCells)
		{
			if (cell.RowIndex != rowIndex)
			{
				return -1;
			}
		}
		
		if (rowIndex != -1)
		{
			if (EntryGrid.Rows[rowIndex].DataBoundItem == null)
			{
				return -1;
			}
		}
		
		return rowIndex;
	}
	
	/// <summary>
	/// Row-dependent buttons are enabled only for a single bound row, and only while the entries
	/// shown are being edited. The copy state is updated in every case.
	/// </summary>
	private void UpdateButtonStates(object sender, System.EventArgs args)
	{
		UpdateCopyState();
		
		// Outside editing, the row-dependent buttons keep whatever enabled state they already had.
		if (State != EditState.Editing)
		{
			return;
		}
		
		if (GetSelectedRowIndex() >= 0)
		{
			NextButton.Enabled = true;
			deleteButton.Enabled = true;
			ToggleButton.Enabled = true;
			MonthDropDown.Enabled = true;
			DateButton.Enabled = true;
		}
		else
		{
			NextButton.Enabled = false;
			deleteButton.Enabled = false;
			ToggleButton.Enabled = false;
			MonthDropDown.Enabled = false;
			DateButton.Enabled = false;
		}
	}
	
	/// <summary>
	/// Does nothing while an ad hoc selection is active. A new budget is saved with replaceExisting
	/// false. An existing budget is refused outright if any error cell exists, unlike SaveChanges,
	/// which only asks; it is then saved with replaceExisting true. Both paths pass reopen as true
	/// and call the parameterless SaveChanges when the save succeeds.
	/// </summary>
	private void SaveAndOpen(object sender, System.EventArgs args)
	{
		if (ActiveSelection3 != null)
		{
			return;
		}
		
		if (isNew)
		{
			if (AppContext.AskYesNo(UiText.SaveNewBudgetQuestion()) != System.Windows.Forms.DialogResult.Yes)
			{
				return;
			}
			
			if (SaveChanges(false, true))
			{
				SaveChanges();
			}
		}
		else
		{
			if (FindFirstErrorCell() != null)
			{
				AppContext.ShowError(UiText.FixErrorsFirst());
				return;
			}
			
			if (AppContext.AskYesNo(UiText.BudgetSaveQuestion()) != System.Windows.Forms.DialogResult.Yes)
			{
				return;
			}
			
			if (SaveChanges(true, true))
			{
				SaveChanges();
			}
		}
		
		// Reached whether or not the save succeeded. It is skipped only when the user declines a
		// prompt or errors are present.
		AppContext.OpenBudget(Period.GetIdentifier(), Profile.GetIdentifier(), selectedYear, month, IsAdHoc, true);
	}
	
	private void HandleFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs args)
	{
		// In Period view, a dirty form removes its key from OpenProfilesB and a clean one from
		// OpenProfilesA. A locked form removes CurrentSession from OpenSessions, and only when not
		// busy. The keys are built from month, selectedYear and IsAdHoc.
		if (viewMode == ViewMode.Period)
		{
			if (IsDirty)
			{
				RowKey key = new RowKey();
				key.SetVersion(month);
				key.SetItemId(selectedYear);
				key.SetIsTemporary(IsAdHoc);
				OpenProfilesB.Remove(key);
			}
			else if (IsLocked)
			{
				if (!IsBusy)
				{
					OpenSessions.Remove(CurrentSession);
				}
			}
			else
			{
				RowKey key = new RowKey();
				key.SetVersion(month);
				key.SetItemId(selectedYear);
				key.SetIsTemporary(IsAdHoc);
				OpenProfilesA.Remove(key);
			}
		}
		else if (viewMode == ViewMode.Budget)
		{
			// In Budget view, the form key is removed and a close notice is sent through
			// DelegateBridge. Without a selection the notice carries the budget's profile, period,
			// year and month; with one it carries the selection id.
			if (ActiveSelection3 == null)
			{
				BudgetLoadRequest key = new BudgetLoadRequest();
				key.SetPage(Period);
				key.SetListing(Profile);
				key.SetMonth(month);
				key.SetYear(selectedYear);
				key.SetIsAdHoc(IsAdHoc);
				OpenForms.Remove(key);
				DelegateBridge.ConvertIndexedRecord4ToKeyedTextEntry(new IndexedRecord4(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), Profile.GetNumber(), Period.GetNumber(), (short) selectedYear, (byte) month, true, IsAdHoc, null));
			}
			else
			{
				BudgetDetailRequest key = new BudgetDetailRequest();
				key.SetPage(Period);
				key.SetListing(Profile);
				key.SetIsAdHoc(IsAdHoc);
				key.SetEntry(ActiveSelection3);
				OpenEntryKeys.Remove(key);
				DelegateBridge.ConvertChannelRequestToKeyedTextEntry(new ChannelRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), ActiveSelection3.GetId()));
			}
		}
		else if (viewMode == ViewMode.Summary)
		{
			// In Summary view, Status picks which of the four key collections is used. Any other
			// status removes nothing.
			switch (Status)
			{
				case BudgetPeriod.BatchAlt:
					BatchKey2 pageTotalKey = new BatchKey2();
					pageTotalKey.SetPage(Period);
					pageTotalKey.SetIsAdHoc(IsAdHoc);
					pageTotalKey.SetMonth(month);
					pageTotalKey.SetYear(selectedYear);
					OpenKeysC.Remove(pageTotalKey);
					break;
				
				case BudgetPeriod.LedgerAlt:
					CacheKey listingTotalKey = new CacheKey();
					listingTotalKey.SetKey(Profile);
					listingTotalKey.SetPartial(IsAdHoc);
					listingTotalKey.SetRevision(month);
					listingTotalKey.SetPartition(selectedYear);
					OpenKeysD.Remove(listingTotalKey);
					break;
				
				case BudgetPeriod.Batch:
					BatchKey2 pageKey = new BatchKey2();
					pageKey.SetPage(Period);
					pageKey.SetMonth(month);
					pageKey.SetYear(selectedYear);
					pageKey.SetIsAdHoc(IsAdHoc);
					OpenKeysA.Remove(pageKey);
					break;
				
				case BudgetPeriod.Ledger:
					CacheKey listingKey = new CacheKey();
					listingKey.SetKey(Profile);
					listingKey.SetPartial(IsAdHoc);
					listingKey.SetPartition(selectedYear);
					listingKey.SetRevision(month);
					OpenKeysB.Remove(listingKey);
					break;
			}
		}
		
		// New delegates wrapping the same methods are passed. .NET delegates with the same target
		// and method compare equal, so they match the ones added when the form subscribed.
		AppContext.UnsubscribeColumnLayout(new ColumnLayoutHandler(ApplyYearMonthFilter));
		AppContext.UnsubscribeSchedule(new ScheduleHandler(ApplyDateRangeFilter));
		AppContext.UnsubscribeViewState(new ViewStateHandler(ApplyRowFilter));
		AppContext.UnsubscribeItem(new ItemHandler(ApplyPeriodFilter));
		AppContext.UnsubscribeNode(new NodeAction(ApplyDateFilter));
		AppContext.UnsubscribeResult(new ResultHandler(ApplyScheduleFilter));
		AppContext.UnsubscribeMessage(new MessageHandler(ApplyTransactionFilter));
		AppContext.UnsubscribeItemAction(new ItemAction2(ApplyAccountFilter));
		AppContext.RemoveValueChangedHandler(new ValueChangedHandler2(OnReady));
	}
	
	/// <summary>
	/// In Budget view a double-click adds an entry only when CanSaveChanges is false and the side
	/// panel and extra button are visible and the button is enabled. In Summary view only the Batch
	/// and Ledger statuses open details. Header clicks give index -1 and are ignored.
	/// </summary>
	private void HandleCellDoubleClick(object sender, System.Windows.Forms.DataGridViewCellEventArgs args)
	{
		if (viewMode == ViewMode.Budget)
		{
			if (!CanSaveChanges())
			{
				if (SidePanel.Visible)
				{
					if (ExtraButton.Visible)
					{
						if (ExtraButton.Enabled)
						{
							AddEntryFromCell(sender, args);
						}
					}
				}
			}
			
			return;
		}
		
		if (viewMode != ViewMode.Period && viewMode != ViewMode.Summary)
		{
			return;
		}
		
		if (viewMode == ViewMode.Summary && Status != BudgetPeriod.Batch && Status != BudgetPeriod.Ledger)
		{
			return;
		}
		
		if (args.RowIndex < 0 || args.ColumnIndex < 0)
		{
			return;
		}
		
		object rowTag = treeGrid.GetRows()[args.RowIndex].Tag;
		if (rowTag == null) {return;}
		
		TableDefinition3 table = rowTag as TableDefinition3;
		if (table == null) {return;}
		
		// The table's order and prefix become the page id and name, and its width and format
		// become the listing id and name. This form's title, month, year and ad hoc flag are
		// passed along.
		OpenCellDetail(table.GetOrder(), table.GetPrefix(), table.GetWidth(), table.GetFormat(), title, month, selectedYear, IsAdHoc);
	}
	
	/// <summary>
	/// The current selection is captured before another form opens or is activated, so that form
	/// can select the same row. Page and listing objects carry only an id and a name. If
	/// OpenOrActivate returns null, no row is selected.
	/// </summary>
	private void OpenCellDetail(int pageId, string pageName, int listingId, string listingName, string detailTitle, int detailMonth, int detailYear, bool adHoc)
	{
		BudgetForm.PendingSelection selection = BuildSelectionState();
		
		PageRecord page = new PageRecord(pageId, pageName, null, null, null, null, true);
		Listing listing = new Listing(listingId, listingName, null, null, null, null, null, null, true);
		
		BudgetLoadRequest request = new BudgetLoadRequest();
		request.SetPage(page);
		request.SetListing(listing);
		request.SetTitle(detailTitle);
		request.SetMonth(detailMonth);
		request.SetYear(detailYear);
		request.SetIsCorrection(false);
		request.SetIsAdHoc(adHoc);
		
		BudgetForm form = OpenOrActivate(request, true);
		if (form != null)
		{
			form.SelectCurrentRow(selection);
		}
	}
	
	/// <summary>
	/// Uses the same column and parse rules as ParseMoneyCell, so any value that passes here also
	/// parses there. EditedFormattedValue is read because the edit is not yet committed. Cancel
	/// keeps focus in the cell after the error is shown.
	/// </summary>
	private void ValidateMoneyCell(object sender, System.Windows.Forms.DataGridViewCellValidatingEventArgs args)
	{
		if (EntryGrid.ReadOnly)
		{
			return;
		}
		
		if (args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415531041)].Index || args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415531031)].Index || args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415535447)].Index)
		{
			System.Windows.Forms.DataGridViewCell cell = EntryGrid.Rows[args.RowIndex].Cells[args.ColumnIndex];
			
			object editedValue = cell.EditedFormattedValue;
			if (editedValue == null)
			{
				return;
			}
			
			string text = editedValue.ToString();
			decimal parsed = 0M;
			
			if (args.ColumnIndex == EntryGrid.Columns[ResourceStore.ResolveString(-415531041)].Index)
			{
				if (!AppContext.TryParseNonNegative(text, out parsed))
				{
					args.Cancel = true;
					AppContext.ShowError(UiText.InvalidAmount());
					return;
				}
			}
			else
			{
				if (!AppContext.TryParseDecimal(text, out parsed))
				{
					args.Cancel = true;
					AppContext.ShowError(UiText.InvalidNumber());
					return;
				}
			}
		}
	}
	
	/// <summary>
	/// Two tags that are the same object, including both null, compare as 0. A null tag sorts last
	/// and HeaderRow's tag sorts first. All other pairs compare equal, so their order is left to
	/// the sort. For example, HeaderRow against any other tag gives -1.
	/// </summary>
	private int CompareRowTags(TreeGridRow first, TreeGridRow second)
	{
		object firstTag = first.Tag;
		object secondTag = second.Tag;
		
		if (firstTag == secondTag)
		{
			return 0;
		}
		
		if (firstTag == null)
		{
			return 1;
		}
		
		if (secondTag == null)
		{
			return -1;
		}
		
		if (firstTag == (object)HeaderRow)
		{
			return -1;
		}
		
		if (secondTag == (object)HeaderRow)
		{
			return 1;
		}
		
		return 0;
	}
	
	private void ShowCalendarMenu(object sender, System.EventArgs args)
	{
		System.DateTime selected = System.DateTime.Now;
		
		// The current time is clamped into the displayed month. monthEnd is one millisecond before
		// the next month starts. When today falls in an earlier month, the calendar opens on the
		// 1st at midnight.
		System.DateTime monthStart = new System.DateTime(selectedYear, month, 1);
		System.DateTime nextMonth = monthStart.AddMonths(1);
		System.DateTime monthEnd = nextMonth.AddMilliseconds(-1.0);
		
		if (selected < monthStart)
		{
			selected = monthStart;
		}
		else if (selected > monthEnd)
		{
			selected = monthEnd;
		}
		
		CalendarPicker.GetCalendar().SelectionStart = selected;
		CalendarPicker.GetCalendar().SelectionEnd = selected;
		// The popup is placed 2 pixels below deleteButton, converted to screen coordinates through
		// SideToolbar.
		DatePopup.Show(SideToolbar.PointToScreen(new System.Drawing.Point(deleteButton.Bounds.X, deleteButton.Bounds.Y + deleteButton.Bounds.Height + 2)));
	}
	
	private void ShowTagMenu(object sender, System.EventArgs args)
	{
		// The menu opens only when the current cell's column has an int Tag. That number becomes
		// the selected day in QuickDate's calendar, and the menu is placed below ToggleButton.
		if (treeGrid.GetCurrentCell() == null)
		{
			return;
		}
		
		System.Windows.Forms.DataGridViewColumn column = treeGrid.GetCurrentCell().OwningColumn;
		if (column == null)
		{
			return;
		}
		
		if (column.Tag == null)
		{
			return;
		}
		
		if (!(column.Tag is int))
		{
			return;
		}
		
		int columnNumber = (int) column.Tag;
		
		QuickDate.GetCalendar().SetSelectedDay(columnNumber);
		QuickMenu.Show(SideToolbar.PointToScreen(new System.Drawing.Point(ToggleButton.Bounds.X, ToggleButton.Bounds.Y + ToggleButton.Bounds.Height + 2)));
	}
	
	private void ShowOptionsMenu(object sender, System.EventArgs args)
	{
		// Placed 2 pixels below DateButton in screen coordinates.
		AccountPopup.Show(SideToolbar.PointToScreen(new System.Drawing.Point(DateButton.Bounds.X, DateButton.Bounds.Y + DateButton.Bounds.Height + 2)));
	}
	
	private void HandleDragDrop(object sender, System.Windows.Forms.DragEventArgs args)
	{
		// Dropping
		object data = args.Data.GetData(typeof(System.Windows.Forms.DataGridViewRow));
		if (data != null)
		{
			// DragEventArgs gives X and Y in screen coordinates, so they are converted before the
			// hit test.
			System.Drawing.Point clientPoint = treeGrid.PointToClient(new System.Drawing.Point(args.X, args.Y));
			System.Windows.Forms.DataGridView.HitTestInfo hit = treeGrid.HitTest(clientPoint.X, clientPoint.Y);
			
			if (hit.Type != System.Windows.Forms.DataGridViewHitTestType.Cell)
			{
				return;
			}
			
			if (hit.ColumnIndex < 0 || hit.RowIndex < 0)
			{
				return;
			}
			
			TableDefinition3 targetTable = treeGrid.GetRows()[hit.RowIndex].Tag as TableDefinition3;
			if (targetTable == null)
			{
				return;
			}
			
			if (!(treeGrid.Columns[hit.ColumnIndex].Tag is int))
			{
				return;
			}
			
			int targetColumn = (int) treeGrid.Columns[hit.ColumnIndex].Tag;
			
			System.Windows.Forms.DataGridViewRow draggedRow = data as System.Windows.Forms.DataGridViewRow;
			if (draggedRow == null)
			{
				return;
			}
			
			if (treeGrid.GetCurrentCell() == null)
			{
				return;
			}
			
			// The source is the tree grid's current cell, not the dragged row. draggedRow.Index is
			// the row's position in EntryGrid, where HandleMouseMove began the drag.
			TableDefinition3 sourceTable = treeGrid.GetCurrentCell().OwningRow.Tag as TableDefinition3;
			if (sourceTable == null)
			{
				return;
			}
			
			if (!(treeGrid.GetCurrentCell().OwningColumn.Tag is int))
			{
				return;
			}
			
			int sourceColumn = (int) treeGrid.GetCurrentCell().OwningColumn.Tag;

			// A drop onto the same table and column does nothing. A change in either the column or
			// the table id moves the row.
			if (targetColumn != sourceColumn || sourceTable.GetId() != targetTable.GetId())
			{
				MoveRow(sourceTable, sourceColumn, draggedRow.Index, targetTable, targetColumn);
			}
		}
	}
	
	private void ClearDragPending(object sender, System.EventArgs args)
	{
		// SuppressEvents serves as the pending-drag flag that HandleMouseMove checks. Clearing it
		// here stops a drag from starting after this event.
		SuppressEvents = false;
	}
	
	private void HandleMouseMove(object sender, System.Windows.Forms.MouseEventArgs args)
	{
		if (!SuppressEvents)
		{
			return;
		}
		
		// A drag starts only after the pointer moves more than the system drag size from
		// LastClickPoint on either axis. For example, if DragSize is 4 wide, a 5-pixel horizontal
		// move starts it. The hit test then uses the original click point, not the current
		// position.
		if (System.Math.Abs(args.X - LastClickPoint.X) > System.Windows.Forms.SystemInformation.DragSize.Width || System.Math.Abs(args.Y - LastClickPoint.Y) > System.Windows.Forms.SystemInformation.DragSize.Height)
		{
			System.Windows.Forms.DataGridView.HitTestInfo hit = EntryGrid.HitTest(LastClickPoint.X, LastClickPoint.Y);
			if (hit.Type != System.Windows.Forms.DataGridViewHitTestType.Cell)
			{
				SuppressEvents = false;
				return;
			}
			
			if (hit.ColumnIndex < 0 || hit.RowIndex < 0)
			{
				SuppressEvents = false;
				return;
			}
			
			System.Windows.Forms.DataGridViewRow row = EntryGrid.Rows[hit.RowIndex];
			if (row.DataBoundItem == null)
			{
				SuppressEvents = false;
				return;
			}
			
			// The flag is cleared on every exit path, so one press starts at most one drag.
			SuppressEvents = false;
			
			// Fire drag event
			this.DoDragDrop(row, System.Windows.Forms.DragDropEffects.Move);
		}
	}
	
	public void SetAmount(decimal amount)
	{
		// Public entry point that passes the amount straight to ShowTotal.
		ShowTotal(amount);
	}
	
	private void ExportGrid(object sender, System.EventArgs args)
	{
		// The form's caption is passed along as the export title.
		ClipboardHelper.CopyToFile(treeGrid, this.Text);
	}
	
	private void PrintGrid(object sender, System.EventArgs args)
	{
		AppContext.PrintGrid(treeGrid, this.Text);
	}
	
	/// <summary>
	/// Adds the identifier of every row whose IsBound is true in this subtree. A row with no
	/// ColumnSetBase tag ends the walk for its whole subtree. The dictionary is used as a set with
	/// null values, and Dictionary.Add throws if an identifier appears twice.
	/// </summary>
	private void CollectTags(TreeGridRow row, System.Collections.Generic.Dictionary<int, string> tags)
	{
		object rowTag = row.Tag;
		if (rowTag == null)
		{
			return;
		}
		
		ColumnSetBase columnSet = rowTag as ColumnSetBase;
		if (columnSet == null)
		{
			return;
		}
		
		if (row.IsBound)
		{
			tags.Add(columnSet.GetIdentifier(), null);
		}
		
		if (row.GetChildRows() == null)
		{
			return;
		}
		
		foreach (TreeGridRow child in row.GetChildRows())
		{
			CollectTags(child, tags);
		}
	}

	/// <summary>
	/// Fills three sets: root rows, HeaderRow's children and FooterRow's children. FooterTags stays
	/// null when there is no FooterRow. The IsBound state of the header and footer rows themselves
	/// is stored separately.
	/// </summary>
	private GridSnapshot CaptureGridState()
	{
		GridSnapshot snapshot = default(GridSnapshot);
		
		snapshot.RootTags = new System.Collections.Generic.Dictionary<int, string>();
		snapshot.HeaderTags = new System.Collections.Generic.Dictionary<int, string>();
		
		if (FooterRow != null)
		{
			snapshot.FooterTags = new System.Collections.Generic.Dictionary<int, string>();
		}
		
		foreach (TreeGridRow row in treeGrid.GetRootRows())
		{
			CollectTags(row, snapshot.RootTags);
		}
		
		snapshot.HeaderExpanded = HeaderRow.IsBound;
		foreach (TreeGridRow headerChild in HeaderRow.GetChildRows())
		{
			CollectTags(headerChild, snapshot.HeaderTags);
		}
		
		if (FooterRow != null)
		{
			snapshot.FooterExpanded = FooterRow.IsBound;
			foreach (TreeGridRow footerChild in FooterRow.GetChildRows())
			{
				CollectTags(footerChild, snapshot.FooterTags);
			}
		}
		
		return snapshot;
	}
	
	/// <summary>
	/// Only collapses rows whose identifier is missing from the set; it never expands. It recurses
	/// into children of collapsed rows too, so their state is ready if the parent is expanded
	/// later.
	/// </summary>
	private void RestoreExpansion(TreeGridRow row, System.Collections.Generic.Dictionary<int, string> tags)
	{
		object rowTag = row.Tag;
		if (rowTag == null)
		{
			return;
		}
		
		ColumnSetBase columnSet = rowTag as ColumnSetBase;
		if (columnSet == null)
		{
			return;
		}
		
		if (!tags.ContainsKey(columnSet.GetIdentifier()))
		{
			treeGrid.CollapseRow(row);
		}
		
		if (row.GetChildRows() == null)
		{
			return;
		}
		
		foreach (TreeGridRow child in row.GetChildRows())
		{
			RestoreExpansion(child, tags);
		}
	}
	
	private void RestoreGridState(BudgetForm.GridSnapshot snapshot)
	{
		// Sorting is disabled while rows expand and collapse, and turned back on at the end.
		IsSortEnabled = false;
		
		// Everything is expanded first, so the walks below only need to collapse rows that were
		// not in the snapshot.
		treeGrid.ExpandAll();
		
		foreach (TreeGridRow row in treeGrid.GetRootRows())
		{
			RestoreExpansion(row, snapshot.RootTags);
		}

		if (!snapshot.HeaderExpanded)
		{
			treeGrid.CollapseRow(HeaderRow);
		}
		
		foreach (TreeGridRow headerChild in HeaderRow.GetChildRows())
		{
			RestoreExpansion(headerChild, snapshot.HeaderTags);
		}

		if (FooterRow != null)
		{
			if (!snapshot.FooterExpanded)
			{
				treeGrid.CollapseRow(FooterRow);
			}
			
			foreach (TreeGridRow footerChild in FooterRow.GetChildRows())
			{
				RestoreExpansion(footerChild, snapshot.FooterTags);
			}
		}

		// Columns are resized after the final expansion state is set, and the current cell is then
		// cleared.
		treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
		treeGrid.SetCurrentCell(null);
		
		IsSortEnabled = true;
	}
}
