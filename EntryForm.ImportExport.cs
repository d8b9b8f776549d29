/*
 * Moves entries between delimited text files and the entry grid, and also adds single rows by
 * hand, pulls planned entries for a chosen date and opens summary windows. On import,
 * ImportEntriesFromFile picks a profile, loads its configuration, builds column importers from the
 * configured field positions, reads the file in the profile's encoding and hands the text to
 * ParseEntries. OnImportClick and OnSyncClick send the resulting OrderLine list through
 * SubmitEntries, where the user chooses entries, and LoadRows then inserts them into changeTable.
 * Export writes each grid row as quoted fields joined by the profile delimiter. The button
 * handlers first move focus from entryGrid to focusSink, stop if closeAllowed became true during
 * that move, and give focus back to the grid when they finish.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Media;

/// <summary>The entry window with document import/export.</summary>
public sealed partial class EntryForm: Form
{
	/// <summary>Reads a document with entries.</summary>
	/// <param name="importPrepayments"><c>true</c> to include the range column, <c>false</c> to exclude it, <c>null</c> if the range column is not read.</param>
	/// <param name="prepaymentsDate">The range date.</param>
	/// <returns>The read entries, or <c>null</c> on error.</returns>
	public static List<OrderLine> ImportEntriesFromFile(bool? importPrepayments, DateTime? prepaymentsDate)
	{
		// Request the document type
		bool ok;
		// A cancelled pick and a null choice both end the import with null and show no message.
		ValidatedValue docType = ProfilePicker.Pick(null, null, out ok);
		if (!ok) return null;
		if (docType == null) return null;
		
		// Read the configuration
		ExtendedRecord conf = DelegateBridge.ConvertVersionedRecordToExtendedRecordAlt(new VersionedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), docType.GetId()));
		// A failed configuration read shows its description and aborts; every column position
		// below comes from the returned data.
		if (conf.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(conf.GetDescription());
			return null;
		}
		DetailRecord options = conf.GetData();
		
		// Prepare the columns
		List<ColumnImporter> columns = new List<ColumnImporter>(20);
		// count ends as the largest configured position among the columns, and ParseEntries uses
		// it as the minimum field count per line; for example, positions 3 and 7 give count 7, so
		// a line with 6 fields is rejected. A position of zero or less disables its column and
		// leaves count unchanged.
		int count = 0;
		count = Math.Max(count, options.GetWidth());
		if (options.GetWidth() > 0) columns.Add(new IdColumnImporter(options.GetWidth(), options));
		count = Math.Max(count, options.GetHeight());
		if (options.GetHeight() > 0)
		{
			// Lookup data is fetched only when its column is enabled, and a failed fetch aborts
			// before the file dialog opens; the link, date and amount sources below follow the
			// same rule.
			NestedGraphRecord lookup = DelegateBridge.ConvertChunkBlobToNestedGraphRecord(new ChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
			if (lookup.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(lookup.GetDescription());
				return null;
			}
			columns.Add(new LookupColumnImporter(options.GetHeight(), options, lookup, options.GetIsLocked()));
		}
		count = Math.Max(count, options.GetDepth());
		if (options.GetDepth() > 0) columns.Add(new TextColumnImporter(options.GetDepth(), options));
		count = Math.Max(count, options.GetOffset());
		if (options.GetOffset() > 0) columns.Add(new NumberColumnImporter(options.GetOffset(), options));
		count = Math.Max(count, options.GetLimit());
		// The default column is added only when neither the text column nor the number column is
		// configured, yet its position still raises count.
		if (options.GetLimit() > 0 && options.GetDepth() == 0 && options.GetOffset() == 0) columns.Add(new DefaultColumnImporter(options.GetLimit(), options));
		count = Math.Max(count, options.GetMinimum());
		if (options.GetMinimum() > 0)
		{
			SchemaTable links = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
			if (links.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(links.GetDescription());
				return null;
			}
			columns.Add(new LinkColumnImporter(options.GetMinimum(), options, links));
		}
		count = Math.Max(count, options.GetMaximum());
		if (options.GetMaximum() > 0)
		{
			ViewSchema dates = DelegateBridge.ConvertByteBlobRecordToViewSchema(new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
			if (dates.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(dates.GetDescription());
				return null;
			}
			columns.Add(new DateColumnImporter(options.GetMaximum(), options, dates));
		}
		count = Math.Max(count, options.GetStep());
		if (options.GetStep() > 0) columns.Add(new FlagColumnImporter(options.GetStep(), options));
		count = Math.Max(count, options.GetMode());
		if (options.GetMode() > 0)
		{
			ItemSource amounts = DelegateBridge.ConvertRecordListRequestToItemSource(new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
			if (amounts.GetMode() != ResultCode.Success)
			{
				AppContext.ShowError(amounts.GetDescription());
				return null;
			}
			columns.Add(new AmountColumnImporter(options.GetMode(), options, amounts));
		}
		count = Math.Max(count, options.GetStart());
		if (options.GetStart() > 0) columns.Add(new RateColumnImporter(options.GetStart(), options));
		count = Math.Max(count, options.GetEnd());
		if (options.GetEnd() > 0) columns.Add(new NoteColumnImporter(options.GetEnd(), options));
		// The range column is read only when both arguments have values; OnImportClick passes null
		// for both, so it never reads this column, and its position then has no effect on count.
		if (importPrepayments.HasValue && prepaymentsDate.HasValue)
		{
			count = Math.Max(count, options.GetCount());
			// true maps to RangeKind.Include and false to RangeKind.Exclude.
			if (options.GetCount() > 0) columns.Add(new RangeColumnImporter(options.GetCount(), options, importPrepayments.Value ? RangeKind.Include : RangeKind.Exclude, prepaymentsDate.Value));
		}
		
		// Ask for the file name
		string fileName = null;
		// The dialog demands an existing file; cancelling it returns null.
		using (OpenFileDialog d = new OpenFileDialog())
		{
			d.DefaultExt = ResourceStore.ResolveString(-415532665);
			d.CheckFileExists = true;
			d.Filter = ResourceStore.ResolveFilter(-415532646);
			if (d.ShowDialog() != DialogResult.OK) return null;
			fileName = d.FileName;
		}
		
		// Read the file
		string reader = null;
		try
		{
			// The encoding comes from the profile's code page; Encoding.GetEncoding throws
			// ArgumentException for a name it does not know, which is reported as an unsupported
			// encoding.
			Encoding encoding = null;
			try
			{
				switch (conf.GetData().GetOptions())
				{
					case CodePage.UTF8: encoding = Encoding.UTF8; break;
					case CodePage.UTF16: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505964)); break;
					case CodePage.UTF32: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505943)); break;
					case CodePage.CP855: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505922)); break;
					case CodePage.CP866: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505934)); break;
					case CodePage.KOI8R: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415506042)); break;
					case CodePage.WIN1251: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415532829)); break;
				}
			}
			catch (ArgumentException) { AppContext.ShowError(UiText.FileEncodingUnsupported()); return null; }
			// This StreamReader constructor detects byte order marks, so a marked file is decoded
			// by its mark rather than by the profile's setting. Any I/O failure, such as a missing
			// or locked file, goes to the outer catch and is shown through FileHelpers.
			using (StreamReader r = new System.IO.StreamReader(fileName, encoding))
			{
				reader = r.ReadToEnd();
				r.Close();
			}
		}
		catch (Exception ex)
		{
			string msg = FileHelpers.ToErrorMessage(ex);
			AppContext.ShowError(msg);
			return null;
		}
		
		// Parse document
		return ParseEntries(reader, conf.GetData(), columns, count);
	}

	/// <summary>Parses the text of an entry file with the configured columns.</summary>
	/// <param name="reader">The whole file.</param>
	/// <param name="options">The import profile: delimiter and header lines.</param>
	/// <param name="columns">The configured columns, applied in order to each line.</param>
	/// <param name="count">The number of fields every line must have at least.</param>
	/// <returns>The read entries, or <c>null</c> on error (which is shown).</returns>
	internal static List<OrderLine> ParseEntries(string reader, DetailRecord options, List<ColumnImporter> columns, int count)
	{
		List<OrderLine> list = new List<OrderLine>();
		// TextFieldParser honours quoted fields, so a delimiter inside quotes does not split a
		// field, and it trims whitespace around each value.
		using (StringReader sr = new StringReader(reader))
		using (Microsoft.VisualBasic.FileIO.TextFieldParser p = new Microsoft.VisualBasic.FileIO.TextFieldParser(sr))
		{
			p.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
			p.SetDelimiters(new string[] { options.GetOwner() });
			p.HasFieldsEnclosedInQuotes = true;
			p.TrimWhiteSpace = true;
			// lineNumber counts the records read, header records included; it decides which
			// records are skipped.
			int lineNumber = 0;
			try
			{
				while (!p.EndOfData)
				{
					// LineNumber is captured before ReadFields moves the parser on, so error
					// messages name the line on which the record starts.
					long ln = p.LineNumber;
					string[] fields = p.ReadFields();
					lineNumber++;
					// Records numbered below GetWeight are skipped as headers: a weight of 2 skips
					// the first record, and a weight of 0 or 1 skips none.
					if (lineNumber >= options.GetWeight())
					{
						// The first short line aborts the whole parse, so no partial list is ever
						// returned.
						if (fields.Length < count)
						{
							AppContext.ShowError(string.Format(UiText.FileLineFieldsCount(), ln, count)); return null;
						}
						OrderLine obj = new OrderLine();
						// Columns run in the order they were added, each filling its part of obj;
						// a non-null result is a format string that receives the line number.
						foreach (ColumnImporter column in columns)
						{
							string err = column.Apply(obj, fields);
							if (err != null) { AppContext.ShowError(string.Format(err, ln)); return null; }
						}
						list.Add(obj);
					}
				}
			}
			catch (Microsoft.VisualBasic.FileIO.MalformedLineException)
			{
				// MalformedLineException is raised for lines the parser cannot split, such as an
				// unclosed quote; ErrorLineNumber names the failing line.
				AppContext.ShowError(string.Format(UiText.FileLineMalformedFormatCsv(), p.ErrorLineNumber)); return null;
			}
		}
		return list;
	}
	
	/// <summary>Handles the &quot;import&quot; button being clicked.</summary>
	private void OnImportClick(object sender, EventArgs e)
	{
		// Import is refused until a document is connected.
		if (!isConnected) { AppContext.ShowInfo(UiText.DocumentNoSummary()); return; }
		// When there are unsaved changes and the user answers yes, the form reloads and the import
		// does not go ahead; answering no imports on top of the current rows.
		if (hasChanges && AppContext.AskYesNo(UiText.DocumentImportOverlapping()) == DialogResult.Yes) { OnReloadClick(this, EventArgs.Empty); return; }
		
		bool focus = false;
		if (entryGrid.Focused)
		{
			// Since data grid view breaks the order of validation, we must move the
			// focus to another control before reading the data
			closeAllowed = false;
			// closeAllowed is cleared before the focus move so that, if the move sets it, the
			// handler stops before any import takes place.
			focusSink.Focus();
			if (closeAllowed) return;
			focus = true;
		}
		
		// The null arguments mean the range column is never read on this path.
		List<OrderLine> list = ImportEntriesFromFile(null, null);
		if (list == null) return;
		
		SubmitEntries(list, focus);
	}
	
	/// <summary>Adds entries to the grid.</summary>
	/// <param name="entries">The entries to add.</param>
	/// <param name="recalculate">Passed on to the row recalculation.</param>
	/// <param name="keyboardFocus"><c>true</c> to give keyboard focus to the grid view afterwards, <c>false</c> otherwise.</param>
	private void LoadRows(IEnumerable<ExtendedRecord2> entries, bool recalculate, bool keyboardFocus)
	{
		// rs holds the inserted rows as keys only, each with a null value, for recalcRowsFor.
		Dictionary<DataRow, string> rs = new Dictionary<DataRow, string>();
		// deleteAllowed stays true and isLoaded stays false during the bulk insert; both flags are
		// restored after recalculation.
		deleteAllowed = true;
		isLoaded = false;
		foreach (ExtendedRecord2 entry in entries)
		{
			DataRow row = changeTable.NewRow();
			row[ResourceStore.ResolveString(-415504538)] = entry.GetBaseNumber();
			row[ResourceStore.ResolveString(-415504628)] = entry.GetFlagged();
			row[ResourceStore.ResolveString(-415504601)] = entry.GetVersion();
			row[ResourceStore.ResolveString(-415504440)] = entry.GetTitle();
			// A missing limit or group id is stored as -1, the same marker OnAddClick writes.
			row[ResourceStore.ResolveString(-415504429)] = entry.GetLimit().HasValue ? entry.GetLimit().Value : -1;
			row[ResourceStore.ResolveString(-415504397)] = entry.GetName();
			row[ResourceStore.ResolveString(-415504467)] = entry.GetGroupId().HasValue ? entry.GetGroupId().Value : -1;
			row[ResourceStore.ResolveString(-415504462)] = entry.GetKey();
			row[ResourceStore.ResolveString(-415504769)] = entry.GetCount();
			row[ResourceStore.ResolveString(-415504868)] = entry.GetKind();
			row[ResourceStore.ResolveString(-415504861)] = entry.GetReference();
			row[ResourceStore.ResolveString(-415504693)] = entry.GetStatus();
			row[ResourceStore.ResolveString(-415504657)] = entry.GetBalance();
			row[ResourceStore.ResolveString(-415504656)] = entry.GetAmount();
			// This column always starts at zero for loaded entries.
			row[ResourceStore.ResolveString(-415504747)] = new decimal(0);
			row[ResourceStore.ResolveString(-415593741)] = entry.GetLabel();
			row[ResourceStore.ResolveString(-415504769)] = entry.GetCount();
			row[ResourceStore.ResolveString(-415504868)] = entry.GetKind();
			changeTable.Rows.Add(row);
			rs[row] = null;
		}
		// Recalculation runs once after every row is added, and the recalculate flag is passed
		// through.
		recalcRowsFor(rs, recalculate);
		deleteAllowed = false;
		if (keyboardFocus) entryGrid.Focus();
		// isLoaded becomes true only after used items are marked, and the reload runs last, with
		// every flag already restored.
		MarkUsedLineItems();
		isLoaded = true;
		Reload(false);
	}
	
	/// <summary>Lets the user allocate some entries and adds them.</summary>
	/// <param name="list">The entries to submit.</param>
	/// <param name="keyboardFocus"><c>true</c> to give keyboard focus to the grid view afterwards, <c>false</c> otherwise.</param>
	private void SubmitEntries(List<OrderLine> list, bool keyboardFocus)
	{
		// A null result means the selection was cancelled, so nothing is loaded and no success
		// message appears. File import and sync use this path, while refresh calls LoadRows
		// directly.
		ExtendedRecord2[] imports = PaymentAllocationForm.SelectEntries(context, profileName, profileId, list.ToArray(), null, null, null);
		if (imports == null) return;
		LoadRows(imports, false, keyboardFocus);
		AppContext.ShowInfo(UiText.DocumentImportFine());
	}
	
	/// <summary>Handles the &quot;export&quot; button being clicked.</summary>
	private void OnExportClick(object sender, EventArgs e)
	{
		bool focus = false;
		if (entryGrid.Focused)
		{
			// Since data grid view breaks the order of validation, we must move the
			// focus to another control before reading the data
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed) return;
			focus = true;
		}
		
		// Request the document type
		bool ok;
		// Export picks its profile and loads the configuration the same way import does, then
		// aborts on failure.
		ValidatedValue docType = ProfilePicker.Pick(null, null, out ok);
		if (!ok) return;
		if (docType == null) return;
		
		// Read the configuration
		ExtendedRecord conf = DelegateBridge.ConvertVersionedRecordToExtendedRecordAlt(new VersionedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), docType.GetId()));
		if (conf.GetMode() != ResultCode.Success)
		{
			AppContext.ShowError(conf.GetDescription());
			return;
		}
		
		// Ask for the file name
		string fileName = null;
		using (SaveFileDialog d = new SaveFileDialog())
		{
			d.DefaultExt = ResourceStore.ResolveString(-415532665);
			d.AddExtension = true;
			d.CheckPathExists = true;
			d.CreatePrompt = false;
			// The proposed file name is built from the form caption and the default extension.
			string proposal = DateComboHelper.MakeSafeFileName(this.Text, ResourceStore.ResolveString(-415532665));
			d.FileName = proposal;
			d.Filter = ResourceStore.ResolveFilter(-415532646);
			if (d.ShowDialog() != DialogResult.OK) return;
			fileName = d.FileName;
		}
		
		// Document
		StringBuilder sb = new StringBuilder();
		// The profile and this form together decide which columns are written and in what order.
		ExportColumn[] columns = ExportColumn.GetForView(this, conf.GetData());
		foreach (DataGridViewRow row in entryGrid.Rows)
		{
			// The grid's placeholder row for new entries is not exported.
			if (!row.IsNewRow)
			{
				foreach (ExportColumn column in columns)
				{
					string text = column.Getter(row, conf.GetData());
					// Each value goes through a text replacement before it is wrapped in double
					// quotes. Every field, the last one included, is followed by the delimiter, so
					// each line ends with a trailing delimiter.
					text = text.Replace(ResourceStore.ResolveString(-415603653), ResourceStore.ResolveString(-415603661));
					sb.Append('"');
					sb.Append(text);
					sb.Append('"');
					sb.Append(conf.GetData().GetOwner());
				}
				sb.Append(Environment.NewLine);
			}
		}
		
		
		// Write file
		try
		{
			// The code page is mapped to an encoding exactly as on import.
			Encoding encoding = null;
			try
			{
				switch (conf.GetData().GetOptions())
				{
					case CodePage.UTF8: encoding = Encoding.UTF8; break;
					case CodePage.UTF16: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505964)); break;
					case CodePage.UTF32: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505943)); break;
					case CodePage.CP855: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505922)); break;
					case CodePage.CP866: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415505934)); break;
					case CodePage.KOI8R: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415506042)); break;
					case CodePage.WIN1251: encoding = Encoding.GetEncoding(ResourceStore.ResolveString(-415532829)); break;
				}
			}
			catch (ArgumentException) { AppContext.ShowError(UiText.FileEncodingUnsupported()); return; }
			// The false argument overwrites an existing file; with Encoding.UTF8, StreamWriter
			// also writes a byte order mark.
			using (StreamWriter w = new StreamWriter(fileName, false, encoding))
			{
				w.Write(sb.ToString());
				w.Flush();
				w.Close();
			}
		}
		catch (Exception ex)
		{
			string msg = FileHelpers.ToErrorMessage(ex);
			AppContext.ShowError(msg);
			return;
		}
		
		// Show the written file
		FilePathDialog.ShowPath(fileName);
		
		// Focus returns to the grid only after a successful write, because the error paths return
		// earlier.
		if (focus) entryGrid.Focus();
	}
	
	/// <summary>Handles the &quot;add&quot; button being clicked.</summary>
	private void OnAddClick(object sender, EventArgs e)
	{
		// Adding is ignored while the form is loading.
		if (isLoading) return;
		
		// Kill focus
		bool focus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed) return;
			focus = true;
		}
		
		// Ask for a value
		EntryResult ii = EntryEditDialog.ShowNewEntry(profileId, profileName, new ItemPredicate(IsSelectableItem), default(DateTime));
		// A cancelled dialog adds nothing and leaves deleteAllowed untouched.
		if (ii == null) return;
		
		// deleteAllowed stays true until the end of this handler, which has no early return
		// between here and its reset.
		deleteAllowed = true;
		
		DataRow row;
		
		// Insert a row
		row = changeTable.NewRow();
		row[ResourceStore.ResolveString(-415504601)] = ii.GetCategoryId();
		row[ResourceStore.ResolveString(-415504440)] = ii.GetCategoryName();
		row[ResourceStore.ResolveString(-415504861)] = ii.GetName();
		row[ResourceStore.ResolveString(-415504693)] = ii.GetSummary();
		int? limit = ii.GetContractorId();
		// A missing contractor is stored as -1; the project id below uses the same marker.
		row[ResourceStore.ResolveString(-415504429)] = limit.HasValue ? limit.GetValueOrDefault() : -1;
		row[ResourceStore.ResolveString(-415504397)] = ii.GetContractorName();
		row[ResourceStore.ResolveString(-415504656)] = ii.GetUnitPrice();
		row[ResourceStore.ResolveString(-415504657)] = ii.GetQuantity();
		row[ResourceStore.ResolveString(-415504769)] = ii.GetPayerId();
		row[ResourceStore.ResolveString(-415504868)] = ii.GetPayerName();
		int? groupId = ii.GetProjectId();
		row[ResourceStore.ResolveString(-415504467)] = groupId.HasValue ? groupId.GetValueOrDefault() : -1;
		row[ResourceStore.ResolveString(-415504462)] = ii.GetProjectName();
		row[ResourceStore.ResolveString(-415593741)] = ii.GetNote();
		changeTable.Rows.Add(row);
		markDirty();
		
		// The added row in the grid
		DataGridViewRow added = null;
		// The grid row for the new DataRow is found by comparing DataRowView.Row. If none is
		// found, recalculation and reloading are skipped.
		foreach (DataGridViewRow gridRow in entryGrid.Rows)
		{
			if (!gridRow.IsNewRow)
			{
				object item = gridRow.DataBoundItem;
				if (item != null)
				{
					DataRowView view = item as DataRowView;
					if (view != null && view.Row == row)
					{
						added = gridRow;
						break;
					}
				}
			}
		}
		
		if (added != null)
		{
			recalcRow(added);
			// Both cells are cast to int, so they must already hold integer values after
			// recalcRow.
			int id = (int)added.Cells[idColumn.Index].Value;
			int code = (int)added.Cells[codeColumn.Index].Value;
			bool reload = false;
			// A full reload happens when there is no agreement and id is missing from itemsByCode,
			// or when there is no parent and no agreement and code is missing from extraItemsById;
			// otherwise only the marks and totals are refreshed.
			if (agreement == null && !itemsByCode.ContainsKey(id)) reload = true;
			if (!reload && currentParent == null && agreement == null && !extraItemsById.ContainsKey(code)) reload = true;
			if (reload) Reload(false);
			else
			{
				MarkUsedLineItems();
				RecalculateTotals();
			}
		}
		deleteAllowed = false;
		
		if (focus) entryGrid.Focus();
	}
	
	/// <summary>Collects the items of a node and its children.</summary>
	/// <param name="node">The node.</param>
	/// <param name="items">The items, by identifier.</param>
	private void CollectItems(CategoryNode3 node, Dictionary<int, TableDefinition3> items)
	{
		// The walk is depth-first and recursive; an item seen later overwrites an earlier one with
		// the same identifier, and null item or child lists are skipped.
		if (node == null) return;
		if (node.GetItems() != null)
		{
			foreach (TableDefinition3 item in node.GetItems()) items[item.GetIdentifier()] = item;
		}
		if (node.GetChildren10() != null)
		{
			foreach (CategoryNode3 child in node.GetChildren10()) CollectItems(child, items);
		}
	}
	
	/// <summary>Handles the &quot;sync&quot; button being clicked.</summary>
	private void OnSyncClick(object sender, EventArgs e)
	{
		// Kill focus
		bool focus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed) return;
			focus = true;
		}
		
		// Ask for a date
		DateTime? d = DatePickerDialog.PickDate(new DateTime?(context.GetDate()));
		// Cancelling the date pick ends the sync with no change.
		if (!d.HasValue) return;
		
		// Fetch the planned entries
		DataModel model;
		// With a current parent the query is limited to that parent's number; otherwise it covers
		// the whole year and month.
		if (currentParent != null)
		{
			model = DelegateBridge.ConvertIndexedRecordToDataModel(new IndexedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), (short) d.Value.Year, (byte) d.Value.Month, currentParent.Context.GetNumber(), false));
		}
		else
		{
			model = DelegateBridge.ConvertPrioritizedRecordToDataModel(new PrioritizedRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), (short) d.Value.Year, (byte) d.Value.Month, false, false));
		}
		if (model.GetMode() != ResultCode.Success) { AppContext.ShowError(model.GetDescription()); return; }
		
		// Items from the model's top level and from every node are merged into a single lookup
		// keyed by identifier.
		Dictionary<int, TableDefinition3> items = new Dictionary<int, TableDefinition3>();
		if (model.GetItems() != null)
		{
			foreach (TableDefinition3 item in model.GetItems()) items[item.GetIdentifier()] = item;
		}
		if (model.GetNodes() != null)
		{
			foreach (CategoryNode3 node in model.GetNodes()) CollectItems(node, items);
		}
		
		List<OrderLine> list = new List<OrderLine>();
		try
		{
			foreach (ItemRecord2 entry in model.GetColumns())
			{
				// DateTime equality compares the full value, time of day included, so only exact
				// matches with the picked date are taken.
				if (entry.GetTimestamp() == d.Value)
				{
					TableDefinition3 product = null;
					items.TryGetValue(entry.GetVersion(), out product);
					// An entry is kept only when its product is found and the product's level
					// equals the context's pay direction.
					if (product != null && product.GetLevel() == context.GetPayDirection())
					{
						// With a current parent, the product's width must also equal that parent's
						// number.
						if (currentParent == null || currentParent.Context.GetNumber() == product.GetWidth())
						{
							OrderLine line = new OrderLine();
							line.Account = new ItemDetails(entry.GetCount(), entry.GetKind(), null, null, null, null, false, null, null, null, null, true);
							line.Code = entry.GetLabel();
							line.Reference = entry.GetStatus();
							if (entry.GetLimit().HasValue)
							{
								line.Contract = new AccountChoice(entry.GetLimit().Value, entry.GetName(), null, null, null, null, null, null, null, null, null, null, null, null, false, true);
							}
							// Total is balance times amount; for example, balance 2.5 and amount 4
							// give 10. Any OverflowException inside the loop aborts the whole
							// sync, and no entries are kept.
							line.Total = entry.GetBalance() * entry.GetAmount();
							line.Quantity = entry.GetAmount();
							line.Product = product;
							line.Note = entry.GetReference();
							line.IsTaxable = true;
							line.Price = entry.GetBalance();
							if (entry.GetGroupId().HasValue)
							{
								line.Customer = new ReportRow(entry.GetGroupId().Value, entry.GetKey(), null, null, null, null, null, null, true);
							}
							list.Add(line);
						}
					}
				}
			}
		}
		catch (OverflowException)
		{
			AppContext.ShowError(UiText.ValueOverflow());
			return;
		}
		
		// When nothing matches, the user is told so and no selection form opens.
		if (list.Count == 0)
		{
			AppContext.ShowInfo(UiText.NoEntriesFound());
			return;
		}
		SubmitEntries(list, focus);
	}
	
	/// <summary>Handles the &quot;refresh&quot; button being clicked.</summary>
	private void OnRefreshClick(object sender, EventArgs e)
	{
		// Refresh needs a context, because every argument of the page selection comes from it.
		if (context == null) return;
		
		// Kill focus
		bool focus = false;
		if (entryGrid.Focused)
		{
			closeAllowed = false;
			focusSink.Focus();
			if (closeAllowed) return;
			focus = true;
		}
		
		ExtendedRecord2[] pages = PageSelectionForm.SelectPages(context.GetPayDirection(), context.GetName(), context.GetId(), context.GetDate());
		if (pages == null) return;
		// Unlike SubmitEntries, this path asks LoadRows to recalculate rows and shows no success
		// message.
		LoadRows(pages, true, focus);
	}
	
	/// <summary>Shows the summary of the entry grid.</summary>
	private void OnGridExportClick(object sender, EventArgs e)
	{
		// The entry grid summary uses exportColumns and the form caption as its title.
		SummaryForm.ShowSummary(entryGrid, exportColumns, this.Text);
	}
	
	/// <summary>Shows the summary of the detail grid.</summary>
	private void OnDetailExportClick(object sender, EventArgs e)
	{
		// The detail summary is built from detailGrid and codeColumn2, with detailLabel's text as
		// its title.
		SummaryForm.ShowSummary(detailGrid, codeColumn2, detailLabel.Text);
	}
	
	/// <summary>Shows the summary of the detail tree.</summary>
	private void OnSummaryExportClick(object sender, EventArgs e)
	{
		// The tree summary is given no column, and summaryLabel's text is its title.
		SummaryForm.ShowSummary(detailTree, null, summaryLabel.Text);
	}
	
	/// <summary>Releases the resources used by the form.</summary>
	/// <param name="disposing"><c>true</c> to release managed resources.</param>
	protected override void Dispose(bool disposing)
	{
		// The components container is disposed only when managed resources are released, before
		// the base form cleans up.
		if (disposing && components != null) components.Dispose();
		base.Dispose(disposing);
	}
}
