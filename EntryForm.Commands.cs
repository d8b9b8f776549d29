/*
 * Drives the entry grid's commands and related actions. It filters keystrokes in numeric editors
 * and enables the delete and copy buttons from the selection. It removes or duplicates rows, and
 * it bulk-adds rows to changeTable from a month list, an imported record, a picked query or this
 * form's own rows. It also prints, finds, copies, exports and zooms the entry grid, the detail
 * grid and the preview tree, and turns cells into text for export. Many commands first move focus
 * from entryGrid to focusSink, stop if closeAllowed became true during that move, and give focus
 * back at the end. Bulk loads set isLoaded false while adding rows, recalculate the new rows, call
 * MarkUsedLineItems and then set isLoaded true again.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// budget entry cost, income, debt
/// </summary>
public sealed partial class EntryForm : Form
{
	#region Formatter Event Handler and Business Rules

	/// <summary>
	/// Editing controls are reused from cell to cell, so all three handlers are removed first;
	/// otherwise a filter attached for one column would stay on the editor when it is shown for
	/// another column, and repeated showings would stack duplicate handlers.
	/// </summary>
	private void OnEditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
	{
		e.Control.KeyDown -= new KeyEventHandler(TrackEditorKeyState);
		e.Control.KeyPress -= new KeyPressEventHandler(FilterEditorKeyPress);
		e.Control.KeyPress -= new KeyPressEventHandler(FilterDecimalKeyPress);

		if (entryGrid.SelectedCells.Count == 0)
			return;
		// The column comes from the first selected cell; when nothing is selected, the editor
		// keeps no key filter at all.
		DataGridViewColumn selectedColumn = entryGrid.Columns[entryGrid.SelectedCells[0].ColumnIndex];

		// This column accepts only characters allowed by AppContext.IsDecimalChar.
		if (selectedColumn == entryGrid.Columns[ResourceStore.ResolveString(-415531041)])
		{
			// The KeyDown handler must run with the KeyPress handler, because the KeyPress filter
			// reads the flag that KeyDown stores.
			e.Control.KeyDown += new KeyEventHandler(TrackEditorKeyState);
			e.Control.KeyPress += new KeyPressEventHandler(FilterEditorKeyPress);
		}
		// These two columns accept only number characters; the true argument is passed on to
		// AppContext.IsAllowedChar.
		if (selectedColumn == entryGrid.Columns[ResourceStore.ResolveString(-415531031)] || selectedColumn == entryGrid.Columns[ResourceStore.ResolveString(-415535447)])
		{
			e.Control.KeyDown += new KeyEventHandler(TrackEditorKeyState);
			e.Control.KeyPress += new KeyPressEventHandler(FilterDecimalKeyPress);
		}
	}

	private void TrackEditorKeyState(object sender, KeyEventArgs e)
	{
		// filterEnabled holds the IsControlKey result for the latest key down; while it is true,
		// the next KeyPress is let through unfiltered.
		filterEnabled = AppContext.IsControlKey(e);
	}

	/// <summary>
	/// Setting Handled keeps the editor from inserting the character, so only characters accepted
	/// by IsDecimalChar reach the cell unless the preceding KeyDown set filterEnabled.
	/// </summary>
	private void FilterEditorKeyPress(object sender, KeyPressEventArgs e)
	{
		if (filterEnabled == true)
			return;

		if (AppContext.IsDecimalChar(e.KeyChar) == false)
			e.Handled = true;
	}

	/// <summary>
	/// Works like FilterEditorKeyPress but tests each character with IsAllowedChar(c, true).
	/// </summary>
	private void FilterDecimalKeyPress(object sender, KeyPressEventArgs e)
	{
		if (filterEnabled == true)
			return;

		if (AppContext.IsAllowedChar(e.KeyChar, true) == false)
			e.Handled = true;
	}

	/// <summary>
	/// returns the index of the single selected data row, or -1
	/// </summary>
	/// <returns></returns>
	private int GetSelectedRowIndex()
	{
		// Example: cells selected in rows 3 and 3 give 3; cells in rows 3 and 5 give -1; a
		// selection in the unbound new-row placeholder also gives -1.
		if (entryGrid.SelectedCells.Count == 0)
			return -1;

		int iLastRowIndex = entryGrid.SelectedCells[0].RowIndex;

		foreach (DataGridViewCell cell in entryGrid.SelectedCells)
			if (cell.RowIndex != iLastRowIndex)
				return -1; // is it random cell selection ?

		// The -1 check guards the Rows indexer, and the DataBoundItem check rejects rows that have
		// no data behind them.
		if (iLastRowIndex != -1)
			if (entryGrid.Rows[iLastRowIndex].DataBoundItem == null)
				return -1; // empty row

		return iLastRowIndex;
	}

	/// <summary>
	/// Delete needs exactly one bound row, but copy only needs at least one, so a selection that
	/// spans several bound rows enables copy and disables delete.
	/// </summary>
	private void UpdateButtonStates(object sender, EventArgs e)
	{
		if (GetSelectedRowIndex() < 0)
			deleteToolButton.Enabled = false;
		else
			deleteToolButton.Enabled = true;

		int[] selectedRowIndexes = GetSelectedRowIndexes();
		if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
			copyToolButton.Enabled = false;
		else
			copyToolButton.Enabled = true;
	}

	/// <summary>
	/// removes the selected row
	/// </summary>
	private void DeleteSelectedRow()
	{
		// Ignored while isLoading is set. RemoveAt on a bound row takes it out of the underlying
		// data source, after which the form is marked dirty and totals are recomputed.
		if (isLoading)
			return;

		int actualSelectedRow = GetSelectedRowIndex();

		if (actualSelectedRow < 0)
			return;
		if (AppContext.AskYesNo(UiText.ConfirmDeleteRow()) != DialogResult.Yes)
			return;

		entryGrid.Rows.RemoveAt(actualSelectedRow);

		markDirty();
		RecalculateTotals();
	}

	/// <summary>
	/// returns the indexes of the selected rows that are bound to data
	/// </summary>
	/// <returns></returns>
	private int[] GetSelectedRowIndexes()
	{
		// The set collapses several selected cells of one row into one index and skips header and
		// unbound rows; the resulting order is not guaranteed to follow grid order.
		HashSet<int> hashSelectedRowIndex = new HashSet<int>();
		foreach (DataGridViewCell oneSelectedCell in entryGrid.SelectedCells)
		{
			int iRowIndex = oneSelectedCell.RowIndex;
			if (iRowIndex >= 0 && entryGrid.Rows[iRowIndex].DataBoundItem != null)
				hashSelectedRowIndex.Add(oneSelectedCell.RowIndex);
		}

		return hashSelectedRowIndex.ToArray<int>();
	}

	/// <summary>
	/// copies the selected rows to the clipboard and appends duplicates of them to the table
	/// </summary>
	private void CopySelectedRows()
	{
		// Copies the selected cells to the clipboard, then appends a duplicate of each selected
		// bound row to changeTable and recalculates it.
		if (isLoading)
			return;

		int[] selectedRowIndexes = GetSelectedRowIndexes();
		if (selectedRowIndexes == null || selectedRowIndexes.Length == 0)
			return;

		// Clipboard failures are swallowed, so a busy clipboard or a non-STA thread does not stop
		// the rows from being duplicated.
		DataObject clipboardContent = entryGrid.GetClipboardContent();
		if (clipboardContent != null)
		{
			try
			{
				Clipboard.SetDataObject(clipboardContent);
			}
			catch (ExternalException)
			{
			}
			catch (ThreadStateException)
			{
			}
			catch (ArgumentNullException)
			{
			}
			catch (ArgumentOutOfRangeException)
			{
			}
		}

		// A pending edit that cannot be committed stops the command before any row is duplicated.
		if (!entryGrid.EndEdit())
			return;

		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		// deleteAllowed stays true only while the duplicates are added, and it is reset after the
		// totals or the reload.
		deleteAllowed = true;
		bool bIsEntryNotProcess = false;
		foreach (int oneSelectedRowIndex in selectedRowIndexes)
		{
			DataGridViewRow CurrentRow = entryGrid.Rows[oneSelectedRowIndex];

			DataRowView dr = (CurrentRow.DataBoundItem as DataRowView);
			if (dr != null)
			{
				DataRow toDuplicateRow = dr.Row;
				if (toDuplicateRow != null)
				{
					// Only these thirteen columns are copied from the source row; any other column
					// keeps the new row's default value.
					DataRow newRow = changeTable.NewRow();
					newRow[ResourceStore.ResolveString(-415504601)] = toDuplicateRow[ResourceStore.ResolveString(-415504601)];
					newRow[ResourceStore.ResolveString(-415504440)] = toDuplicateRow[ResourceStore.ResolveString(-415504440)];
					newRow[ResourceStore.ResolveString(-415504861)] = toDuplicateRow[ResourceStore.ResolveString(-415504861)];
					newRow[ResourceStore.ResolveString(-415504693)] = toDuplicateRow[ResourceStore.ResolveString(-415504693)];
					newRow[ResourceStore.ResolveString(-415504429)] = toDuplicateRow[ResourceStore.ResolveString(-415504429)];
					newRow[ResourceStore.ResolveString(-415504397)] = toDuplicateRow[ResourceStore.ResolveString(-415504397)];
					newRow[ResourceStore.ResolveString(-415504656)] = toDuplicateRow[ResourceStore.ResolveString(-415504656)];
					newRow[ResourceStore.ResolveString(-415504657)] = toDuplicateRow[ResourceStore.ResolveString(-415504657)];
					newRow[ResourceStore.ResolveString(-415504769)] = toDuplicateRow[ResourceStore.ResolveString(-415504769)];
					newRow[ResourceStore.ResolveString(-415504868)] = toDuplicateRow[ResourceStore.ResolveString(-415504868)];
					newRow[ResourceStore.ResolveString(-415504467)] = toDuplicateRow[ResourceStore.ResolveString(-415504467)];
					newRow[ResourceStore.ResolveString(-415504462)] = toDuplicateRow[ResourceStore.ResolveString(-415504462)];
					newRow[ResourceStore.ResolveString(-415593741)] = toDuplicateRow[ResourceStore.ResolveString(-415593741)];

					changeTable.Rows.Add(newRow);

					DataGridViewRow theToSelectedRow = null;
					// The grid is searched from the bottom for the row whose DataRowView wraps
					// newRow, compared by reference. The placeholder new row is skipped.
					for (int row = entryGrid.Rows.Count - 1; row >= 0; row--)
					{
						DataGridViewRow oneRow = entryGrid.Rows[row];
						if (oneRow.IsNewRow == true)
							continue;
						object oobB = oneRow.DataBoundItem;
						if (oobB != null)
						{
							DataRowView oobr = (oobB as DataRowView);
							if (oobr != null)
								if (oobr.Row == newRow)
								{
									theToSelectedRow = oneRow;
									break;
								}
						}
					}

					if (theToSelectedRow != null)
					{
						// The casts assume that the id and code cells hold int values after
						// recalcRow.
						recalcRow(theToSelectedRow);

						int newItemID = (int)theToSelectedRow.Cells[idColumn.Index].Value;
						int newAccountID = (int)theToSelectedRow.Cells[codeColumn.Index].Value;

						// Once either lookup misses, bIsEntryNotProcess stays true. With no
						// agreement, an item id missing from itemsByCode sets it; with no parent
						// and no agreement, a code missing from extraItemsById also sets it.
						if (!bIsEntryNotProcess && agreement == null && !itemsByCode.ContainsKey(newItemID))
							bIsEntryNotProcess = true;

						if (!bIsEntryNotProcess && currentParent == null && agreement == null && !extraItemsById.ContainsKey(newAccountID))
							bIsEntryNotProcess = true;
					}
				}
			}
		}

		// A miss triggers a full Reload(false); otherwise it is enough to re-mark used line items
		// and recompute totals.
		if (bIsEntryNotProcess == true)
			Reload(false);
		else
		{
			MarkUsedLineItems();
			RecalculateTotals();
		}

		deleteAllowed = false;
		if (isModifyFocus)
			entryGrid.Focus();

		markDirty();
	}

	#endregion

	#region Grid Tools

	/// <summary>
	/// Despite its name, this opens GridFinder on the entry grid, after the same focus handoff that
	/// the other commands use.
	/// </summary>
	private void PrintGridView(object sender, EventArgs e)
	{
		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		GridFinder.Show(entryGrid);

		if (isModifyFocus)
			entryGrid.Focus();
	}

	/// <summary>
	/// Copies the entry grid through ClipboardHelper, titled with the form's caption.
	/// </summary>
	private void ExportGridView(object sender, EventArgs e)
	{
		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		ClipboardHelper.CopyGrid(entryGrid, this.Text);

		if (isModifyFocus)
			entryGrid.Focus();
	}

	private void ZoomInReportPreview(object sender, EventArgs e)
	{
		detailGrid.ZoomIn();
	}

	private void ZoomOutReportPreview(object sender, EventArgs e)
	{
		detailGrid.ZoomOut();
	}

	/// <summary>
	/// Converts typed text to decimal for the end, quantity and count columns. The end column must
	/// parse as non-negative, while the other two use TryParseDecimal. If parsing fails,
	/// ParsingApplied stays false and the grid applies its own parsing. OnCellValidating runs the
	/// same parsers first and cancels the edit on failure.
	/// </summary>
	private void OnCellParsing(object sender, DataGridViewCellParsingEventArgs e)
	{
		if (e.ColumnIndex == endColumn.Index || e.ColumnIndex == quantityColumn.Index || e.ColumnIndex == countColumn.Index)
		{
			if (e == null)
				return;
			if (e.Value == null)
				return;
			if (!(e.Value is string))
				return;

			decimal parsedValue = 0m;
			if (e.ColumnIndex == endColumn.Index)
			{
				if (AppContext.TryParseNonNegative(e.Value.ToString(), out parsedValue))
				{
					e.Value = parsedValue;
					e.ParsingApplied = true;
					return;
				}
			}
			else if (AppContext.TryParseDecimal(e.Value.ToString(), out parsedValue))
			{
				e.Value = parsedValue;
				e.ParsingApplied = true;
			}
		}
	}

	private void ShowGridPreview(object sender, EventArgs e)
	{
		AppContext.PrintGridPreview(entryGrid, this.Text);
	}

	private void ShowReportPreview(object sender, EventArgs e)
	{
		AppContext.PrintGridPreview(detailGrid, this.Text);
	}

	/// <summary>
	/// Detail-grid shortcuts: F5 reloads, Ctrl+F finds, Ctrl+P prints, Ctrl+X copies to the
	/// clipboard and Ctrl+S exports. The checks are independent, but any one key code matches at
	/// most one of them.
	/// </summary>
	private void OnGridKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.F5)
			Reload(false);
		if (e.Control && e.KeyCode == Keys.F)
			GridFinder.Show(detailGrid);
		if (e.Control && e.KeyCode == Keys.P)
			AppContext.PrintGrid(detailGrid, this.Text);
		if (e.Control && e.KeyCode == Keys.X)
			ClipboardHelper.CopyGrid(detailGrid, this.Text);
		if (e.Control && e.KeyCode == Keys.S)
			OnDetailExportClick(sender, e);
	}

	#endregion

	#region Methods

	private void ReloadRecords()
	{
		LoadSession(true, false);
	}

	private void OnReloadClick(object sender, EventArgs e)
	{
		ReloadRecords();
	}

	/// <summary>
	/// Header clicks (RowIndex below 0) are ignored. With an agreement, only the connection and
	/// unsaved changes are checked. Without one, a closed document is reported first, then a
	/// missing connection, then unsaved changes. Each message has a variant used when currentParent
	/// is set. With unsaved changes, answering Yes reloads the session; with none, the click does
	/// nothing.
	/// </summary>
	private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
	{
		if (e.RowIndex < 0)
			return;

		if (agreement != null)
		{
			if (!isConnected)
			{
				if (currentParent == null)
				{
					AppContext.ShowInfo(UiText.AgreementNotConnected());
					return;
				}
				AppContext.ShowInfo(UiText.AgreementNotConnectedForParent());
				return;
			}
			if (hasChanges)
			{
				if (currentParent == null)
				{
					if (AppContext.AskYesNo(UiText.AgreementConfirmReload()) == DialogResult.Yes)
					{
						LoadSession(true, false);
						return;
					}
				}
				else if (AppContext.AskYesNo(UiText.AgreementConfirmReloadForParent()) == DialogResult.Yes)
					LoadSession(true, false);
			}
			return;
		}

		if (context.IsClosed())
		{
			if (currentParent == null)
			{
				AppContext.ShowInfo(UiText.DocumentClosed());
				return;
			}
			AppContext.ShowInfo(UiText.DocumentClosedForParent());
			return;
		}

		if (!isConnected)
		{
			if (currentParent == null)
			{
				AppContext.ShowInfo(UiText.NotConnected());
				return;
			}
			AppContext.ShowInfo(UiText.NotConnectedForParent());
			return;
		}

		if (hasChanges)
		{
			if (currentParent == null)
			{
				if (AppContext.AskYesNo(UiText.ConfirmReload()) == DialogResult.Yes)
				{
					LoadSession(true, false);
					return;
				}
			}
			else if (AppContext.AskYesNo(UiText.ConfirmReloadForParent()) == DialogResult.Yes)
				LoadSession(true, false);
		}
	}

	private void OnIdle(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Appends every item of the picked month for the owner. The direction flag is true when the
	/// converted pay direction is 0. A null item list or an empty one adds nothing.
	/// </summary>
	private void LoadRecordsForMonth(object sender, EventArgs e)
	{
		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		bool isFirstDirection = PayDirectionConverter.ToPayDirection(context.GetPayDirection()) == 0;

		DateTime selectedDate = datePicker.Value.Date;
		ItemList monthItems = DocumentQueue.LoadMonth(selectedDate.Year, selectedDate.Month, isFirstDirection, context.GetOwnerId());
		if (monthItems == null)
			return;
		if (monthItems.GetItems() == null)
			return;
		if (monthItems.GetItems().Length == 0)
			return;

		deleteAllowed = true;
		isLoaded = false;

		// The dictionary serves as a set of the rows just added; its values are always null.
		Dictionary<DataRow, string> addedRows = new Dictionary<DataRow, string>();
		foreach (ExtendedRecord2 record in monthItems.GetItems())
		{
			DataRow newRow = changeTable.NewRow();
			newRow[ResourceStore.ResolveString(-415504538)] = record.GetBaseNumber();
			newRow[ResourceStore.ResolveString(-415504628)] = record.GetFlagged();
			newRow[ResourceStore.ResolveString(-415504601)] = record.GetVersion();
			newRow[ResourceStore.ResolveString(-415504440)] = record.GetTitle();
			// A missing limit or group id is stored as -1, and one column starts at 0m instead of
			// being read from the record.
			newRow[ResourceStore.ResolveString(-415504429)] = record.GetLimit() ?? -1;
			newRow[ResourceStore.ResolveString(-415504397)] = record.GetName();
			newRow[ResourceStore.ResolveString(-415504467)] = record.GetGroupId() ?? -1;
			newRow[ResourceStore.ResolveString(-415504462)] = record.GetKey();
			newRow[ResourceStore.ResolveString(-415504769)] = record.GetCount();
			newRow[ResourceStore.ResolveString(-415504868)] = record.GetKind();
			newRow[ResourceStore.ResolveString(-415504861)] = record.GetReference();
			newRow[ResourceStore.ResolveString(-415504693)] = record.GetStatus();
			newRow[ResourceStore.ResolveString(-415504657)] = record.GetBalance();
			newRow[ResourceStore.ResolveString(-415504656)] = record.GetAmount();
			newRow[ResourceStore.ResolveString(-415504747)] = 0m;
			newRow[ResourceStore.ResolveString(-415593741)] = record.GetLabel();
			changeTable.Rows.Add(newRow);
			addedRows[newRow] = null;
		}

		recalcRowsFor(addedRows, true);
		deleteAllowed = false;

		if (isModifyFocus)
			entryGrid.Focus();

		MarkUsedLineItems();
		isLoaded = true;
		// After isLoaded is set back to true, the form reloads and then reports the data change.
		Reload(false);
		AppContext.NotifyDataChanged();
	}

	private void OnExitClick(object sender, EventArgs e)
	{
		Close();
	}

	/// <summary>
	/// Used as the picker's predicate. It accepts only ErrorDetail nodes whose ordinal matches the
	/// pay direction, or the agreement filter's ordinal when an agreement is set.
	/// </summary>
	private bool MatchesRecordFilter(NodeBase node)
	{
		if (node == null)
			return false;

		ErrorDetail detail = node as ErrorDetail;
		if (detail == null)
			return false;

		if (agreement == null)
		{
			if (detail.GetOrdinal() != context.GetPayDirection())
				return false;
		}
		else if (detail.GetOrdinal() != agreement.GetFilter().GetOrdinal())
			return false;

		return true;
	}

	/// <summary>
	/// Imports the lines of one picked record. The file request is built from the session limit,
	/// the owner id and the record id; a non-success result shows its description. If a definition
	/// id appears more than once, the later definition replaces the earlier one.
	/// </summary>
	private void ImportRecords(object sender, EventArgs e)
	{
		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		bool confirmed = false;
		ErrorDetail selected = RecordPicker.Pick(default(int?), default(int?), out confirmed, new ItemPredicate(MatchesRecordFilter), currentParent == null ? null : currentParent.Context);
		if (!confirmed)
			return;
		if (selected == null)
			return;

		FileSegment segment = DelegateBridge.ConvertFileRequest2ToFileSegment(new FileRequest2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), selected.GetId()));
		if (segment.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(segment.GetDescription());
			return;
		}
		if (segment.GetRecords().Length == 0)
			return;

		Dictionary<int, TableDefinition3> definitions = new Dictionary<int, TableDefinition3>();
		foreach (TableDefinition3 definition in segment.GetDefinitions())
			definitions[definition.GetId()] = definition;

		// initializing and currentRowEdited stay true until the import finishes; unlike the month
		// load, this ends with RecalculateTotals and markDirty instead of a reload.
		initializing = true;
		currentRowEdited = true;
		isLoaded = false;

		Dictionary<DataRow, string> addedRows = new Dictionary<DataRow, string>();
		foreach (ExtendedRecord2 record in segment.GetRecords())
		{
			TableDefinition3 definition = null;
			// A record is kept only if its version has a definition, that definition's level
			// equals the category, and, with a parent, the definition's width equals the parent
			// context's number.
			if (!definitions.TryGetValue(record.GetVersion(), out definition))
				continue;

			int categoryId = agreement == null ? context.GetPayDirection() : agreement.GetFilter().GetOrdinal();
			if (categoryId != definition.GetLevel())
				continue;

			if (currentParent != null && currentParent.Context.GetNumber() != definition.GetWidth())
				continue;

			DataRow newRow = changeTable.NewRow();
			newRow[ResourceStore.ResolveString(-415504538)] = record.GetBaseNumber();
			// Imported rows always start with the flag column false, whatever the record holds.
			newRow[ResourceStore.ResolveString(-415504628)] = false;
			newRow[ResourceStore.ResolveString(-415504601)] = record.GetVersion();
			newRow[ResourceStore.ResolveString(-415504440)] = record.GetTitle();
			newRow[ResourceStore.ResolveString(-415504429)] = record.GetLimit() ?? -1;
			newRow[ResourceStore.ResolveString(-415504397)] = record.GetName();
			newRow[ResourceStore.ResolveString(-415504467)] = record.GetGroupId() ?? -1;
			newRow[ResourceStore.ResolveString(-415504462)] = record.GetKey();
			newRow[ResourceStore.ResolveString(-415504769)] = record.GetCount();
			newRow[ResourceStore.ResolveString(-415504868)] = record.GetKind();
			newRow[ResourceStore.ResolveString(-415504861)] = record.GetReference();
			newRow[ResourceStore.ResolveString(-415504693)] = record.GetStatus();
			newRow[ResourceStore.ResolveString(-415504657)] = record.GetBalance();
			newRow[ResourceStore.ResolveString(-415504656)] = record.GetAmount();
			newRow[ResourceStore.ResolveString(-415504747)] = 0m;
			newRow[ResourceStore.ResolveString(-415593741)] = record.GetLabel();
			changeTable.Rows.Add(newRow);
			addedRows[newRow] = null;

			// With no agreement, Reload(false) runs inside the loop as soon as a record's version
			// is not a key of itemsByCode, before the remaining records are added.
			if (agreement == null && !itemsByCode.ContainsKey(record.GetVersion()))
				Reload(false);
		}

		recalcRowsFor(addedRows, false);

		if (isModifyFocus)
			entryGrid.Focus();

		MarkUsedLineItems();
		isLoaded = true;
		RecalculateTotals();
		currentRowEdited = false;
		initializing = false;
		markDirty();
	}

	/// <summary>
	/// Lets the user pick a target id in the current category and opens a form for it through
	/// openSelection. All live rows of this form are copied into the other form's changeTable, and
	/// that form is recalculated and marked dirty. This form's own data is left unchanged.
	/// </summary>
	private void CopyRecordsToNewForm(object sender, EventArgs e)
	{
		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		int selectedId = -1;
		int categoryId = -1;
		if (agreement == null)
			categoryId = context.GetPayDirection();
		else
			categoryId = agreement.GetFilter().GetOrdinal();

		bool picked = RecordPicker.Pick(out selectedId, currentParent == null ? null : currentParent.Context, new int?(categoryId));
		if (!picked)
			return;

		ContextHolder holder = new ContextHolder();
		holder.SetGroup(currentParent == null ? null : currentParent.Context);
		holder.SetEnabled(false);
		// The filter holds only the picked id; every other argument is null, absent or -1, and the
		// last argument is true.
		holder.SetFilter(new ErrorDetail(selectedId, null, default(int?), null, -1, null, null, true));

		EntryForm targetForm = openSelection(holder);
		if (targetForm == null)
			return;

		targetForm.isLoaded = false;
		foreach (DataRow sourceRow in changeTable.Rows)
		{
			// Fields of a deleted DataRow cannot be read, so deleted rows must be skipped.
			if (sourceRow.RowState == DataRowState.Deleted)
				continue;

			DataRow newRow = targetForm.changeTable.NewRow();
			newRow[ResourceStore.ResolveString(-415504538)] = sourceRow[ResourceStore.ResolveString(-415504538)];
			// Every column is copied except the flag column, which is reset to false in the copy.
			newRow[ResourceStore.ResolveString(-415504628)] = false;
			newRow[ResourceStore.ResolveString(-415504601)] = sourceRow[ResourceStore.ResolveString(-415504601)];
			newRow[ResourceStore.ResolveString(-415504440)] = sourceRow[ResourceStore.ResolveString(-415504440)];
			newRow[ResourceStore.ResolveString(-415504429)] = sourceRow[ResourceStore.ResolveString(-415504429)];
			newRow[ResourceStore.ResolveString(-415504397)] = sourceRow[ResourceStore.ResolveString(-415504397)];
			newRow[ResourceStore.ResolveString(-415504467)] = sourceRow[ResourceStore.ResolveString(-415504467)];
			newRow[ResourceStore.ResolveString(-415504462)] = sourceRow[ResourceStore.ResolveString(-415504462)];
			newRow[ResourceStore.ResolveString(-415504769)] = sourceRow[ResourceStore.ResolveString(-415504769)];
			newRow[ResourceStore.ResolveString(-415504868)] = sourceRow[ResourceStore.ResolveString(-415504868)];
			newRow[ResourceStore.ResolveString(-415504861)] = sourceRow[ResourceStore.ResolveString(-415504861)];
			newRow[ResourceStore.ResolveString(-415504693)] = sourceRow[ResourceStore.ResolveString(-415504693)];
			newRow[ResourceStore.ResolveString(-415504657)] = sourceRow[ResourceStore.ResolveString(-415504657)];
			newRow[ResourceStore.ResolveString(-415504656)] = sourceRow[ResourceStore.ResolveString(-415504656)];
			newRow[ResourceStore.ResolveString(-415504747)] = sourceRow[ResourceStore.ResolveString(-415504747)];
			newRow[ResourceStore.ResolveString(-415593741)] = sourceRow[ResourceStore.ResolveString(-415593741)];
			targetForm.changeTable.Rows.Add(newRow);
		}

		targetForm.isLoaded = true;
		targetForm.RecalculateTotals();

		if (isModifyFocus)
			entryGrid.Focus();

		targetForm.markDirty();
	}

	/// <summary>
	/// Skipped while isLoading is set. The check reads EditedFormattedValue, which is the text
	/// still in the editor, and setting Cancel keeps the cell in edit mode until the text parses.
	/// </summary>
	private void OnCellValidating(object sender, DataGridViewCellValidatingEventArgs e)
	{
		if (isLoading)
			return;

		if (e.ColumnIndex == quantityColumn.Index || e.ColumnIndex == countColumn.Index || e.ColumnIndex == endColumn.Index)
		{
			DataGridViewCell cell = entryGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
			object editedValue = cell.EditedFormattedValue;
			if (editedValue == null)
				return;

			string text = editedValue.ToString();
			decimal parsedValue = 0m;
			if (e.ColumnIndex == endColumn.Index)
			{
				if (!AppContext.TryParseNonNegative(text, out parsedValue))
				{
					e.Cancel = true;
					AppContext.ShowError(UiText.InvalidNumber());
					return;
				}
			}
			else if (!AppContext.TryParseDecimal(text, out parsedValue))
			{
				e.Cancel = true;
				AppContext.ShowError(UiText.InvalidNumber());
			}
		}
	}

	/// <summary>
	/// Returns false when there is no connection, or when the user chooses to reload over unsaved
	/// changes. Otherwise, if canClose allows it and the user agrees, saveButton is selected and
	/// the data is saved, with a reload on success. The result is true even if the save is declined
	/// or fails.
	/// </summary>
	private bool ConfirmDiscardChanges()
	{
		if (!isConnected)
		{
			AppContext.ShowInfo(UiText.SessionNotConnected());
			return false;
		}

		if (hasChanges && AppContext.AskYesNo(UiText.ConfirmReloadChanges()) == DialogResult.Yes)
		{
			OnReloadClick(this, EventArgs.Empty);
			return false;
		}

		if (canClose() && AppContext.AskYesNo(UiText.ConfirmSaveChanges()) == DialogResult.Yes)
		{
			saveButton.Select();
			if (SaveChanges(false, false))
				Reload(true);
		}

		return true;
	}

	/// <summary>
	/// Runs only when filtered is set and ConfirmDiscardChanges lets it continue. The document
	/// lines whose position equals the owner id go to PaymentAllocationForm, and the form reloads
	/// if they were edited there.
	/// </summary>
	private void ProcessEntriesForCategory()
	{
		if (!filtered)
			return;
		if (!ConfirmDiscardChanges())
			return;

		// The capacity is the total line count, the most that can match the owner id.
		List<ExtendedRecord2> entries = new List<ExtendedRecord2>(document.GetLines().Length);
		foreach (ExtendedRecord2 line in document.GetLines())
		{
			if (line.GetPosition() == context.GetOwnerId())
				entries.Add(line);
		}

		bool isEdited = PaymentAllocationForm.TryEditSelection(context, entries.ToArray());
		if (isEdited)
			Reload(true);
	}

	/// <summary>
	/// Repeats the connection and unsaved-changes checks of ConfirmDiscardChanges, but without the
	/// save prompt, and then appends the entries picked from the query.
	/// </summary>
	private void LoadEntriesFromQuery()
	{
		if (!canLoadQuery)
			return;

		if (!isConnected)
		{
			AppContext.ShowInfo(UiText.SessionNotConnected());
			return;
		}

		if (hasChanges && AppContext.AskYesNo(UiText.ConfirmReloadChanges()) == DialogResult.Yes)
		{
			OnReloadClick(this, EventArgs.Empty);
			return;
		}

		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		ExtendedRecord2[] pickedEntries = PaymentAllocationForm.PickEntries(context, profileName, profileId);
		// Null means the picker was cancelled. An empty array still reloads the form and shows the
		// EntriesLoaded message.
		if (pickedEntries == null)
			return;

		Dictionary<DataRow, string> addedRows = new Dictionary<DataRow, string>();
		deleteAllowed = true;
		isLoaded = false;

		foreach (ExtendedRecord2 record in pickedEntries)
		{
			DataRow newRow = changeTable.NewRow();
			newRow[ResourceStore.ResolveString(-415504538)] = record.GetBaseNumber();
			newRow[ResourceStore.ResolveString(-415504628)] = record.GetFlagged();
			newRow[ResourceStore.ResolveString(-415504601)] = record.GetVersion();
			newRow[ResourceStore.ResolveString(-415504440)] = record.GetTitle();
			newRow[ResourceStore.ResolveString(-415504429)] = record.GetLimit() ?? -1;
			newRow[ResourceStore.ResolveString(-415504397)] = record.GetName();
			newRow[ResourceStore.ResolveString(-415504467)] = record.GetGroupId() ?? -1;
			newRow[ResourceStore.ResolveString(-415504462)] = record.GetKey();
			newRow[ResourceStore.ResolveString(-415504769)] = record.GetCount();
			newRow[ResourceStore.ResolveString(-415504868)] = record.GetKind();
			newRow[ResourceStore.ResolveString(-415504861)] = record.GetReference();
			newRow[ResourceStore.ResolveString(-415504693)] = record.GetStatus();
			newRow[ResourceStore.ResolveString(-415504657)] = record.GetBalance();
			newRow[ResourceStore.ResolveString(-415504656)] = record.GetAmount();
			newRow[ResourceStore.ResolveString(-415504747)] = 0m;
			newRow[ResourceStore.ResolveString(-415593741)] = record.GetLabel();
			changeTable.Rows.Add(newRow);
			addedRows[newRow] = null;
		}

		recalcRowsFor(addedRows, true);
		deleteAllowed = false;

		if (isModifyFocus)
			entryGrid.Focus();

		MarkUsedLineItems();
		isLoaded = true;
		Reload(false);
		AppContext.ShowInfo(UiText.EntriesLoaded());
	}

	private void OnProcessEntriesClick(object sender, EventArgs e)
	{
		ProcessEntriesForCategory();
	}

	private void OnLoadQueryClick(object sender, EventArgs e)
	{
		LoadEntriesFromQuery();
	}

	#endregion

	#region Preview

	/// <summary>
	/// The preview helpers below act on detailTree and use PreviewTitle as the printed or copied
	/// title.
	/// </summary>
	private void ZoomInPreview()
	{
		detailTree.ZoomIn();
	}

	private void ZoomOutPreview()
	{
		detailTree.ZoomOut();
	}

	private void FindInPreview()
	{
		GridFinder.Show(detailTree);
	}

	private void CutPreview()
	{
		ClipboardHelper.CopyGrid(detailTree, UiText.PreviewTitle());
	}

	private void PrintPreview()
	{
		AppContext.PrintGrid(detailTree, UiText.PreviewTitle());
	}

	private void ShowPreview()
	{
		AppContext.PrintGridPreview(detailTree, UiText.PreviewTitle());
	}

	private void OnPreviewZoomOutClick(object sender, EventArgs e)
	{
		ZoomOutPreview();
	}

	private void OnPreviewPrintClick(object sender, EventArgs e)
	{
		PrintPreview();
	}

	/// <summary>
	/// Preview shortcuts match the detail grid's and add zoom. Oemplus and OemMinus are the
	/// main-keyboard plus and minus keys, not the numeric keypad ones.
	/// </summary>
	private void OnPreviewKeyDown(object sender, KeyEventArgs e)
	{
		if (e.KeyCode == Keys.F5)
			Reload(false);
		if (e.Control && e.KeyCode == Keys.F)
			FindInPreview();
		if (e.Control && e.KeyCode == Keys.P)
			PrintPreview();
		if (e.Control && e.KeyCode == Keys.X)
			CutPreview();
		if (e.Control && e.KeyCode == Keys.Oemplus)
			ZoomInPreview();
		if (e.Control && e.KeyCode == Keys.OemMinus)
			ZoomOutPreview();
		if (e.Control && e.KeyCode == Keys.S)
			OnSummaryExportClick(sender, e);
	}

	/// <summary>
	/// Only items tagged with a ReportNode get image index 1; any other item keeps its image.
	/// </summary>
	private void OnTabSelected(object sender, ForwardingWrapper e)
	{
		if (!(e.GetItem().Tag is ReportNode))
			return;

		e.GetItem().SetImageIndex(1);
	}

	#endregion

	#region Export Cell Text

	/// <summary>
	/// Available only when there is neither an agreement nor a parent. After the focus handoff, the
	/// list dialog for the document opens with this form as owner, but only if the pending edit
	/// commits.
	/// </summary>
	private void SaveRecords(object sender, EventArgs e)
	{
		if (agreement != null)
			return;
		if (currentParent != null)
			return;

		bool isModifyFocus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed)
				return;

			isModifyFocus = true;
		}

		if (entryGrid.EndEdit())
			ItemListDialog.ShowFor(document, this);

		if (isModifyFocus)
			entryGrid.Focus();
	}

	/// <summary>
	/// A null value gives an empty string, and DBNull.Value also prints as empty.
	/// </summary>
	private string GetCellText(DataGridViewRow row, int columnIndex)
	{
		object value = row.Cells[columnIndex].Value;
		if (value == null)
			return string.Empty;

		return value.ToString();
	}

	/// <summary>
	/// The value must be a decimal. The cached numberFormat is a clone of the current culture with
	/// the given separators. Example: 1234.5 with decimal separator ',' gives "1234,5", since the
	/// general format adds no group separators.
	/// </summary>
	private string FormatDecimalCell(DataGridViewRow row, string decimalSeparator, string groupSeparator, int columnIndex)
	{
		object value = row.Cells[columnIndex].Value;
		if (value == null)
			return string.Empty;

		decimal amount = (decimal)value;
		bool needsNewFormat = false;
		if (numberFormat == null)
			needsNewFormat = true;
		else if (numberFormat.NumberGroupSeparator != string.Empty || numberFormat.NumberGroupSeparator != decimalSeparator)
			needsNewFormat = true;

		if (needsNewFormat)
		{
			numberFormat = (NumberFormatInfo)NumberFormatInfo.CurrentInfo.Clone();
			numberFormat.NumberGroupSeparator = groupSeparator;
			numberFormat.NumberDecimalSeparator = decimalSeparator;
		}

		return amount.ToString(numberFormat);
	}

	/// <summary>
	/// A true cell gives detail.GetTag(), a false cell gives detail.GetLabel(), and a null cell
	/// gives an empty string.
	/// </summary>
	private string GetBoolCellText(DataGridViewRow row, DetailRecord detail)
	{
		object value = row.Cells[entryGrid.Columns[ResourceStore.ResolveString(-415556898)].Index].Value;
		if (value == null)
			return string.Empty;

		bool isSet = (bool)value;
		if (isSet)
			return detail.GetTag();

		return detail.GetLabel();
	}

	/// <summary>
	/// For a locked detail, the id cell is looked up in detailItemsById; an unknown id gives an
	/// empty string. The GetType call here is TableDefinition3's own text-returning member, because
	/// it is combined with string.Empty. An unlocked detail shows the plain text of another column.
	/// </summary>
	private string GetDescriptionCellText(DataGridViewRow row, DetailRecord detail)
	{
		if (detail.GetIsLocked())
		{
			object value = row.Cells[entryGrid.Columns[ResourceStore.ResolveString(-415504619)].Index].Value;
			if (value == null)
				return string.Empty;

			int detailId = (int)value;
			TableDefinition3 definition;
			detailItemsById.TryGetValue(detailId, out definition);
			if (definition == null)
				return string.Empty;

			return definition.GetType() ?? string.Empty;
		}

		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415539227)].Index);
	}

	/// <summary>
	/// GetGroup() supplies the decimal separator and GetToken() the group separator, in that order,
	/// for the three decimal formatters.
	/// </summary>
	private string FormatQuantityCell(DataGridViewRow row, DetailRecord detail)
	{
		return FormatDecimalCell(row, detail.GetGroup(), detail.GetToken(), entryGrid.Columns[ResourceStore.ResolveString(-415531031)].Index);
	}

	/// <summary>
	/// This reads the same column key that OnEditingControlShowing filters with IsDecimalChar.
	/// </summary>
	private string FormatPriceCell(DataGridViewRow row, DetailRecord detail)
	{
		return FormatDecimalCell(row, detail.GetGroup(), detail.GetToken(), entryGrid.Columns[ResourceStore.ResolveString(-415531041)].Index);
	}

	private string FormatTotalCell(DataGridViewRow row, DetailRecord detail)
	{
		return FormatDecimalCell(row, detail.GetGroup(), detail.GetToken(), entryGrid.Columns[ResourceStore.ResolveString(-415535447)].Index);
	}

	/// <summary>
	/// detail is unused in these plain-text getters; they keep the row-and-DetailRecord signature
	/// shared by the other cell-text methods.
	/// </summary>
	private string GetNameCellText(DataGridViewRow row, DetailRecord detail)
	{
		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415544803)].Index);
	}

	private string GetNoteCellText(DataGridViewRow row, DetailRecord detail)
	{
		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415535486)].Index);
	}

	private string GetGroupCellText(DataGridViewRow row, DetailRecord detail)
	{
		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415535375)].Index);
	}

	private string GetUnitCellText(DataGridViewRow row, DetailRecord detail)
	{
		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415544791)].Index);
	}

	private string GetDateCellText(DataGridViewRow row, DetailRecord detail)
	{
		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415531013)].Index);
	}

	/// <summary>
	/// This column key is the last one set in each of the row-building loops above.
	/// </summary>
	private string GetRemarksCellText(DataGridViewRow row, DetailRecord detail)
	{
		return GetCellText(row, entryGrid.Columns[ResourceStore.ResolveString(-415593741)].Index);
	}

	#endregion
}
