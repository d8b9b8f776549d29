using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;

/// <summary>
/// The client's shared state and services: the main window, the logged-in session, the licence,
/// the application mode, message boxes, the event hub fed by server broadcasts and local changes,
/// the in-app clipboard, the data-version counter, the input filters and the printing of grids.
/// </summary>
internal static class AppContext
{
    /// <summary>
    /// How often the broadcasts queued for the session are fetched, in milliseconds.
    /// </summary>
    private const int PollInterval = 2000;

    private static readonly DefaultConfig config = new DefaultConfig();

    private static MainForm mainForm;
    private static Account session;
    private static bool serverMode;
    private static bool holdingMode;
    private static bool savePassword;
    private static object clipboard;
    private static ulong dataVersion;
    private static Timer pollTimer;

    private static string licensePath;
    private static DateTime licenseTime;
    private static ConfigDocument license;

    private static EntryAction entryHandlers;
    private static NodeAction nodeHandlers;
    private static ItemHandler itemHandlers;
    private static MessageHandler messageHandlers;
    private static ResultHandler resultHandlers;
    private static ItemAction valueStampHandlers;
    private static RecordAction refreshHandlers;
    private static ItemAction2 itemActionHandlers;
    private static ColumnLayoutHandler columnLayoutHandlers;
    private static ScheduleHandler scheduleHandlers;
    private static ViewStateHandler viewStateHandlers;
    private static Callback totalsHandlers;
    private static ValueChangedHandler2 valueChangedHandlers;

    #region Main window

    /// <summary>
    /// Called once by the main window when it is created.
    /// </summary>
    public static void SetMainForm(MainForm form)
    {
        mainForm = form;
    }

    /// <summary>
    /// The MDI parent of every child window.
    /// </summary>
    public static Form GetMainForm()
    {
        return mainForm;
    }

    /// <summary>
    /// The main window with its own members (database path, reconnect, balloon messages).
    /// </summary>
    public static MainForm GetMainWindow()
    {
        return mainForm;
    }

    #endregion

    #region Messages and questions

    public static void ShowError(string message)
    {
        FileHelpers.ShowErrorDialog(message);
    }

    /// <summary>
    /// Shows the error and puts the focus on the control it is about.
    /// </summary>
    public static void ShowErrorAt(Control control, string message)
    {
        FileHelpers.ShowErrorDialog(message);
        control.Focus();
    }

    public static void ShowInfo(string message)
    {
        FileHelpers.ShowInfoDialog(message);
    }

