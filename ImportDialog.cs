/*
 * Imports rows from a delimited text file into one of several catalog kinds. The static ImportFile
 * lets the user pick an import format and fetches its settings. It then reads and parses the file
 * into one dictionary per line, keyed by ImportField, and opens the dialog for the chosen kind.
 * The constructor builds the column specs, the per-kind row rules and the grid columns before any
 * rows are added. On Import, CheckFields validates the checked rows, the user picks a parent
 * element, and the kind's loader sends each checked row to the backend.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.IO;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// Основной класс для работы с редактором 
/// </summary>
public sealed partial class ImportDialog : Form {
	/// <summary>
	/// Тип загружаемого
	/// </summary>
	private CatalogKind _Type;
	/// <summary>
	/// Список импортируемых колонок
	/// </summary>
	private ColumnSpec[] _Columns;
	/// <summary>
	/// Класс, включающий поля для выполнения загрузки данных
	/// </summary>
	private RowRules _Functions;
	/// <summary>
	/// Счетчик для кодов
	/// </summary>
	private long _VCounter = -1;

	/// <summary>
	/// Designer controls created in InitializeComponent. ListDataToLoad is the grid's first column
	/// and holds each row's include flag. CheckFields, DoRows, ImportFile and the check-all buttons
	/// all read or write that flag.
	/// </summary>
	private IContainer components;
	private TableLayoutPanel tableLayoutPanel;
	private Panel panelButtons;
	private Button ButtonCancel;
	private Button ButtonImport;
	private Panel panelGrid;
	private ToolStrip toolStrip;
	private ToolStripButton ButtonFind;
	private DataGridView ListTable;
	private DataGridViewCheckBoxColumn ListDataToLoad;
	private ToolStripButton ButtonCopyToFile;
	private ToolStripSplitButton ButtonCopy;
	private ToolStripMenuItem MenuCopyWithFormat;
	private DataGridViewCheckBoxColumn ListDataToLoadSpare;
	private ToolStripButton ButtonCheckAll;
	private ToolStripButton ButtonUncheckAll;
	private ToolStripSeparator toolStripSeparator;

	/// <summary>
	/// Конструктор по умолчанию
	/// </summary>
	public ImportDialog() {
		// Builds only the designer controls. InitEditor is not called here, so there are no
		// catalog columns, and _Columns and _Functions stay unset.
		InitializeComponent();
	}
	/// <summary>
	/// Конструктор для внешних операций
	/// </summary>
	/// <param name="type">Тип класса</param>
	private ImportDialog(CatalogKind type) {
		// _Type must be set before InitEditor, because CreateColumns and CreateFunctions both
		// switch on it.
		_Type = type;
		InitializeComponent();
		// InitEditor runs after InitializeComponent because InitTable adds its columns to
		// ListTable, which InitializeComponent creates.
		InitEditor();
	}
	//Поиск по таблице
	private void ShowFinder() {
		GridFinder.Show(ListTable);
	}
	//Копирование выделенных заголовком ячеек в файл
	private void CopyToFile() {
		ClipboardHelper.CopyToFile(ListTable, Text);
	}
	//Копирование в буфер обмена заголовков и выделенных строк таблицы
	private void CopyToClipBoard() {
		AppContext.CopyGridToClipboard(ListTable, Text);
	}
	//Копирование в буфер обмена заголовков и выделенных строк таблицы с форматированием
	private void CopyToClipBoardWithFormat() {
		AppContext.CopyGridToClipboardWithFormat(ListTable, Text);
	}
	//Нажатие кнопки меню "Копировать в файл"
	private void CopyToFileToolStripMenuItem_Click(object sender, EventArgs e) {
		CopyToFile();
	}
	//Нажатие кнопки меню "Копировать"
	private void CopyToolStripMenuItem_Click(object sender, EventArgs e) {
		CopyToClipBoard();
	}
	//Обработка шогтоклавиш
	//Ctrl + F - поиск
	//Ctrl + P - копировать в буфер обмена 
	//Ctrl + X - копировать в файл
	private void DlgGridList_KeyDown(object sender, KeyEventArgs e) {
		// Each shortcut is tested separately; with Ctrl held, the key code alone decides which
		// action runs.
		if(e.Control && e.KeyCode == Keys.F) {
			ShowFinder();
		}
		if(e.Control && e.KeyCode == Keys.P) {
			CopyToClipBoard();
		}
		if(e.Control && e.KeyCode == Keys.X) {
			CopyToFile();
		}
	}
	//Создать таблицу-справочник смежный
	private void CreateDictionaryChild(ColumnSetBase[] unit, StatefulRecordBase[] data,
		Dictionary<string, LookupItem> dict, Func<StatefulRecordBase, string> func) {
		// Adds every record at this level under the trimmed text that func returns. A later record
		// with an equal key, compared by the dictionary's own comparer, replaces the earlier
		// entry.
		foreach(StatefulRecordBase info in data) {
			string key = func(info).Trim();
			dict[key] = new LookupItem(info.GetIdentifier(), key);
		}
		// Recurses into each child set, passing its columns as the records. This flattens the
		// whole tree into the one shared dictionary.
		foreach(ColumnSetBase budget in unit) {
			CreateDictionaryChild((ColumnSetBase[])budget.GetChildren(), budget.GetColumns(), dict, func);
		}
	}
	//Создать таблицу сопоставления
	private Dictionary<string, LookupItem> CreateTableDictionary(NamedProvider result, 
		Func<StatefulRecordBase, string> func) {
		// On a failed load the error is shown and null is returned. Callers store that null, and
		// ImportFile checks both GetLookupItems() and GetLookup() for null before using them.
		if(result.GetMode() != ResultCode.Success) {
			AppContext.ShowError(result.GetDescription());
			return null;
		}

		// Keys compare case-insensitively with the invariant culture, so "Main" in the file
		// matches an existing "MAIN".
		Dictionary<string, LookupItem> dict =
			new Dictionary<string, LookupItem>(StringComparer.InvariantCultureIgnoreCase);

		// Starts the recursive walk at the result's top-level sets, with its direct Children as
		// the first records.
		CreateDictionaryChild(result.GetItems(), (StatefulRecordBase[])result.Children, dict, func);

		return dict;
	}
	//Создать таблицу-справочник ФРК
	private Dictionary<string, LookupItem> CreateFRCDictionary() {
		// Each Create*Dictionary method loads one catalog for the session's limit and owner id,
		// then keys its records by a type-specific title or name. These calls hit the backend
		// every time a dialog is constructed.
		TableDefinition4 result = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(
			new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

		// The cast throws InvalidCastException if any record in this result is not a Listing; the
		// same holds for the casts in the sibling methods.
		return CreateTableDictionary(result, s => ((Listing)s).GetTitle());
	}
	//Создать таблицу-справочник Бюджет
	private Dictionary<string, LookupItem> CreateBudgetDictionary() {
		TableRecord2 result = DelegateBridge.ConvertBlobRecord5ToTableRecord2(
			new BlobRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

		return CreateTableDictionary(result, s => ((PageRecord)s).GetTitle());
	}
	//Создать таблицу-справочник Подразделения
	private Dictionary<string, LookupItem> CreateContractorDictionary() {
		ViewSchema result = DelegateBridge.ConvertByteBlobRecordToViewSchema(
			new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

		return CreateTableDictionary(result, s => ((AccountChoice)s).GetName());
	}
	//Создать таблицу-справочник Статьи ДДС
	private Dictionary<string, LookupItem> CreateFMADictionary() {
		NestedGraphRecord result = DelegateBridge.ConvertChunkBlobToNestedGraphRecord(
			new ChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

		return CreateTableDictionary(result, s => ((TableDefinition3)s).GetName());
	}
	//Создать таблицу-справочник Проект
	private Dictionary<string, LookupItem> CreateProjectDictionary() {
		ItemSource result = DelegateBridge.ConvertRecordListRequestToItemSource(
			new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

		return CreateTableDictionary(result, s => ((ReportRow)s).GetTitle());
	}
	//Создать таблицу-справочник Счета
	private Dictionary<string, LookupItem> CreateAccountDictionary() {
		SchemaTable result = DelegateBridge.ConvertBytePayloadToSchemaTable(
			new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));

		return CreateTableDictionary(result, s => ((ItemDetails)s).GetLabel());
	}
	//Получить значение ячейки строки по колонке
	private object GetValueFromRow(DataGridViewRow row, ImportField column) {
		// Finds the spec whose key equals the field, then reads the cell in the grid column
		// InitTable bound to it. First throws if the current kind has no such field, so callers
		// may ask only for fields of their own kind.
		return row.Cells[_Columns.First(c => c.GetKey() == column).GetColumn().Index].Value;
	}
	//Получить строку из ячейки
	private string GetStringFromRow(DataGridViewRow row, ImportField column) {
		object value = GetValueFromRow(row, column);
		if(value == null) {
			// An empty cell becomes an empty string, so loaders never pass null text.
			return string.Empty;
		}
		return value.ToString();
	}
	//Получить число из ячейки
	private Nullable<int> GetIntNullFromRow(DataGridViewRow row, ImportField column) {
		object value = GetValueFromRow(row, column);
		if(value == null) {
			return null;
		}
		// Unboxing throws unless the cell holds an int; an empty cell gives null, which
		// CheckFMARow reports before UpdateFMARow reads .Value.
		return (Nullable<int>)value;
	}
	//Получить признак из ячейки
	private bool GetBooleanFromRow(DataGridViewRow row, ImportField column) {
		object value = GetValueFromRow(row, column);
		if(value == null) {
			return false;
		}
		// A Bool column cell holds a bool, set either by ImportFile or by the checkbox; an empty
		// cell counts as false.
		return (bool)value;
	}
	//Получить данные ячейки строки по колонке
	private object GetTagFromRow(DataGridViewRow row, ImportField column) {
		// For lookup columns, the Tag holds the id placed by ImportFile's dictionary match or by
		// ListTable_CellClick, while Value holds only the display name.
		return row.Cells[_Columns.First(c => c.GetKey() == column).GetColumn().Index].Tag;
	}
	//Получить идентификатор из данных ячейки
	private Nullable<int> GetTagIntFromRow(DataGridViewRow row, ImportField column) {
		// A null Tag gives null. Any non-int Tag makes the cast throw.
		return (Nullable<int>)GetTagFromRow(row, column);
	}
	//Загрузка строки бюджета
	private string UpdateBudgetRow(DataGridViewRow e, Nullable<int> p) {
		// Sends the budget row with parent id p. Like every row loader, it returns the backend's
		// description on failure and null on success; DoRows stops at the first non-null.
		SerializedValue res = DelegateBridge.ConvertCatalogRequestToSerializedValue(new CatalogRequest(
			AppContext.GetSession().GetLimit(),
			AppContext.GetSession().GetOwnerId(),
			GetStringFromRow(e, ImportField.BudgetName),
			p,
			GetStringFromRow(e, ImportField.BudgetComment),
			null));
		if(res.GetMode() != ResultCode.Success) {
			return res.GetDescription();
		}
		return null;
	}
	//Проверка строки статьи ДДС
	private string CheckFMARow(DataGridViewRow e) {
		// Checks FRC, then budget, then direction, and returns the first missing one's message.
		// Passing all three means the .Value reads in UpdateFMARow cannot throw.
		Nullable<int> frc = GetTagIntFromRow(e, ImportField.FMAFRC);
		if(!frc.HasValue) {
			return UiText.EditorFRCEmpty;
		}
		Nullable<int> budget = GetTagIntFromRow(e, ImportField.FMABudget);
		if(!budget.HasValue) {
			return UiText.EditorBudgetEmpty;
		}
		if(!GetIntNullFromRow(e, ImportField.FMADirection).HasValue) {
			return UiText.EditorDirectionEmpty;
		}
		return null;
	}
	//Загрузка строки статьи ДДС
	private string UpdateFMARow(DataGridViewRow e, Nullable<int> p) {
		// The code is zero-padded on the left to GetMaxEntries() characters. For example, with a
		// width of 6, "42" is sent as "000042", and a code already that long is sent unchanged.
		StatusQueryResponse res = DelegateBridge.ConvertFileRecordToStatusQueryResponse(new FileRecord(
			AppContext.GetSession().GetLimit(),
			AppContext.GetSession().GetOwnerId(),
			GetStringFromRow(e, ImportField.FMAName),
			p,
			GetStringFromRow(e, ImportField.FMACode).PadLeft(SystemDefaults.GetMaxEntries(), '0'),
			GetTagIntFromRow(e, ImportField.FMAFRC).Value,
			GetTagIntFromRow(e, ImportField.FMABudget).Value,
			GetIntNullFromRow(e, ImportField.FMADirection).Value,
			GetStringFromRow(e, ImportField.FMAComment),
			null));
		if(res.GetMode() != ResultCode.Success) {
			return res.GetDescription();
		}
		return null;
	}
	//Загрузка строки проекта
	private string UpdateProjectRow(DataGridViewRow e, Nullable<int> p) {
		// The contractor id may be null and is passed through as is, so a project row needs no
		// contractor.
		ReferenceEntry2 res = DelegateBridge.ConvertAddRequest2ToReferenceEntry2(new AddRequest2(
			AppContext.GetSession().GetLimit(),
			AppContext.GetSession().GetOwnerId(),
			GetStringFromRow(e, ImportField.ProjectName),
			p,
			GetTagIntFromRow(e, ImportField.ProjectContractor),
			GetStringFromRow(e, ImportField.ProjectComment),
			null));
		if(res.GetMode() != ResultCode.Success) {
			return res.GetDescription();
		}
		return null;
	}
	//Заполнить в зависимости от типа окна обработчик
	private RowRules CreateFunctions() {
		// Each kind gets four things: an optional row checker, a loader taking the row and the
		// parent id, a dictionary of existing entries, and the key column whose value is looked up
		// in that dictionary. Kinds not listed get null.
		switch(_Type) {
			case CatalogKind.Pages:
				return new RowRules(
					null, (e, p) => {
						// Account loader. Its fixed false and null arguments are sent the same for
						// every row.
						EventResult res = DelegateBridge.ConvertLabelledRecordToEventResult(new LabelledRecord(
							AppContext.GetSession().GetLimit(),
							AppContext.GetSession().GetOwnerId(),
							GetStringFromRow(e, ImportField.AccountName),
							p,
							GetStringFromRow(e, ImportField.AccountComment),
							null,
							false,
							GetStringFromRow(e, ImportField.AccountSettlement),
							GetStringFromRow(e, ImportField.AccountCorrespondent),
							GetStringFromRow(e, ImportField.AccountBIK),
							GetStringFromRow(e, ImportField.AccountBank)));
						// Backend failure text is returned for DoRows to show; success returns
						// null.
						if(res.GetMode() != ResultCode.Success) {
							return res.GetDescription();
						}
						return null;
					}, CreateAccountDictionary(), ImportField.AccountName);
			case CatalogKind.BudgetTemplates:
				return new RowRules(
					null, UpdateBudgetRow, CreateBudgetDictionary(), ImportField.BudgetName);
			case CatalogKind.Contractors:
				return new RowRules(
					null, (e, p) => {
						// Contractor loader; the holding flag comes from the Bool column, and an
						// empty cell is sent as false.
						AmountRecord2 res = DelegateBridge.ConvertExtendedRecord5ToAmountRecord2(new ExtendedRecord5(
							AppContext.GetSession().GetLimit(),
							AppContext.GetSession().GetOwnerId(),
							GetStringFromRow(e, ImportField.ContractorName),
							p,
							GetStringFromRow(e, ImportField.ContractorFullName),
							GetStringFromRow(e, ImportField.ContractorINN),
							GetStringFromRow(e, ImportField.ContractorKPP),
							GetStringFromRow(e, ImportField.ContractorAddress),
							GetStringFromRow(e, ImportField.ContractorBank),
							GetStringFromRow(e, ImportField.ContractorBIK),
							GetStringFromRow(e, ImportField.ContractorSettlementAccount),
							GetStringFromRow(e, ImportField.ContractorCorrespondentAccount),
							GetStringFromRow(e, ImportField.ContractorComment),
							null, GetBooleanFromRow(e, ImportField.ContractorInHolding)));
						if(res.GetMode() != ResultCode.Success) {
							return res.GetDescription();
						}
						return null;
					}, CreateContractorDictionary(), ImportField.ContractorName);
			case CatalogKind.Fma:
				return new RowRules(
					CheckFMARow, UpdateFMARow, CreateFMADictionary(), ImportField.FMAName);
			case CatalogKind.PaymentRegisterTemplate:
				return new RowRules(
					null, (e, p) => {
						// FRC codes are zero-padded to the same width as FMA codes before sending.
						ReferenceResponse res = DelegateBridge.ConvertExtendedBlobRecordToReferenceResponse(new ExtendedBlobRecord(
							AppContext.GetSession().GetLimit(),
							AppContext.GetSession().GetOwnerId(),
							GetStringFromRow(e, ImportField.FRCName),
							p,
							GetStringFromRow(e, ImportField.FRCCode).PadLeft(SystemDefaults.GetMaxEntries(), '0'),
							GetStringFromRow(e, ImportField.FRCRespPerson),
							GetStringFromRow(e, ImportField.FRCComment),
							null));
						if(res.GetMode() != ResultCode.Success) {
							return res.GetDescription();
						}
						return null;
					}, CreateFRCDictionary(), ImportField.FRCName);
			case CatalogKind.Projects:
				return new RowRules(
					null, UpdateProjectRow, CreateProjectDictionary(), ImportField.ProjectName);
			default:
				return null;
		}
	}
	//Нулл-код
	private string NullCode {
		get {
			// Pads the shared counter on the left with zeros; for example, counter 7 at width 4
			// gives "0007". It is read only after GetCounter has set the counter to 0 or more.
			return _VCounter.ToString().PadLeft(SystemDefaults.GetMaxEntries(), '0');
		}
	}
	//Создать список Направлений  приходисходных статей
	private IList<LookupItem> CreateDirections() {
		// Maps each option's ID and Name into a LookupItem; the result becomes the combo column's
		// data source in InitTable.
		return ItemSelectionForm3.ComboOption.GetOptions().Select(s => new LookupItem(
			s.ID, s.Name)).ToList();
	}
	//Получить код
	private string GetCounter(NumberSource invoke) {
		// The first call, with the counter still at -1, asks the backend for the reserved number,
		// caches it and returns it unchanged. Later calls increment it first. For example, a reply
		// of "15" gives 15 for the first row without a code, then 16, then 17.
		if(_VCounter < 0) {
			// Кэшируем
			CallResult resV = invoke(new
				LockRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
			if(resV.GetMode() != ResultCode.Success) {
				// On a failed request, numbering restarts from 0 for this dialog.
				_VCounter = 0;
				return NullCode;
			}
			// If the reply text does not parse, TryParse writes 0 to the counter, so numbering
			// also starts at 0.
			Int64.TryParse(resV.GetReservation().GetText(), out _VCounter);
			return NullCode;
		}
		++_VCounter;
		// If the increment wraps past Int64.MaxValue in an unchecked context, numbering restarts
		// at 0 instead of going negative.
		if(_VCounter < 0) {
			_VCounter = 0;
		}
		return NullCode;
	}
	//Получить код статьи
	private string GetVedCounter() {
		// Used as the default-value factory of the FMA code column, so each imported row without a
		// code takes the next number.
		return GetCounter(DelegateBridge.ConvertLockRequestToCallResultAlt);
	}
	//Получить код ФРК
	private string GetFRCCounter() {
		// Default-value factory for the FRC code column; it shares _VCounter, and only one code
		// column exists per dialog kind.
		return GetCounter(DelegateBridge.ConvertLockRequestToCallResult);
	}
	//Сообщение об ошибке в колонке
	private string FormatCheckError(string column, string error) {
		// Adapts a validator that returns only an error text. Null or empty means the value
		// passed; anything else is prefixed with the column header via EditorColumnError.
		if(String.IsNullOrEmpty(error)) {
			return null;
		}
		return string.Format(UiText.EditorColumnError, column, error);
	}
	//Проверка формы на пустоту
	private string CheckFormEmpty(string value, string column) {
		// Has the (value, header) shape that ColumnSpec validators take, so it can be passed
		// directly as one.
		if(String.IsNullOrEmpty(value)) {
			return String.Format(UiText.ValueIsEmpty, column);
		}
		return null;
	}
	//Создать список колонок
	private ColumnSpec[] CreateColumns() {
		// Constructor arguments are, in order: header, tag, id resolver (picker), validator, cell
		// kind, max length (-1 for no limit), field key, and optionally a default-value factory,
		// lookup dictionary or choice list. Array order is the grid column order after the include
		// column.
		switch(_Type) {
			case CatalogKind.Pages:
				ColumnSpec[] resultAccountBank = new ColumnSpec[6]{
					new ColumnSpec(
						UiText.LabelEditorColumnAccount,
						null,
						null,
						CheckFormEmpty,
						ColumnKind.String,
						100,
						ImportField.AccountName),
					new ColumnSpec(
						UiText.LabelEditorColumnBank,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.AccountBank),
					new ColumnSpec(
						UiText.LabelEditorColumnBIK,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalNineCharacterRef(e)),
						ColumnKind.String,
						9,
						ImportField.AccountBIK),
					new ColumnSpec(
						UiText.LabelEditorColumnSettlement,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalTwentyCharacterCode(e)),
						ColumnKind.String,
						20,
						ImportField.AccountSettlement),
					new ColumnSpec(
						UiText.LabelEditorColumnKey,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalTwentyCharacterName(e)),
						ColumnKind.String,
						20,
						ImportField.AccountCorrespondent),
					new ColumnSpec(
						UiText.LabelEditorColumnComment,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.AccountComment),
				};
				return resultAccountBank;
			case CatalogKind.BudgetTemplates:
				ColumnSpec[] resultBudget = new ColumnSpec[2]{
					new ColumnSpec(
						UiText.LabelColumnBudget,
						null,
						null,
						CheckFormEmpty,
						ColumnKind.String,
						100,
						ImportField.BudgetName),
					new ColumnSpec(
						UiText.LabelEditorColumnComment,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.BudgetComment),
				};
				return resultBudget;
			case CatalogKind.Contractors:
				ColumnSpec[] resultContractor = new ColumnSpec[11]{
					new ColumnSpec(
						UiText.LabelEditorColumnName,
						null,
						null,
						CheckFormEmpty,
						ColumnKind.String,
						100,
						ImportField.ContractorName),
					new ColumnSpec(
						UiText.LabelEditorColumnFullName,
						null,
						null,
						null,
						ColumnKind.String,
						512,
						ImportField.ContractorFullName),
					new ColumnSpec(
						UiText.LabelEditorColumnINN,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalNumber(e)),
						ColumnKind.String,
						12,
						ImportField.ContractorINN),
					new ColumnSpec(
						UiText.LabelEditorColumnKPP,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalNineCharacterId(e)),
						ColumnKind.String,
						9,
						ImportField.ContractorKPP),
					new ColumnSpec(
						UiText.LabelEditorColumnAddress,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.ContractorAddress),
					new ColumnSpec(
						UiText.LabelEditorColumnBank,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.ContractorBank),
					new ColumnSpec(
						UiText.LabelEditorColumnBIK,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalNineCharacterRef(e)),
						ColumnKind.String,
						9,
						ImportField.ContractorBIK),
					new ColumnSpec(
						UiText.LabelEditorColumnSettlement,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalTwentyCharacterCode(e)),
						ColumnKind.String,
						20,
						ImportField.ContractorSettlementAccount),
					new ColumnSpec(
						UiText.LabelEditorColumnKey,
						null,
						null,
						(e, column) => FormatCheckError(column, LicenseKeyValidator.ValidateOptionalTwentyCharacterName(e)),
						ColumnKind.String,
						20,
						ImportField.ContractorCorrespondentAccount),
					new ColumnSpec(
						UiText.LabelEditorColumnHolding,
						null,
						null,
						null,
						ColumnKind.Bool,
						-1,
						ImportField.ContractorInHolding),
					new ColumnSpec(
						UiText.LabelEditorColumnComment,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.ContractorComment)
				};
				return resultContractor;
			case CatalogKind.Fma:
				ColumnSpec[] resultFMA = new ColumnSpec[6]{
					new ColumnSpec(
						UiText.LabelEditorColumnFMAName,
						null,
						null,
						CheckFormEmpty,
						ColumnKind.String,
						100,
						ImportField.FMAName),
					new ColumnSpec(
						UiText.LabelEditorColumnCode,
						null,
						null,
						(e, column) => LicenseKeyValidator.ValidateMaxLength(e, SystemDefaults.GetMaxEntries(), column),
						ColumnKind.String,
						SystemDefaults.GetMaxEntries(),
						ImportField.FMACode,
						GetVedCounter),
					new ColumnSpec(
						UiText.LabelEditorColumnFRC,
						null,
						(e) =>
						{
							// Opens the FRC picker at the cell's current id. A confirmed selection
							// yields its id and title; cancelling or picking nothing yields an
							// empty item, which clears the cell.
							bool flag = false;
							Listing fRC = TemplatePickerForm.SelectItem(e, null, out flag);
							if(flag && fRC != null) {
								return new LookupItem(fRC.GetIdentifier(), fRC.GetTitle());
							}
							return new LookupItem(null, string.Empty);
						},
						null,
						ColumnKind.ComboBoxColumn,
						-1,
						ImportField.FMAFRC,
						CreateFRCDictionary()),
					new ColumnSpec(
						UiText.LabelEditorColumnBudget,
						null,
						(e) =>
						{
							bool flag = false;
							// Same pattern for budgets: anything other than a confirmed selection
							// clears the cell.
							PageRecord row = BudgetTemplateListForm.SelectTemplate(e, null, out flag);
							if(flag && row != null) {
								return new LookupItem(row.GetIdentifier(), row.GetTitle());
							}
							return new LookupItem(null, string.Empty);
						},
						null,
						ColumnKind.ComboBoxColumn,
						-1,
						ImportField.FMABudget,
						CreateBudgetDictionary()),
					new ColumnSpec(
						UiText.LabelEditorColumnDirection,
						null,
						null,
						null,
						ColumnKind.BoolList,
						-1,
						ImportField.FMADirection,
						CreateDirections()),
					new ColumnSpec(
						UiText.LabelEditorColumnComment,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.FMAComment),
				};
				return resultFMA;
			case CatalogKind.PaymentRegisterTemplate:
				ColumnSpec[] resultFRC = new ColumnSpec[4]{
					new ColumnSpec(
						UiText.LabelEditorColumnFRCName,
						null,
						null,
						CheckFormEmpty,
						ColumnKind.String,
						100,
						ImportField.FRCName),
					new ColumnSpec(
						UiText.LabelEditorColumnCode,
						null,
						null,
						(e, column) => LicenseKeyValidator.ValidateMaxLength(e, SystemDefaults.GetMaxEntries(), column),
						ColumnKind.String,
						SystemDefaults.GetMaxEntries(),
						ImportField.FRCCode,
						GetFRCCounter),
					new ColumnSpec(
						UiText.LabelEditorColumnRespPerson,
						null,
						null,
						null,
						ColumnKind.String,
						100,
						ImportField.FRCRespPerson),
					new ColumnSpec(
						UiText.LabelEditorColumnComment,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.FRCComment),
				};
				return resultFRC;
			case CatalogKind.Projects:
				ColumnSpec[] resultProject = new ColumnSpec[3]{
					new ColumnSpec(
						UiText.LabelColumnProject,
						null,
						null,
						CheckFormEmpty,
						ColumnKind.String,
						100,
						ImportField.ProjectName),
					new ColumnSpec(
						UiText.LabelEditorColumnContractor,
						null,
						(e) =>
						{
							bool flag = false;
							// Unlike the FRC and budget pickers, cancelling returns null, which
							// ListTable_CellClick treats as "leave the cell unchanged". Confirming
							// with no contractor clears it.
							AccountChoice result = ContractorForm.SelectItem(e, null, out flag);
							if(flag) {
								if(result != null) {
									return new LookupItem(result.GetIdentifier(), result.GetName());
								}
								return new LookupItem(null, string.Empty);
							}
							return null;
						},
						null,
						ColumnKind.ComboBoxColumn,
						-1,
						ImportField.ProjectContractor,
						CreateContractorDictionary()),
					new ColumnSpec(
						UiText.LabelEditorColumnComment,
						null,
						null,
						null,
						ColumnKind.String,
						1024,
						ImportField.ProjectComment),
				};
				return resultProject;
			default:
				return null;
		}

	}
	//Создать колонки таблицы
	private void InitTable() {
		// Creates one grid column per spec, in _Columns order, after the designer's include
		// column.
		foreach(ColumnSpec spec in _Columns) {
			DataGridViewColumn column = null;
			switch(spec.GetKind()) {
				case ColumnKind.String:
					DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
					// A negative max length leaves the grid's default input limit in place.
					if(spec.GetMaxLength() >= 0) {
						textColumn.MaxInputLength = spec.GetMaxLength();
					}
					textColumn.ReadOnly = false;
					column = textColumn;
					break;
				case ColumnKind.Bool:
					column = new DataGridViewCheckBoxColumn();
					column.ReadOnly = false;
					break;
				case ColumnKind.ComboBoxColumn:
					AutoSizeTextColumn lookupColumn = new AutoSizeTextColumn();
					lookupColumn.SetButtonWidth(20);
					// Lookup columns are read-only, so values come only from the dictionary match
					// in ImportFile or the picker opened by ListTable_CellClick.
					lookupColumn.ReadOnly = true;
					column = lookupColumn;
					break;
				case ColumnKind.BoolList:
					DataGridViewComboBoxColumn listColumn = new DataGridViewComboBoxColumn();
					// The list column shows the spec's choices; its display and value members are
					// property names taken from resources.
					listColumn.DataSource = spec.GetChoices();
					listColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
					listColumn.ValueMember = ResourceStore.ResolveString(-415532658);
					listColumn.ReadOnly = false;
					column = listColumn;
					break;
			}
			// The spec is stored in the column's Tag so CellClick can find it. The column is
			// stored in the spec via SetColumn so GetValueFromRow and CheckFields can find the
			// grid index.
			column.HeaderText = spec.GetHeader();
			column.Name = spec.GetKey().ToString() + ResourceStore.ResolveString(-415611002);
			column.Tag = spec;
			spec.SetColumn(column);
			ListTable.Columns.Add(column);
		}
	}
	//Инициализация редактора
	private void InitEditor() {
		ListTable.ReadOnly = false;
		// Specs are built first because InitTable reads them. The row rules are built here too, so
		// every catalog dictionary is loaded before the dialog is shown.
		_Columns = CreateColumns();
		_Functions = CreateFunctions();
		InitTable();
	}
	//Проверка выбранных строк для импорта на что они все правильны
	private bool CheckFields() {
		// Tracks whether any row is checked at all.
		bool flag = false;
		foreach(DataGridViewRow row in ListTable.Rows) {
			// ImportFile assigns a bool to every row's include cell, so this unboxing relies on
			// rows only ever being added there.
			if((bool)row.Cells[ListDataToLoad.Index].Value) {
				flag = true;
				foreach(ColumnSpec col in _Columns) {
					if(col.GetValidator() != null) {
						object vaObject = row.Cells[col.GetColumn().Index].Value;
						string value = vaObject == null ? null : vaObject.ToString();
						// The validator gets the cell text (null when empty) and the header. The
						// first failure moves the current cell to the bad value, shows the message
						// and stops all checking.
						string result = col.GetValidator()(value, col.GetHeader());
						if(result != null) {
							ListTable.CurrentCell = row.Cells[col.GetColumn().Index];
							AppContext.ShowError(result);
							return false;
						}
					}
				}
				// Row-level checks run only after all column checks on that row pass; their errors
				// focus the row's first cell.
				if(_Functions.GetTextValidator() != null) {
					string resultChecker = _Functions.GetTextValidator()(row);
					if(resultChecker != null) {
						ListTable.CurrentCell = row.Cells[0];
						AppContext.ShowError(resultChecker);
						return false;
					}
				}
			}
		}
		// Rows with no checked entries are rejected even when every row is valid.
		if(!flag) {
			AppContext.ShowError(UiText.EditorNullRows);
			return false;
		}
		return true;
	}
	//Сделать обработку строк
	private bool DoRows() {
		// Validation happens before any picker opens, so nothing is sent while an error remains.
		if(!CheckFields()) {
			return false;
		}
		Nullable<int> param = null;
		bool boo = false;
		ColumnSetBase row = null;
		// Each kind opens its own picker for the parent element; boo is true only when the user
		// confirmed.
		switch(_Type) {
			case CatalogKind.Pages:
				row = PageTreeForm.SelectPage(null, null, out boo);
				break;
			case CatalogKind.BudgetTemplates:
				row = FmaSearchForm.SelectItem(null, null, out boo);
				break;
			case CatalogKind.Contractors:
				row = ItemListForm.SelectItem(null, null, out boo);
				break;
			case CatalogKind.Fma:
				row = ItemSelectorForm2.SelectItem(null, null, out boo);
				break;
			case CatalogKind.PaymentRegisterTemplate:
				row = LookupService.SelectParty(null, null, out boo);
				break;
			case CatalogKind.Projects:
				row = SelectionGridForm.Select(null, null, out boo);
				break;
		}
		// When the picker is cancelled, nothing is loaded, but true is returned, so CompleteImport
		// still closes the dialog with OK.
		if(!boo) {
			return true;
		}
		if(row != null) {
			// A confirmed picker with no element leaves param null, and null is passed to every
			// loader as the parent.
			param = row.GetIdentifier();
		}
		// Loads checked rows in grid order. The first failure is shown and the loop stops, so rows
		// loaded before it stay loaded.
		foreach(DataGridViewRow rw in ListTable.Rows) {
			if((bool)rw.Cells[ListDataToLoad.Index].Value) {
				string value = _Functions.GetNumberValidator()(rw, param);
				if(value != null) {
					AppContext.ShowError(value);
					return true;
				}
			}
		}
		return true;
	}
	//Вызвать редактор
	public static bool ImportFile(CatalogKind queryType) {
		bool flag = false;
		// The format list is filtered by queryType; a cancelled or empty choice ends the import
		// with false.
		RecordEntry2 fileType = ImportFormatForm.SelectFormat(null, null, out flag, queryType);
		if(!flag) {
			return false;
		}
		if(fileType == null) {
			return false;
		}
		// Fetches the chosen format's details: encoding, delimiter, first data line, true-value
		// text and column positions.
		DetailRecord4 contentType = DelegateBridge.ConvertBalanceRequestToDetailRecord4Alt(new BalanceRequest(
			AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), fileType.GetEntryId()));
		if(contentType.GetMode() != ResultCode.Success) {
			AppContext.ShowError(contentType.GetDescription());
			return false;
		}
		ColumnDefinition2 format = contentType.GetDetail();
		string fileName = null;

		using(OpenFileDialog fileDlg = new OpenFileDialog()) {
			// The default extension and filter come from resources; CheckFileExists makes the
			// dialog refuse names of missing files.
			fileDlg.DefaultExt = ResourceStore.ResolveString(-415532665);
			fileDlg.CheckFileExists = true;
			fileDlg.Filter = ResourceStore.ResolveFilter(-415532646);
			if(fileDlg.ShowDialog() != DialogResult.OK) {
				return false;
			}
			fileName = fileDlg.FileName;
		}

		// The format's GetOrder value selects the encoding; null means it is not supported.
		Encoding encoding = CatalogPickerForm.GetEncoding(format.GetOrder());

		if(encoding == null) {
			AppContext.ShowError(UiText.EditorEncoding);
			return false;
		}

		string text;
		try {
			using(StreamReader sr = new StreamReader(
				fileName,
				encoding)) {
				// The whole file is read into memory before parsing; any read error is turned into
				// a message by FileHelpers.
				text = sr.ReadToEnd();
				sr.Close();
			}
		} catch(Exception ex) {
			string message = FileHelpers.ToErrorMessage(ex);
			AppContext.ShowError(message);
			return false;
		}
		// Разбираем текст
		List<Dictionary<ImportField, string>> list =
			new List<Dictionary<ImportField, string>>();
		// Maps 1-based file positions to fields and drops position 0, which marks a field the file
		// lacks. For example, {3 → Name} later reads currentLine[2].
		Dictionary<int, ImportField> columnCount = format.GetIndexes()
			.Where(u => u.GetValue() != 0).ToDictionary(k => k.GetValue(), k => k.GetKind());

		using(StringReader reader = new StringReader(text)) {
			using(Microsoft.VisualBasic.FileIO.TextFieldParser tfp = new Microsoft.VisualBasic.FileIO.TextFieldParser(reader)) {
				tfp.TextFieldType = Microsoft.VisualBasic.FileIO.FieldType.Delimited;
				// The delimiter comes from the format's GetPrefix. Quoted fields may contain the
				// delimiter, and surrounding whitespace is trimmed from each field.
				tfp.SetDelimiters(format.GetPrefix());
				tfp.HasFieldsEnclosedInQuotes = true;
				tfp.TrimWhiteSpace = true;
				int counter = 0;

				while(!tfp.EndOfData) {
					string[] currentLine;
					try {
						currentLine = tfp.ReadFields();
					} catch(Microsoft.VisualBasic.FileIO.MalformedLineException) {
						AppContext.ShowError(
							String.Format(UiText.EditorErrorRow, tfp.ErrorLineNumber));

						return false;
					}
					++counter;
					if(counter >= format.GetScale()) {
						Dictionary<ImportField, string> dict =
							new Dictionary<ImportField, string>();
						list.Add(dict);

						foreach(KeyValuePair<int, ImportField> pair in columnCount) {
							int index = pair.Key - 1;
							// A line shorter than a mapped position leaves that field out of the
							// dictionary, so it is treated as absent and may get a default value.
							if(index < currentLine.Length) {
								dict[pair.Value] = currentLine[index];
							}
						}
					}
				}
			}
		}
		// Files with only skipped or empty lines produce no rows and are rejected here.
		if(list.Count == 0) {
			AppContext.ShowError(UiText.EditorErrorNoData);
			return false;
		}

		// Building the dialog creates its columns and loads every catalog dictionary before rows
		// are added.
		using(ImportDialog frm = new ImportDialog(queryType)) {
			foreach(Dictionary<ImportField, string> dict in list) {
				int newRow = frm.ListTable.Rows.Add();
				DataGridViewRow rw = frm.ListTable.Rows[newRow];
				// Every row starts checked, so CheckFields can always unbox the include cell.
				rw.Cells[frm.ListDataToLoad.Index].Value = true;
				foreach(ColumnSpec col in frm._Columns) {
					string setVal;
					if(!dict.TryGetValue(col.GetKey(), out setVal)) {
						// An absent field gets its factory value, if any. For code columns this
						// calls the counter, so each row without a code takes the next number.
						if(col.GetDefaultValueFactory() != null) {
							rw.Cells[col.GetColumn().Index].Value = col.GetDefaultValueFactory()();
						}
					} else {
						// If the key column's trimmed value already exists in the catalog
						// (case-insensitive), the row is unchecked so existing entries are not
						// loaded again by default.
						if(col.GetKey() == frm._Functions.GetKeyColumn()) {
							if(frm._Functions.GetLookupItems() != null &&
								frm._Functions.GetLookupItems().ContainsKey(setVal.Trim())) {
								rw.Cells[frm.ListDataToLoad.Index].Value = false;
							}
						}
						switch(col.GetKind()) {
							case ColumnKind.Bool:
								bool valueTmp = false;
								// A file value counts as true only when it equals the format's
								// true-value text, ignoring case via ToLower; any other text is
								// false.
								if(setVal.ToLower() == format.GetFormat().ToLower()) {
									valueTmp = true;
								}
								rw.Cells[col.GetColumn().Index].Value = valueTmp;
								break;
							case ColumnKind.String:
								if(setVal != null) {
									// Text longer than the column limit is cut to fit; for
									// example, a 15-character value in a 9-character column keeps
									// its first 9.
									if(col.GetMaxLength() >= 0 && setVal.Length > col.GetMaxLength()) {
										setVal = setVal.Substring(0, col.GetMaxLength());
									}
								}
								rw.Cells[col.GetColumn().Index].Value = setVal;
								break;
							case ColumnKind.ComboBoxColumn:
								if(col.GetLookup() != null) {
									LookupItem el;
									// Lookup text is trimmed and matched against the column's
									// dictionary; a match stores the name as the value and the id
									// in the Tag. No match leaves the cell empty, so the FMA
									// checker reports it.
									if(col.GetLookup().TryGetValue(setVal.Trim(), out el)) {
										rw.Cells[col.GetColumn().Index].Value = el.Name;
										rw.Cells[col.GetColumn().Index].Tag = el.Id;
									}
								}
								break;
							// List columns are not filled from the file, so the direction has to
							// be chosen in the grid.
							default:
								break;
						}
					}
				}
			}
			// Returns true only when CompleteImport closed the dialog with OK.
			if(frm.ShowDialog() == DialogResult.OK) {
				return true;
			}
		}

		return false;
	}
	//Вызов окна со выбором данных по координатам
	private void ListTable_CellClick(object sender, DataGridViewCellEventArgs e) {
		// Clicks on header cells (index -1) are ignored.
		if(e.RowIndex < 0) {
			return;
		}
		if(e.ColumnIndex < 0) {
			return;
		}
		object tg = ListTable.Columns[e.ColumnIndex].Tag;
		if(tg == null) {
			return;
		}
		ColumnSpec tgEditor = tg as ColumnSpec;
		if(tgEditor == null) {
			return;
		}
		// Only columns whose spec has a picker react to clicks; in practice these are the lookup
		// columns.
		if(tgEditor.GetIdResolver() == null) {
			return;
		}
		Nullable<int> id = null;
		DataGridViewCell cell = ListTable.Rows[e.RowIndex].Cells[e.ColumnIndex];
		if(cell.Tag != null) {
			// The current id is passed so the picker can open at the existing selection.
			id = (int)cell.Tag;
		}
		LookupItem el = tgEditor.GetIdResolver()(id);
		// A null result leaves the cell as it was; an item, even an empty one, replaces both the
		// name and the id.
		if(el != null) {
			cell.Value = el.Name;
			cell.Tag = el.Id;
		}
	}
	//Провести загрузку
	private void CompleteImport(object sender, EventArgs e) {
		// The dialog closes with OK only when DoRows returns true; validation errors keep it open.
		if(DoRows()) {
			DialogResult = DialogResult.OK;
			Close();
		}
	}
	//Поставить все галочки
	private void ListDataChecked_Click(object sender, EventArgs e) {
		foreach(DataGridViewRow dr in ListTable.Rows) {
			dr.Cells[ListDataToLoad.Index].Value = true;
		}
	}
	//Снять все галочки
	private void ListDataUnchecked_Click(object sender, EventArgs e) {
		foreach(DataGridViewRow dr in ListTable.Rows) {
			dr.Cells[ListDataToLoad.Index].Value = false;
		}
	}
	//Убрать ресурсы
	protected override void Dispose(bool disposing) {
		// Disposes designer components before the base form releases its own resources.
		if(disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}
	//Создание элементов формы
	private void InitializeComponent() {
		ComponentResourceManager resources = new ComponentResourceManager(typeof(ImportDialog));
		tableLayoutPanel = new TableLayoutPanel();
		panelButtons = new Panel();
		ButtonImport = new Button();
		ButtonCancel = new Button();
		panelGrid = new Panel();
		ListTable = new DataGridView();
		ListDataToLoad = new DataGridViewCheckBoxColumn();
		toolStrip = new ToolStrip();
		ButtonFind = new ToolStripButton();
		ButtonCopyToFile = new ToolStripButton();
		ButtonCopy = new ToolStripSplitButton();
		MenuCopyWithFormat = new ToolStripMenuItem();
		ListDataToLoadSpare = new DataGridViewCheckBoxColumn();
		toolStripSeparator = new ToolStripSeparator();
		ButtonCheckAll = new ToolStripButton();
		ButtonUncheckAll = new ToolStripButton();
		tableLayoutPanel.SuspendLayout();
		panelButtons.SuspendLayout();
		panelGrid.SuspendLayout();
		((ISupportInitialize)ListTable).BeginInit();
		toolStrip.SuspendLayout();
		SuspendLayout();

		tableLayoutPanel.ColumnCount = 1;
		tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
		tableLayoutPanel.Controls.Add(panelButtons, 0, 1);
		tableLayoutPanel.Controls.Add(panelGrid, 0, 0);
		tableLayoutPanel.Dock = DockStyle.Fill;
		tableLayoutPanel.Location = new Point(0, 0);
		tableLayoutPanel.Name = ResourceStore.ResolveString(-415535620);
		tableLayoutPanel.RowCount = 2;
		tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
		tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 50f));
		tableLayoutPanel.Size = new Size(584, 262);
		tableLayoutPanel.TabIndex = 0;

		panelButtons.Controls.Add(ButtonImport);
		panelButtons.Controls.Add(ButtonCancel);
		panelButtons.Dock = DockStyle.Fill;
		panelButtons.Location = new Point(3, 215);
		panelButtons.Name = ResourceStore.ResolveString(-415535719);
		panelButtons.Size = new Size(578, 44);
		panelButtons.TabIndex = 0;

		ButtonImport.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		ButtonImport.Image = Images.Ok;
		ButtonImport.ImageAlign = ContentAlignment.MiddleLeft;
		ButtonImport.Location = new Point(370, 12);
		ButtonImport.Name = ResourceStore.ResolveString(-415536728);
		ButtonImport.Size = new Size(99, 23);
		ButtonImport.TabIndex = 1;
		ButtonImport.Text = UiText.ButtonImport;
		ButtonImport.UseVisualStyleBackColor = true;
		ButtonImport.Click += new EventHandler(CompleteImport);

		ButtonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
		ButtonCancel.DialogResult = DialogResult.Cancel;
		ButtonCancel.Image = Images.Cancel;
		ButtonCancel.ImageAlign = ContentAlignment.MiddleLeft;
		ButtonCancel.Location = new Point(475, 12);
		ButtonCancel.Name = ResourceStore.ResolveString(-415536895);
		ButtonCancel.Size = new Size(94, 23);
		ButtonCancel.TabIndex = 0;
		ButtonCancel.Text = UiText.ButtonCancel;
		ButtonCancel.UseVisualStyleBackColor = true;
		ButtonCancel.Click += (sender, e) => {
			DialogResult = DialogResult.Cancel;
			Close();
		};

		panelGrid.Controls.Add(ListTable);
		panelGrid.Controls.Add(toolStrip);
		panelGrid.Dock = DockStyle.Fill;
		panelGrid.Location = new Point(3, 3);
		panelGrid.Name = ResourceStore.ResolveString(-415535740);
		panelGrid.Size = new Size(578, 206);
		panelGrid.TabIndex = 1;

		ListTable.AllowUserToAddRows = false;
		ListTable.AllowUserToDeleteRows = false;
		ListTable.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
		ListTable.Columns.AddRange(new DataGridViewColumn[] { ListDataToLoad });
		ListTable.Dock = DockStyle.Fill;
		ListTable.Location = new Point(0, 25);
		ListTable.Name = ResourceStore.ResolveString(-415532988);
		ListTable.RowHeadersVisible = false;
		ListTable.Size = new Size(578, 181);
		ListTable.TabIndex = 1;
		ListTable.CellClick += new DataGridViewCellEventHandler(ListTable_CellClick);
		ListTable.KeyDown += new KeyEventHandler(DlgGridList_KeyDown);

		ListDataToLoad.HeaderText = UiText.LabelColumnToLoad;
		ListDataToLoad.Name = ResourceStore.ResolveString(-415532970);
		ListDataToLoad.Resizable = DataGridViewTriState.True;

		toolStrip.Items.AddRange(new ToolStripItem[] {
			ButtonCheckAll,
			ButtonUncheckAll,
			toolStripSeparator,
			ButtonFind,
			ButtonCopyToFile,
			ButtonCopy});
		toolStrip.Location = new Point(0, 0);
		toolStrip.Name = ResourceStore.ResolveString(-415535337);
		toolStrip.Size = new Size(578, 25);
		toolStrip.TabIndex = 0;
		toolStrip.Text = ResourceStore.ResolveString(-415535337);

		ButtonFind.Image = Images.Find();
		ButtonFind.ImageTransparentColor = Color.Transparent;
		ButtonFind.Name = ResourceStore.ResolveString(-415535154);
		ButtonFind.Size = new Size(62, 22);
		ButtonFind.Text = UiText.ButtonFind;
		ButtonFind.Click += (sender, e) => {
			ShowFinder();
		};

		ButtonCopyToFile.Image = Images.SaveFile;
		ButtonCopyToFile.ImageTransparentColor = Color.Transparent;
		ButtonCopyToFile.Name = ResourceStore.ResolveString(-415535143);
		ButtonCopyToFile.Size = new Size(110, 22);
		ButtonCopyToFile.Text = UiText.ButtonCopyToFile;
		ButtonCopyToFile.Click += new EventHandler(CopyToFileToolStripMenuItem_Click);

		ButtonCopy.DropDownItems.AddRange(new ToolStripItem[] { MenuCopyWithFormat });
		ButtonCopy.Image = Images.Copy();
		ButtonCopy.ImageTransparentColor = Color.Transparent;
		ButtonCopy.Name = ResourceStore.ResolveString(-415535125);
		ButtonCopy.Size = new Size(78, 22);
		ButtonCopy.Text = UiText.ButtonCopy;
		ButtonCopy.ButtonClick += new EventHandler(CopyToolStripMenuItem_Click);

		MenuCopyWithFormat.Name = ResourceStore.ResolveString(-415535115);
		MenuCopyWithFormat.Size = new Size(233, 22);
		MenuCopyWithFormat.Text = UiText.ButtonCopyWithFormat;
		MenuCopyWithFormat.Click += (sender, e) => {
			CopyToClipBoardWithFormat();
		};

		ListDataToLoadSpare.HeaderText = UiText.LabelColumnToLoad;
		ListDataToLoadSpare.Name = ResourceStore.ResolveString(-415532960);
		ListDataToLoadSpare.Resizable = DataGridViewTriState.True;

		toolStripSeparator.Name = ResourceStore.ResolveString(-415536204);
		toolStripSeparator.Size = new Size(6, 25);

		ButtonCheckAll.Image = Images.CheckAll;
		ButtonCheckAll.ImageTransparentColor = Color.Transparent;
		ButtonCheckAll.Name = ResourceStore.ResolveString(-415533054);
		ButtonCheckAll.Size = new Size(95, 22);
		ButtonCheckAll.Text = UiText.ButtonCheckAll;
		ButtonCheckAll.Click += new EventHandler(ListDataChecked_Click);

		ButtonUncheckAll.Image = Images.UncheckAll;
		ButtonUncheckAll.ImageTransparentColor = Color.Transparent;
		ButtonUncheckAll.Name = ResourceStore.ResolveString(-415533016);
		ButtonUncheckAll.Size = new Size(122, 22);
		ButtonUncheckAll.Text = UiText.ButtonUncheckAll;
		ButtonUncheckAll.Click += new EventHandler(ListDataUnchecked_Click);

		AcceptButton = ButtonImport;
		AutoScaleDimensions = new SizeF(6f, 13f);
		AutoScaleMode = AutoScaleMode.Font;
		CancelButton = ButtonCancel;
		ClientSize = new Size(584, 262);
		Controls.Add(tableLayoutPanel);
		Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
		MinimumSize = new Size(600, 300);
		Name = ResourceStore.ResolveString(-415532998);
		Text = UiText.EditorTitle;
		tableLayoutPanel.ResumeLayout(false);
		panelButtons.ResumeLayout(false);
		panelGrid.ResumeLayout(false);
		panelGrid.PerformLayout();
		((ISupportInitialize)ListTable).EndInit();
		toolStrip.ResumeLayout(false);
		toolStrip.PerformLayout();
		ResumeLayout(false);
	}

	#region вспомогательные классы для формы
	/// <summary>
	/// Обработчик получения счетчика
	/// </summary>
	private delegate CallResult NumberSource(LockRequest request);
	/// <summary>
	/// Вспомогательный класс со методами для обработки действий в зависимости от типа окна
	/// </summary>
	private sealed class RowRules
	{
		/// <summary>
		/// Обработчик проверки
		/// </summary>
		private Func<DataGridViewRow, string> _Checker;
		/// <summary>
		/// Обработчик замены
		/// </summary>
		private Func<DataGridViewRow, Nullable<int>, string> _Function;
		/// <summary>
		/// Таблица над строками колонки, по которой ведется соответствие
		/// </summary>
		private Dictionary<string, LookupItem> _DictTable;
		/// <summary>
		/// Колонка, по которой ведется соответствие
		/// </summary>
		private ImportField _DefaultColumn;
		/// <summary>
		/// Инициализировать экземпляр класса
		/// </summary>
		/// <param name="checker">Обработчик проверки строки</param>
		/// <param name="func">Обработчик загрузки строки</param>
		/// <param name="correspond">Таблица-справочник</param>
		/// <param name="defColumn">Колонка, по которой ведется соответствие в таблице-справочнике</param>
		public RowRules(
			Func<DataGridViewRow, string> checker,
			Func<DataGridViewRow, Nullable<int>, string> func,
			Dictionary<string, LookupItem> correspond, ImportField defColumn) {
			// checker may be null, which CheckFields treats as no row-level checks; func must be
			// set because DoRows calls it for every checked row.
			_Checker = checker;
			_Function = func;
			_DictTable = correspond;
			_DefaultColumn = defColumn;
		}
		/// <summary>
		/// Обработчик проверки
		/// </summary>
		public Func<DataGridViewRow, string> GetTextValidator() {
			// Returns the row checker that CheckFields runs after the column validators.
			return _Checker;
		}
		/// <summary>
		/// Обработчик замены
		/// </summary>
		public Func<DataGridViewRow, Nullable<int>, string> GetNumberValidator() {
			// Returns the row loader that DoRows calls with the row and the chosen parent id.
			return _Function;
		}
		/// <summary>
		/// Таблица над строками колонки, по которой ведется соответствие
		/// </summary>
		public Dictionary<string, LookupItem> GetLookupItems() {
			// Returns the dictionary of existing entries ImportFile uses to uncheck duplicates; it
			// may be null if loading failed.
			return _DictTable;
		}
		/// <summary>
		/// Колонка, по которой ведется соответствие
		/// </summary>
		public ImportField GetKeyColumn() {
			// Returns the field whose value is looked up in that dictionary.
			return _DefaultColumn;
		}
	}
	/// <summary>
	/// Класс для Combobox
	/// </summary>
	private sealed class LookupItem
	{
		/// <summary>
		/// Id
		/// </summary>
		private Nullable<int> _Id;
		/// <summary>
		/// Имя
		/// </summary>
		private string _Name;
		/// <summary>
		/// Инициализация
		/// </summary>
		/// <param name="id">ID</param>
		/// <param name="name">Имя</param>
		public LookupItem(Nullable<int> id, string name) {
			// A null Id means "no selection"; the private setters make an item fixed once built.
			Id = id;
			Name = name;
		}
		/// <summary>
		/// ID
		/// </summary>
		public Nullable<int> Id {
			get {
				return _Id;
			}
			private set {
				_Id = value;
			}
		}
		/// <summary>
		/// Имя
		/// </summary>
		public string Name {
			get {
				return _Name;
			}
			private set {
				_Name = value;
			}
		}
	}
	/// <summary>
	/// Описание колонки редактора
	/// </summary>
	private sealed class ColumnSpec
	{
		/// <summary>
		/// Заголовок
		/// </summary>
		private string _Header;
		/// <summary>
		/// Данные
		/// </summary>
		private object _Tag;
		/// <summary>
		/// Функция выбора значения по идентификатору
		/// </summary>
		private Func<Nullable<int>, LookupItem> _CreateDefaultValueFromList;
		/// <summary>
		/// Обработчик проверки
		/// </summary>
		private Func<string, string, string> _Checker;
		/// <summary>
		/// Тип ячейки
		/// </summary>
		private ColumnKind _Type;
		/// <summary>
		/// Максимальная длина
		/// </summary>
		private int _MaxLen;
		/// <summary>
		/// Колонка соответствия
		/// </summary>
		private ImportField _BudgetFileColumn;
		/// <summary>
		/// Обработчик создания значения по умолчанию
		/// </summary>
		private Func<string> _CreateDefaultValueFromString;
		/// <summary>
		/// Данные для Combobox
		/// </summary>
		private IList<LookupItem> _Lists;
		/// <summary>
		/// Колонка для таблицы
		/// </summary>
		private DataGridViewColumn _DataGridViewColumn;
		/// <summary>
		/// Таблица для сопоставления в таблице-справочнике
		/// </summary>
		private Dictionary<string, LookupItem> _Dictionary;
		/// <summary>
		/// Конструктор 
		/// </summary>
		/// <param name="header">Заголовок</param>
		/// <param name="tag">Теги</param>
		/// <param name="create">Обработчик выбора значения</param>
		/// <param name="checker">Обработчик проверки</param>
		/// <param name="type">Тип ячейки</param>
		/// <param name="maxLen">Максимальная длина</param>
		/// <param name="column">Колонка</param>
		public ColumnSpec(string header, object tag,
			Func<Nullable<int>, LookupItem> create,  Func<string, string, string> checker, 
			ColumnKind type, int maxLen, ImportField column) {
			// The base constructor; each overload chains here and then sets one extra member, so a
			// spec has at most one of a default factory, a lookup dictionary or a choice list.
			_Header = header;
			_Tag = tag;
			_CreateDefaultValueFromList = create;
			_Checker = checker;
			_Type = type;
			_MaxLen = maxLen;
			_BudgetFileColumn = column;
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="createS">Обработчик получения значения для ячейки, если она не указана</param>
		public ColumnSpec(string header, object tag,
			Func<Nullable<int>, LookupItem> create, Func<string, string, string> checker,
			ColumnKind type, int maxLen, ImportField column, Func<string> createS):
			this(header, tag, create, checker, type, maxLen, column){
				_CreateDefaultValueFromString = createS;
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="correlace">Таблица-справочник</param>
		public ColumnSpec(string header, object tag,
			Func<Nullable<int>, LookupItem> create, Func<string, string, string> checker,
			ColumnKind type, int maxLen, ImportField column, 
			Dictionary<string, LookupItem> correlace) : 
			this(header, tag, create, checker, type, maxLen, column) {
				_Dictionary = correlace;
		}
		/// <summary>
		/// Конструктор
		/// </summary>
		/// <param name="lists">Данные для Combobox</param>
		public ColumnSpec(string header, object tag,
			Func<Nullable<int>, LookupItem> create, Func<string, string, string> checker,
			ColumnKind type, int maxLen, ImportField column,
			IList<LookupItem> lists) :
			this(header, tag, create, checker, type, maxLen, column)
		{
			_Lists = lists;
		}
		/// <summary>
		/// Заголовок
		/// </summary>
		public string GetHeader() {
			return _Header;
		}
		/// <summary>
		/// Данные
		/// </summary>
		public object GetDefaultValue() {
			return _Tag;
		}
		/// <summary>
		/// Функция выбора значения по идентификатору
		/// </summary>
		public Func<Nullable<int>, LookupItem> GetIdResolver() {
			// Returns the picker that ListTable_CellClick invokes with the cell's current id.
			return _CreateDefaultValueFromList;
		}
		/// <summary>
		/// Обработчик проверки
		/// </summary>
		public Func<string, string, string> GetValidator() {
			// Returns a validator taking (value, header) and giving an error text or null.
			return _Checker;
		}
		/// <summary>
		/// Тип ячейки
		/// </summary>
		public ColumnKind GetKind() {
			return _Type;
		}
		/// <summary>
		/// Максимальная длина
		/// </summary>
		public int GetMaxLength() {
			// A negative value means no length limit, both in InitTable and in ImportFile's
			// truncation.
			return _MaxLen;
		}
		/// <summary>
		/// Колонка соответствия
		/// </summary>
		public ImportField GetKey() {
			return _BudgetFileColumn;
		}
		/// <summary>
		/// Обработчик создания значения по умолчанию
		/// </summary>
		public Func<string> GetDefaultValueFactory() {
			// Returns the factory ImportFile calls when a row's file has no value for this field.
			return _CreateDefaultValueFromString;
		}
		/// <summary>
		/// Данные для Combobox
		/// </summary>
		public IList<LookupItem> GetChoices() {
			return _Lists;
		}
		/// <summary>
		/// Колонка для таблицы
		/// </summary>
		public DataGridViewColumn GetColumn() {
			// Stays null until InitTable calls SetColumn, so row reads need InitTable to have run.
			return _DataGridViewColumn;
		}
		/// <summary>
		/// Задать колонку для таблицы
		/// </summary>
		public void SetColumn(DataGridViewColumn column) {
			_DataGridViewColumn = column;
		}
		/// <summary>
		/// Таблица для сопоставления в таблице-справочнике
		/// </summary>
		public Dictionary<string, LookupItem> GetLookup() {
			// Returns the name-to-item dictionary used to turn file text into ids for lookup
			// columns.
			return _Dictionary;
		}
	}
	#endregion
}
