/*
 * Rebuilds the budget form's entry grid, tree grid, account tree and surrounding controls from
 * CurrentResult, with the shown controls and editing mode set by the view mode, CanSaveChanges(),
 * selection and the busy, locked, dirty and ad-hoc flags. First it sets button and footer
 * visibility, recreates three entry-grid columns and writes the status title. Next it either
 * clears the row lookup dictionaries (refresh) or builds the day or month value columns (first
 * build). It then adds category, table and summary rows, gives each table-row value cell its own
 * AmountTable, loads item records into those tables, sums them into cell values and recalculates
 * totals. Cell-change and expand/collapse handlers are detached at the start and reattached at the
 * end, and the dictionaries filled here key rows and columns by the same id pairs later passed to
 * GetTable and GetCell.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

using TortaRo.Common;

public sealed partial class BudgetForm : Form
{
	/// <summary>
	/// With refresh true the existing tree-grid columns and AppContext subscriptions are kept and
	/// only the row dictionaries and pending error are reset. With refresh false the id, name,
	/// value and total columns are created, the calendar is configured when there is no selection
	/// and the form is not ad-hoc, and AppContext handlers are subscribed.
	/// </summary>
	private void RebuildGridView(bool refresh)
	{
		// Automatic column sizing is turned off while columns and rows are added, and the final
		// AutoResizeColumns call sizes everything once after the grid is filled.
		treeGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.None;
		// Expand and collapse handlers are detached before rows are added and ExpandAll runs, and
		// attached again once the rebuild is complete.
		treeGrid.RemoveExpandedHandler(new ValueChangedHandler(OnHeaderSortAsc));
		treeGrid.RemoveCollapsedHandler(new ChangeHandler(OnHeaderSortNone));

		ExtraButtonTwo.Visible = false;
		// With no ActiveSelection3 the first footer row style is collapsed to zero height; with a
		// selection the second one is.
		if (ActiveSelection3 == null)
		{
			FooterLayout.RowStyles[0].Height = 0.0f;
		}
		else
		{
			FooterLayout.RowStyles[1].Height = 0.0f;
		}

		ExtraToolOne.Enabled = false;
		ExtraToolTwo.Visible = false;
		ExtraToolTwo.Enabled = false;

		// The three positions are read before the columns are removed so the replacements can go
		// back at the same indices. Inserting in name, kind, key order restores the original
		// layout when the columns sit in that order from left to right.
		int nameIndex = EntryGrid.Columns[ResourceStore.ResolveString(-415535486)].Index;
		int kindIndex = EntryGrid.Columns[ResourceStore.ResolveString(-415544803)].Index;
		int keyIndex = EntryGrid.Columns[ResourceStore.ResolveString(-415544791)].Index;

		EntryGrid.Columns.RemoveAt(nameIndex);
		EntryGrid.Columns.Remove(EntryGrid.Columns[ResourceStore.ResolveString(-415544791)]);
		EntryGrid.Columns.Remove(EntryGrid.Columns[ResourceStore.ResolveString(-415544803)]);

		// When CanSaveChanges() is false, which is the editable branch further down, the columns
		// are AutoSizeTextColumn with a button width of 20. Otherwise they are plain text box
		// columns. In both cases they are read-only and sort automatically.
		if (!CanSaveChanges())
		{
			AutoSizeTextColumn nameColumn = new AutoSizeTextColumn();
			nameColumn.Name = ResourceStore.ResolveString(-415535486);
			nameColumn.HeaderText = UiText.NameHeader();
			nameColumn.SetButtonWidth(20);
			EntryGrid.Columns.Insert(nameIndex, nameColumn);
			nameColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			nameColumn.ReadOnly = true;

			AutoSizeTextColumn kindColumn = new AutoSizeTextColumn();
			kindColumn.Name = ResourceStore.ResolveString(-415544803);
			kindColumn.HeaderText = UiText.KindHeader();
			kindColumn.SetButtonWidth(20);
			EntryGrid.Columns.Insert(kindIndex, kindColumn);
			kindColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			kindColumn.ReadOnly = true;

			AutoSizeTextColumn keyColumn = new AutoSizeTextColumn();
			keyColumn.Name = ResourceStore.ResolveString(-415544791);
			keyColumn.HeaderText = UiText.KeyHeader();
			keyColumn.SetButtonWidth(20);
			EntryGrid.Columns.Insert(keyIndex, keyColumn);
			keyColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			keyColumn.ReadOnly = true;
		}
		else
		{
			DataGridViewColumn nameColumn = new DataGridViewTextBoxColumn();
			nameColumn.Name = ResourceStore.ResolveString(-415535486);
			nameColumn.HeaderText = UiText.NameHeader();
			EntryGrid.Columns.Insert(nameIndex, nameColumn);
			nameColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			nameColumn.ReadOnly = true;

			DataGridViewColumn kindColumn = new DataGridViewTextBoxColumn();
			kindColumn.Name = ResourceStore.ResolveString(-415544803);
			kindColumn.HeaderText = UiText.KindHeader();
			EntryGrid.Columns.Insert(kindIndex, kindColumn);
			kindColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			kindColumn.ReadOnly = true;

			DataGridViewColumn keyColumn = new DataGridViewTextBoxColumn();
			keyColumn.Name = ResourceStore.ResolveString(-415544791);
			keyColumn.HeaderText = UiText.KeyHeader();
			EntryGrid.Columns.Insert(keyIndex, keyColumn);
			keyColumn.SortMode = DataGridViewColumnSortMode.Automatic;
			keyColumn.ReadOnly = true;
		}

		// These five controls are hidden first so that each branch below only has to switch on the
		// ones that apply.
		ExpandButton.Visible = false;
		MonthDropDown.Visible = false;
		deleteButton.Visible = false;
		ToggleButton.Visible = false;
		CollapseButton.Visible = false;

		// When CanSaveChanges() is true the entry grid is read-only and accepts no new rows, and
		// the editing buttons are hidden. CollapseButton follows CanEdit, and FilterButton shows
		// only in Budget view when the form is both loaded and editable.
		if (CanSaveChanges())
		{
			ExtraToolThree.Visible = false;
			EntryGrid.ReadOnly = true;
			EntryGrid.AllowUserToAddRows = false;
			NextButton.Visible = false;
			ExtraButton.Visible = false;
			deleteButton.Visible = false;
			ToggleButton.Visible = false;
			MonthDropDown.Visible = false;
			DateButton.Visible = false;

			if (CanEdit)
			{
				CollapseButton.Visible = true;
			}
			else
			{
				CollapseButton.Visible = false;
			}

			if (viewMode == ViewMode.Budget)
			{
				if (isLoaded && CanEdit)
				{
					FilterButton.Visible = true;
				}
				else
				{
					FilterButton.Visible = false;
				}
			}
			else
			{
				FilterButton.Visible = false;
			}
		}
		else
		{
			// Editable branch: the grid accepts edits and new rows, and the editing buttons
			// appear. Collapse and Expand buttons stay hidden while IsBusy is set.
			ExtraToolThree.Visible = true;
			EntryGrid.ReadOnly = false;
			EntryGrid.AllowUserToAddRows = true;
			DateButton.Visible = true;
			NextButton.Visible = true;
			ExtraButton.Visible = true;
			ExtraToolTwo.Visible = true;

			if (!IsBusy)
			{
				CollapseButton.Visible = true;
			}
			else
			{
				CollapseButton.Visible = false;
			}

			// In ad-hoc mode the month drop-down is offered. Otherwise the delete button shows
			// when nothing is selected and the toggle button shows when ActiveSelection3 is set.
			if (IsAdHoc)
			{
				MonthDropDown.Visible = true;
			}
			else
			{
				if (ActiveSelection3 == null)
				{
					deleteButton.Visible = true;
				}
				else
				{
					ToggleButton.Visible = true;
				}
			}

			if (!IsBusy)
			{
				ExpandButton.Visible = true;
			}
			else
			{
				ExpandButton.Visible = false;
			}

			RefreshButton.Visible = false;
			FilterButton.Visible = false;
		}

		// RefreshButton is set again here in every branch. In Budget view before loading it is
		// hidden, and ExtraButtonTwo appears only with no selection, no ad-hoc mode and an
		// editable form. A locked, busy Period view also hides it, and every other case shows it.
		if (viewMode == ViewMode.Budget && !isLoaded)
		{
			RefreshButton.Visible = false;
			if (ActiveSelection3 == null && !IsAdHoc && !CanSaveChanges())
			{
				ExtraButtonTwo.Visible = true;
			}
		}
		else if (viewMode == ViewMode.Period && IsLocked && IsBusy)
		{
			RefreshButton.Visible = false;
		}
		else
		{
			RefreshButton.Visible = true;
		}

		// CloseButton remains visible only when the view is neither Period nor Summary and none of
		// isLoaded, CanSave, a selection or IsBusy applies.
		if (viewMode == ViewMode.Period ||
			viewMode == ViewMode.Summary ||
			isLoaded ||
			CanSave ||
			ActiveSelection3 != null ||
			IsBusy)
		{
			CloseButton.Visible = false;
		}
		else
		{
			CloseButton.Visible = true;
		}

		// Records whether GoButton ended up visible, so its horizontal position can be set after
		// the save and close buttons are laid out near the end.
		bool goButtonShown = false;

		// GoButton is offered only in a Period view that is not dirty, locked or busy, and only to
		// a session that is an administrator or can edit budgets.
		if (viewMode == ViewMode.Period && !IsDirty && !IsLocked && !IsBusy)
		{
			if (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditBudget())
			{
				GoButton.Visible = true;
				goButtonShown = true;

				// The same button serves as stop while IsLoading is set and as start otherwise.
				if (IsLoading)
				{
					GoButton.Text = UiText.StopText();
				}
				else
				{
					GoButton.Text = UiText.StartText();
				}
			}
			else
			{
				GoButton.Visible = false;
				goButtonShown = false;
			}
		}
		else
		{
			GoButton.Visible = false;
			goButtonShown = false;
		}

		// In Summary view the title follows Status. Batch and BatchAlt show the Period title,
		// Ledger and LedgerAlt show the Profile title, and the Alt values use the closed formats.
		// Ad-hoc formats take only the year, while the others also take title. A Status value
		// outside these four cases leaves StatusLabel unchanged.
		if (viewMode == ViewMode.Summary)
		{
			switch (Status)
			{
			case BudgetPeriod.Batch:
				if (IsAdHoc)
				{
					// Every title is a formatted heading, then a resolved separator, a label, a
					// second resolved separator and the object's title. The same two separators
					// are used throughout the branches below.
					StatusLabel.Text = string.Format(UiText.AdHocTitleFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.TitleFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
				}
				break;
			case BudgetPeriod.Ledger:
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocProfileFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle();
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.ProfileFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle();
				}
				break;
			case BudgetPeriod.BatchAlt:
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocPeriodClosedFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.PeriodClosedFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
				}
				break;
			case BudgetPeriod.LedgerAlt:
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocProfileClosedFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle();
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.ProfileClosedFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle();
				}
				break;
			}
		}
		else
		{
			// Outside Summary view the branch is chosen in order: both Profile and Period set,
			// Period only, Profile only, then IsDirty, IsLocked and finally a plain year title.
			// With both set, a selection switches to the selection heading.
			if (Profile != null && Period != null)
			{
				if (ActiveSelection3 != null)
				{
					if (IsAdHoc)
					{
						StatusLabel.Text = string.Format(UiText.AdHocSelectionTitle()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle() + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
					}
					else
					{
						StatusLabel.Text = string.Format(UiText.SelectionTitle()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle() + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
					}
				}
				else
				{
					if (IsAdHoc)
					{
						StatusLabel.Text = string.Format(UiText.AdHocTitleFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle() + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
					}
					else
					{
						StatusLabel.Text = string.Format(UiText.TitleFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle() + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
					}
				}
			}
			else if (Period != null)
			{
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocTitleFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.TitleFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + Period.GetTitle();
				}
			}
			else if (Profile != null)
			{
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocProfileFormat(), selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle();
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.ProfileFormat(), title, selectedYear.ToString()) + ResourceStore.ResolveString(-415544639) + UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + Profile.GetTitle();
				}
			}
			else if (IsDirty)
			{
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocDirtyFormat(), selectedYear.ToString());
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.DirtyFormat(), title, selectedYear.ToString());
				}
			}
			else if (IsLocked)
			{
				// The locked title reads LastDate.Value, so this branch requires LastDate to hold
				// a value. Ad-hoc mode shows its month name, and otherwise the full date in
				// UiText.DateFormat() is shown.
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocLockedFormat(), selectedYear.ToString(), DateComboHelper.GetMonthName(LastDate.Value.Month));
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.LockedFormat(), title, selectedYear.ToString(), LastDate.Value.Date.ToString(UiText.DateFormat()));
				}
			}
			else
			{
				if (IsAdHoc)
				{
					StatusLabel.Text = string.Format(UiText.AdHocTitleFormat(), selectedYear.ToString());
				}
				else
				{
					StatusLabel.Text = string.Format(UiText.TitleFormat(), title, selectedYear.ToString());
				}
			}
		}

		// The window caption repeats whatever status text was chosen above.
		this.Text = StatusLabel.Text;

		// ShowTotals is raised only while the selection's name, path, limit and tag are copied
		// into the boxes, and lowered right after. The header-text change further down uses the
		// same bracketing.
		if (ActiveSelection3 != null)
		{
			ShowTotals = true;
			FromBox.Text = ActiveSelection3.GetName();
			AmountBox.SetText(ActiveSelection3.GetPath());
			AmountBox.SetSelectedId(ActiveSelection3.GetLimit());
			ToBox.Text = ActiveSelection3.GetTag();

			// The selection boxes follow the grid's mode, locked when CanSaveChanges() is true and
			// editable otherwise.
			if (CanSaveChanges())
			{
				FromBox.ReadOnly = true;
				AmountBox.SetSuppressClick(true);
				ToBox.ReadOnly = true;
			}
			else
			{
				FromBox.ReadOnly = false;
				AmountBox.SetSuppressClick(false);
				ToBox.ReadOnly = false;
			}

			ShowTotals = false;
		}

		// DateRangeState is emptied on every rebuild and refilled only in Period and Summary
		// views. Each range is added as a maximum/minimum pair, and the table rows below test it
		// to pick icon 3 or 4.
		DateRangeState.Clear();

		if (viewMode == ViewMode.Period || viewMode == ViewMode.Summary)
		{
			RangeKey[] ranges = CurrentResult.GetRanges();

			foreach (RangeKey range in ranges)
			{
				DateRangeState.Add(range.GetMaximum(), range.GetMinimum());
			}
		}

		// A refresh drops every row lookup, the pending error and HeaderRow, because all rows are
		// recreated below while the columns are kept.
		if (refresh)
		{
			rowsById.Clear();
			RowsByWeek.Clear();
			RowsByMonth.Clear();
			RowsByYear.Clear();
			RowsByGroup.Clear();
			RowsByAccount.Clear();
			PendingErrorText = null;
			PendingErrorCell = null;
			HeaderRow = null;
		}
		else if (ActiveSelection3 == null && !IsAdHoc)
		{
			// On a first build with no selection outside ad-hoc mode, the calendar allows one day
			// and starts on today. When locked it is bounded to the first and last day of
			// selectedYear and month.
			CalendarPicker.GetCalendar().MaxSelectionCount = 1;

			DateTime today = DateTime.Now;
			CalendarPicker.GetCalendar().SelectionStart = today;
			CalendarPicker.GetCalendar().SelectionEnd = today;

			if (IsLocked)
			{
				CalendarPicker.GetCalendar().MinDate = new DateTime(selectedYear, month, 1);
				CalendarPicker.GetCalendar().MaxDate = FileHelpers.GetMonthEnd(selectedYear, month);
			}

			CalendarPicker.GetCalendar().ShowToday = false;
			CalendarPicker.GetCalendar().ShowTodayCircle = false;
			CalendarPicker.GetCalendar().ShowWeekNumbers = true;
		}

		// The account tree is cleared here and refilled in step with the grid rows, so nodes and
		// rows are added from the same loops.
		AccountTreeView.GetTreeView().Nodes.Clear();
		AccountTreeView.GetTreeView().ImageList = Icons2;

		// Each entry-grid column is bound to a data field by name. Some fields feed two columns:
		// the name column and another both read the field that receives item.GetName() below, and
		// the kind and key columns share their fields with one other column each.
		EntryGrid.Columns[ResourceStore.ResolveString(-415535486)].DataPropertyName = ResourceStore.ResolveString(-415611920);
		EntryGrid.Columns[ResourceStore.ResolveString(-415531041)].DataPropertyName = ResourceStore.ResolveString(-415531041);
		EntryGrid.Columns[ResourceStore.ResolveString(-415531031)].DataPropertyName = ResourceStore.ResolveString(-415531031);
		EntryGrid.Columns[ResourceStore.ResolveString(-415535447)].DataPropertyName = ResourceStore.ResolveString(-415535447);
		EntryGrid.Columns[ResourceStore.ResolveString(-415593741)].DataPropertyName = ResourceStore.ResolveString(-415593741);
		EntryGrid.Columns[ResourceStore.ResolveString(-415531220)].DataPropertyName = ResourceStore.ResolveString(-415531220);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544624)].DataPropertyName = ResourceStore.ResolveString(-415544763);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544580)].DataPropertyName = ResourceStore.ResolveString(-415611920);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544722)].DataPropertyName = ResourceStore.ResolveString(-415544722);
		EntryGrid.Columns[ResourceStore.ResolveString(-415535375)].DataPropertyName = ResourceStore.ResolveString(-415535375);
		EntryGrid.Columns[ResourceStore.ResolveString(-415531013)].DataPropertyName = ResourceStore.ResolveString(-415531013);
		EntryGrid.Columns[ResourceStore.ResolveString(-415531201)].DataPropertyName = ResourceStore.ResolveString(-415531201);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544803)].DataPropertyName = ResourceStore.ResolveString(-415602088);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544697)].DataPropertyName = ResourceStore.ResolveString(-415602088);
		EntryGrid.Columns[ResourceStore.ResolveString(-415531057)].DataPropertyName = ResourceStore.ResolveString(-415531057);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544791)].DataPropertyName = ResourceStore.ResolveString(-415539141);
		EntryGrid.Columns[ResourceStore.ResolveString(-415544657)].DataPropertyName = ResourceStore.ResolveString(-415539141);

		EntryGrid.Columns[ResourceStore.ResolveString(-415531041)].DefaultCellStyle.NullValue = null;
		EntryGrid.Columns[ResourceStore.ResolveString(-415531031)].DefaultCellStyle.NullValue = null;
		EntryGrid.Columns[ResourceStore.ResolveString(-415535447)].DefaultCellStyle.NullValue = null;

		// AutoGenerateColumns is off so binding an AmountTable's data does not add columns beyond
		// the ones configured here.
		EntryGrid.AutoGenerateColumns = false;

		ShowTotals = true;

		// The column header reads month in ad-hoc mode and day otherwise, matching how the
		// tree-grid value columns are divided.
		if (IsAdHoc)
		{
			EntryGrid.Columns[ResourceStore.ResolveString(-415544722)].HeaderText = UiText.MonthHeader();
		}
		else
		{
			EntryGrid.Columns[ResourceStore.ResolveString(-415544722)].HeaderText = UiText.DayHeader();
		}

		ShowTotals = false;

		if (isNew)
		{
			CloseButton.Text = UiText.NewItemCloseText();
		}
		else
		{
			CloseButton.Text = UiText.CloseText();
		}

		// The gap between the save and cancel buttons is reused for the other buttons. For
		// example, with cancel at 400 and save at 300 and 80 wide, spacing is 20, and CloseButton
		// is placed 20 to the left of the neighbour it sits beside.
		int spacing = CancelButton.Left - saveButton.Left - saveButton.Width;

		// With save hidden, CloseButton moves next to CancelButton. When busy both are hidden, and
		// otherwise CloseButton sits to the left of saveButton.
		if (CanSaveChanges())
		{
			saveButton.Visible = false;
			CloseButton.Left = CancelButton.Left - CloseButton.Width - spacing;
		}
		else if (IsBusy)
		{
			saveButton.Visible = false;
			CloseButton.Visible = false;
		}
		else
		{
			saveButton.Visible = true;
			CloseButton.Left = saveButton.Left - CloseButton.Width - spacing;
		}

		// GoButton takes the slot left of CancelButton using the same spacing.
		if (goButtonShown)
		{
			GoButton.Left = CancelButton.Left - GoButton.Width - spacing;
		}

		// Period view enables the account button and shows the result's threshold through
		// ShowTotal.
		if (viewMode == ViewMode.Period)
		{
			AccountButton.Visible = true;
			ShowTotal(CurrentResult.GetThreshold());
			AccountButton.Enabled = true;
		}

		// On the first build two frozen leading columns are added, for id and name, which stay in
		// view while the value columns scroll. They are followed by one value column per day (or
		// per month in ad-hoc mode) and a total column.
		if (!refresh)
		{
			IdColumn = new NameColumn();
			IdColumn.Name = ResourceStore.ResolveString(-415544649);
			IdColumn.HeaderCell.Value = UiText.IdHeader();
			treeGrid.Columns.Add(IdColumn);
			IdColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

			int nameColumnIndex = treeGrid.Columns.Add(ResourceStore.ResolveString(-415591791), UiText.ItemHeader());
			NameColumn = treeGrid.Columns[nameColumnIndex];
			NameColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

			IdColumn.Frozen = true;
			NameColumn.Frozen = true;

			if (!IsAdHoc)
			{
				// With a selection there are always 31 day columns. Without one the count matches
				// the real month, for example 29 for February 2024, and only then can each column
				// be mapped to a date for weekend shading.
				int dayCount = 31;
				if (ActiveSelection3 == null)
				{
					dayCount = DateTime.DaysInMonth(selectedYear, month);
				}

				for (int day = 0; day < dayCount; day++)
				{
					// Each day column is named by a resolved prefix plus the day number, shows the
					// number as header and stores it as an int Tag. It is also keyed in
					// columnsById by that number, and the int Tag later marks value columns for
					// propagation.
					int columnIndex = treeGrid.Columns.Add(ResourceStore.ResolveString(-415566547) + (day + 1).ToString(), (day + 1).ToString());
					DataGridViewColumn column = treeGrid.Columns[columnIndex];
					column.Tag = (day + 1);
					columnsById[day + 1] = column;
					column.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
					column.MinimumWidth = 35;

					if (ActiveSelection3 == null)
					{
						DateTime date = new DateTime(selectedYear, month, day + 1);

						// Saturday and Sunday columns get ColorDraft, and that colour then serves
						// as the marker for copying weekend shading onto row cells below.
						if (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday)
						{
							column.DefaultCellStyle.BackColor = ColorDraft;
						}
					}

					column.SortMode = DataGridViewColumnSortMode.Programmatic;

					if (TortaRo.Presentation.Properties.Settings.Default.AlignBudgetNumbersRight)
					{
						column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
					}
					else
					{
						column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
					}
				}

				ColumnFee.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(true);
				ColumnNet.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
			}
			else
			{
				// CultureInfo.DateTimeFormat.MonthNames has 13 entries, the last empty for
				// twelve-month calendars. Blank names are skipped and monthIndex advances only on
				// real names, so the columns are numbered 1 to 12.
				System.Globalization.CultureInfo culture = new System.Globalization.CultureInfo(UiText.GetCultureName());

				int monthIndex = 0;
				foreach (string monthName in culture.DateTimeFormat.MonthNames)
				{
					if (monthName.Trim() != String.Empty)
					{
						int columnIndex = treeGrid.Columns.Add(ResourceStore.ResolveString(-415567699) + (monthIndex + 1).ToString(), monthName);
						DataGridViewColumn column = treeGrid.Columns[columnIndex];
						column.Tag = (monthIndex + 1);
						columnsById[monthIndex + 1] = column;
						column.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
						column.MinimumWidth = 35;
						column.SortMode = DataGridViewColumnSortMode.Programmatic;

						if (TortaRo.Presentation.Properties.Settings.Default.AlignBudgetNumbersRight)
						{
							column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
						}
						else
						{
							column.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
						}

						monthIndex++;
					}
				}
			}

			// The total column comes after all value columns and gets no Tag, which keeps it out
			// of the int-tag propagation loop near the end.
			int totalIndex = treeGrid.Columns.Add(ResourceStore.ResolveString(-415541943), UiText.TotalHeader());
			totalColumn = treeGrid.Columns[totalIndex];
			totalColumn.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
			totalColumn.SortMode = DataGridViewColumnSortMode.Programmatic;

			if (TortaRo.Presentation.Properties.Settings.Default.AlignBudgetNumbersRight)
			{
				totalColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			}
			else
			{
				totalColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			}
		}

		// The change handler is detached while zeros, sums and totals are written into cells, and
		// it is reattached only after all recalculation is done.
		treeGrid.CellValueChanged -= OnGridCellValueChanged;

		// IsClosing is raised only for the duration of clearing the root rows.
		IsClosing = true;
		treeGrid.GetRootRows().Clear();
		IsClosing = false;
		GC.Collect();

		// Collects the distinct GetVersion and GetCount values of every result item. The HashSets
		// drop duplicates before the two release calls.
		HashSet<int> ledgerIds = new HashSet<int>();
		HashSet<int> groupIds = new HashSet<int>();

		ItemRecord2[] items = CurrentResult.GetColumns();

		foreach (ItemRecord2 item in items)
		{
			int ledgerId = item.GetVersion();
			int groupId = item.GetCount();
			ledgerIds.Add(ledgerId);
			groupIds.Add(groupId);
		}

		ReleaseMatchedLedgerEntries(ledgerIds);
		ReleaseMatchedGroups(groupIds);

		// Each visible category becomes a grey root row and a matching tree node, both with image
		// 0. The row is keyed in RowsByWeek by category id, and PopulateTree fills the children of
		// both.
		CategoryNode3[] categories = CurrentResult.GetNodes();

		foreach (CategoryNode3 category in categories)
		{
			if (!category.GetIsHidden())
			{
				TreeGridRow categoryRow = treeGrid.GetRootRows().AddTextRow(category.GetName());
				categoryRow.GetCells()[0].Value = category.GetName();
				categoryRow.Tag = category;
				categoryRow.DefaultCellStyle.BackColor = ColorGrey;

				categoryRow.SetImageIndex(0);

				System.Windows.Forms.TreeNode node = AccountTreeView.GetTreeView().Nodes.Add(category.GetName());
				node.Tag = category;
				node.ImageIndex = 0;
				node.SelectedImageIndex = 0;

				RowsByWeek[category.GetId()] = categoryRow;

				PopulateTree(categoryRow, node, category);
			}
		}

		TableDefinition3[] tables = CurrentResult.GetItems();

		// Each visible table becomes a root row holding its name and type. In Budget view it shows
		// icon 2; otherwise it shows icon 3 when DateRangeState contains its width and order, and
		// icon 4 when it does not. Receipts rows are green and others yellow, and rowsById keys
		// only these rows, so only they receive value cells below.
		foreach (TableDefinition3 table in tables)
		{
			if (!table.GetIsHidden())
			{
				TreeGridRow row = treeGrid.GetRootRows().AddValuesRow(new object[] { table.GetName(), table.GetType() });
				row.Tag = table;

				System.Windows.Forms.TreeNode node = AccountTreeView.GetTreeView().Nodes.Add(table.GetName());
				node.Tag = table;
				node.ImageIndex = 2;
				node.SelectedImageIndex = 2;

				if (viewMode == ViewMode.Budget)
				{
					row.SetImageIndex(2);
				}
				else
				{
					if (DateRangeState.Contains(table.GetWidth(), table.GetOrder()))
					{
						row.SetImageIndex(3);
					}
					else
					{
						row.SetImageIndex(4);
					}
				}

				row.GetCells()[0].ToolTipText =
					UiText.ProfileLabel() + ResourceStore.ResolveString(-415544822) + table.GetFormat() + Environment.NewLine +
					UiText.PeriodLabel() + ResourceStore.ResolveString(-415544822) + table.GetPrefix();

				TortaRo.Common.FMAPayDirection direction = PayDirectionConverter.ToPayDirection(table);

				if (direction == FMAPayDirection.Receipts)
				{
					row.DefaultCellStyle.BackColor = ColorGreen;
				}
				else
				{
					row.DefaultCellStyle.BackColor = ColorYellow;
				}

				rowsById[table.GetId()] = row;
			}
		}

		AccountTreeView.GetTreeView().ExpandAll();

		// HeaderRow gathers summary rows under it. FooterRow is added only in Period view, and the
		// three extra items are shown exactly when FooterRow is set.
		if (IsAdHoc)
		{
			HeaderRow = treeGrid.GetRootRows().AddTextRow(UiText.AdHocSummaryTitle());
		}
		else
		{
			HeaderRow = treeGrid.GetRootRows().AddTextRow(UiText.SummaryTitle());
		}

		HeaderRow.DefaultCellStyle.BackColor = ColorOrange;

		HeaderRow.SetImageIndex(6);

		if (viewMode == ViewMode.Period)
		{
			FooterRow = treeGrid.GetRootRows().AddTextRow(UiText.FooterTitle());
			FooterRow.DefaultCellStyle.BackColor = ColorOrange;
			FooterRow.SetImageIndex(6);
		}

		if (FooterRow == null)
		{
			ExtraItemSix.Visible = false;
			ExtraItemThree.Visible = false;
			ExtraItemNine.Visible = false;
		}
		else
		{
			ExtraItemSix.Visible = true;
			ExtraItemThree.Visible = true;
			ExtraItemNine.Visible = true;
		}

		ReportNode[] reports = CurrentResult.GetGroups();

		// Each visible report gets a child under HeaderRow (RowsByMonth) and, when a footer
		// exists, a twin under FooterRow (RowsByGroup). Both rows are passed to BuildChildRows so
		// their sub-rows are built in pairs.
		foreach (ReportNode report in reports)
		{
			if (!report.GetIsHidden())
			{
				TreeGridRow summaryRow = HeaderRow.GetChildRows().AddTextRow(report.GetName());
				summaryRow.GetCells()[0].Value = report.GetName();
				summaryRow.Tag = report;
				summaryRow.DefaultCellStyle.BackColor = ColorGrey;

				summaryRow.SetImageIndex(0);

				RowsByMonth[report.GetIdentifier()] = summaryRow;

				TreeGridRow footerChildRow = null;

				if (FooterRow != null)
				{
					footerChildRow = FooterRow.GetChildRows().AddTextRow(report.GetName());
					footerChildRow.GetCells()[0].Value = report.GetName();
					footerChildRow.Tag = report;
					footerChildRow.DefaultCellStyle.BackColor = ColorGrey;

					footerChildRow.SetImageIndex(0);

					RowsByGroup[report.GetIdentifier()] = footerChildRow;
				}

				BuildChildRows(summaryRow, report, footerChildRow);
			}
		}

		ItemDetails[] details = CurrentResult.GetMembers();

		// Visible details are added the same way with image 5, into RowsByYear and RowsByAccount,
		// but get no child rows.
		foreach (ItemDetails detail in details)
		{
			if (!detail.GetIsHidden())
			{
				TreeGridRow summaryRow = HeaderRow.GetChildRows().AddTextRow(detail.GetLabel());
				summaryRow.GetCells()[0].Value = detail.GetLabel();
				summaryRow.Tag = detail;
				summaryRow.DefaultCellStyle.BackColor = ColorGrey;

				summaryRow.SetImageIndex(5);

				RowsByYear[detail.GetIdentifier()] = summaryRow;

				if (FooterRow != null)
				{
					TreeGridRow footerChildRow = FooterRow.GetChildRows().AddTextRow(detail.GetLabel());
					footerChildRow.GetCells()[0].Value = detail.GetLabel();
					footerChildRow.Tag = detail;
					footerChildRow.DefaultCellStyle.BackColor = ColorGrey;

					footerChildRow.SetImageIndex(5);

					RowsByAccount[detail.GetIdentifier()] = footerChildRow;
				}
			}
		}

		// Every table row and value column pair gets weekend shading copied onto the cell, a
		// starting value of 0m and its own AmountTable. For example, 3 tables and 30 days make 90
		// tables, and GetTable later finds them by the same row and column ids.
		foreach (int rowId in rowsById.Keys)
		{
			TreeGridRow row = rowsById[rowId];
			foreach (int columnId in columnsById.Keys)
			{
				DataGridViewColumn column = columnsById[columnId];
				DataGridViewCell cell = row.GetCells()[column.Index];

				if (!IsAdHoc && column.DefaultCellStyle.BackColor == ColorDraft)
				{
					cell.Style.BackColor = ColorDraft;
				}

				cell.Value = 0m;

				AmountTable table = new AmountTable(rowId, columnId, ValidationCode, ValidationText);
				cell.Tag = table;
			}
		}

		// Weekend shading is copied to summary and footer cells only outside ad-hoc mode, since
		// month columns never receive ColorDraft.
		if (!IsAdHoc)
		{
			foreach (DataGridViewColumn column in columnsById.Values)
			{
				foreach (TreeGridRow row in RowsByYear.Values)
				{
					if (column.DefaultCellStyle.BackColor == ColorDraft)
					{
						row.GetCells()[column.Index].Style.BackColor = ColorDraft;
					}
				}

				foreach (TreeGridRow row in RowsByMonth.Values)
				{
					if (column.DefaultCellStyle.BackColor == ColorDraft)
					{
						row.GetCells()[column.Index].Style.BackColor = ColorDraft;
					}
				}

				if (FooterRow != null)
				{
					foreach (TreeGridRow row in RowsByAccount.Values)
					{
						if (column.DefaultCellStyle.BackColor == ColorDraft)
						{
							row.GetCells()[column.Index].Style.BackColor = ColorDraft;
						}
					}

					foreach (TreeGridRow row in RowsByGroup.Values)
					{
						if (column.DefaultCellStyle.BackColor == ColorDraft)
						{
							row.GetCells()[column.Index].Style.BackColor = ColorDraft;
						}
					}
				}
			}
		}

		treeGrid.ExpandAll();

		// Each item record is added to the AmountTable of its table (GetVersion) and of the day,
		// or month in ad-hoc mode, of its timestamp. A null limit or group id is stored as -1, and
		// a null name, key or kind as an empty string.
		foreach (ItemRecord2 item in CurrentResult.GetColumns())
		{
			AmountTable table = null;

			if (IsAdHoc)
			{
				table = GetTable(item.GetVersion(), item.GetTimestamp().Month);
			}
			else
			{
				table = GetTable(item.GetVersion(), item.GetTimestamp().Day);
			}

			DataRow dataRow = table.GetTable().Rows.Add();

			dataRow[ResourceStore.ResolveString(-415531255)] = item.GetNumber();
			dataRow[ResourceStore.ResolveString(-415531220)] = item.GetLimit() == null ? -1 : item.GetLimit().Value;
			dataRow[ResourceStore.ResolveString(-415611920)] = item.GetName() == null ? String.Empty : item.GetName();
			dataRow[ResourceStore.ResolveString(-415531041)] = item.GetAmount();
			dataRow[ResourceStore.ResolveString(-415531031)] = item.GetBalance();
			dataRow[ResourceStore.ResolveString(-415535375)] = item.GetReference();
			dataRow[ResourceStore.ResolveString(-415531013)] = item.GetStatus();
			dataRow[ResourceStore.ResolveString(-415593741)] = item.GetLabel();
			dataRow[ResourceStore.ResolveString(-415531057)] = item.GetGroupId() == null ? -1 : item.GetGroupId().Value;
			dataRow[ResourceStore.ResolveString(-415539141)] = item.GetKey() == null ? String.Empty : item.GetKey();
			dataRow[ResourceStore.ResolveString(-415531201)] = item.GetCount();
			dataRow[ResourceStore.ResolveString(-415602088)] = item.GetKind() == null ? String.Empty : item.GetKind();

			// The amount is GetAmount times GetBalance. A decimal overflow leaves it at 0, puts
			// error text on the cell and records a pending message naming the table and the day
			// number or month name.
			decimal amount = 0;

			try
			{
				amount = item.GetAmount() * item.GetBalance();
			}
			catch (OverflowException)
			{
				DataGridViewCell cell = GetCell(item.GetVersion(), IsAdHoc ? item.GetTimestamp().Month : item.GetTimestamp().Day);
				cell.ErrorText = UiText.OverflowError();
				DataGridViewRow owningRow = cell.OwningRow;
				TableDefinition3 definition = (TableDefinition3)owningRow.Tag;

				if (!IsAdHoc)
				{
					int day = item.GetTimestamp().Day;
					SetPendingError(string.Format(UiText.DayOverflowFormat(), definition.GetName(), day), cell);
				}
				else
				{
					SetPendingError(string.Format(UiText.MonthOverflowFormat(), definition.GetName(), DateComboHelper.GetMonthName(item.GetTimestamp().Month)), cell);
				}
			}

			dataRow[ResourceStore.ResolveString(-415535447)] = amount;
			dataRow[ResourceStore.ResolveString(-415593741)] = item.GetLabel();
		}

		// Each cell's AmountTable is summed and committed. Receipts rows show the sum as is, and
		// other rows show it negated, so a sum of 150 on a payment row displays as -150.
		foreach (int rowId in rowsById.Keys)
		{
			foreach (int columnId in columnsById.Keys)
			{
				AmountTable table = GetTable(rowId, columnId);
				bool hasOverflow = false;

				decimal sum = table.SumAmounts(out hasOverflow);
				table.CommitChanges();

				DataGridViewCell cell = GetCell(rowId, columnId);

				TableDefinition3 definition = (TableDefinition3)rowsById[rowId].Tag;

				if (PayDirectionConverter.ToPayDirection(definition.GetLevel()) == FMAPayDirection.Receipts)
				{
					cell.Value = sum;
				}
				else
				{
					cell.Value = -sum;
				}

				// If any addend overflowed during SumAmounts, the cell is flagged and a pending
				// message with the row's name and the column id is recorded.
				if (hasOverflow)
				{
					cell.ErrorText = UiText.OverflowError();
					DataGridViewRow gridRow = treeGrid.GetRows()[cell.RowIndex];
					TableDefinition3 rowDefinition = (TableDefinition3)gridRow.Tag;

					int dayNumber = columnId;

					SetPendingError(string.Format(UiText.DayOverflowFormat(), rowDefinition.GetName(), dayNumber), cell);
				}
			}
		}

		// Order matters: styles first, then footer rows from index 0, then propagation of each
		// int-tagged value column, and the total column last so it sees the propagated values.
		ApplyAllColumnStyles();
		RecalculateFooterFrom(0);

		for (int index = 0; index < treeGrid.Columns.Count; index++)
		{
			object tag = treeGrid.Columns[index].Tag;
			if (tag != null && tag is int)
			{
				PropagateColumnValues(index);
			}
		}

		RecalculateFromColumn(totalColumn.Index);

		SetChildRowsVisibility(treeGrid.GetRootRows());

		// The selection handler is called directly so controls that depend on the current cell
		// match the rebuilt grid.
		OnGridSelectionChanged(null, EventArgs.Empty);

		treeGrid.CellValueChanged += OnGridCellValueChanged;

		// Subscriptions are made only on the first build, and a refresh leaves the existing ones
		// in place. Which filters are subscribed depends on view mode, then on Status in Summary
		// view, on dirty or locked state in Period view and on the selection in Budget view.
		if (!refresh)
		{
			if (viewMode == ViewMode.Summary)
			{
				if (Status == BudgetPeriod.Batch || Status == BudgetPeriod.Ledger)
				{
					AppContext.SubscribeColumnLayout(new ColumnLayoutHandler(ApplyYearMonthFilter));
					AppContext.SubscribeItem(new ItemHandler(ApplyPeriodFilter));
				}
				else if (Status == BudgetPeriod.BatchAlt || Status == BudgetPeriod.LedgerAlt)
				{
					AppContext.SubscribeSchedule(new ScheduleHandler(ApplyDateRangeFilter));
					AppContext.SubscribeNode(new NodeAction(ApplyDateFilter));
				}
			}
			else if (viewMode == ViewMode.Period)
			{
				if (IsDirty)
				{
					AppContext.SubscribeSchedule(new ScheduleHandler(ApplyDateRangeFilter));
					AppContext.SubscribeViewState(new ViewStateHandler(ApplyRowFilter));
					AppContext.SubscribeNode(new NodeAction(ApplyDateFilter));
					AppContext.SubscribeResult(new ResultHandler(ApplyScheduleFilter));
				}
				else if (IsLocked)
				{
					AppContext.SubscribeSchedule(new ScheduleHandler(ApplyDateRangeFilter));
					AppContext.SubscribeColumnLayout(new ColumnLayoutHandler(ApplyYearMonthFilter));
					AppContext.SubscribeViewState(new ViewStateHandler(ApplyRowFilter));
					AppContext.SubscribeNode(new NodeAction(ApplyDateFilter));
					AppContext.SubscribeResult(new ResultHandler(ApplyScheduleFilter));
					AppContext.SubscribeItem(new ItemHandler(ApplyPeriodFilter));
				}
				else
				{
					AppContext.SubscribeColumnLayout(new ColumnLayoutHandler(ApplyYearMonthFilter));
					AppContext.SubscribeViewState(new ViewStateHandler(ApplyRowFilter));
					AppContext.SubscribeResult(new ResultHandler(ApplyScheduleFilter));
					AppContext.SubscribeItem(new ItemHandler(ApplyPeriodFilter));
					AppContext.SubscribeItemAction(new ItemAction2(ApplyAccountFilter));
				}
			}
			else if (viewMode == ViewMode.Budget)
			{
				if (ActiveSelection3 != null)
				{
					AppContext.SubscribeMessage(new MessageHandler(ApplyTransactionFilter));
				}
				else
				{
					AppContext.SubscribeItem(new ItemHandler(ApplyPeriodFilter));
				}
			}
		}

		// Expand and collapse handlers are reattached only now, after ExpandAll and every row
		// change above.
		treeGrid.AddExpandedHandler(new ValueChangedHandler(OnHeaderSortAsc));
		treeGrid.AddCollapsedHandler(new ChangeHandler(OnHeaderSortNone));

		// One full autosize by cell content replaces the sizing that was turned off at the start.
		treeGrid.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
	}
}