    public static void ShowWarning(string message)
    {
        MessageBox.Show(message, Messages.GetMessage19(), MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public static DialogResult AskYesNo(string question)
    {
        return FileHelpers.AskYesNoDialog(question);
    }

    public static DialogResult AskYesNoCancel(string question)
    {
        return FileHelpers.AskYesNoCancelDialog(question);
    }

    /// <summary>
    /// A Yes/No question with a warning sign and its own caption.
    /// </summary>
    public static DialogResult AskWarning(string title, string question)
    {
        return MessageBox.Show(question, title, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
    }

    public static string BoolToText(bool value)
    {
        return value ? UiText.YesText() : UiText.NoText();
    }

    #endregion

    #region Session, mode, login

    /// <summary>
    /// The logged-in account: its id (GetLimit) and session token (GetOwnerId) go with every
    /// request, its rights gate the screens. Null while nobody is logged in.
    /// </summary>
    public static Account GetSession()
    {
        return session;
    }

    /// <summary>
    /// Sets the logged-in account and starts fetching its broadcasts; null logs out and stops.
    /// </summary>
    public static void SetSession(Account account)
    {
        session = account;
        if (pollTimer != null)
        {
            pollTimer.Stop();
        }
        if (account == null)
        {
            return;
        }
        if (pollTimer == null)
        {
            pollTimer = new Timer();
            pollTimer.Interval = PollInterval;
            pollTimer.Tick += new EventHandler(OnPollTimer);
        }
        pollTimer.Start();
    }

    /// <summary>
    /// True when connected to a server, false when working on a local database file.
    /// </summary>
    public static bool IsServerMode()
    {
        return serverMode;
    }

    public static void SetServerMode(bool value)
    {
        serverMode = value;
    }

    /// <summary>
    /// Holding (company group) mode: imports and per-company report tabs are hidden.
    /// </summary>
    public static bool IsHoldingMode()
    {
        return holdingMode;
    }

    /// <summary>
    /// Remembers the login dialog's choice; the password is stored once the login succeeds.
    /// </summary>
    public static void SetSavePassword(bool value)
    {
        savePassword = value;
    }

    public static bool GetSavePassword()
    {
        return savePassword;
    }

    /// <summary>
    /// Stores the password encrypted for the current Windows user, with a fresh salt.
    /// </summary>
    public static void StorePassword(string password)
    {
        byte[] salt = new byte[16];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(salt);
        }
        byte[] data = ProtectedData.Protect(Encoding.Unicode.GetBytes(password), salt, DataProtectionScope.CurrentUser);
        TortaRo.Presentation.Properties.Settings.Default.PasswordData = Convert.ToBase64String(data);
        TortaRo.Presentation.Properties.Settings.Default.PasswordSalt = Convert.ToBase64String(salt);
    }

    /// <summary>
    /// The saved password, or null when none is saved or it can no longer be decrypted.
    /// </summary>
    public static string GetStoredPassword()
    {
        TortaRo.Presentation.Properties.Settings settings = TortaRo.Presentation.Properties.Settings.Default;
        if (!settings.SavePassword || string.IsNullOrEmpty(settings.PasswordData) || string.IsNullOrEmpty(settings.PasswordSalt))
        {
            return null;
        }
        try
        {
            byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(settings.PasswordData), Convert.FromBase64String(settings.PasswordSalt), DataProtectionScope.CurrentUser);
            return Encoding.Unicode.GetString(data);
        }
        catch (FormatException)
        {
            return null;
        }
        catch (CryptographicException)
        {
            return null;
        }
    }

    #endregion

    #region Licence

    /// <summary>
    /// The licence file stored by ActivationForm, in the data folder.
    /// </summary>
    public static string GetLicenseFilePath()
    {
        return Path.Combine(AppPaths.GetDataFolder(), "license.dat");
    }

    /// <summary>
    /// The licence, verified again from the stored file (once per change of the file). Without a
    /// file that verifies, the document returned is not valid and what it gates stays off.
    /// </summary>
    public static ConfigDocument GetLicense()
    {
        string path = GetLicenseFilePath();
        DateTime time = File.Exists(path) ? File.GetLastWriteTimeUtc(path) : DateTime.MinValue;
        if (license != null && path == licensePath && time == licenseTime)
        {
            return license;
        }
        ConfigDocument document = null;
        if (time != DateTime.MinValue)
        {
            document = ActivationForm.VerifyLicense(File.ReadAllBytes(path));
        }
        licensePath = path;
        licenseTime = time;
        license = document ?? new ConfigDocument();
        return license;
    }

    #endregion

    #region Event hub

    public static void AddEntryHandler(EntryAction handler) { entryHandlers += handler; }

    public static void RemoveEntryHandler(EntryAction handler) { entryHandlers -= handler; }

    public static void SubscribeNode(NodeAction handler) { nodeHandlers += handler; }

    public static void UnsubscribeNode(NodeAction handler) { nodeHandlers -= handler; }

    public static void SubscribeItem(ItemHandler handler) { itemHandlers += handler; }

    public static void UnsubscribeItem(ItemHandler handler) { itemHandlers -= handler; }

    public static void SubscribeMessage(MessageHandler handler) { messageHandlers += handler; }

    public static void UnsubscribeMessage(MessageHandler handler) { messageHandlers -= handler; }

    public static void SubscribeResult(ResultHandler handler) { resultHandlers += handler; }

    public static void UnsubscribeResult(ResultHandler handler) { resultHandlers -= handler; }

    public static void AddItemHandler(ItemAction handler) { valueStampHandlers += handler; }

    public static void RemoveItemHandler(ItemAction handler) { valueStampHandlers -= handler; }

    public static void AddRefreshHandler(RecordAction handler) { refreshHandlers += handler; }

    public static void RemoveRefreshHandler(RecordAction handler) { refreshHandlers -= handler; }

    public static void SubscribeItemAction(ItemAction2 handler) { itemActionHandlers += handler; }

    public static void UnsubscribeItemAction(ItemAction2 handler) { itemActionHandlers -= handler; }

    public static void SubscribeColumnLayout(ColumnLayoutHandler handler) { columnLayoutHandlers += handler; }

    public static void UnsubscribeColumnLayout(ColumnLayoutHandler handler) { columnLayoutHandlers -= handler; }

    public static void SubscribeSchedule(ScheduleHandler handler) { scheduleHandlers += handler; }

    public static void UnsubscribeSchedule(ScheduleHandler handler) { scheduleHandlers -= handler; }

    public static void SubscribeViewState(ViewStateHandler handler) { viewStateHandlers += handler; }

    public static void UnsubscribeViewState(ViewStateHandler handler) { viewStateHandlers -= handler; }

    public static void AddTotalsHandler(Callback handler) { totalsHandlers += handler; }

    public static void RemoveTotalsHandler(Callback handler) { totalsHandlers -= handler; }

    public static void AddValueChangedHandler(ValueChangedHandler2 handler) { valueChangedHandlers += handler; }

    public static void RemoveValueChangedHandler(ValueChangedHandler2 handler) { valueChangedHandlers -= handler; }

    /// <summary>
    /// A budget was opened for a period, profile, year and month: open views follow it.
    /// </summary>
    public static void OpenBudget(int period, int profile, int year, int month, bool adHoc, bool external)
    {
        columnLayoutHandlers?.Invoke(period, profile, year, month, adHoc, external);
    }

    /// <summary>
    /// Entries of a document were saved or its date moved from previousDate to date.
    /// </summary>
    public static void NotifyEntriesSaved(int documentId, DateTime date, DateTime previousDate, int? parentId, bool flag)
    {
        NextStamp();
        scheduleHandlers?.Invoke(documentId, date, previousDate, parentId, flag);
    }

    /// <summary>
    /// The monthly entries of a year and month were changed.
    /// </summary>
    public static void NotifyViewState(int year, int month, bool isMonthly, bool external)
    {
        NextStamp();
        viewStateHandlers?.Invoke(year, month, isMonthly, external);
    }

    /// <summary>
    /// Data shown in totals and transaction lists changed; their views rebuild.
    /// </summary>
    public static void NotifyDataChanged()
    {
        NextStamp();
        totalsHandlers?.Invoke();
    }

    /// <summary>
    /// A project (agreement) was saved: open views see the data version move on.
    /// </summary>
    public static void NotifyProjectSaved(int projectId, int? parentId)
    {
        NextStamp();
    }

    /// <summary>
    /// An ad-hoc budget entry changed: open views see the data version move on.
    /// </summary>
    public static void RefreshAdHocEntry(int entryId, int profile, int period)
    {
        NextStamp();
    }

    /// <summary>
    /// A document was changed: open views see the data version move on.
    /// </summary>
    public static void ReloadDocument(int documentId, DateTime date)
    {
        NextStamp();
    }

    /// <summary>
    /// A report layout of the given kind was saved: open views see the data version move on.
    /// </summary>
    public static void NotifyReportChanged(int reportKind)
    {
        NextStamp();
    }

    /// <summary>
    /// Hands each broadcast the server queued for this session to its subscribers. Every batch
    /// moves the data version on, so open lists know they are stale.
    /// </summary>
    public static void DispatchUserData(ScheduleData data)
    {
        if (data == null)
        {
            return;
        }
        foreach (AuditEntry2 entry in data.GetSecondaryAuditEntries() ?? new AuditEntry2[0])
        {
            NextStamp();
            entryHandlers?.Invoke(entry);
        }
        foreach (SortOptions options in data.GetSortOptions() ?? new SortOptions[0])
        {
            NextStamp();
            itemHandlers?.Invoke(options);
        }
        foreach (AuditEntry entry in data.GetAuditEntries() ?? new AuditEntry[0])
        {
            NextStamp();
            nodeHandlers?.Invoke(entry);
        }
        foreach (FlagItem item in data.GetFlagItems() ?? new FlagItem[0])
        {
            NextStamp();
            messageHandlers?.Invoke(item);
        }
        foreach (EnabledOption option in data.GetEnabledOptions() ?? new EnabledOption[0])
        {
            NextStamp();
            refreshHandlers?.Invoke(option);
        }
        foreach (ValidationRule rule in data.GetValidationRules() ?? new ValidationRule[0])
        {
            NextStamp();
            resultHandlers?.Invoke(rule);
        }
        foreach (ValueStamp stamp in data.GetValueStamps() ?? new ValueStamp[0])
        {
            NextStamp();
            valueStampHandlers?.Invoke(stamp);
        }
        foreach (FlagTriple triple in data.GetFlagTriples() ?? new FlagTriple[0])
        {
            NextStamp();
            itemActionHandlers?.Invoke(triple);
        }
        if ((data.GetAuditRecords() ?? new AuditRecord[0]).Length > 0 || (data.GetTimedIdLists() ?? new TimedIdListRecord[0]).Length > 0)
        {
            NextStamp();
        }
    }

    /// <summary>
    /// Fetches the session's queued broadcasts. The timer is stopped during the call, so a failing
    /// call ends the polling instead of repeating.
    /// </summary>
    private static void OnPollTimer(object sender, EventArgs e)
    {
        Account current = session;
        if (current == null)
        {
            return;
        }
        pollTimer.Stop();
        ScheduleState state = DelegateBridge.ConvertRawDataRecordToScheduleState(new RawDataRecord(current.GetLimit(), current.GetOwnerId()));
        if (state == null || state.GetMode() != ResultCode.Success)
        {
            return;
        }
        DispatchUserData(state.GetSchedule());
        if (session == current)
        {
            pollTimer.Start();
        }
    }

    #endregion

    #region Clipboard and data version

    /// <summary>
    /// Puts a value (e.g. copied budget entries) on the in-app clipboard.
    /// </summary>
    public static void SetClipboard(object value)
    {
        clipboard = value;
        valueChangedHandlers?.Invoke(null, value);
    }

    /// <summary>
    /// The in-app clipboard; null when empty.
    /// </summary>
    public static object GetClipboard()
    {
        return clipboard;
    }

    /// <summary>
    /// The data version: views remember it when they load and are stale once it has moved on.
    /// </summary>
    public static ulong GetDataVersion()
    {
        return dataVersion;
    }

    /// <summary>
    /// Moves the data version on and returns the new value.
    /// </summary>
    public static ulong NextStamp()
    {
        dataVersion++;
        return dataVersion;
    }

    #endregion

    #region Input filters and parsers

    public static bool IsDecimalChar(char c)
    {
        return config.IsDecimalChar(c);
    }

    public static bool IsAllowedChar(char c, bool sign)
    {
        return config.IsAllowedChar(c, sign);
    }

    public static bool IsControlKey(KeyEventArgs e)
    {
        return config.IsControlKey(e);
    }

    public static bool TryParseDecimal(string s, out decimal value)
    {
        return config.TryParseDecimal(s, out value);
    }

    public static bool TryParseNonNegative(string s, out decimal value)
    {
        return config.TryParseNonNegative(s, out value);
    }

    #endregion

    #region Printing and export of grids

    /// <summary>
    /// A print document of the grid, laid out by GridImageRenderer with the print settings; each
    /// print run (also from the preview) starts on page one.
    /// </summary>
    private static PrintDocument CreateGridDocument(DataGridView grid, string title)
    {
        PrintDocument document = new PrintDocument();
        document.DocumentName = title;
        GridImageRenderer[] renderer = new GridImageRenderer[1];
        document.BeginPrint += (sender, e) =>
        {
            renderer[0] = new GridImageRenderer(grid, title,
                TortaRo.Presentation.Properties.Settings.Default.PrintRowHeaderOnEveryPage,
                TortaRo.Presentation.Properties.Settings.Default.ColoredPrint);
        };
        document.PrintPage += (sender, e) =>
        {
            e.HasMorePages = renderer[0].RenderPage(e.Graphics, e.MarginBounds, grid.Font);
        };
        return document;
    }

    /// <summary>
    /// Prints the grid after the print dialog.
    /// </summary>
    public static void PrintGrid(DataGridView grid, string title)
    {
        using (PrintDocument document = CreateGridDocument(grid, title))
        using (PrintDialog dialog = new PrintDialog())
        {
            dialog.Document = document;
            dialog.UseEXDialog = true;
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                document.Print();
            }
        }
    }

