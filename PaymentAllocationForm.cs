/*
 * A modal grid dialog for document lines that works in three modes. Each mode is started by a
 * static method that builds the form, calls exactly one loader, shows it and then reads back a
 * field. TryEditSelection calls LoadSelection, which sets formLoading, and afterwards reads
 * TransfersSaved. PickEntries calls loadProducts and SelectEntries calls loadEntries, and both
 * read newTransfers. formLoading steers btnSendPackage_Click and grdVwClnRecords_CellClick between
 * saving a date-and-site schedule for existing transfers and building, saving or returning new
 * lines. For new lines, lookup IDs travel on the ProductRecord in each row's Tag, and two recalc
 * methods guarded by updatingAmounts keep price, quantity and total consistent.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using TortaRo.Common;

/// <summary>
/// Окошко пакетного ввода позиций документа
/// </summary>
public sealed class PaymentAllocationForm : Form
{
    /// <summary>
    /// Если не пусто, то допускаются только источники с этими ID
    /// </summary>
    private HashSet<int> reglIDs;

    /// <summary>
    /// Позиции, предназначенные для загрузки
    /// </summary>
    private ProductRecord[] records;

    /// <summary>
    /// Результат работы окна
    /// </summary>
    private ExtendedRecord2[] newTransfers;

    /// <summary>
    /// Документ, для которого открыто окно
    /// </summary>
    private DocumentHeader record_pb;

    /// <summary>
    /// Ранее сохраненные позиции (режим распределения)
    /// </summary>
    private ExtendedRecord2[] oldTransfers;

    /// <summary>
    /// Источники (режим распределения)
    /// </summary>
    private NestedGraphRecord sources;

    /// <summary>
    /// Распределение удачно записалось в базу
    /// </summary>
    private bool TransfersSaved;

    /// <summary>
    /// Lookup columns that formatMinorTable creates and inserts in place of hidden designer
    /// columns. Their cells show display names only; the matching IDs live on the row's
    /// ProductRecord.
    /// </summary>
    private AutoSizeTextColumn sourceColumn;
    private AutoSizeTextColumn paymentColumn;
    private AutoSizeTextColumn objectColumn;
    private AutoSizeTextColumn profitColumn;
    /// <summary>
    /// Editable flag column that formatMinorTable places at grid position 1. The loaders fill it
    /// from GetIsActive or IsTaxable, and btnSendPackage_Click casts its value to bool, so every
    /// new-line row must hold a bool here.
    /// </summary>
    private DataGridViewCheckBoxColumn checkColumn;

    /// <summary>
    /// Справочники для поиска по ключу
    /// </summary>
    private NestedGraphRecord sourcesData;
    /// <summary>
    /// Directories set only by loadProducts. Each may be null when PickEntries did not fetch it,
    /// and in that case its cache is never created.
    /// </summary>
    private ViewSchema paymentsData;
    private ItemSource objectsData;
    private SchemaTable profitsData;

    /// <summary>
    /// Кэширование по ключу
    /// </summary>
    private Dictionary<string, TableDefinition3> caheSource;
    /// <summary>
    /// Caches keyed by each directory item's own code string. They stay null in loadEntries mode,
    /// where the get and set helpers below return null or do nothing.
    /// </summary>
    private Dictionary<string, AccountChoice> cachePayment;
    private Dictionary<string, ReportRow> cacheObject;
    private Dictionary<string, ItemDetails> cacheProfit;

    /// <summary>
    /// Документ является доходом
    /// </summary>
    private bool isIncome;

    /// <summary>
    /// Site combo column, created only by LoadSelection from sitesItems. Its cell value is the int
    /// ID that is later cast directly when a ScheduleEntry is built.
    /// </summary>
    private DataGridViewComboBoxColumn siteColumn;
    /// <summary>
    /// Must be assigned before LoadSelection runs. That method adds these items to siteColumn and
    /// defaults each row to the Id of element 0, so an empty array fails there.
    /// </summary>
    private NamedItem[] sitesItems;

    /// <summary>
    /// Категория по умолчанию, если своя не найдена
    /// </summary>
    private string profitName;
    /// <summary>
    /// Fallback profit ID paired with profitName. A row whose profit is unmatched or cleared gets
    /// both values, so its rank is never left unset.
    /// </summary>
    private int profitID;

    /// <summary>
    /// Окно открыто для выбора позиций без записи в базу
    /// </summary>
    private bool selectionMode;

    /// <summary>
    /// Показываем колонку с датой
    /// </summary>
    private bool useCalendar;

    /// <summary>
    /// true - диапазон дат в пределах месяца; false - в пределах года
    /// </summary>
    private bool calVar;

    /// <summary>
    /// Any date inside the wanted period. formatMinorTable uses only its year, and also its month
    /// when calVar is true.
    /// </summary>
    private DateTime calFirstDayDate;
    /// <summary>
    /// Created only when formatMinorTable receives true, which only loadProducts passes.
    /// loadEntries never writes to this column.
    /// </summary>
    private DataGridViewTextBoxColumn taxIDCloumn;

    /// <summary>
    /// Идет пересчет сумм, повторно не пересчитываем
    /// </summary>
    private bool updatingAmounts;

    private IContainer components;
    private ToolStrip toolStrip1;
    private TableLayoutPanel tableLayoutPanel1;
    private DataGridView grdVwClnRecords;
    private Panel pnlButtons;
    private Button btnCancel;
    private Button btnSendPackage;
    private ToolStripButton btnFind;
    private ToolStripButton btnCopy;
    private ToolStripSplitButton btnExport;
    private ToolStripMenuItem mnuExportAll;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripButton btnSelectAll;
    private ToolStripButton btnDeselectAll;
    private DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn7;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn8;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn9;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn10;
    private DataGridViewTextBoxColumn dataGridViewTextBoxColumn11;
    private CalendarColumn calendarColumn1;
    /// <summary>
    /// Grid column 0, which every mode reads as the row's tick. In loadProducts rows it starts
    /// empty, so nothing is sent until the user ticks a row.
    /// </summary>
    private DataGridViewCheckBoxColumn clnSelected;
    /// <summary>
    /// Calendar column. It is visible in distribution mode, where each row needs a DateTime to be
    /// saved, and in new-line modes only when useCalendar is set.
    /// </summary>
    private CalendarColumn clnDate;
    /// <summary>
    /// Yes/no text that is shown only in distribution mode; formatMinorTable hides these columns
    /// for new lines.
    /// </summary>
    private DataGridViewTextBoxColumn clnHidden;
    private DataGridViewTextBoxColumn clnFlagged;
    /// <summary>
    /// In distribution mode this column shows the transfer's title as text. In new-line modes it is
    /// hidden and sourceColumn takes its position.
    /// </summary>
    private DataGridViewTextBoxColumn clnSource;
    /// <summary>
    /// Read-only by design. formatMinorTable makes price, quantity and total editable for new
    /// lines, while distribution mode leaves them as read-only text.
    /// </summary>
    private DataGridViewTextBoxColumn clnPrice;
    private DataGridViewTextBoxColumn clnQuantity;
    private DataGridViewTextBoxColumn clnTotal;
    private DataGridViewTextBoxColumn clnProfit;
    private DataGridViewTextBoxColumn clnAccount;
    private DataGridViewTextBoxColumn clnReference;
    private DataGridViewTextBoxColumn clnObject;
    private DataGridViewTextBoxColumn clnDetails;
    /// <summary>
    /// Filled in distribution mode from the registered source found by the transfer's version;
    /// hidden for new lines.
    /// </summary>
    private DataGridViewTextBoxColumn clnFormat;
    private DataGridViewTextBoxColumn clnPrefix;
    private DataGridViewTextBoxColumn clnComment;

    /// <summary>
    /// true - режим распределения сохраненных позиций; false - ввод новых позиций
    /// </summary>
    private bool formLoading = true;

    /// <summary>
    /// Кэширование, ключем служит ID
    /// </summary>
    private Dictionary<int, TableDefinition3> cachedRegSources = new Dictionary<int, TableDefinition3>();

    /// <summary>
    /// Нажата служебная клавиша - символ не проверяем
    /// </summary>
    private bool KeyInputCell = true;

    /// <summary>
    /// Builds only the designer grid. One of the loaders must run before ShowDialog, because
    /// columns such as checkColumn and siteColumn, and the event hooks for amounts, are added
    /// there.
    /// </summary>
    public PaymentAllocationForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Процедура переиндексации для cachedRegSources
    /// </summary>
    private void rescanPackageSourceData(CategoryNode3 myTmpSources)
    {
        // Walks nested nodes depth-first, handling child nodes before this node's own items, and
        // keys each registered source by GetIdentifier. A later duplicate key overwrites an
        // earlier one.
        foreach (CategoryNode3 srcByUser2 in myTmpSources.GetChildren10())
        {
            rescanPackageSourceData(srcByUser2);
        }
        foreach (TableDefinition3 srcByUser in myTmpSources.GetItems())
        {
            cachedRegSources[srcByUser.GetIdentifier()] = srcByUser;
        }
    }

    /// <summary>
    /// Подготовка кэша источников
    /// </summary>
    private void rescanData(CategoryNode3[] nodes, TableDefinition3[] Sources)
    {
        // Items with an empty expression are skipped because they could never match. On duplicate
        // keys the last item scanned wins. A level's items are stored before its child nodes are
        // visited, so a nested item overrides a same-keyed item above it. caheSource must already
        // exist; loadProducts creates it before calling.
        if (Sources != null)
        {
            foreach (TableDefinition3 refSourceItm in Sources)
            {
                if (!string.IsNullOrEmpty(refSourceItm.GetExpression()))
                {
                    caheSource[refSourceItm.GetExpression()] = refSourceItm;
                }
            }
        }
        if (nodes != null)
        {
            foreach (CategoryNode3 node in nodes)
            {
                rescanData(node.GetChildren10(), node.GetItems());
            }
        }
    }

    /// <summary>
    /// Подготовка кэша платежей
    /// </summary>
    private void rescanData(NavigationNode[] nodes, AccountChoice[] payments)
    {
        // Same walk for payments, keyed by GetCode. cachePayment must be created before the call.
        if (payments != null)
        {
            foreach (AccountChoice refPaymentsItm in payments)
            {
                if (!string.IsNullOrEmpty(refPaymentsItm.GetCode()))
                {
                    cachePayment[refPaymentsItm.GetCode()] = refPaymentsItm;
                }
            }
        }
        if (nodes != null)
        {
            foreach (NavigationNode node in nodes)
            {
                rescanData(node.GetChildren8(), node.GetItems());
            }
        }
    }

    /// <summary>
    /// Подготовка кэша объектов
    /// </summary>
    private void rescanData(TreeNode2[] nodes, ReportRow[] objs)
    {
        // Same walk for objects, keyed by GetNotes. Empty notes are skipped, and deeper items
        // override items above them that share a key.
        if (objs != null)
        {
            foreach (ReportRow refObjItm in objs)
            {
                if (!string.IsNullOrEmpty(refObjItm.GetNotes()))
                {
                    cacheObject[refObjItm.GetNotes()] = refObjItm;
                }
            }
        }
        if (nodes != null)
        {
            foreach (TreeNode2 node in nodes)
            {
                rescanData(node.GetChildren3(), node.GetAttachments());
            }
        }
    }

    /// <summary>
    /// Подготовка кэша прибылей
    /// </summary>
    private void rescanData(ReportNode[] nodes, ItemDetails[] profs)
    {
        // Same walk for profits, keyed by GetNote, with the same skip and override rules.
        if (profs != null)
        {
            foreach (ItemDetails refProfitItm in profs)
            {
                if (!string.IsNullOrEmpty(refProfitItm.GetNote()))
                {
                    cacheProfit[refProfitItm.GetNote()] = refProfitItm;
                }
            }
        }
        if (nodes != null)
        {
            foreach (ReportNode node in nodes)
            {
                rescanData(node.GetChildren11(), node.GetItems());
            }
        }
    }

    /// <summary>
    /// Проставленяем новое значение
    /// </summary>
    /// <param name="argKeyDate"></param>
    /// <param name="argRefSource"></param>
    private void setItemToSourceCache(string argKeyDate, TableDefinition3 argRefSource)
    {
        // Empty keys are ignored, and the call does nothing while the cache is null, as in
        // loadEntries mode. Otherwise an existing entry under the same key is replaced.
        if (string.IsNullOrEmpty(argKeyDate)) return;
        if (caheSource == null) return;
        caheSource[argKeyDate] = argRefSource;
    }

    /// <summary>
    /// Проставленяем новое значение
    /// </summary>
    /// <param name="argKeyDate"></param>
    /// <param name="argPayment"></param>
    private void setItemToPaymentCache(string argKeyDate, AccountChoice argPayment)
    {
        // Same rules as the source setter: an empty key or a missing cache leaves everything
        // unchanged.
        if (string.IsNullOrEmpty(argKeyDate)) return;
        if (cachePayment == null) return;
        cachePayment[argKeyDate] = argPayment;
    }

    /// <summary>
    /// Проставленяем новое значение
    /// </summary>
    /// <param name="argKeyDate"></param>
    /// <param name="argObject"></param>
    private void setItemToObjectCache(string argKeyDate, ReportRow argObject)
    {
        // Same rules as the other setters, applied to the object cache.
        if (string.IsNullOrEmpty(argKeyDate)) return;
        if (cacheObject == null) return;
        cacheObject[argKeyDate] = argObject;
    }

    /// <summary>
    /// Проставленяем новое значение
    /// </summary>
    /// <param name="argKeyDate"></param>
    /// <param name="argProfit"></param>
    private void setItemToProfitCache(string argKeyDate, ItemDetails argProfit)
    {
        // Same rules as the other setters, applied to the profit cache.
        if (string.IsNullOrEmpty(argKeyDate)) return;
        if (cacheProfit == null) return;
        cacheProfit[argKeyDate] = argProfit;
    }

    /// <summary>
    /// Поиск в кэше по ключу
    /// </summary>
    private TableDefinition3 getItemFromSourceCache(string argKey)
    {
        // Returns null for an empty key, for a cache that was never built and for an absent key,
        // so callers treat all three as no match. TryGetValue leaves found null on a miss.
        if (string.IsNullOrEmpty(argKey)) return null;
        if (caheSource == null) return null;
        TableDefinition3 found = null;
        caheSource.TryGetValue(argKey, out found);
        return found;
    }

    /// <summary>
    /// Поиск в кэше по ключу
    /// </summary>
    private AccountChoice getItemFromPaymentCache(string argKey)
    {
        // Payment lookup with the same null rules; loadProducts then leaves the payment cell empty
        // and the ID null.
        if (string.IsNullOrEmpty(argKey)) return null;
        if (cachePayment == null) return null;
        AccountChoice found = null;
        cachePayment.TryGetValue(argKey, out found);
        return found;
    }

    /// <summary>
    /// Поиск в кэше по ключу
    /// </summary>
    private ReportRow getItemFromObjectCache(string argKey)
    {
        // Object lookup with the same null rules.
        if (string.IsNullOrEmpty(argKey)) return null;
        if (cacheObject == null) return null;
        ReportRow found = null;
        cacheObject.TryGetValue(argKey, out found);
        return found;
    }

    /// <summary>
    /// Поиск в кэше по ключу
    /// </summary>
    private ItemDetails getItemFromProfitCache(string argKey)
    {
        // Profit lookup with the same null rules; on a miss loadProducts falls back to the default
        // profit.
        if (string.IsNullOrEmpty(argKey)) return null;
        if (cacheProfit == null) return null;
        ItemDetails found = null;
        cacheProfit.TryGetValue(argKey, out found);
        return found;
    }

    /// <summary>
    /// Включаем в выборку, только подходящие под этот вид
    /// </summary>
    /// <param name="argAwc"></param>
    /// <returns></returns>
    private bool isSourceAllowed(NodeBase argAwc)
    {
        // Nodes that are not TableDefinition3 are rejected outright. The same method is passed to
        // the source picker as its filter, so loading and picking apply one rule.
        TableDefinition3 tmpVar = argAwc as TableDefinition3;
        if (tmpVar == null) return false;

        // A non-null reglIDs decides on its own and skips the direction test, so a non-null empty
        // set admits no source at all.
        if (reglIDs != null)
        {
            return reglIDs.Contains(tmpVar.GetId());
        }
        // An Expenditure source passes only for an expense document, and a source of any other
        // direction passes only for an income document. For example, with isIncome true an
        // Expenditure source returns false.
        if (PayDirectionConverter.ToPayDirection(tmpVar.GetLevel()) == FMAPayDirection.Expenditure)
        {
            if (isIncome) return false;
            else return true;
        }
        else
        {
            if (isIncome) return true;
            else return false;
        }
    }

    /// <summary>
    /// Настройки для подготовки окна
    /// </summary>
    /// <param name="argShowReference">Показывать колонку с кодом позиции</param>
    private void formatMinorTable(bool argShowReference)
    {
        // Reconfigures the designer grid for new-line entry. Both loadProducts and loadEntries
        // call it once before adding rows, because their row loops write into the columns it
        // creates.
        clnSelected.HeaderText = UiText.NewLinesSelectedHeader();
        // Only loadEntries ever sets useCalendar, so loadProducts always hides the date column.
        if (!useCalendar)
        {
            clnDate.Visible = false;
        }
        else
        {
            clnDate.Visible = true;
            // Month variant: the range runs from the 1st of calFirstDayDate's month to the day
            // before the next month's 1st. For any February day of a leap year, the maximum is
            // therefore the 29th.
            if (calVar)
            {
                DateTime firstDay = new DateTime(calFirstDayDate.Year, calFirstDayDate.Month, 1);
                clnDate.SetMinimumDate(firstDay);
                clnDate.SetMaximumDate(firstDay.AddMonths(1).AddDays(-1d));
            }
            else
            {
                // Year variant: the range runs from 1 January to 31 December of calFirstDayDate's
                // year, and only this variant marks the date as required.
                DateTime firstDay = new DateTime(calFirstDayDate.Year, 1, 1);
                clnDate.SetMinimumDate(firstDay);
                clnDate.SetMaximumDate(firstDay.AddYears(1).AddDays(-1d));
                clnDate.SetIsRequired(true);
            }
        }
        // The hidden and flag columns only matter for saved transfers, so they are hidden for new
        // lines.
        clnHidden.Visible = false;
        clnFlagged.Visible = false;
        // Reference and details become editable, with the same 100-character limit that the
        // loaders apply through Utilities.Truncate.
        clnReference.ReadOnly = false;
        clnReference.MaxInputLength = 100;
        clnDetails.ReadOnly = false;
        clnDetails.MaxInputLength = 100;

        checkColumn = new DataGridViewCheckBoxColumn();
        checkColumn.HeaderText = UiText.FlaggedHeader();
        checkColumn.Name = ResourceStore.ResolveString(-415556658);
        checkColumn.ReadOnly = false;
        // Inserted at index 1, right after the tick column. If the code column below is added, it
        // also goes to index 1 and pushes this column to index 2.
        grdVwClnRecords.Columns.Insert(1, checkColumn);
        // Only loadProducts passes true. ProductRecord.GetReference values go into this read-only
        // column.
        if (argShowReference)
        {
            taxIDCloumn = new DataGridViewTextBoxColumn();
            taxIDCloumn.HeaderText = UiText.ItemCodeHeader();
            taxIDCloumn.Name = ResourceStore.ResolveString(-415556656);
            taxIDCloumn.ReadOnly = true;
            grdVwClnRecords.Columns.Insert(1, taxIDCloumn);
        }

        // Each lookup column is inserted at the current index of its designer counterpart, which
        // shifts that counterpart one place to the right. The counterpart is then hidden, so the
        // new column takes its visual place. The code always uses .Index on the column objects,
        // and .Index follows these shifts.
        sourceColumn = new AutoSizeTextColumn();
        sourceColumn.HeaderText = UiText.FmaHeader();
        sourceColumn.Name = ResourceStore.ResolveString(-415539227);
        sourceColumn.ReadOnly = true;
        sourceColumn.SetButtonWidth(20);
        grdVwClnRecords.Columns.Insert(clnSource.Index, sourceColumn);
        clnSource.Visible = false;

        // New DataGridViewCellStyle objects replace the designer defaults. Price and quantity
        // share the format from GetNumberFormat(true), and the total uses GetNumberFormat(false).
        clnPrice.ReadOnly = false;
        clnPrice.DefaultCellStyle = new DataGridViewCellStyle();
        clnPrice.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(true);
        clnQuantity.ReadOnly = false;
        clnQuantity.DefaultCellStyle = new DataGridViewCellStyle();
        clnQuantity.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(true);
        clnTotal.ReadOnly = false;
        clnTotal.DefaultCellStyle = new DataGridViewCellStyle();
        clnTotal.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);

        paymentColumn = new AutoSizeTextColumn();
        paymentColumn.HeaderText = UiText.ContractorHeader();
        paymentColumn.Name = ResourceStore.ResolveString(-415535486);
        paymentColumn.ReadOnly = true;
        paymentColumn.SetButtonWidth(20);
        grdVwClnRecords.Columns.Insert(clnAccount.Index, paymentColumn);
        clnAccount.Visible = false;

        objectColumn = new AutoSizeTextColumn();
        objectColumn.HeaderText = UiText.ObjectHeader();
        objectColumn.Name = ResourceStore.ResolveString(-415544791);
        objectColumn.ReadOnly = true;
        objectColumn.SetButtonWidth(20);
        grdVwClnRecords.Columns.Insert(clnObject.Index, objectColumn);
        clnObject.Visible = false;

        profitColumn = new AutoSizeTextColumn();
        profitColumn.HeaderText = UiText.AccountHeader();
        profitColumn.Name = ResourceStore.ResolveString(-415556611);
        profitColumn.ReadOnly = true;
        profitColumn.SetButtonWidth(20);
        grdVwClnRecords.Columns.Insert(clnProfit.Index, profitColumn);
        clnProfit.Visible = false;

        clnFormat.Visible = false;
        clnPrefix.Visible = false;
        // Comments become editable up to 1024 characters, the same length the loaders truncate to.
        clnComment.ReadOnly = false;
        clnComment.MaxInputLength = 1024;
    }

    /// <summary>
    /// Загрузка новых позиций из списка
    /// </summary>
    private void loadProducts(bool argIsIncome, ProductRecord[] argRecords, DocumentHeader argCatrecord,
        NestedGraphRecord argSources, ViewSchema argPayments, ItemSource argObjects,
        SchemaTable argProfits, string argProfitName, int argProfitID)
    {
        // Clearing formLoading routes button clicks and cell clicks to the new-line branches. All
        // arguments are stored before anything that reads them runs.
        formLoading = false;
        records = argRecords;
        record_pb = argCatrecord;
        isIncome = argIsIncome;
        sourcesData = argSources;
        paymentsData = argPayments;
        objectsData = argObjects;
        profitsData = argProfits;
        profitName = argProfitName;
        profitID = argProfitID;
        Text = UiText.AllocationNewLinesTitle();
        btnSendPackage.Text = UiText.AddSelectedButtonText();
        // A cache is built only for a directory that PickEntries actually fetched. For a null
        // directory the cache stays null, and every lookup in that column misses.
        if (sourcesData != null)
        {
            caheSource = new Dictionary<string, TableDefinition3>();
            rescanData(sourcesData.GetLinks(), sourcesData.GetChildren());
        }
        if (paymentsData != null)
        {
            cachePayment = new Dictionary<string, AccountChoice>();
            rescanData(paymentsData.GetViewRelations(), paymentsData.GetViewColumns());
        }
        if (objectsData != null)
        {
            cacheObject = new Dictionary<string, ReportRow>();
            rescanData(objectsData.GetTreeNodes(), objectsData.GetRows());
        }
        if (profitsData != null)
        {
            cacheProfit = new Dictionary<string, ItemDetails>();
            rescanData(profitsData.GetTables(), profitsData.GetColumns());
        }
        // Must come before the row loop, which writes into checkColumn, taxIDCloumn and the four
        // lookup columns created here.
        formatMinorTable(true);

        // Each product becomes one row. Its name, category, description and tag are matched
        // against the four caches. Each hit shows the item's display text and stores its ID back
        // on the product: the source through SetMinQuantity, the payment through SetMaxQuantity,
        // the object through SetReorderLevel and the profit through SetRank. These setters carry
        // the IDs until btnSendPackage_Click reads them.
        foreach (ProductRecord product in records)
        {
            // clnSelected is left null in these rows, so nothing is sent until the user ticks a
            // row.
            int destrRow = grdVwClnRecords.Rows.Add();
            DataGridViewRow tRow = grdVwClnRecords.Rows[destrRow];
            tRow.Cells[clnReference.Index].Value = Utilities.Truncate(product.GetCode(), 100);
            tRow.Cells[clnDetails.Index].Value = Utilities.Truncate(product.GetUnit(), 100);
            tRow.Cells[checkColumn.Index].Value = product.GetIsActive();
            tRow.Cells[taxIDCloumn.Index].Value = product.GetReference();

            TableDefinition3 refSource = getItemFromSourceCache(product.GetName());
            // A cache hit must also pass isSourceAllowed; otherwise the source ID is cleared.
            // btnSendPackage_Click then refuses any ticked row that has no source.
            if (refSource != null && isSourceAllowed(refSource))
            {
                tRow.Cells[sourceColumn.Index].Value = refSource.GetName();
                product.SetMinQuantity(refSource.GetId());
            }
            else
            {
                tRow.Cells[sourceColumn.Index].Value = string.Empty;
                product.SetMinQuantity(null);
            }

            AccountChoice refPayment = getItemFromPaymentCache(product.GetCategory());
            if (refPayment != null)
            {
                tRow.Cells[paymentColumn.Index].Value = refPayment.GetName();
                product.SetMaxQuantity(refPayment.GetId());
            }
            else
            {
                tRow.Cells[paymentColumn.Index].Value = string.Empty;
                product.SetMaxQuantity(null);
            }

            ReportRow refObject = getItemFromObjectCache(product.GetDescription());
            if (refObject != null)
            {
                tRow.Cells[objectColumn.Index].Value = refObject.GetTitle();
                product.SetReorderLevel(refObject.GetId());
            }
            else
            {
                tRow.Cells[objectColumn.Index].Value = string.Empty;
                product.SetReorderLevel(null);
            }

            // An unmatched profit falls back to the default profitName and profitID, so unlike the
            // other lookups it is never left empty.
            ItemDetails refProfit = getItemFromProfitCache(product.GetTag());
            if (refProfit != null)
            {
                tRow.Cells[profitColumn.Index].Value = refProfit.GetLabel();
                product.SetRank(refProfit.GetNumber());
            }
            else
            {
                tRow.Cells[profitColumn.Index].Value = profitName;
                product.SetRank(profitID);
            }

            tRow.Cells[clnComment.Index].Value = Utilities.Truncate(product.GetNotes(), 1024);

            // GetPrice, GetCost and GetDiscount supply price, quantity and total. Negative values
            // are clamped to zero before the branch below.
            decimal price = product.GetPrice();
            decimal quantity = product.GetCost();
            decimal total = product.GetDiscount();
            if (price < 0m) price = 0m;
            if (quantity < 0m) quantity = 0m;
            if (total < 0m) total = 0m;
            // With a zero price or zero quantity, the row is rebuilt from the total: a total of
            // 150 with price 0 and quantity 3 gives price 150 and quantity 1. Otherwise the
            // incoming total is ignored and recomputed; for example, price 12.5 by quantity 4
            // gives 50.
            if (price == 0m || quantity == 0m)
            {
                tRow.Cells[clnTotal.Index].Value = total;
                // The handlers are not subscribed yet, so the recalc methods are called directly
                // rather than through CellValueChanged.
                recalcFromTotal(tRow);
            }
            else
            {
                tRow.Cells[clnPrice.Index].Value = price;
                tRow.Cells[clnQuantity.Index].Value = quantity;
                recalcTotal(tRow);
            }
            // CellClick and btnSendPackage_Click cast this Tag to ProductRecord and skip rows
            // whose Tag is not one.
            tRow.Tag = product;
        }
        // Subscribed only after all rows exist, so filling the grid does not trigger validation or
        // recalculation. LoadSelection never subscribes these handlers, so saved-transfer rows
        // have no amount editing.
        grdVwClnRecords.EditingControlShowing += grdVwClnRecords_EditingControlShowing;
        grdVwClnRecords.CellValidating += grdVwClnRecords_CellValidating;
        grdVwClnRecords.CellValueChanged += grdVwClnRecords_CellValueChanged;
    }

    /// <summary>
    /// Only the three amount columns are checked. Text that AppContext.TryParseDecimal rejects
    /// cancels the commit and keeps the cell in edit with an error text; a later valid value clears
    /// the error.
    /// </summary>
    private void grdVwClnRecords_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
    {
        if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
        if (e.ColumnIndex == clnPrice.Index || e.ColumnIndex == clnQuantity.Index || e.ColumnIndex == clnTotal.Index)
        {
            object cellValue = e.FormattedValue;
            string text = cellValue.ToString();
            decimal parsed = 0m;
            if (!AppContext.TryParseDecimal(text, out parsed))
            {
                e.Cancel = true;
                grdVwClnRecords.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = UiText.InvalidDecimalCellError();
                return;
            }
            grdVwClnRecords.Rows[e.RowIndex].Cells[e.ColumnIndex].ErrorText = null;
        }
    }

    /// <summary>
    /// Сумма = цена * количество
    /// </summary>
    private void recalcTotal(DataGridViewRow row)
    {
        // Returns without touching the total while another recalculation is running, or when price
        // or quantity is null or does not parse.
        if (updatingAmounts) return;
        decimal price = 0m;
        decimal quantity = 0m;
        decimal total = 0m;
        object priceValue = row.Cells[clnPrice.Index].Value;
        if (priceValue == null) return;
        if (!AppContext.TryParseDecimal(priceValue.ToString(), out price)) return;
        object quantityValue = row.Cells[clnQuantity.Index].Value;
        if (quantityValue == null) return;
        if (!AppContext.TryParseDecimal(quantityValue.ToString(), out quantity)) return;
        // Decimal multiplication throws OverflowException beyond decimal's range, for example 1e15
        // times 1e15. In that case the total keeps its old value and only shows an error text.
        try
        {
            total = price * quantity;
        }
        catch (OverflowException)
        {
            row.Cells[clnTotal.Index].ErrorText = UiText.AmountOverflowError();
            return;
        }
        // The flag is raised around the write so that the CellValueChanged it fires on the total
        // column reaches recalcFromTotal, which returns at once. Without the flag, the new total
        // would reset price to itself and quantity to 1.
        updatingAmounts = true;
        row.Cells[clnTotal.Index].Value = total;
        row.Cells[clnTotal.Index].ErrorText = null;
        updatingAmounts = false;
    }

    /// <summary>
    /// Цена = сумма, количество = 1
    /// </summary>
    private void recalcFromTotal(DataGridViewRow row)
    {
        // Uses the same guard as recalcTotal. A parsed total T becomes price T and quantity 1; for
        // example, 150 gives 150 by 1. Price and quantity keep their values if the total cell is
        // null or does not parse.
        if (updatingAmounts) return;
        decimal total = 0m;
        object totalValue = row.Cells[clnTotal.Index].Value;
        if (totalValue == null) return;
        if (!AppContext.TryParseDecimal(totalValue.ToString(), out total)) return;
        decimal quantity = 1m;
        decimal price = total;
        // The flag stops the two writes below from calling recalcTotal through CellValueChanged,
        // which would otherwise write the total back again.
        updatingAmounts = true;
        row.Cells[clnPrice.Index].Value = price;
        row.Cells[clnQuantity.Index].Value = quantity;
        updatingAmounts = false;
    }

    private void grdVwClnRecords_CellValueChanged(object sender, DataGridViewCellEventArgs e)
    {
        // Header cells report negative indexes and are ignored. A price or quantity edit derives
        // the total, a total edit derives price and quantity, and other columns do nothing.
        if (e.RowIndex < 0 || e.ColumnIndex < 0) return;
        if (e.ColumnIndex == clnPrice.Index || e.ColumnIndex == clnQuantity.Index)
        {
            recalcTotal(grdVwClnRecords.Rows[e.RowIndex]);
        }
        if (e.ColumnIndex == clnTotal.Index)
        {
            recalcFromTotal(grdVwClnRecords.Rows[e.RowIndex]);
        }
    }

    /// <summary>
    /// The grid reuses editing controls across cells, so both key handlers are removed first.
    /// Without that, a text box would keep filtering after moving to a non-amount column, or would
    /// collect duplicate handlers.
    /// </summary>
    private void grdVwClnRecords_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
    {
        e.Control.KeyDown -= cell_KeyDown;
        e.Control.KeyPress -= cell_KeyPress;
        if (grdVwClnRecords.SelectedCells.Count == 0) return;
        // The target column is taken from the first selected cell. With no selection, the filter
        // stays off.
        int columnIndex = grdVwClnRecords.SelectedCells[0].ColumnIndex;
        if (columnIndex == clnPrice.Index || columnIndex == clnQuantity.Index || columnIndex == clnTotal.Index)
        {
            e.Control.KeyDown += cell_KeyDown;
            e.Control.KeyPress += cell_KeyPress;
        }
    }

    /// <summary>
    /// KeyDown fires before KeyPress for the same keystroke and records whether it was a control
    /// key. Control keys pass unchecked, and any other character that AppContext.IsDecimalChar
    /// rejects is swallowed by setting Handled.
    /// </summary>
    private void cell_KeyPress(object sender, KeyPressEventArgs e)
    {
        if (KeyInputCell) return;
        if (!AppContext.IsDecimalChar(e.KeyChar))
        {
            e.Handled = true;
        }
    }

    private void cell_KeyDown(object sender, KeyEventArgs e)
    {
        // Runs for every key, so each following KeyPress sees the state of its own keystroke.
        KeyInputCell = AppContext.IsControlKey(e);
    }

    /// <summary>
    /// Загрузка ранее сохраненных позиций для распределения
    /// </summary>
    public void LoadSelection(DocumentHeader argCatrecord, ExtendedRecord2[] argRecords, NestedGraphRecord argSources)
    {
        // Distribution-mode loader, used only through TryEditSelection after sitesItems is set.
        // Setting formLoading makes the button save a schedule and makes cell clicks open the site
        // and date editors. formatMinorTable is not called here, so the designer columns show the
        // stored text directly.
        formLoading = true;
        record_pb = argCatrecord;
        oldTransfers = argRecords;
        sources = argSources;
        // Registered sources are indexed by GetIdentifier, from nested nodes and from the
        // top-level list, so rows can find their source by version both here and when saving.
        foreach (CategoryNode3 node in sources.GetItems())
        {
            rescanPackageSourceData(node);
        }
        foreach (TableDefinition3 subSrc in sources.GetChildren())
        {
            cachedRegSources[subSrc.GetIdentifier()] = subSrc;
        }

        // ValueType int and the resolved ValueMember make each cell hold the site ID that
        // btnSendPackage_Click casts to int.
        siteColumn = new DataGridViewComboBoxColumn();
        siteColumn.HeaderText = UiText.SiteHeader();
        siteColumn.Name = ResourceStore.ResolveString(-415556729);
        siteColumn.Items.AddRange(sitesItems);
        siteColumn.DisplayMember = ResourceStore.ResolveString(-415602742);
        siteColumn.ValueMember = ResourceStore.ResolveString(-415588661);
        siteColumn.ValueType = typeof(int);
        // Inserted right after the tick column.
        grdVwClnRecords.Columns.Insert(1, siteColumn);
        Text = string.Format(UiText.AllocationTransfersTitleFormat(), argCatrecord.GetTitle(), argCatrecord.GetDate().ToShortDateString());

        foreach (ExtendedRecord2 transferItem in argRecords)
        {
            int destrRow = grdVwClnRecords.Rows.Add();
            DataGridViewRow tRow = grdVwClnRecords.Rows[destrRow];
            // A row starts ticked only when it is flagged and not hidden. The hidden and flagged
            // states are also shown as yes/no text.
            tRow.Cells[clnSelected.Index].Value = !transferItem.GetHidden() && transferItem.GetFlagged();
            tRow.Cells[clnHidden.Index].Value = transferItem.GetHidden() ? UiText.FlagYesText() : UiText.FlagNoText();
            tRow.Cells[clnFlagged.Index].Value = transferItem.GetFlagged() ? UiText.FlagYesText() : UiText.FlagNoText();
            // Every row starts at the document date. Saving skips any row whose date cell does not
            // hold a DateTime.
            tRow.Cells[clnDate.Index].Value = argCatrecord.GetDate();
            tRow.Cells[clnSource.Index].Value = transferItem.GetTitle();
            tRow.Cells[clnAccount.Index].Value = transferItem.GetName();
            tRow.Cells[clnObject.Index].Value = transferItem.GetKey();
            tRow.Cells[clnProfit.Index].Value = transferItem.GetKind();
            tRow.Cells[clnReference.Index].Value = transferItem.GetReference();
            tRow.Cells[clnDetails.Index].Value = transferItem.GetStatus();
            // Price and quantity are stored as formatted strings here, while the new-line loaders
            // store decimals. Readers of these cells parse them through AppContext.TryParseDecimal rather than
            // casting.
            tRow.Cells[clnPrice.Index].Value = transferItem.GetBalance().ToString(DateComboHelper.GetNumberFormat(true));
            tRow.Cells[clnQuantity.Index].Value = transferItem.GetAmount().ToString(DateComboHelper.GetNumberFormat(true));
            // The total is quantity times price. On overflow, the quantity cell is replaced by an
            // overflow text and the total stays empty.
            try
            {
                decimal total = transferItem.GetAmount() * transferItem.GetBalance();
                tRow.Cells[clnTotal.Index].Value = total.ToString(DateComboHelper.GetNumberFormat(false));
            }
            catch (OverflowException)
            {
                tRow.Cells[clnQuantity.Index].Value = UiText.OverflowCellText();
            }
            tRow.Cells[clnComment.Index].Value = transferItem.GetLabel();

            // Rows whose version is not among the registered sources leave format and prefix
            // blank.
            TableDefinition3 refSource = null;
            cachedRegSources.TryGetValue(transferItem.GetVersion(), out refSource);
            if (refSource != null)
            {
                tRow.Cells[clnFormat.Index].Value = refSource.GetFormat();
                tRow.Cells[clnPrefix.Index].Value = refSource.GetPrefix();
            }
            // Each row defaults to the first site, so sitesItems must have at least one element.
            tRow.Cells[siteColumn.Index].Value = sitesItems[0].Id;
            tRow.Tag = transferItem;
        }
        // Columns are sized to all cell contents once the rows exist.
        grdVwClnRecords.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// Показ окна распределения ранее сохраненных позиций
    /// </summary>
    public static bool TryEditSelection(DocumentHeader argTransfer, ExtendedRecord2[] argOldT)
    {
        // Fetches the registered sources for the session's limit and owner. On failure the error
        // is shown and false is returned without opening the form.
        NestedGraphRecord IDSources = DelegateBridge.ConvertChunkBlobToNestedGraphRecord(new ChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
        if (IDSources.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(IDSources.GetDescription());
            return false;
        }

        // Expenditure maps to false and any other direction to true. The flag selects the
        // TableDescriptor whose entries become the site list.
        bool expOrIncom = false;
        if (PayDirectionConverter.ToPayDirection(argTransfer.GetPayDirection()) == FMAPayDirection.Expenditure) expOrIncom = false; // расход
        else expOrIncom = true; // доход
        TableDescriptor IDPayments = DelegateBridge.ConvertFlagPayloadToTableDescriptor(new FlagPayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), expOrIncom));
        if (IDPayments.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(IDPayments.GetDescription());
            return false;
        }

        // sitesItems is assigned before LoadSelection because that method reads it. The result is
        // TransfersSaved, which only a successful save sets, so cancelling returns false. The
        // using block disposes the form after the modal loop ends.
        using (PaymentAllocationForm FormData = new PaymentAllocationForm())
        {
            FormData.sitesItems = IDPayments.GetEntries();
            FormData.LoadSelection(argTransfer, argOldT, IDSources);
            FormData.ShowDialog();
            return FormData.TransfersSaved;
        }
    }

    /// <summary>
    /// Загрузка позиций для выбора без записи в базу
    /// </summary>
    private void loadEntries(bool argIsIncome, OrderLine[] argLines, DocumentHeader argCatrecord,
        string argProfitName, int argProfitID, bool? argCalVar, DateTime? argCalDay, HashSet<int> argAllowedIDs)
    {
        selectionMode = true;
        formLoading = false;
        record_pb = argCatrecord;
        isIncome = argIsIncome;
        reglIDs = argAllowedIDs;
        if (argCalVar.HasValue && argCalDay.HasValue)
        {
            useCalendar = true;
            calVar = argCalVar.Value;
            calFirstDayDate = argCalDay.Value;
        }
        profitName = argProfitName;
        profitID = argProfitID;
        Text = UiText.AllocationNewLinesTitle();
        btnSendPackage.Text = UiText.AddSelectedButtonText();
        formatMinorTable(false);

        foreach (OrderLine line in argLines)
        {
            int destrRow = grdVwClnRecords.Rows.Add();
            DataGridViewRow tRow = grdVwClnRecords.Rows[destrRow];
            tRow.Cells[clnReference.Index].Value = Utilities.Truncate(line.Note, 100);
            tRow.Cells[clnDetails.Index].Value = Utilities.Truncate(line.Reference, 100);
            tRow.Cells[checkColumn.Index].Value = line.IsTaxable;
            ProductRecord product = new ProductRecord(line.Note, null, null, null, line.Reference, line.Price,
                line.Quantity, line.Total, line.Code, line.IsTaxable, -1, null, null);
            tRow.Cells[clnSelected.Index].Value = true;

            TableDefinition3 refSource = line.Product;
            if (refSource != null && isSourceAllowed(refSource))
            {
                tRow.Cells[sourceColumn.Index].Value = refSource.GetName();
                product.SetMinQuantity(refSource.GetId());
            }
            else
            {
                tRow.Cells[sourceColumn.Index].Value = string.Empty;
                product.SetMinQuantity(null);
            }

            AccountChoice refPayment = line.Contract;
            if (refPayment != null)
            {
                tRow.Cells[paymentColumn.Index].Value = refPayment.GetName();
                product.SetMaxQuantity(refPayment.GetId());
            }
            else
            {
                tRow.Cells[paymentColumn.Index].Value = string.Empty;
                product.SetMaxQuantity(null);
            }

            ReportRow refObject = line.Customer;
            if (refObject != null)
            {
                tRow.Cells[objectColumn.Index].Value = refObject.GetTitle();
                product.SetReorderLevel(refObject.GetId());
            }
            else
            {
                tRow.Cells[objectColumn.Index].Value = string.Empty;
                product.SetReorderLevel(null);
            }

            ItemDetails refProfit = line.Account;
            if (refProfit != null)
            {
                tRow.Cells[profitColumn.Index].Value = refProfit.GetLabel();
                product.SetRank(refProfit.GetNumber());
            }
            else
            {
                tRow.Cells[profitColumn.Index].Value = profitName;
                product.SetRank(profitID);
            }

            tRow.Cells[clnComment.Index].Value = Utilities.Truncate(line.Code, 1024);

            decimal price = line.Price;
            decimal quantity = line.Quantity;
            decimal total = line.Total;
            if (price < 0m) price = 0m;
            if (quantity < 0m) quantity = 0m;
            if (total < 0m) total = 0m;
            if (price == 0m || quantity == 0m)
            {
                tRow.Cells[clnTotal.Index].Value = total;
                recalcFromTotal(tRow);
            }
            else
            {
                tRow.Cells[clnPrice.Index].Value = price;
                tRow.Cells[clnQuantity.Index].Value = quantity;
                recalcTotal(tRow);
            }
            if (useCalendar)
            {
                tRow.Cells[clnDate.Index].Value = line.CreatedAt;
            }
            tRow.Tag = product;
        }
        grdVwClnRecords.EditingControlShowing += grdVwClnRecords_EditingControlShowing;
        grdVwClnRecords.CellValidating += grdVwClnRecords_CellValidating;
        grdVwClnRecords.CellValueChanged += grdVwClnRecords_CellValueChanged;
    }

    /// <summary>
    /// Показ окна для выбора позиций без записи в базу
    /// </summary>
    /// <param name="argCalVar">Если пусто, колонка даты не используется; true - месяц; false - год</param>
    internal static ExtendedRecord2[] SelectEntries(DocumentHeader argTransfer, string argProfitName, int argProfitID,
        OrderLine[] argLines, bool? argCalVar, DateTime? argCalFirstDayDate, HashSet<int> argAllowedIDs)
    {
        // Same direction mapping as the other entry points; here it is passed to loadEntries as
        // isIncome.
        bool expOrIncom = false;
        if (PayDirectionConverter.ToPayDirection(argTransfer.GetPayDirection()) == FMAPayDirection.Expenditure) expOrIncom = false; // расход
        else expOrIncom = true; // доход

        // No server calls are made. newTransfers is assigned only when the user confirms, so
        // closing or cancelling returns null.
        ExtendedRecord2[] newT = null;
        using (PaymentAllocationForm frm = new PaymentAllocationForm())
        {
            frm.loadEntries(expOrIncom, argLines, argTransfer, argProfitName, argProfitID, argCalVar, argCalFirstDayDate, argAllowedIDs);
            frm.ShowDialog();
            newT = frm.newTransfers;
        }
        return newT;
    }

    /// <summary>
    /// Показ окна ввода новых позиций на выбранную дату
    /// </summary>
    public static ExtendedRecord2[] PickEntries(DocumentHeader argTransfer, string argProfitName, int argProfitID)
    {
        // A cancelled date picker returns null before any request is made.
        DateTime? pickedDate = DatePickerDialog.PickDate(argTransfer.GetDate());
        if (!pickedDate.HasValue) return null;

        bool expOrIncom = false;
        if (PayDirectionConverter.ToPayDirection(argTransfer.GetPayDirection()) == FMAPayDirection.Expenditure) expOrIncom = false; // расход
        else expOrIncom = true; // доход
        // Loads the product records for the picked date and direction; these records become the
        // grid rows.
        ColumnTable sRes = DelegateBridge.ConvertDatedBlobToColumnTable(new DatedBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), expOrIncom, pickedDate.Value));
        if (sRes.GetMode() != ResultCode.Success)
        {
            AppContext.ShowError(sRes.GetDescription());
            return null;
        }

        NestedGraphRecord IDSources = null;
        ViewSchema IDPayments = null;
        ItemSource IDObjects = null;
        SchemaTable IDProfits = null;
        // Each directory is fetched only when the license check in the branches below sets its
        // flag. An unfetched directory stays null, and its column matches nothing on load.
        bool useSources = false;
        bool usePayments = false;
        bool useObjects = false;
        bool useProfits = false;
        if (expOrIncom)// доход
        {
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                useSources = true;
            }
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                usePayments = true;
            }
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                useObjects = true;
            }
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                useProfits = true;
            }
        }
        else// расход
        {
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                useSources = true;
            }
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                usePayments = true;
            }
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                useObjects = true;
            }
            if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid())
            {
                useProfits = true;
            }
        }
        // Any failing fetch shows its error and abandons the whole dialog with null, even when
        // other directories loaded.
        if (useSources)
        {
            IDSources = DelegateBridge.ConvertChunkBlobToNestedGraphRecord(new ChunkBlob(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (IDSources.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(IDSources.GetDescription());
                return null;
            }
        }
        if (usePayments)
        {
            IDPayments = DelegateBridge.ConvertByteBlobRecordToViewSchema(new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (IDPayments.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(IDPayments.GetDescription());
                return null;
            }
        }
        if (useObjects)
        {
            IDObjects = DelegateBridge.ConvertRecordListRequestToItemSource(new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (IDObjects.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(IDObjects.GetDescription());
                return null;
            }
        }
        if (useProfits)
        {
            IDProfits = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
            if (IDProfits.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(IDProfits.GetDescription());
                return null;
            }
        }

        ExtendedRecord2[] newT = null;
        using (PaymentAllocationForm FormData = new PaymentAllocationForm())
        {
            // sRes.GetColumns supplies the ProductRecord array. The caller receives newTransfers,
            // which stays null unless the user confirmed and the save succeeded.
            FormData.loadProducts(expOrIncom, sRes.GetColumns(), argTransfer, IDSources, IDPayments, IDObjects, IDProfits, argProfitName, argProfitID);
            FormData.ShowDialog();
            newT = FormData.newTransfers;
        }
        return newT;
    }

    /// <summary>
    /// Рекурсивное заполнение словаря по ID
    /// </summary>
    private void rescanPackageSourceDataCache(ColumnSetBase newRec, Dictionary<int, StatefulRecordBase> ret)
    {
        // Adds this set's records before recursing into child sets, all into the shared
        // dictionary. On a duplicate identifier, the record visited last wins.
        foreach (StatefulRecordBase srcByUser in newRec.GetColumns())
        {
            ret[srcByUser.GetIdentifier()] = srcByUser;
        }
        foreach (ColumnSetBase child in newRec.GetChildren())
        {
            rescanPackageSourceDataCache(child, ret);
        }
    }

    /// <summary>
    /// Построение словаря по ID
    /// </summary>
    private Dictionary<int, StatefulRecordBase> rescanPackageSourceDataCache(ColumnSetBase[] newRec, StatefulRecordBase[] subsetC)
    {
        // Top-level records go in first, then each tree in order. btnSendPackage_Click uses the
        // result to look up directory items by ID.
        Dictionary<int, StatefulRecordBase> ret = new Dictionary<int, StatefulRecordBase>();
        foreach (StatefulRecordBase srcByUser in subsetC)
        {
            ret[srcByUser.GetIdentifier()] = srcByUser;
        }
        foreach (ColumnSetBase newR in newRec)
        {
            rescanPackageSourceDataCache(newR, ret);
        }
        return ret;
    }

    private void btnSendPackage_Click(object sender, EventArgs e)
    {
        // formLoading true means saved transfers are being distributed. The selected rows become a
        // schedule saved against the document, and the form closes only if that save succeeds.
        if (formLoading)
        {
            // These dictionaries act as ID sets: only the keys matter, and the stored values are
            // null.
            Dictionary<int, string> groupIds = new Dictionary<int, string>();
            Dictionary<int, string> pageIds = new Dictionary<int, string>();
            Dictionary<int, string> sourceIds = new Dictionary<int, string>();
            Dictionary<int, string> accountIds = new Dictionary<int, string>();
            Dictionary<int, string> objectIds = new Dictionary<int, string>();
            Dictionary<int, string> profitIds = new Dictionary<int, string>();
            List<ScheduleEntry> schedule = new List<ScheduleEntry>(grdVwClnRecords.Rows.Count);

            foreach (DataGridViewRow row in grdVwClnRecords.Rows)
            {
                // A row is skipped unless it is ticked, tagged with an ExtendedRecord2 and dated
                // with a DateTime.
                if (!(bool)row.Cells[clnSelected.Index].Value) continue;
                ExtendedRecord2 transfer = row.Tag as ExtendedRecord2;
                if (transfer == null) continue;
                object dateValue = row.Cells[clnDate.Index].Value;
                if (!(dateValue is DateTime)) continue;

                DateTime date = (DateTime)dateValue;
                int siteId = (int)row.Cells[siteColumn.Index].Value;
                // One ScheduleEntry per kept row, holding the transfer's base number, the chosen
                // date and the site ID from siteColumn.
                schedule.Add(new ScheduleEntry(transfer.GetBaseNumber(), date, siteId));

                // The row's registered source, found by version, supplies group, page and source
                // IDs through GetWidth, GetOrder and GetId. The transfer itself supplies account,
                // object and profit IDs through GetLimit, GetGroupId and GetCount.
                TableDefinition3 refSource = null;
                cachedRegSources.TryGetValue(transfer.GetVersion(), out refSource);
                // Each ID is collected only under a valid license and when the session is
                // administrator or holds the matching edit right, so a user who may not edit a
                // catalog is never asked about it.
                if (PayDirectionConverter.ToPayDirection(record_pb.GetPayDirection()) == FMAPayDirection.Expenditure)
                {
                    if (refSource != null)
                    {
                        if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditGroups()))
                        {
                            groupIds[refSource.GetWidth()] = null;
                        }
                        if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditTemplates()))
                        {
                            pageIds[refSource.GetOrder()] = null;
                        }
                        if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditProducts()))
                        {
                            sourceIds[refSource.GetId()] = null;
                        }
                    }
                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditContractors()))
                    {
                        // The nullable account and object IDs are collected only when present.
                        if (transfer.GetLimit().HasValue)
                        {
                            accountIds[transfer.GetLimit().Value] = null;
                        }
                    }
                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditProjects()))
                    {
                        if (transfer.GetGroupId().HasValue)
                        {
                            objectIds[transfer.GetGroupId().Value] = null;
                        }
                    }
                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditClients()))
                    {
                        profitIds[transfer.GetCount()] = null;
                    }
                }
                else
                {
                    if (refSource != null)
                    {
                        if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditGroups()))
                        {
                            groupIds[refSource.GetWidth()] = null;
                        }
                        if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditTemplates()))
                        {
                            pageIds[refSource.GetOrder()] = null;
                        }
                        if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditProducts()))
                        {
                            sourceIds[refSource.GetId()] = null;
                        }
                    }
                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditContractors()))
                    {
                        if (transfer.GetLimit().HasValue)
                        {
                            accountIds[transfer.GetLimit().Value] = null;
                        }
                    }
                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditProjects()))
                    {
                        if (transfer.GetGroupId().HasValue)
                        {
                            objectIds[transfer.GetGroupId().Value] = null;
                        }
                    }
                    if (AppContext.GetLicense().IsValid() && AppContext.GetLicense().IsValid() && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanEditClients()))
                    {
                        profitIds[transfer.GetCount()] = null;
                    }
                }
            }

            // When nothing is scheduled, the user is told so and the form stays open.
            if (schedule.Count == 0)
            {
                AppContext.ShowInfo(UiText.NoTransfersTicked());
                return;
            }

            // Each collected source that is registered but has an empty expression is marked. If
            // the user agrees, the source catalog opens with those entries marked. Either answer
            // continues to the next check and then to the save.
            if (sourceIds.Count > 0)
            {
                Dictionary<int, string> missingSources = new Dictionary<int, string>(sourceIds.Count);
                foreach (int id in sourceIds.Keys)
                {
                    TableDefinition3 source = null;
                    if (cachedRegSources.TryGetValue(id, out source) && string.IsNullOrEmpty(source.GetExpression()))
                    {
                        missingSources[source.GetIdentifier()] = null;
                    }
                }
                if (missingSources.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedFmaQuestion()) == DialogResult.Yes)
                {
                    ItemSelectionForm3.ShowSelectionWithMarks(CatalogKind.Sources, true, missingSources);
                }
            }

            // Groups, pages, accounts, objects and profits follow one pattern. The directory is
            // fetched and indexed by identifier, collected IDs with an empty comment, note, code,
            // notes or note field are marked, and the user is offered that catalog. A failed fetch
            // shows the error and returns before saving, leaving the form open.
            if (groupIds.Count > 0)
            {
                TableDefinition4 groups = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                if (groups.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(groups.GetDescription());
                    return;
                }
                Dictionary<int, StatefulRecordBase> groupIndex = rescanPackageSourceDataCache(groups.GetItems(), groups.GetColumns());
                Dictionary<int, string> missingGroups = new Dictionary<int, string>(groupIds.Count);
                foreach (int id in groupIds.Keys)
                {
                    StatefulRecordBase item = null;
                    // Indexed items are cast to the directory's concrete type to read the field,
                    // so each directory must return items of that type.
                    if (groupIndex.TryGetValue(id, out item) && string.IsNullOrEmpty(((Listing)item).GetComment()))
                    {
                        missingGroups[item.GetIdentifier()] = null;
                    }
                }
                if (missingGroups.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedFrcQuestion()) == DialogResult.Yes)
                {
                    ItemSelectionForm3.ShowSelectionWithMarks(CatalogKind.Groups, true, missingGroups);
                }
            }

            if (pageIds.Count > 0)
            {
                TableRecord2 pages = DelegateBridge.ConvertBlobRecord5ToTableRecord2(new BlobRecord5(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                if (pages.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(pages.GetDescription());
                    return;
                }
                Dictionary<int, StatefulRecordBase> pageIndex = rescanPackageSourceDataCache(pages.GetItems(), pages.GetColumns());
                Dictionary<int, string> missingPages = new Dictionary<int, string>(pageIds.Count);
                foreach (int id in pageIds.Keys)
                {
                    StatefulRecordBase item = null;
                    if (pageIndex.TryGetValue(id, out item) && string.IsNullOrEmpty(((PageRecord)item).GetNote()))
                    {
                        missingPages[item.GetIdentifier()] = null;
                    }
                }
                if (missingPages.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedBudgetsQuestion()) == DialogResult.Yes)
                {
                    ItemSelectionForm3.ShowSelectionWithMarks(CatalogKind.Pages, true, missingPages);
                }
            }

            if (accountIds.Count > 0)
            {
                ViewSchema accounts = DelegateBridge.ConvertByteBlobRecordToViewSchema(new ByteBlobRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                if (accounts.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(accounts.GetDescription());
                    return;
                }
                Dictionary<int, StatefulRecordBase> accountIndex = rescanPackageSourceDataCache(accounts.GetItems(), accounts.GetViewColumns());
                Dictionary<int, string> missingAccounts = new Dictionary<int, string>(accountIds.Count);
                foreach (int id in accountIds.Keys)
                {
                    StatefulRecordBase item = null;
                    if (accountIndex.TryGetValue(id, out item) && string.IsNullOrEmpty(((AccountChoice)item).GetCode()))
                    {
                        missingAccounts[item.GetIdentifier()] = null;
                    }
                }
                if (missingAccounts.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedContractorsQuestion()) == DialogResult.Yes)
                {
                    ItemSelectionForm3.ShowSelectionWithMarks(CatalogKind.Accounts, true, missingAccounts);
                }
            }

            if (objectIds.Count > 0)
            {
                ItemSource objects = DelegateBridge.ConvertRecordListRequestToItemSource(new RecordListRequest(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                if (objects.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(objects.GetDescription());
                    return;
                }
                Dictionary<int, StatefulRecordBase> objectIndex = rescanPackageSourceDataCache(objects.GetItems(), objects.GetRows());
                Dictionary<int, string> missingObjects = new Dictionary<int, string>(objectIds.Count);
                foreach (int id in objectIds.Keys)
                {
                    StatefulRecordBase item = null;
                    if (objectIndex.TryGetValue(id, out item) && string.IsNullOrEmpty(((ReportRow)item).GetNotes()))
                    {
                        missingObjects[item.GetIdentifier()] = null;
                    }
                }
                if (missingObjects.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedProjectsQuestion()) == DialogResult.Yes)
                {
                    ItemSelectionForm3.ShowSelectionWithMarks(CatalogKind.Objects, true, missingObjects);
                }
            }

            if (profitIds.Count > 0)
            {
                SchemaTable profits = DelegateBridge.ConvertBytePayloadToSchemaTable(new BytePayload(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
                if (profits.GetMode() != ResultCode.Success)
                {
                    AppContext.ShowError(profits.GetDescription());
                    return;
                }
                Dictionary<int, StatefulRecordBase> profitIndex = rescanPackageSourceDataCache(profits.GetItems(), profits.GetColumns());
                Dictionary<int, string> missingProfits = new Dictionary<int, string>(profitIds.Count);
                foreach (int id in profitIds.Keys)
                {
                    StatefulRecordBase item = null;
                    if (profitIndex.TryGetValue(id, out item) && string.IsNullOrEmpty(((ItemDetails)item).GetNote()))
                    {
                        missingProfits[item.GetIdentifier()] = null;
                    }
                }
                if (missingProfits.Count > 0 && AppContext.AskYesNo(UiText.UnlinkedAccountsQuestion()) == DialogResult.Yes)
                {
                    ItemSelectionForm3.ShowSelectionWithMarks(CatalogKind.Profits, true, missingProfits);
                }
            }

            // The schedule is saved with the document ID. On failure the error is shown and the
            // form stays open with TransfersSaved false. On success TransfersSaved is set before
            // closing, so TryEditSelection returns true.
            SavedState saveResult = DelegateBridge.ConvertItemListRecordToSavedState(new ItemListRecord(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), schedule.ToArray(), record_pb.GetId()));
            if (saveResult.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(saveResult.GetDescription());
                return;
            }
            AppContext.ShowInfo(UiText.TransfersSaved());
            TransfersSaved = true;
            Close();
            return;
        }

        // New-line branch, used by PickEntries and SelectEntries.
        List<EntryRecord> entries = new List<EntryRecord>(grdVwClnRecords.Rows.Count);
        // rowNumber counts every grid row, including skipped ones, so it is the row's 1-based grid
        // position. It is sent with each entry and used to match saved results back; with rows 1
        // and 3 ticked, the keys are 1 and 3.
        int rowNumber = 0;
        Dictionary<int, EntryRecord> entriesByRow = new Dictionary<int, EntryRecord>();
        List<ExtendedRecord2> result = new List<ExtendedRecord2>(entries.Count);
        foreach (DataGridViewRow row in grdVwClnRecords.Rows)
        {
            rowNumber++;
            if (row.Tag == null) continue;
            object checkValue = row.Cells[clnSelected.Index].Value;
            // Unticked rows are skipped, including loadProducts rows whose tick cell is still
            // null.
            if (checkValue == null || !(bool)checkValue) continue;
            ProductRecord product = row.Tag as ProductRecord;
            if (product == null) continue;

            // The first ticked row without a source stops the whole click and focuses its source
            // cell, so nothing is saved or returned partially.
            if (!product.GetMinQuantity().HasValue)
            {
                AppContext.ShowError(UiText.FundingSourceRequired());
                grdVwClnRecords.CurrentCell = row.Cells[sourceColumn.Index];
                return;
            }
            decimal price = 0m;
            decimal quantity = 0m;
            // Cells may hold decimals or strings, so values go through text and
            // AppContext.TryParseDecimal. A failure focuses the bad cell and stops.
            if (!AppContext.TryParseDecimal(Utilities.ToStringOrEmpty(row.Cells[clnPrice.Index].Value), out price))
            {
                AppContext.ShowError(UiText.InvalidDecimalError());
                grdVwClnRecords.CurrentCell = row.Cells[clnPrice.Index];
                return;
            }
            if (!AppContext.TryParseDecimal(Utilities.ToStringOrEmpty(row.Cells[clnQuantity.Index].Value), out quantity))
            {
                AppContext.ShowError(UiText.InvalidDecimalError());
                grdVwClnRecords.CurrentCell = row.Cells[clnQuantity.Index];
                return;
            }
            // The product is computed only to detect overflow before anything is saved; the value
            // itself is not kept.
            try
            {
                decimal checkedTotal = price * quantity;
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                grdVwClnRecords.CurrentCell = row.Cells[clnTotal.Index];
                return;
            }

            // When saving, an EntryRecord is built from the document ID, the source, payment,
            // object and rank IDs stored on the product, the quantity and price, the comment,
            // reference and details text, the flag and the row number.
            if (!selectionMode)
            {
                EntryRecord entry = new EntryRecord(record_pb.GetId(), product.GetMinQuantity().Value, product.GetMaxQuantity(),
                    quantity, price,
                    Utilities.ToStringOrEmpty(row.Cells[clnComment.Index].Value),
                    Utilities.ToStringOrEmpty(row.Cells[clnReference.Index].Value),
                    Utilities.ToStringOrEmpty(row.Cells[clnDetails.Index].Value),
                    (bool)row.Cells[checkColumn.Index].Value,
                    product.GetReorderLevel(), null, true, rowNumber, product.GetRank());
                entriesByRow[rowNumber] = entry;
                entries.Add(entry);
            }
            else
            {
                // Without saving, the date is the document date unless the calendar column is
                // shown and holds a DateTime. The record carries -1 for IDs not yet assigned and
                // copies the display names from the lookup columns.
                DateTime date = record_pb.GetDate();
                if (useCalendar)
                {
                    object dateValue = row.Cells[clnDate.Index].Value;
                    if (dateValue is DateTime)
                    {
                        date = (DateTime)dateValue;
                    }
                }
                result.Add(new ExtendedRecord2(-1, product.GetMinQuantity().Value, date, product.GetMaxQuantity(),
                    Utilities.ToStringOrEmpty(row.Cells[paymentColumn.Index].Value), quantity, price,
                    Utilities.ToStringOrEmpty(row.Cells[clnComment.Index].Value),
                    Utilities.ToStringOrEmpty(row.Cells[clnReference.Index].Value),
                    Utilities.ToStringOrEmpty(row.Cells[clnDetails.Index].Value), -1,
                    (bool)row.Cells[checkColumn.Index].Value,
                    Utilities.ToStringOrEmpty(row.Cells[sourceColumn.Index].Value), product.GetReorderLevel(),
                    Utilities.ToStringOrEmpty(row.Cells[objectColumn.Index].Value), false, product.GetRank(),
                    Utilities.ToStringOrEmpty(row.Cells[profitColumn.Index].Value)));
            }
        }

        // An empty selection only informs the user, leaving the form open and newTransfers
        // unchanged.
        if (selectionMode)
        {
            if (result.Count == 0)
            {
                AppContext.ShowInfo(UiText.NoEntriesTicked());
                return;
            }
        }
        else
        {
            if (entries.Count == 0)
            {
                AppContext.ShowInfo(UiText.NoEntriesTicked());
                return;
            }
            // Entries are saved together for the document. A failure shows the error and keeps the
            // form open.
            RecordWithItems saved = DelegateBridge.ConvertListPacketToRecordWithItems(new ListPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), record_pb.GetId(), entries.ToArray()));
            if (saved.GetMode() != ResultCode.Success)
            {
                AppContext.ShowError(saved.GetDescription());
                return;
            }
            // Each saved item is matched to its entry by the row number it returns, and items
            // without a match are dropped. The result joins server-assigned values such as
            // version, title and caption with the values that were sent.
            foreach (ContactRecord2 savedItem in saved.GetEntries())
            {
                EntryRecord entry = null;
                entriesByRow.TryGetValue(savedItem.GetNumber(), out entry);
                if (entry != null)
                {
                    result.Add(new ExtendedRecord2(savedItem.GetVersion(), entry.GetItemId(), record_pb.GetDate(), entry.GetCriteriaId(),
                        savedItem.GetTitle(), entry.GetQuantity(), entry.GetPrice(), entry.GetComment(), entry.GetReference(), entry.GetDetails(),
                        record_pb.GetId(), entry.IsFlagged(), savedItem.GetCaption(), entry.GetConfigId(), savedItem.GetSubtitle(),
                        true, entry.GetConnectionId(), savedItem.GetFooter()));
                }
            }
        }
        // newTransfers is set only here; the static callers read it after ShowDialog returns.
        newTransfers = result.ToArray();
        Close();
    }

    private void btnFind_Click(object sender, EventArgs e)
    {
        GridFinder.Show(grdVwClnRecords);
    }

    private void btnCopy_Click(object sender, EventArgs e)
    {
        ClipboardHelper.CopyGrid(grdVwClnRecords, Text);
    }

    private void btnExport_ButtonClick(object sender, EventArgs e)
    {
        AppContext.PrintGrid(grdVwClnRecords, Text);
    }

    private void mnuExportAll_Click(object sender, EventArgs e)
    {
        AppContext.PrintGridPreview(grdVwClnRecords, Text);
    }

    private void btnSelectAll_Click(object sender, EventArgs e)
    {
        // EndEdit commits any pending edit first, so an open checkbox editor cannot later
        // overwrite the new value.
        grdVwClnRecords.EndEdit();
        foreach (DataGridViewRow row in grdVwClnRecords.Rows)
        {
            row.Cells[clnSelected.Index].Value = true;
        }
    }

    private void btnDeselectAll_Click(object sender, EventArgs e)
    {
        // Same commit-first order as select-all, so every row ends up unticked.
        grdVwClnRecords.EndEdit();
        foreach (DataGridViewRow row in grdVwClnRecords.Rows)
        {
            row.Cells[clnSelected.Index].Value = false;
        }
    }

    /// <summary>
    /// Closes without setting newTransfers or TransfersSaved, so callers get null or false.
    /// </summary>
    private void btnCancel_Click(object sender, EventArgs e)
    {
        Close();
    }

    private void grdVwClnRecords_CellClick(object sender, DataGridViewCellEventArgs e)
    {
        // Header cells report negative indexes and are ignored.
        if (e.RowIndex < 0) return;
        if (e.ColumnIndex < 0) return;
        // In distribution mode, a click on the site column opens the combo box drop-down at once.
        // A click on the date column starts editing and sends a resolved key sequence to the date
        // picker; SendKeys errors are ignored so the click never fails.
        if (formLoading)
        {
            if (e.ColumnIndex == siteColumn.Index)
            {
                grdVwClnRecords.BeginEdit(true);
                if (grdVwClnRecords.EditingControl != null)
                {
                    ((ComboBox)grdVwClnRecords.EditingControl).DroppedDown = true;
                }
                return;
            }
            if (e.ColumnIndex == clnDate.Index)
            {
                grdVwClnRecords.BeginEdit(true);
                if (grdVwClnRecords.EditingControl != null)
                {
                    DateTimePicker picker = grdVwClnRecords.EditingControl as DateTimePicker;
                    if (picker != null)
                    {
                        picker.Select();
                        try
                        {
                            SendKeys.Send(ResourceStore.ResolveString(-415556703));
                        }
                        catch (InvalidOperationException)
                        {
                        }
                        catch (ArgumentException)
                        {
                        }
                    }
                }
            }
        }
        else if (e.ColumnIndex == sourceColumn.Index || e.ColumnIndex == paymentColumn.Index
            || e.ColumnIndex == objectColumn.Index || e.ColumnIndex == profitColumn.Index)
        {
            // In new-line modes, a click on one of the four lookup columns opens the matching
            // picker, preselected with the row's current ID. Rows without a ProductRecord tag are
            // ignored.
            DataGridViewRow tRow = grdVwClnRecords.Rows[e.RowIndex];
            if (tRow.Tag == null) return;
            ProductRecord product = tRow.Tag as ProductRecord;
            if (product == null) return;

            bool changed = false;
            if (e.ColumnIndex == sourceColumn.Index)
            {
                // The source picker is filtered with isSourceAllowed, the same rule that is used
                // on load.
                TableDefinition3 source = FmaListForm.ShowRecordDialogWithFilter(product.GetMinQuantity(), null, out changed, new ItemPredicate(isSourceAllowed));
                // Nothing changes unless the picker reports a change. A null choice clears the
                // name and ID. A real choice sets both and records the item in the string-keyed
                // cache under its own code, which does nothing when that code is empty or the
                // cache was never built.
                if (changed)
                {
                    if (source == null)
                    {
                        tRow.Cells[sourceColumn.Index].Value = string.Empty;
                        product.SetMinQuantity(null);
                    }
                    else
                    {
                        tRow.Cells[sourceColumn.Index].Value = source.GetName();
                        product.SetMinQuantity(source.GetId());
                        setItemToSourceCache(source.GetExpression(), source);
                    }
                }
            }
            if (e.ColumnIndex == paymentColumn.Index)
            {
                AccountChoice payment = ContractorForm.SelectItem(product.GetMaxQuantity(), null, out changed);
                if (changed)
                {
                    if (payment == null)
                    {
                        tRow.Cells[paymentColumn.Index].Value = string.Empty;
                        product.SetMaxQuantity(null);
                    }
                    else
                    {
                        tRow.Cells[paymentColumn.Index].Value = payment.GetName();
                        product.SetMaxQuantity(payment.GetId());
                        setItemToPaymentCache(payment.GetCode(), payment);
                    }
                }
            }
            if (e.ColumnIndex == objectColumn.Index)
            {
                ReportRow obj = ProjectBrowserForm.SelectItem(product.GetReorderLevel(), null, out changed);
                if (changed)
                {
                    if (obj == null)
                    {
                        tRow.Cells[objectColumn.Index].Value = string.Empty;
                        product.SetReorderLevel(null);
                    }
                    else
                    {
                        tRow.Cells[objectColumn.Index].Value = obj.GetTitle();
                        product.SetReorderLevel(obj.GetId());
                        setItemToObjectCache(obj.GetNotes(), obj);
                    }
                }
            }
            if (e.ColumnIndex == profitColumn.Index)
            {
                ItemDetails profit = CategoryLookup.SelectItem(product.GetRank(), null, out changed);
                if (changed)
                {
                    // Clearing the profit restores the default profitName and profitID instead of
                    // leaving it empty.
                    if (profit == null)
                    {
                        tRow.Cells[profitColumn.Index].Value = profitName;
                        product.SetRank(profitID);
                        return;
                    }
                    tRow.Cells[profitColumn.Index].Value = profit.GetLabel();
                    product.SetRank(profit.GetNumber());
                    setItemToProfitCache(profit.GetNote(), profit);
                }
            }
        }
    }

    /// <summary>
    /// Disposes the designer container, if any, before the base form.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the designer layout: a toolbar, a grid holding the sixteen designer columns in fixed
    /// order with user row adding and deleting disabled, and a button panel. btnSendPackage is the
    /// AcceptButton, so Enter triggers the save path, and btnCancel carries DialogResult.Cancel.
    /// Amount and text columns start read-only until formatMinorTable unlocks them for new lines.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(PaymentAllocationForm));
        toolStrip1 = new ToolStrip();
        btnFind = new ToolStripButton();
        btnCopy = new ToolStripButton();
        btnExport = new ToolStripSplitButton();
        mnuExportAll = new ToolStripMenuItem();
        toolStripSeparator1 = new ToolStripSeparator();
        btnSelectAll = new ToolStripButton();
        btnDeselectAll = new ToolStripButton();
        tableLayoutPanel1 = new TableLayoutPanel();
        grdVwClnRecords = new DataGridView();
        pnlButtons = new Panel();
        btnSendPackage = new Button();
        btnCancel = new Button();
        dataGridViewCheckBoxColumn1 = new DataGridViewCheckBoxColumn();
        calendarColumn1 = new CalendarColumn();
        dataGridViewTextBoxColumn1 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn2 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn3 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn4 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn5 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn6 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn7 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn8 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn9 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn10 = new DataGridViewTextBoxColumn();
        dataGridViewTextBoxColumn11 = new DataGridViewTextBoxColumn();
        clnSelected = new DataGridViewCheckBoxColumn();
        clnDate = new CalendarColumn();
        clnHidden = new DataGridViewTextBoxColumn();
        clnFlagged = new DataGridViewTextBoxColumn();
        clnSource = new DataGridViewTextBoxColumn();
        clnPrice = new DataGridViewTextBoxColumn();
        clnQuantity = new DataGridViewTextBoxColumn();
        clnTotal = new DataGridViewTextBoxColumn();
        clnProfit = new DataGridViewTextBoxColumn();
        clnAccount = new DataGridViewTextBoxColumn();
        clnReference = new DataGridViewTextBoxColumn();
        clnObject = new DataGridViewTextBoxColumn();
        clnDetails = new DataGridViewTextBoxColumn();
        clnFormat = new DataGridViewTextBoxColumn();
        clnPrefix = new DataGridViewTextBoxColumn();
        clnComment = new DataGridViewTextBoxColumn();
        toolStrip1.SuspendLayout();
        tableLayoutPanel1.SuspendLayout();
        ((ISupportInitialize)grdVwClnRecords).BeginInit();
        pnlButtons.SuspendLayout();
        SuspendLayout();
        // 
        // toolStrip1
        // 
        toolStrip1.Items.AddRange(new ToolStripItem[] {
            btnFind,
            btnCopy,
            btnExport,
            toolStripSeparator1,
            btnSelectAll,
            btnDeselectAll});
        toolStrip1.Location = new Point(0, 0);
        toolStrip1.Name = ResourceStore.ResolveString(-415535337);
        toolStrip1.Size = new Size(992, 25);
        toolStrip1.TabIndex = 0;
        toolStrip1.Text = ResourceStore.ResolveString(-415535337);
        // 
        // btnFind
        // 
        btnFind.Image = Images.FindImage();
        btnFind.ImageTransparentColor = Color.Transparent;
        btnFind.Name = ResourceStore.ResolveString(-415535154);
        btnFind.Size = new Size(57, 22);
        btnFind.Text = UiText.FindButtonText();
        btnFind.Click += btnFind_Click;
        // 
        // btnCopy
        // 
        btnCopy.Image = Images.CopyGridImage();
        btnCopy.ImageTransparentColor = Color.Transparent;
        btnCopy.Name = ResourceStore.ResolveString(-415535383);
        btnCopy.Size = new Size(106, 22);
        btnCopy.Text = UiText.CopyButtonText();
        btnCopy.Click += btnCopy_Click;
        // 
        // btnExport
        // 
        btnExport.DropDownItems.AddRange(new ToolStripItem[] {
            mnuExportAll});
        btnExport.Image = Images.PrintButtonImage();
        btnExport.ImageTransparentColor = Color.Transparent;
        btnExport.Name = ResourceStore.ResolveString(-415535125);
        btnExport.Size = new Size(76, 22);
        btnExport.Text = UiText.PrintMenuText();
        btnExport.ButtonClick += btnExport_ButtonClick;
        // 
        // mnuExportAll
        // 
        mnuExportAll.Name = ResourceStore.ResolveString(-415556681);
        mnuExportAll.Size = new Size(229, 22);
        mnuExportAll.Text = UiText.PrintPreviewItem();
        mnuExportAll.Click += mnuExportAll_Click;
        // 
        // toolStripSeparator1
        // 
        toolStripSeparator1.Name = ResourceStore.ResolveString(-415536204);
        toolStripSeparator1.Size = new Size(6, 25);
        // 
        // btnSelectAll
        // 
        btnSelectAll.Image = Images.SelectAllImage();
        btnSelectAll.ImageTransparentColor = Color.Transparent;
        btnSelectAll.Name = ResourceStore.ResolveString(-415533054);
        btnSelectAll.Size = new Size(98, 22);
        btnSelectAll.Text = UiText.SelectAllButtonText();
        btnSelectAll.Click += btnSelectAll_Click;
        // 
        // btnDeselectAll
        // 
        btnDeselectAll.Image = Images.DeselectAllImage();
        btnDeselectAll.ImageTransparentColor = Color.Transparent;
        btnDeselectAll.Name = ResourceStore.ResolveString(-415533016);
        btnDeselectAll.Size = new Size(118, 22);
        btnDeselectAll.Text = UiText.DeselectAllButtonText();
        btnDeselectAll.Click += btnDeselectAll_Click;
        // 
        // tableLayoutPanel1
        // 
        tableLayoutPanel1.ColumnCount = 1;
        tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.Controls.Add(grdVwClnRecords, 0, 0);
        tableLayoutPanel1.Controls.Add(pnlButtons, 0, 1);
        tableLayoutPanel1.Dock = DockStyle.Fill;
        tableLayoutPanel1.Location = new Point(0, 25);
        tableLayoutPanel1.Name = ResourceStore.ResolveString(-415535620);
        tableLayoutPanel1.RowCount = 2;
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        tableLayoutPanel1.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        tableLayoutPanel1.Size = new Size(992, 341);
        tableLayoutPanel1.TabIndex = 1;
        // 
        // grdVwClnRecords
        // 
        grdVwClnRecords.AllowUserToAddRows = false;
        grdVwClnRecords.AllowUserToDeleteRows = false;
        grdVwClnRecords.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        grdVwClnRecords.Columns.AddRange(new DataGridViewColumn[] {
            clnSelected,
            clnDate,
            clnHidden,
            clnFlagged,
            clnSource,
            clnPrice,
            clnQuantity,
            clnTotal,
            clnProfit,
            clnAccount,
            clnReference,
            clnObject,
            clnDetails,
            clnFormat,
            clnPrefix,
            clnComment});
        grdVwClnRecords.Dock = DockStyle.Fill;
        grdVwClnRecords.Location = new Point(3, 3);
        grdVwClnRecords.Name = ResourceStore.ResolveString(-415539396);
        grdVwClnRecords.RowHeadersVisible = false;
        grdVwClnRecords.Size = new Size(986, 295);
        grdVwClnRecords.TabIndex = 0;
        grdVwClnRecords.CellClick += grdVwClnRecords_CellClick;
        // 
        // pnlButtons
        // 
        pnlButtons.Controls.Add(btnSendPackage);
        pnlButtons.Controls.Add(btnCancel);
        pnlButtons.Dock = DockStyle.Fill;
        pnlButtons.Location = new Point(3, 304);
        pnlButtons.Name = ResourceStore.ResolveString(-415535719);
        pnlButtons.Size = new Size(986, 34);
        pnlButtons.TabIndex = 1;
        // 
        // btnSendPackage
        // 
        btnSendPackage.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnSendPackage.Location = new Point(821, 8);
        btnSendPackage.Name = ResourceStore.ResolveString(-415557037);
        btnSendPackage.Size = new Size(75, 23);
        btnSendPackage.TabIndex = 1;
        btnSendPackage.Text = UiText.LinkSelectedButtonText();
        btnSendPackage.UseVisualStyleBackColor = true;
        btnSendPackage.Click += btnSendPackage_Click;
        // 
        // btnCancel
        // 
        btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        btnCancel.DialogResult = DialogResult.Cancel;
        btnCancel.Location = new Point(902, 8);
        btnCancel.Name = ResourceStore.ResolveString(-415536895);
        btnCancel.Size = new Size(75, 23);
        btnCancel.TabIndex = 0;
        btnCancel.Text = UiText.CancelButtonText();
        btnCancel.UseVisualStyleBackColor = true;
        btnCancel.Click += btnCancel_Click;
        // 
        // dataGridViewCheckBoxColumn1
        // 
        dataGridViewCheckBoxColumn1.HeaderText = UiText.SelectedHeader();
        dataGridViewCheckBoxColumn1.Name = ResourceStore.ResolveString(-415532960);
        // 
        // calendarColumn1
        // 
        calendarColumn1.HeaderText = UiText.DateText();
        calendarColumn1.Name = ResourceStore.ResolveString(-415556994);
        // 
        // dataGridViewTextBoxColumn1
        // 
        dataGridViewTextBoxColumn1.HeaderText = UiText.HiddenHeader();
        dataGridViewTextBoxColumn1.Name = ResourceStore.ResolveString(-415532681);
        dataGridViewTextBoxColumn1.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn2
        // 
        dataGridViewTextBoxColumn2.HeaderText = UiText.FlaggedHeader();
        dataGridViewTextBoxColumn2.Name = ResourceStore.ResolveString(-415532784);
        dataGridViewTextBoxColumn2.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn3
        // 
        dataGridViewTextBoxColumn3.HeaderText = UiText.FmaHeader();
        dataGridViewTextBoxColumn3.Name = ResourceStore.ResolveString(-415532751);
        dataGridViewTextBoxColumn3.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn4
        // 
        dataGridViewTextBoxColumn4.HeaderText = UiText.PriceHeader();
        dataGridViewTextBoxColumn4.Name = ResourceStore.ResolveString(-415542328);
        dataGridViewTextBoxColumn4.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn5
        // 
        dataGridViewTextBoxColumn5.HeaderText = UiText.QuantityHeader();
        dataGridViewTextBoxColumn5.Name = ResourceStore.ResolveString(-415542295);
        dataGridViewTextBoxColumn5.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn6
        // 
        dataGridViewTextBoxColumn6.HeaderText = UiText.LineTotalHeader();
        dataGridViewTextBoxColumn6.Name = ResourceStore.ResolveString(-415542390);
        dataGridViewTextBoxColumn6.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn7
        // 
        dataGridViewTextBoxColumn7.HeaderText = UiText.ContractorHeader();
        dataGridViewTextBoxColumn7.Name = ResourceStore.ResolveString(-415542349);
        dataGridViewTextBoxColumn7.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn8
        // 
        dataGridViewTextBoxColumn8.HeaderText = UiText.ReferenceHeader();
        dataGridViewTextBoxColumn8.Name = ResourceStore.ResolveString(-415542676);
        dataGridViewTextBoxColumn8.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn9
        // 
        dataGridViewTextBoxColumn9.HeaderText = UiText.ObjectHeader();
        dataGridViewTextBoxColumn9.Name = ResourceStore.ResolveString(-415542771);
        dataGridViewTextBoxColumn9.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn10
        // 
        dataGridViewTextBoxColumn10.HeaderText = UiText.DetailsHeader();
        dataGridViewTextBoxColumn10.Name = ResourceStore.ResolveString(-415542738);
        dataGridViewTextBoxColumn10.ReadOnly = true;
        // 
        // dataGridViewTextBoxColumn11
        // 
        dataGridViewTextBoxColumn11.HeaderText = UiText.CommentHeader();
        dataGridViewTextBoxColumn11.Name = ResourceStore.ResolveString(-415557116);
        dataGridViewTextBoxColumn11.ReadOnly = true;
        // 
        // clnSelected
        // 
        clnSelected.HeaderText = UiText.SelectedHeader();
        clnSelected.Name = ResourceStore.ResolveString(-415557082);
        // 
        // clnDate
        // 
        clnDate.HeaderText = UiText.DateText();
        clnDate.Name = ResourceStore.ResolveString(-415544722);
        // 
        // clnHidden
        // 
        clnHidden.HeaderText = UiText.HiddenHeader();
        clnHidden.Name = ResourceStore.ResolveString(-415557071);
        clnHidden.ReadOnly = true;
        // 
        // clnFlagged
        // 
        clnFlagged.HeaderText = UiText.FlaggedHeader();
        clnFlagged.Name = ResourceStore.ResolveString(-415556898);
        clnFlagged.ReadOnly = true;
        // 
        // clnSource
        // 
        clnSource.HeaderText = UiText.FmaHeader();
        clnSource.Name = ResourceStore.ResolveString(-415539227);
        clnSource.ReadOnly = true;
        // 
        // clnPrice
        // 
        clnPrice.HeaderText = UiText.PriceHeader();
        clnPrice.Name = ResourceStore.ResolveString(-415531031);
        clnPrice.ReadOnly = true;
        // 
        // clnQuantity
        // 
        clnQuantity.HeaderText = UiText.QuantityHeader();
        clnQuantity.Name = ResourceStore.ResolveString(-415531041);
        clnQuantity.ReadOnly = true;
        // 
        // clnTotal
        // 
        clnTotal.HeaderText = UiText.LineTotalHeader();
        clnTotal.Name = ResourceStore.ResolveString(-415535447);
        clnTotal.ReadOnly = true;
        // 
        // clnProfit
        // 
        clnProfit.HeaderText = UiText.AccountHeader();
        clnProfit.Name = ResourceStore.ResolveString(-415544803);
        clnProfit.ReadOnly = true;
        // 
        // clnAccount
        // 
        clnAccount.HeaderText = UiText.ContractorHeader();
        clnAccount.Name = ResourceStore.ResolveString(-415535486);
        clnAccount.ReadOnly = true;
        // 
        // clnReference
        // 
        clnReference.HeaderText = UiText.ReferenceHeader();
        clnReference.MaxInputLength = 100;
        clnReference.Name = ResourceStore.ResolveString(-415556888);
        clnReference.ReadOnly = true;
        // 
        // clnObject
        // 
        clnObject.HeaderText = UiText.ObjectHeader();
        clnObject.Name = ResourceStore.ResolveString(-415544791);
        clnObject.ReadOnly = true;
        // 
        // clnDetails
        // 
        clnDetails.HeaderText = UiText.DetailsHeader();
        clnDetails.MaxInputLength = 100;
        clnDetails.Name = ResourceStore.ResolveString(-415531013);
        clnDetails.ReadOnly = true;
        // 
        // clnFormat
        // 
        clnFormat.HeaderText = UiText.FrcCaption();
        clnFormat.Name = ResourceStore.ResolveString(-415533560);
        clnFormat.ReadOnly = true;
        // 
        // clnPrefix
        // 
        clnPrefix.HeaderText = UiText.FmaBudgetHeader();
        clnPrefix.Name = ResourceStore.ResolveString(-415556878);
        clnPrefix.ReadOnly = true;
        // 
        // clnComment
        // 
        clnComment.HeaderText = UiText.CommentHeader();
        clnComment.MaxInputLength = 1024;
        clnComment.Name = ResourceStore.ResolveString(-415593741);
        clnComment.ReadOnly = true;
        // 
        // PaymentAllocationForm
        // 
        AcceptButton = btnSendPackage;
        AutoScaleDimensions = new SizeF(6F, 13F);
        AutoScaleMode = AutoScaleMode.Font;
        ClientSize = new Size(992, 366);
        Controls.Add(tableLayoutPanel1);
        Controls.Add(toolStrip1);
        Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        MinimumSize = new Size(1000, 400);
        Name = ResourceStore.ResolveString(-415556963);
        Text = UiText.AllocationTitle();
        toolStrip1.ResumeLayout(false);
        toolStrip1.PerformLayout();
        tableLayoutPanel1.ResumeLayout(false);
        ((ISupportInitialize)grdVwClnRecords).EndInit();
        pnlButtons.ResumeLayout(false);
        ResumeLayout(false);
        PerformLayout();
    }
}