    /// <summary>
    /// Shows the print preview of the grid.
    /// </summary>
    public static void PrintGridPreview(DataGridView grid, string title)
    {
        using (PrintDocument document = CreateGridDocument(grid, title))
        using (PrintPreviewDialog dialog = new PrintPreviewDialog())
        {
            dialog.Document = document;
            dialog.Text = title;
            dialog.ShowDialog();
        }
    }

    /// <summary>
    /// Saves the visible cells of the grid, with the column headers, as a CSV file that Excel
    /// opens.
    /// </summary>
    public static void ExportGrid(DataGridView grid, string title)
    {
        using (SaveFileDialog dialog = new SaveFileDialog())
        {
            dialog.Filter = MessageResources3.mmCsvFile();
            dialog.FileName = title;
            if (dialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            StringBuilder text = new StringBuilder();
            string separator = System.Globalization.CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            bool first = true;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (!column.Visible) continue;
                text.Append(first ? string.Empty : separator).Append(ToCsv(column.HeaderText));
                first = false;
            }
            text.AppendLine();
            foreach (DataGridViewRow row in grid.Rows)
            {
                if (!row.Visible || row.IsNewRow) continue;
                first = true;
                foreach (DataGridViewColumn column in grid.Columns)
                {
                    if (!column.Visible) continue;
                    object value = row.Cells[column.Index].FormattedValue;
                    text.Append(first ? string.Empty : separator).Append(ToCsv(Convert.ToString(value)));
                    first = false;
                }
                text.AppendLine();
            }
            try
            {
                File.WriteAllText(dialog.FileName, text.ToString(), Encoding.UTF8);
            }
            catch (IOException ex)
            {
                ShowError(FileHelpers.ToErrorMessage(ex));
            }
            catch (UnauthorizedAccessException ex)
            {
                ShowError(FileHelpers.ToErrorMessage(ex));
            }
        }
    }

    private static string ToCsv(string value)
    {
        return "\"" + (value ?? string.Empty).Replace("\"", "\"\"") + "\"";
    }

    /// <summary>
    /// Copies the headers and the selected rows as plain text.
    /// </summary>
    public static void CopyGridToClipboard(DataGridView grid, string title)
    {
        DataObject content = GetGridContent(grid);
        if (content != null)
        {
            Clipboard.SetText(content.GetText());
        }
    }

    /// <summary>
    /// Copies the headers and the selected rows with their formatting (HTML, CSV and text).
    /// </summary>
    public static void CopyGridToClipboardWithFormat(DataGridView grid, string title)
    {
        DataObject content = GetGridContent(grid);
        if (content != null)
        {
            Clipboard.SetDataObject(content, true);
        }
    }

    private static DataObject GetGridContent(DataGridView grid)
    {
        DataGridViewClipboardCopyMode mode = grid.ClipboardCopyMode;
        grid.ClipboardCopyMode = DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
        try
        {
            return grid.GetClipboardContent();
        }
        finally
        {
            grid.ClipboardCopyMode = mode;
        }
    }

    #endregion
}
