/*
 * Holds three parts: a borderless dialog that downloads client update files in chunks on a
 * BackgroundWorker, verifies them and records the server's version; several ResultBase subclasses
 * that pair a DatabaseErrorCode and exception with a payload, a view mode and a permission; and a
 * modal picker that shows Node trees in a grid with checkboxes and returns the checked nodes. The
 * update dialog starts its work from the Load event and passes a DownloadJob to the worker. It
 * receives percent progress on the UI thread and decides the outcome in the completion handler.
 * The picker needs its fields set and its tree loaded before ShowDialog, which ShowItemPicker does
 * in that order.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data.SqlServerCe;
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword

/// <summary>
/// Modal update window. It is opened through ShowUpdateDialog, begins work in StartDownload when
/// loaded, and closes itself on every outcome. Загружено_успешно becomes true only after the files
/// download and pass verification.
/// </summary>
public sealed class ClientUpdateForm : Form
{
    /// <summary>
    /// Update directory path, assigned only after StartDownload has deleted and recreated that
    /// directory.
    /// </summary>
    private string Назарим_адрес_каталога_временных_файлов;

    /// <summary>
    /// Version number reported by the server in StartDownload; it is written to settings only after
    /// the download verifies.
    /// </summary>
    private int Текущий_номер_версии_на_сервере;

    /// <summary>
    /// Outcome flag read by ShowUpdateDialog after the modal window closes; only the completion
    /// handler's success path sets it.
    /// </summary>
    private bool Загружено_успешно;

    private IContainer components;

    private Label Надпись_заголовка;

    private ProgressBar Заменяемый_индикатор_процесса;

    private Button Кнопка_Отмена;

    private Label заменяемый_адрес_каталога;

    /// <summary>
    /// Configured in InitializeComponent to report progress and support cancellation; its DoWork,
    /// ProgressChanged and RunWorkerCompleted handlers form the download pipeline.
    /// </summary>
    private BackgroundWorker Фоновый_загрузчик_в_работе;

    public ClientUpdateForm()
    {
        this.InitializeComponent();
    }

    /// <summary>
    /// When FileHelpers.TryOpenFile fails on the control file in the update directory, this resets
    /// the saved client version to 0 and returns false. Otherwise it returns true and leaves
    /// settings unchanged.
    /// </summary>
    public static bool ResetVersionIfMissing()
    {
        string Назарим_адрес_каталога_обновлений = AppPaths.GetUpdateDirectory();
        string Назарим_адрес_контрольного_файла = System.IO.Path.Combine(Назарим_адрес_каталога_обновлений, ResourceStore.ResolveString(-415531371));
        bool Попробуем_убедиться_что_в_каталоге_обновлений_есть_контрольный_файл = FileHelpers.TryOpenFile(Назарим_адрес_контрольного_файла);
        if ((Попробуем_убедиться_что_в_каталоге_обновлений_есть_контрольный_файл == false))
        {
            // Save persists the reset, so the stored setting also reads 0 afterwards.
            TortaRo.Presentation.Properties.Settings.Default.CurrentClientVersion = 0;
            TortaRo.Presentation.Properties.Settings.Default.Save();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Shows the update window modally and returns whether the download succeeded. After a success
    /// it runs ResetVersionIfMissing, which sets the just-saved version back to 0 if the control
    /// file cannot be opened.
    /// </summary>
    public static bool ShowUpdateDialog()
    {
        using (ClientUpdateForm Создали_форму_загрузки = new ClientUpdateForm())
        {
            Создали_форму_загрузки.ShowDialog();
            if ((Создали_форму_загрузки.Загружено_успешно == true))
            {
                ResetVersionIfMissing();
            }

            return Создали_форму_загрузки.Загружено_успешно;
        }
    }

    /// <summary>
    /// Runs on the UI thread from the Load handler: fetches the update list, prepares an empty
    /// update directory and hands a DownloadJob to the worker. Every early failure shows an error
    /// and closes the window, leaving the result flag false.
    /// </summary>
    public void StartDownload()
    {
        this.заменяемый_адрес_каталога.Text = UiText.GettingUpdateFileInfo();
        // Zeroing and saving the version first means the saved version stays 0 until the
        // completion handler stores the server's number, whether the download is cancelled, fails
        // or never finishes.
        TortaRo.Presentation.Properties.Settings.Default.CurrentClientVersion = 0;
        TortaRo.Presentation.Properties.Settings.Default.Save();
        ResourceBundle Назарим_сведения_об_обновлениях = DelegateBridge.ConvertClientVersionRequestToResourceBundle(new ClientVersionRequest());
        // Any mode other than Success aborts before the directory is touched.
        if ((Назарим_сведения_об_обновлениях.GetMode() != ResultCode.Success))
        {
            AppContext.ShowError(Назарим_сведения_об_обновлениях.GetDescription());
            this.Close();
            return;
        }

        this.Текущий_номер_версии_на_сервере = Назарим_сведения_об_обновлениях.GetVersion();
        DownloadJob Задание_на_загрузку = new DownloadJob();
        // The total is the sum of each entry's GetPosition, which the worker also uses as that
        // file's byte length. For example, entries of 4,000 and 6,000 give 10,000 as the divisor
        // for the progress percentage.
        Задание_на_загрузку.TotalBytes = Назарим_сведения_об_обновлениях.GetEntries().Sum((x) => x.GetPosition());
        // The bar works in percent, matching the 0 to 100 values the worker reports.
        this.Заменяемый_индикатор_процесса.Maximum = 100;
        this.Заменяемый_индикатор_процесса.Value = 0;
        Задание_на_загрузку.Files = Назарим_сведения_об_обновлениях.GetEntries();
        string Назарим_новый_адрес_каталога_временных_файлов = AppPaths.GetUpdateDirectory();
        try
        {
            // Deleting recursively and then recreating gives an empty directory, so files from an
            // earlier attempt cannot mix with the new ones.
            if ((System.IO.Directory.Exists(Назарим_новый_адрес_каталога_временных_файлов) == true))
            {
                System.IO.Directory.Delete(Назарим_новый_адрес_каталога_временных_файлов, true);
            }

            System.IO.Directory.CreateDirectory(Назарим_новый_адрес_каталога_временных_файлов);
        }
        catch (Exception Поймали_неожидаемую_ошибку)
        {
            // A failure while preparing the directory is shown with the short message from
            // FileHelpers.ToErrorMessage and ends the attempt.
            string Назарим_укороченное_описание_неожидаемой_ошибки_ = FileHelpers.ToErrorMessage(Поймали_неожидаемую_ошибку);
            AppContext.ShowError(UiText.TempDirectoryPrepareFailed() + ResourceStore.ResolveString(-415565613) + Назарим_укороченное_описание_неожидаемой_ошибки_);
            this.Close();
            return;
        }

        this.Назарим_адрес_каталога_временных_файлов = Назарим_новый_адрес_каталога_временных_файлов;
        Задание_на_загрузку.TargetDirectory = Назарим_новый_адрес_каталога_временных_файлов;
        // The network client is taken here on the UI thread, so the worker reads it from the job.
        Задание_на_загрузку.Client = DelegateBridge.GetConverter();
        this.заменяемый_адрес_каталога.Text = UiText.DownloadingFiles();
        // RunWorkerAsync returns at once; the rest happens in the worker and completion handlers.
        this.Фоновый_загрузчик_в_работе.RunWorkerAsync(Задание_на_загрузку);
        return;
    }

    /// <summary>
    /// Asks for confirmation and then only requests cancellation. The worker notices
    /// CancellationPending at its next check, and disabling the button prevents a repeated request.
    /// </summary>
    private void Нажата_кнопка_Отмена_(object Источник_события, EventArgs Произошло_событие)
    {
        if ((AppContext.AskYesNo(UiText.ConfirmStopDownload()) != DialogResult.Yes))
        {
            return;
        }

        this.Фоновый_загрузчик_в_работе.CancelAsync();
        this.Кнопка_Отмена.Enabled = false;
        this.Кнопка_Отмена.Text = UiText.Cancelling();
        this.заменяемый_адрес_каталога.Text = UiText.StoppingDownload();
        return;
    }

    /// <summary>
    /// Worker-thread body. For each file it opens the target for writing and asks the client for
    /// chunks from the current offset until the offset reaches the file's length, reporting overall
    /// percent after each chunk. An error becomes a string in Result, and a cancellation sets
    /// Cancel. Controls are reached only through ReportProgress.
    /// </summary>
    private void Фоновый_загрузчик_заработал(object Источник_события, DoWorkEventArgs Произошло_событие)
    {
        DownloadJob to_Назарим_все_подготовленные_данные_для_работы = (DownloadJob)Произошло_событие.Argument;
        // Running byte count across all files; it is the numerator of the progress percentage.
        long ПОмер_файла_в_которого_записали_данные = 0;
        try
        {
            // CancellationPending is checked before and after each blocking step, so a cancel
            // takes effect within at most one chunk request or write.
            if (this.Фоновый_загрузчик_в_работе.CancellationPending)
            {
                Произошло_событие.Cancel = true;
                return;
            }

            // The full path normalizes the directory for the containment check below.
            string Назарим_полный_адрес_каталога_временных_файлов = new System.IO.DirectoryInfo(to_Назарим_все_подготовленные_данные_для_работы.TargetDirectory).FullName;
            foreach (LabelPosition Для_каждого_файла_ToDop_Service in to_Назарим_все_подготовленные_данные_для_работы.Files)
            {
                if (this.Фоновый_загрузчик_в_работе.CancellationPending)
                {
                    Произошло_событие.Cancel = true;
                    return;
                }

                if ((string.IsNullOrEmpty(Для_каждого_файла_ToDop_Service.GetLabel()) == true))
                {
                    return;
                }

                string Назарим_полный_адрес_и_имя_файла_ = System.IO.Path.Combine(to_Назарим_все_подготовленные_данные_для_работы.TargetDirectory, Для_каждого_файла_ToDop_Service.GetLabel());
                string Назарим_полный_адрес_и_имя_возможного_файла_Клиента = new System.IO.FileInfo(Назарим_полный_адрес_и_имя_файла_).DirectoryName;
                // The entry's name must resolve to a file directly inside the update directory,
                // compared without regard to case. A name with a subfolder or a parent-directory
                // step yields a different directory, and the loop stops.
                if ((Назарим_полный_адрес_и_имя_возможного_файла_Клиента.ToLower() != Назарим_полный_адрес_каталога_временных_файлов.ToLower()))
                {
                    return;
                }

                // OpenWrite does not truncate an existing file, but StartDownload recreated the
                // directory empty, so each file starts new.
                using (System.IO.FileStream Потом_этот_поток_в_файл_Назарим_имя_и_открываем_поток_для_записи = System.IO.File.OpenWrite(Назарим_полный_адрес_и_имя_файла_))
                {
                    long Стартуем_смещение_в_файле_с_нуля = 0;
                    while ((Стартуем_смещение_в_файле_с_нуля < Для_каждого_файла_ToDop_Service.GetPosition()))
                    {
                        if (this.Фоновый_загрузчик_в_работе.CancellationPending)
                        {
                            Произошло_событие.Cancel = true;
                            return;
                        }

                        // Each request names the file and the offset, and the reply's data is the
                        // next piece. The offset advances by that data's length, not by a fixed
                        // size.
                        DataResponse Получено_сообщение_от_клиента = to_Назарим_все_подготовленные_данные_для_работы.Client.SendRequestCode2(new FileChunkRequest(Для_каждого_файла_ToDop_Service.GetLabel(), Стартуем_смещение_в_файле_с_нуля));
                        if (this.Фоновый_загрузчик_в_работе.CancellationPending)
                        {
                            Произошло_событие.Cancel = true;
                            return;
                        }

                        // A failed reply stops the whole download; its description becomes Result,
                        // which the completion handler shows.
                        if ((Получено_сообщение_от_клиента.GetMode() != ResultCode.Success))
                        {
                            Произошло_событие.Result = Получено_сообщение_от_клиента.GetDescription();
                            return;
                        }

                        Потом_этот_поток_в_файл_Назарим_имя_и_открываем_поток_для_записи.Write(Получено_сообщение_от_клиента.GetData(), 0, Получено_сообщение_от_клиента.GetData().Length);
                        if (this.Фоновый_загрузчик_в_работе.CancellationPending)
                        {
                            Произошло_событие.Cancel = true;
                            return;
                        }

                        Стартуем_смещение_в_файле_с_нуля += Получено_сообщение_от_клиента.GetData().Length;
                        ПОмер_файла_в_которого_записали_данные += Получено_сообщение_от_клиента.GetData().Length;
                        // Decimal arithmetic avoids integer division: 2,500 of 10,000 bytes gives
                        // 2,500 / 10,000 × 100 = 25. The clamp to 100 covers replies that deliver
                        // more bytes than the listed lengths add up to.
                        int Обнулённое_значение_числовой_переменной_ = (int)((decimal)ПОмер_файла_в_которого_записали_данные / (decimal)to_Назарим_все_подготовленные_данные_для_работы.TotalBytes * new decimal(100));
                        if ((Обнулённое_значение_числовой_переменной_ > 100))
                        {
                            Обнулённое_значение_числовой_переменной_ = 100;
                        }

                        this.Фоновый_загрузчик_в_работе.ReportProgress(Обнулённое_значение_числовой_переменной_);
                        if (this.Фоновый_загрузчик_в_работе.CancellationPending)
                        {
                            Произошло_событие.Cancel = true;
                            return;
                        }
                    }

                    if (this.Фоновый_загрузчик_в_работе.CancellationPending)
                    {
                        Произошло_событие.Cancel = true;
                        return;
                    }

                    // The using block also disposes the stream; Flush and Close finish the file
                    // before the next one opens.
                    Потом_этот_поток_в_файл_Назарим_имя_и_открываем_поток_для_записи.Flush();
                    Потом_этот_поток_в_файл_Назарим_имя_и_открываем_поток_для_записи.Close();
                }
            }
        }
        catch (Exception Поймали_неожидаемую_ошибку_)
        {
            // Any exception, including I/O or network errors, becomes a short message in Result.
            // The worker therefore never ends with Error set, and the completion handler looks
            // only at Cancelled and Result.
            string И_находим_краткую_информацию_о_неожидаемой_ошибке_ = FileHelpers.ToErrorMessage(Поймали_неожидаемую_ошибку_);
            Произошло_событие.Result = И_находим_краткую_информацию_о_неожидаемой_ошибке_;
        }

        return;
    }

    /// <summary>
    /// Runs on the UI thread. The value stays within 0 to 100 because the worker clamps it,
    /// matching the bar's Maximum.
    /// </summary>
    private void Фоновый_загрузчик_прислал_информацию_о_загрузке(object Источник_события, ProgressChangedEventArgs Произошло_событие)
    {
        this.Заменяемый_индикатор_процесса.Value = Произошло_событие.ProgressPercentage;
        return;
    }

    /// <summary>
    /// UI-thread outcome handler. Cancelled is checked before Result because reading Result of a
    /// cancelled run throws. A non-null Result is the worker's error text, and only with neither
    /// are the files verified and the server version saved.
    /// </summary>
    private void Фоновый_загрузчик_завершил_работу(object Источник_события, RunWorkerCompletedEventArgs Произошло_событие)
    {
        if (Произошло_событие.Cancelled)
        {
            AppContext.ShowInfo(UiText.DownloadCancelled());
            this.Close();
            return;
        }

        if ((Произошло_событие.Result != null))
        {
            string Описание_ошибки_загрузки = (string)Произошло_событие.Result;
            AppContext.ShowError(Описание_ошибки_загрузки);
            this.Close();
            return;
        }

        this.заменяемый_адрес_каталога.Text = UiText.CheckingDownloadedFiles();
        // SignatureVerifier.VerifyInstallation decides validity; on false the saved version
        // remains the 0 written in StartDownload.
        bool Файлы_прошли_проверку = SignatureVerifier.VerifyInstallation();
        if ((Файлы_прошли_проверку == false))
        {
            AppContext.ShowError(UiText.DownloadedFilesInvalid());
            this.Close();
            return;
        }

        // Storing the version only here ties the saved number to a verified download.
        TortaRo.Presentation.Properties.Settings.Default.CurrentClientVersion = this.Текущий_номер_версии_на_сервере;
        TortaRo.Presentation.Properties.Settings.Default.Save();
        this.заменяемый_адрес_каталога.Text = UiText.UpdateDownloaded();
        AppContext.ShowInfo(UiText.UpdateDownloaded());
        this.Загружено_успешно = true;
        this.Close();
        return;
    }

    /// <summary>
    /// Load handler: the download begins as the window loads, with no further caller action after
    /// ShowDialog.
    /// </summary>
    private void Окно_загрузки_успешно_загружено(object Источник_события, EventArgs Произошло_событие)
    {
        this.StartDownload();
        return;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a fixed-size borderless window with a title, progress bar, status label and Cancel
    /// button, and wires the button, worker and Load events. ResourceStore strings set the control
    /// names and the icon's resource key.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager Ресурсы_окна = new ComponentResourceManager(typeof(ClientUpdateForm));
        this.Надпись_заголовка = new Label();
        this.Заменяемый_индикатор_процесса = new ProgressBar();
        this.Кнопка_Отмена = new Button();
        this.заменяемый_адрес_каталога = new Label();
        this.Фоновый_загрузчик_в_работе = new BackgroundWorker();
        this.SuspendLayout();

        this.Надпись_заголовка.AutoSize = true;
        this.Надпись_заголовка.Location = new Point(12, 9);
        this.Надпись_заголовка.Name = ResourceStore.ResolveString(-415538653);
        this.Надпись_заголовка.Size = new Size(308, 13);
        this.Надпись_заголовка.TabIndex = 0;
        this.Надпись_заголовка.Text = UiText.UpdateDownloadTitle();

        this.Заменяемый_индикатор_процесса.Location = new Point(15, 35);
        this.Заменяемый_индикатор_процесса.Name = ResourceStore.ResolveString(-415531360);
        this.Заменяемый_индикатор_процесса.Size = new Size(403, 34);
        this.Заменяемый_индикатор_процесса.TabIndex = 1;

        this.Кнопка_Отмена.Image = Images.CancelIcon();
        this.Кнопка_Отмена.ImageAlign = ContentAlignment.MiddleLeft;
        this.Кнопка_Отмена.Location = new Point(277, 116);
        this.Кнопка_Отмена.Name = ResourceStore.ResolveString(-415536895);
        this.Кнопка_Отмена.Size = new Size(141, 35);
        this.Кнопка_Отмена.TabIndex = 2;
        this.Кнопка_Отмена.Text = UiText.CancelDownload();
        this.Кнопка_Отмена.UseVisualStyleBackColor = true;
        this.Кнопка_Отмена.Click += new EventHandler(this.Нажата_кнопка_Отмена_);

        this.заменяемый_адрес_каталога.AutoSize = true;
        this.заменяемый_адрес_каталога.Location = new Point(29, 85);
        this.заменяемый_адрес_каталога.Name = ResourceStore.ResolveString(-415532723);
        this.заменяемый_адрес_каталога.Size = new Size(0, 13);
        this.заменяемый_адрес_каталога.TabIndex = 3;

        this.Фоновый_загрузчик_в_работе.WorkerReportsProgress = true;
        this.Фоновый_загрузчик_в_работе.WorkerSupportsCancellation = true;
        this.Фоновый_загрузчик_в_работе.DoWork += new DoWorkEventHandler(this.Фоновый_загрузчик_заработал);
        this.Фоновый_загрузчик_в_работе.ProgressChanged += new ProgressChangedEventHandler(this.Фоновый_загрузчик_прислал_информацию_о_загрузке);
        this.Фоновый_загрузчик_в_работе.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.Фоновый_загрузчик_завершил_работу);

        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(430, 163);
        this.Controls.Add(this.заменяемый_адрес_каталога);
        this.Controls.Add(this.Кнопка_Отмена);
        this.Controls.Add(this.Заменяемый_индикатор_процесса);
        this.Controls.Add(this.Надпись_заголовка);
        this.FormBorderStyle = FormBorderStyle.None;
        this.Icon = (Icon)Ресурсы_окна.GetObject(ResourceStore.ResolveString(-415536972));
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = ResourceStore.ResolveString(-415611756);
        this.StartPosition = FormStartPosition.CenterScreen;
        this.Text = UiText.UpdateFormTitle();
        this.Load += new EventHandler(this.Окно_загрузки_успешно_загружено);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    /// <summary>
    /// Passed to the worker as its argument, holding everything the download needs so the worker
    /// thread does not read the form's fields for it.
    /// </summary>
    private sealed class DownloadJob
    {
        /// <summary>
        /// Sum of all file lengths; the divisor for progress.
        /// </summary>
        public long TotalBytes;

        /// <summary>
        /// Entries from the update list; GetLabel is the file name and GetPosition its byte length.
        /// </summary>
        public LabelPosition[] Files;

        public string TargetDirectory;

        public NetworkFacade Client;
    }
}

/// <summary>
/// Result carrying an int array that two of its constructors store; the first constructor leaves it
/// null. It reports a table view, the Iternal operation and the Internal scope, and never marks its
/// error as expected.
/// </summary>
internal sealed class ErrorWithCodesException : ResultBase
{
    private int[] catalogIds;

    public ErrorWithCodesException(DatabaseErrorCode Недопустимый_тип, Exception Исключение) :
            base(Недопустимый_тип, Исключение)
    {
    }

    public ErrorWithCodesException(DatabaseErrorCode Недопустимый_тип, Exception Исключение, int[] Идентификаторы_каталогов_для_удаления) :
            base(Недопустимый_тип, Исключение)
    {
        this.catalogIds = Идентификаторы_каталогов_для_удаления;
    }

    /// <summary>
    /// Success form: NoError with no exception, plus the array.
    /// </summary>
    public ErrorWithCodesException(int[] Идентификаторы_каталогов_для_удаления) :
            base(DatabaseErrorCode.NoError, null)
    {
        this.catalogIds = Идентификаторы_каталогов_для_удаления;
    }

    /// <summary>
    /// Returns the array passed to the constructor, or null when the two-argument constructor was
    /// used.
    /// </summary>
    public int[] GetErrorCodes()
    {
        return this.catalogIds;
    }

    public override object GetData()
    {
        return null;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public override bool IsExpectedError()
    {
        return false;
    }
}

/// <summary>
/// Result for deleting an EmptyItem record. It carries the record or a reason string, and counts as
/// expected only when the code is DeletedRecordHaveReferenced.
/// </summary>
internal sealed class DeletedRecordException3 : ResultBase
{
    private EmptyItem Шаблон_которого_не_смогли_удалить;

    private string Причина_ошибки_при_удалении_;

    public DeletedRecordException3(DatabaseErrorCode Недопустимый_тип, Exception Исключение) :
            base(Недопустимый_тип, Исключение)
    {
        this.Шаблон_которого_не_смогли_удалить = null;
    }

    public DeletedRecordException3(EmptyItem Текущий_удалённый_шаблон_через_который_работаем) :
            base(DatabaseErrorCode.NoError, null)
    {
        this.Шаблон_которого_не_смогли_удалить = Текущий_удалённый_шаблон_через_который_работаем;
    }

    public DeletedRecordException3(EmptyItem Текущий_удалённый_шаблон_через_который_работаем, DatabaseErrorCode Тип_Ошибки_, Exception Причина_ошибки) :
            base(Тип_Ошибки_, Причина_ошибки)
    {
        this.Шаблон_которого_не_смогли_удалить = Текущий_удалённый_шаблон_через_который_работаем;
    }

    /// <summary>
    /// Always uses DeletedRecordHaveReferenced, so results built here report IsExpectedError as
    /// true; GetReferencedBy returns the string.
    /// </summary>
    public DeletedRecordException3(string Причина_ошибки, Exception Коротко_по_стандартным_ошибкам_) :
            base(DatabaseErrorCode.DeletedRecordHaveReferenced, Коротко_по_стандартным_ошибкам_)
    {
        this.Шаблон_которого_не_смогли_удалить = null;
        this.Причина_ошибки_при_удалении_ = Причина_ошибки;
    }

    /// <summary>
    /// Null unless the string constructor was used.
    /// </summary>
    public string GetReferencedBy()
    {
        return this.Причина_ошибки_при_удалении_;
    }

    public EmptyItem GetRecord()
    {
        return this.Шаблон_которого_не_смогли_удалить;
    }

    public override object GetData()
    {
        return this.Шаблон_которого_не_смогли_удалить;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.PaymentRegisterTemplateGroupDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaymentRegisterTemplateGroupDelete;
    }

    /// <summary>
    /// True only for DeletedRecordHaveReferenced, whichever constructor set that code.
    /// </summary>
    public override bool IsExpectedError()
    {
        return (this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced);
    }
}

/// <summary>
/// Result for adding a contractor. It holds the RecordKey of the request, which both GetContractor
/// and GetData return, and treats DuplicateUniqueKeyExpectedError as expected.
/// </summary>
internal sealed class ContractorAddException : ResultBase
{
    private RecordKey Запрос_на_включение_контрагента_по_которому_не_получилось_получить_ответ;

    public ContractorAddException(DatabaseErrorCode Недопустимый_тип, Exception Исключение) :
            base(Недопустимый_тип, Исключение)
    {
        this.Запрос_на_включение_контрагента_по_которому_не_получилось_получить_ответ = null;
    }

    /// <summary>
    /// Success form: NoError and no exception, with the request key.
    /// </summary>
    public ContractorAddException(RecordKey Запрос_Отправленный_серверу_ERP) :
            base(DatabaseErrorCode.NoError, null)
    {
        this.Запрос_на_включение_контрагента_по_которому_не_получилось_получить_ответ = Запрос_Отправленный_серверу_ERP;
    }

    public ContractorAddException(RecordKey Запрос_контрагента_по_которому_не_получилось_получить_ответ_, DatabaseErrorCode Тип_ошибки_, Exception Исключение_) :
            base(Тип_ошибки_, Исключение_)
    {
        this.Запрос_на_включение_контрагента_по_которому_не_получилось_получить_ответ = Запрос_контрагента_по_которому_не_получилось_получить_ответ_;
    }

    public RecordKey GetContractor()
    {
        return this.Запрос_на_включение_контрагента_по_которому_не_получилось_получить_ответ;
    }

    public override object GetData()
    {
        return this.Запрос_на_включение_контрагента_по_которому_не_получилось_получить_ответ;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.ContractorRequestInsert;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ContractorAdd;
    }

    /// <summary>
    /// A duplicate-key code is the only expected error; every other code, NoError included, gives
    /// false.
    /// </summary>
    public override bool IsExpectedError()
    {
        return (this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError);
    }
}

/// <summary>
/// Result for saving an account, with no payload. It does not override IsExpectedError, so
/// ResultBase decides that.
/// </summary>
internal sealed class AccountSaveException2 : ResultBase
{
    public AccountSaveException2(DatabaseErrorCode Недопустимый_тип, Exception Исключение) :
            base(Недопустимый_тип, Исключение)
    {
    }

    public AccountSaveException2() :
    base(DatabaseErrorCode.NoError, null)
    {
    }

    public override object GetData()
    {
        return null;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.AccountSave;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.AccountEdit;
    }
}

/// <summary>
/// Modal picker over a tree of Node items. Each node becomes a grid row with a name, an amount and
/// a checkbox, and OK returns the checked nodes.
/// </summary>
public sealed class ItemSelectionForm2 : Form
{
    /// <summary>
    /// Root nodes to display, set by ShowItemPicker before the tree is loaded.
    /// </summary>
    private Node[] Услуги_из_групп;

    /// <summary>
    /// Checked nodes gathered by the OK handler; ShowItemPicker returns them only when the dialog
    /// ends with OK.
    /// </summary>
    private Node[] Доступная_услуга;

    /// <summary>
    /// Image added at index 2 of the grid's image list, used for rows whose IsAutoReset is false.
    /// </summary>
    private Bitmap Иконка;

    /// <summary>
    /// When true, the amount column is shown and the tree is sorted by it on loading.
    /// </summary>
    private bool Вможно_сортировать_строки;

    /// <summary>
    /// Chooses a descending glyph for that initial sort instead of an ascending one.
    /// </summary>
    private bool надо_переключить_направление_сортировки;

    private IContainer components;

    private TableLayoutPanel Разметка_окна;

    private Panel Панель_таблицы;

    private Panel Панель_кнопок;

    private Button Кнопка_Отмена;

    private Button Кнопка_ОК;

    private ToolStrip Панель_инструментов;

    private ToolStripButton Кнопка_Выметки_всех_строк_;

    private ToolStripButton Кнопка_Снятия_всех_отметок_;

    private RecordGrid Таблица_с_услугами_и_группами;

    private NameColumn Колонка_с_услугами;

    private DataGridViewTextBoxColumn Колонка_с_услугами_для_сортировки;

    private DataGridViewCheckBoxColumn Колонка_с_услугами_для_выбора;

    private ToolStripButton Кнопка_Развернуть_всё;

    private ToolStripButton Кнопка_Свернуть_всё;

    private ToolStripSeparator Разделитель_панели_инструментов;

    /// <summary>
    /// When true, the default, rows can be checked freely and Check all is shown. When false, Check
    /// all is hidden, a row cannot be checked under a checked ancestor, and checking a row clears
    /// its descendants.
    /// </summary>
    private bool Отметка_про_активную_строку = true;

    public ItemSelectionForm2()
    {
        this.InitializeComponent();
    }

    private void Нажата_кнопка_Отмена(object Источник_события, EventArgs Произошло_событие)
    {
        this.DialogResult = DialogResult.Cancel;
        this.Close();
        return;
    }

    /// <summary>
    /// Adds a child row for each child of the node, recursing depth-first so the grid mirrors the
    /// whole subtree. A null child list ends that branch.
    /// </summary>
    private void заполняем_каждый_уровень_дерева_группами_и_услугами_(TreeGridRow Источник_событий_С_услугами, Node Узел_с_вложенными_услугами)
    {
        if ((Узел_с_вложенными_услугами.GetChildren() == null))
        {
            return;
        }

        foreach (Node Перебор_доступных_услуг_ in Узел_с_вложенными_услугами.GetChildren())
        {
            DataRowCollection Вертикальная_строка_с_услугами_или_с_вложенными_вертикальными_строками_ = Источник_событий_С_услугами.GetChildRows();
            // Column order is name, amount, then the checkbox starting unchecked.
            object[] Наносим_необходимые_данные_в_источник_событий_С_услугами = new object[3]
                                                                                {
                                                                                    Перебор_доступных_услуг_.GetName(),
                                                                                    Перебор_доступных_услуг_.GetAmount(),
                                                                                    false
                                                                                };
            TreeGridRow Просмотрили_услуги_для_каждой_группы = Вертикальная_строка_с_услугами_или_с_вложенными_вертикальными_строками_.AddValuesRow(Наносим_необходимые_данные_в_источник_событий_С_услугами);
            // Index 0 is the folder icon and index 2 the caller's icon; the order in which
            // Загружаем_дерево_групп_и_услуг adds images fixes these numbers.
            if ((Перебор_доступных_услуг_.IsAutoReset() == true))
            {
                Просмотрили_услуги_для_каждой_группы.SetImageIndex(0);
            }
            else
            {
                Просмотрили_услуги_для_каждой_группы.SetImageIndex(2);
            }

            // The Tag links the row back to its node for the visitors and the OK handler.
            Просмотрили_услуги_для_каждой_группы.Tag = Перебор_доступных_услуг_;
            Просмотрили_услуги_для_каждой_группы.SetMarked(false);
            заполняем_каждый_уровень_дерева_группами_и_услугами_(Просмотрили_услуги_для_каждой_группы, Перебор_доступных_услуг_);
        }
        return;
    }

    /// <summary>
    /// Rebuilds the grid from Услуги_из_групп. It clears rows, builds a new image list, adds root
    /// rows with their subtrees, expands everything, applies check-all visibility and the optional
    /// initial sort, then sizes columns to their content. It reads every field, so it must run
    /// after they are set.
    /// </summary>
    private void Загружаем_дерево_групп_и_услуг()
    {
        if ((this.Вможно_сортировать_строки == true))
        {
            this.Колонка_с_услугами_для_сортировки.Visible = true;
        }
        else
        {
            this.Колонка_с_услугами_для_сортировки.Visible = false;
        }

        this.Колонка_с_услугами_для_сортировки.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
        this.Таблица_с_услугами_и_группами.GetRootRows().Clear();
        // Images are added in a fixed order so the indices 0, 1 and 2 used by the rows match.
        this.Таблица_с_услугами_и_группами.SetImageList(new ImageList());
        this.Таблица_с_услугами_и_группами.GetImageList().Images.Add(ImageResources.FolderIcon());
        this.Таблица_с_услугами_и_группами.GetImageList().Images.Add(ImageResources.FolderOpenIcon());
        this.Таблица_с_услугами_и_группами.GetImageList().Images.Add(this.Иконка);

        foreach (Node Для_каждой_группы_перебор_услуг_ in this.Услуги_из_групп)
        {
            DataRowCollection Заполняем_дерево_с_услугами_и_группами_услуг_ = this.Таблица_с_услугами_и_группами.GetRootRows();
            object[] Наносим_необходимые_данные_в_источник_событий_С_услугами = new object[3]
                                                                                {
                                                                                    Для_каждой_группы_перебор_услуг_.GetName(),
                                                                                    Для_каждой_группы_перебор_услуг_.GetAmount(),
                                                                                    false
                                                                                };
            TreeGridRow Собственно_обработка_услуг_ = Заполняем_дерево_с_услугами_и_группами_услуг_.AddValuesRow(Наносим_необходимые_данные_в_источник_событий_С_услугами);
            if ((Для_каждой_группы_перебор_услуг_.IsAutoReset() == true))
            {
                Собственно_обработка_услуг_.SetImageIndex(0);
            }
            else
            {
                Собственно_обработка_услуг_.SetImageIndex(2);
            }

            Собственно_обработка_услуг_.Tag = Для_каждой_группы_перебор_услуг_;
            Собственно_обработка_услуг_.SetMarked(false);
            заполняем_каждый_уровень_дерева_группами_и_услугами_(Собственно_обработка_услуг_, Для_каждой_группы_перебор_услуг_);
        }

        this.Таблица_с_услугами_и_группами.ExpandAll();
        if ((this.Отметка_про_активную_строку == false))
        {
            this.Кнопка_Выметки_всех_строк_.Visible = false;
        }
        else
        {
            this.Кнопка_Выметки_всех_строк_.Visible = true;
        }

        // Programmatic sort mode stops the grid from sorting by itself. Sorting happens only
        // through CatalogPickerForm.SortGridByColumn, here and in the header click handler.
        this.Колонка_с_услугами.SortMode = DataGridViewColumnSortMode.Programmatic;
        this.Колонка_с_услугами_для_сортировки.SortMode = DataGridViewColumnSortMode.Programmatic;
        if ((this.Вможно_сортировать_строки == true))
        {
            // The glyph direction is set before SortGridByColumn is called.
            if ((this.надо_переключить_направление_сортировки == true))
            {
                this.Колонка_с_услугами_для_сортировки.HeaderCell.SortGlyphDirection = SortOrder.Descending;
            }
            else
            {
                this.Колонка_с_услугами_для_сортировки.HeaderCell.SortGlyphDirection = SortOrder.Ascending;
            }

            CatalogPickerForm.SortGridByColumn(this.Таблица_с_услугами_и_группами, this.Колонка_с_услугами_для_сортировки);
        }

        this.Таблица_с_услугами_и_группами.AutoResizeColumns(DataGridViewAutoSizeColumnsMode.AllCells);
    }

    /// <summary>
    /// Pre-order visit of a row's descendants, not the row itself: the action runs on each child
    /// before recursing into it.
    /// </summary>
    private void каждая_строчка_и_услуга_для_каждой_группы(TreeGridRow Источник_событий_С_услугами, ItemSelectionForm2.RowItemAction Обработчик_события_С_услугами)
    {
        if ((Источник_событий_С_услугами.GetChildRows() == null))
        {
            return;
        }

        foreach (TreeGridRow Перебор_доступных_услуг_ in Источник_событий_С_услугами.GetChildRows())
        {
            Обработчик_события_С_услугами.Invoke(Перебор_доступных_услуг_, (Node)Перебор_доступных_услуг_.Tag);
            каждая_строчка_и_услуга_для_каждой_группы(Перебор_доступных_услуг_, Обработчик_события_С_услугами);
        }
        return;
    }

    /// <summary>
    /// Pre-order visit of every row in the tree, starting from the root rows.
    /// </summary>
    private void каждая_строчка_и_услуга_в_дереве(ItemSelectionForm2.RowItemAction Обработчик_события_С_услугами)
    {
        foreach (TreeGridRow Перебор_доступных_услуг_ in this.Таблица_с_услугами_и_группами.GetRootRows())
        {
            Обработчик_события_С_услугами.Invoke(Перебор_доступных_услуг_, (Node)Перебор_доступных_услуг_.Tag);
            каждая_строчка_и_услуга_для_каждой_группы(Перебор_доступных_услуг_, Обработчик_события_С_услугами);
        }
        return;
    }

    /// <summary>
    /// Collects checked nodes in tree order, parents before their children and groups included. If
    /// nothing is checked, a message is shown and the dialog stays open.
    /// </summary>
    private void Нажата_кнопка_ОК(object Источник_события, EventArgs Произошло_событие)
    {
        List<Node> Заводим_новую_коллекцию_и_сюда_вносим_каждую_отмеченную_услугу_ = new List<Node>(this.Таблица_с_услугами_и_группами.GetRootRows().Count);
        каждая_строчка_и_услуга_в_дереве((Строка_с_услугой, Услуга_в_строке) =>
        {
            object Значение_отметки = Строка_с_услугой.GetCells()[this.Колонка_с_услугами_для_выбора.Index].Value;
            // A cell with no value counts as unchecked.
            if ((Значение_отметки == null))
            {
                return;
            }

            if (((bool)Значение_отметки == false))
            {
                return;
            }

            Заводим_новую_коллекцию_и_сюда_вносим_каждую_отмеченную_услугу_.Add(Услуга_в_строке);
        });
        if ((Заводим_новую_коллекцию_и_сюда_вносим_каждую_отмеченную_услугу_.Count == 0))
        {
            AppContext.ShowInfo(UiText.NothingSelected());
            return;
        }

        this.Доступная_услуга = Заводим_новую_коллекцию_и_сюда_вносим_каждую_отмеченную_услугу_.ToArray();
        this.DialogResult = DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Sets the picker's fields, loads the tree and shows it modally. It returns null when the
    /// dialog does not end with OK, and the checked nodes otherwise.
    /// </summary>
    internal static Node[] ShowItemPicker(string Заглавие_для_окна_выбора_, Node[] Коллекция_услуг_из_групп_, bool Отметка_про_активную_строку_, Bitmap Иконка_для_формирования_дерева_, bool Вможно_сортировать_строки_, bool надо_переключить_направление_сортировки_)
    {
        using (ItemSelectionForm2 Создаём_окно_выбора_услуг = new ItemSelectionForm2())
        {
            Создаём_окно_выбора_услуг.Text = Заглавие_для_окна_выбора_;
            Создаём_окно_выбора_услуг.Услуги_из_групп = Коллекция_услуг_из_групп_;
            Создаём_окно_выбора_услуг.Отметка_про_активную_строку = Отметка_про_активную_строку_;
            Создаём_окно_выбора_услуг.Иконка = Иконка_для_формирования_дерева_;
            Создаём_окно_выбора_услуг.Вможно_сортировать_строки = Вможно_сортировать_строки_;
            Создаём_окно_выбора_услуг.надо_переключить_направление_сортировки = надо_переключить_направление_сортировки_;
            Создаём_окно_выбора_услуг.Загружаем_дерево_групп_и_услуг();
            if ((Создаём_окно_выбора_услуг.ShowDialog() != DialogResult.OK))
            {
                return null;
            }

            return Создаём_окно_выбора_услуг.Доступная_услуга;
        }
    }

    /// <summary>
    /// Returns true if this row or any ancestor, up to but not including the grid's root row, is
    /// checked. The click handler calls it only for an unchecked row, so in use it finds a checked
    /// ancestor. With group A checked, clicking its child B checks B (false) and then A (true).
    /// </summary>
    private bool Проверяем_множество_отмеченных_строк_дерева_на_убывание_снизу_вверх_(TreeGridRow Проверяемая_строка_)
    {
        if ((Проверяемая_строка_ == null))
        {
            return false;
        }

        if (object.ReferenceEquals(Проверяемая_строка_, this.Таблица_с_услугами_и_группами.GetRootRow()))
        {
            return false;
        }

        // Every row is created with false, so this cast does not meet a null.
        bool Строка_отмечена_ = (bool)Проверяемая_строка_.GetCells()[this.Колонка_с_услугами_для_выбора.Index].Value;
        if ((Строка_отмечена_ == true))
        {
            return true;
        }

        return Проверяем_множество_отмеченных_строк_дерева_на_убывание_снизу_вверх_(Проверяемая_строка_.GetParentRow());
    }

    /// <summary>
    /// Cell-click toggle for the checkbox column. That column is read-only and the grid edits only
    /// programmatically, so this handler is how a click changes a check.
    /// </summary>
    private void заново_переключаем_отметку_в_выделенной_строке_(object Источник_события_воздействия_, DataGridViewCellEventArgs Аргументы_для_события_)
    {
        // Header clicks arrive with RowIndex -1 and are ignored.
        if ((Аргументы_для_события_.RowIndex < 0))
        {
            return;
        }

        if ((Аргументы_для_события_.ColumnIndex != this.Колонка_с_услугами_для_выбора.Index))
        {
            return;
        }

        TreeGridRow Вытянули_строки_с_услугами_и_всеми_их_вложенными_услугами_ = (TreeGridRow)(object)this.Таблица_с_услугами_и_группами.GetRows()[Аргументы_для_события_.RowIndex];
        DataGridViewCell Двухмерная_информационная_ячейка_с_услугами_с_определённой_строки = Вытянули_строки_с_услугами_и_всеми_их_вложенными_услугами_.GetCells()[this.Колонка_с_услугами_для_выбора.Index];
        bool Переключили_отметку_в_услуге_ = (bool)Двухмерная_информационная_ячейка_с_услугами_с_определённой_строки.Value;
        Переключили_отметку_в_услуге_ = !Переключили_отметку_в_услуге_;
        // Only checking is restricted, not unchecking, and only while Отметка_про_активную_строку
        // is false.
        if ((Переключили_отметку_в_услуге_ == true) && (this.Отметка_про_активную_строку == false))
        {
            if ((Проверяем_множество_отмеченных_строк_дерева_на_убывание_снизу_вверх_(Вытянули_строки_с_услугами_и_всеми_их_вложенными_услугами_) == true))
            {
                AppContext.ShowInfo(UiText.AlreadySelectedInParent());
                return;
            }

            // Clearing the descendants keeps a checked group from also having checked rows beneath
            // it.
            каждая_строчка_и_услуга_для_каждой_группы(Вытянули_строки_с_услугами_и_всеми_их_вложенными_услугами_, (Строка_с_услугой, Услуга_в_строке) =>
            {
                Строка_с_услугой.GetCells()[this.Колонка_с_услугами_для_выбора.Index].Value = false;
            });
        }

        Двухмерная_информационная_ячейка_с_услугами_с_определённой_строки.Value = Переключили_отметку_в_услуге_;
    }

    /// <summary>
    /// Sorts by the name column, or by the amount column when it is visible; clicks on the checkbox
    /// column or on a hidden column do nothing.
    /// </summary>
    private void Нажали_на_какую_либо_шапку_таблицы(object Источник_события_воздействия_, DataGridViewCellMouseEventArgs Аргументы_для_события_)
    {
        if ((Аргументы_для_события_.ColumnIndex < 0))
        {
            return;
        }

        if ((Аргументы_для_события_.ColumnIndex == this.Колонка_с_услугами.Index) || this.Колонка_с_услугами_для_сортировки.Visible && (Аргументы_для_события_.ColumnIndex == this.Колонка_с_услугами_для_сортировки.Index))
        {
            DataGridViewColumn Назарим_какая_колонка_куда_вставляется_ = this.Таблица_с_услугами_и_группами.Columns[Аргументы_для_события_.ColumnIndex];
            CatalogPickerForm.SortGridByColumn(this.Таблица_с_услугами_и_группами, Назарим_какая_колонка_куда_вставляется_);
        }
        return;
    }

    private void Нажата_кнопка_Развернуть_всё(object Источник_события, EventArgs Произошло_событие)
    {
        this.Таблица_с_услугами_и_группами.ExpandAll();
        return;
    }

    private void Нажата_кнопка_Свернуть_всё(object Источник_события, EventArgs Произошло_событие)
    {
        this.Таблица_с_услугами_и_группами.CollapseAll();
        return;
    }

    /// <summary>
    /// Checks every row; its button is hidden when Отметка_про_активную_строку is false, so this
    /// path is not offered in that mode.
    /// </summary>
    private void Нажата_кнопка_Отметить_все(object Источник_события, EventArgs Произошло_событие)
    {
        каждая_строчка_и_услуга_в_дереве((Строка_с_услугой, Услуга_в_строке) =>
        {
            Строка_с_услугой.GetCells()[this.Колонка_с_услугами_для_выбора.Index].Value = true;
        });
        return;
    }

    private void Нажата_кнопка_Снять_все_отметки(object Источник_события, EventArgs Произошло_событие)
    {
        каждая_строчка_и_услуга_в_дереве((Строка_с_услугой, Услуга_в_строке) =>
        {
            Строка_с_услугой.GetCells()[this.Колонка_с_услугами_для_выбора.Index].Value = false;
        });
        return;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a table layout with the grid panel above a 40-pixel button row, the three grid
    /// columns, the toolbar buttons and OK/Cancel, and wires their events to the handlers above.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager Ресурсы_окна = new ComponentResourceManager(typeof(ItemSelectionForm2));
        this.Разметка_окна = new TableLayoutPanel();
        this.Панель_таблицы = new Panel();
        this.Таблица_с_услугами_и_группами = new RecordGrid();
        this.Колонка_с_услугами = new NameColumn();
        this.Колонка_с_услугами_для_сортировки = new DataGridViewTextBoxColumn();
        this.Колонка_с_услугами_для_выбора = new DataGridViewCheckBoxColumn();
        this.Панель_инструментов = new ToolStrip();
        this.Кнопка_Развернуть_всё = new ToolStripButton();
        this.Кнопка_Свернуть_всё = new ToolStripButton();
        this.Разделитель_панели_инструментов = new ToolStripSeparator();
        this.Кнопка_Выметки_всех_строк_ = new ToolStripButton();
        this.Кнопка_Снятия_всех_отметок_ = new ToolStripButton();
        this.Панель_кнопок = new Panel();
        this.Кнопка_ОК = new Button();
        this.Кнопка_Отмена = new Button();
        this.Разметка_окна.SuspendLayout();
        this.Панель_таблицы.SuspendLayout();
        ((ISupportInitialize)this.Таблица_с_услугами_и_группами).BeginInit();
        this.Панель_инструментов.SuspendLayout();
        this.Панель_кнопок.SuspendLayout();
        this.SuspendLayout();

        this.Разметка_окна.ColumnCount = 1;
        this.Разметка_окна.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.Разметка_окна.Controls.Add(this.Панель_таблицы, 0, 0);
        this.Разметка_окна.Controls.Add(this.Панель_кнопок, 0, 1);
        this.Разметка_окна.Dock = DockStyle.Fill;
        this.Разметка_окна.Location = new Point(0, 0);
        this.Разметка_окна.Name = ResourceStore.ResolveString(-415535620);
        this.Разметка_окна.RowCount = 2;
        this.Разметка_окна.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.Разметка_окна.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        this.Разметка_окна.Size = new Size(724, 366);
        this.Разметка_окна.TabIndex = 0;

        this.Панель_таблицы.Controls.Add(this.Таблица_с_услугами_и_группами);
        this.Панель_таблицы.Controls.Add(this.Панель_инструментов);
        this.Панель_таблицы.Dock = DockStyle.Fill;
        this.Панель_таблицы.Location = new Point(3, 3);
        this.Панель_таблицы.Name = ResourceStore.ResolveString(-415535719);
        this.Панель_таблицы.Size = new Size(718, 320);
        this.Панель_таблицы.TabIndex = 0;

        this.Таблица_с_услугами_и_группами.AllowUserToAddRows = false;
        this.Таблица_с_услугами_и_группами.AllowUserToDeleteRows = false;
        this.Таблица_с_услугами_и_группами.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.Таблица_с_услугами_и_группами.Columns.AddRange(new DataGridViewColumn[]
                                                            {
                                                                this.Колонка_с_услугами,
                                                                this.Колонка_с_услугами_для_сортировки,
                                                                this.Колонка_с_услугами_для_выбора
                                                            });
        this.Таблица_с_услугами_и_группами.Dock = DockStyle.Fill;
        this.Таблица_с_услугами_и_группами.EditMode = DataGridViewEditMode.EditProgrammatically;
        this.Таблица_с_услугами_и_группами.SetImageList(null);
        this.Таблица_с_услугами_и_группами.Location = new Point(0, 25);
        this.Таблица_с_услугами_и_группами.Name = ResourceStore.ResolveString(-415540192);
        this.Таблица_с_услугами_и_группами.RowHeadersVisible = false;
        this.Таблица_с_услугами_и_группами.Size = new Size(718, 295);
        this.Таблица_с_услугами_и_группами.TabIndex = 1;
        this.Таблица_с_услугами_и_группами.CellClick += new DataGridViewCellEventHandler(this.заново_переключаем_отметку_в_выделенной_строке_);
        this.Таблица_с_услугами_и_группами.ColumnHeaderMouseClick += new DataGridViewCellMouseEventHandler(this.Нажали_на_какую_либо_шапку_таблицы);

        this.Колонка_с_услугами.SetImage(null);
        this.Колонка_с_услугами.HeaderText = UiText.NameHeader();
        this.Колонка_с_услугами.Name = ResourceStore.ResolveString(-415540018);
        this.Колонка_с_услугами.ReadOnly = true;
        this.Колонка_с_услугами.SortMode = DataGridViewColumnSortMode.NotSortable;
        this.Колонка_с_услугами.Width = 150;

        this.Колонка_с_услугами_для_сортировки.HeaderText = UiText.AmountHeader();
        this.Колонка_с_услугами_для_сортировки.Name = ResourceStore.ResolveString(-415540005);
        this.Колонка_с_услугами_для_сортировки.ReadOnly = true;
        this.Колонка_с_услугами_для_сортировки.SortMode = DataGridViewColumnSortMode.NotSortable;

        this.Колонка_с_услугами_для_выбора.HeaderText = UiText.Select();
        this.Колонка_с_услугами_для_выбора.Name = ResourceStore.ResolveString(-415535521);
        this.Колонка_с_услугами_для_выбора.ReadOnly = true;

        this.Панель_инструментов.Items.AddRange(new ToolStripItem[]
                                               {
                                                   this.Кнопка_Развернуть_всё,
                                                   this.Кнопка_Свернуть_всё,
                                                   this.Разделитель_панели_инструментов,
                                                   this.Кнопка_Выметки_всех_строк_,
                                                   this.Кнопка_Снятия_всех_отметок_
                                               });
        this.Панель_инструментов.Location = new Point(0, 0);
        this.Панель_инструментов.Name = ResourceStore.ResolveString(-415535337);
        this.Панель_инструментов.Size = new Size(718, 25);
        this.Панель_инструментов.TabIndex = 0;
        this.Панель_инструментов.Text = ResourceStore.ResolveString(-415535337);

        this.Кнопка_Развернуть_всё.Image = Images.ExpandAllIcon();
        this.Кнопка_Развернуть_всё.ImageTransparentColor = Color.Transparent;
        this.Кнопка_Развернуть_всё.Name = ResourceStore.ResolveString(-415535328);
        this.Кнопка_Развернуть_всё.Size = new Size(106, 22);
        this.Кнопка_Развернуть_всё.Text = UiText.ExpandAll();
        this.Кнопка_Развернуть_всё.Click += new EventHandler(this.Нажата_кнопка_Развернуть_всё);

        this.Кнопка_Свернуть_всё.Image = Images.CollapseAllIcon();
        this.Кнопка_Свернуть_всё.ImageTransparentColor = Color.Transparent;
        this.Кнопка_Свернуть_всё.Name = ResourceStore.ResolveString(-415536546);
        this.Кнопка_Свернуть_всё.Size = new Size(96, 22);
        this.Кнопка_Свернуть_всё.Text = UiText.CollapseAll();
        this.Кнопка_Свернуть_всё.Click += new EventHandler(this.Нажата_кнопка_Свернуть_всё);

        this.Разделитель_панели_инструментов.Name = ResourceStore.ResolveString(-415536204);
        this.Разделитель_панели_инструментов.Size = new Size(6, 25);

        this.Кнопка_Выметки_всех_строк_.Image = Images.CheckAllIcon();
        this.Кнопка_Выметки_всех_строк_.ImageTransparentColor = Color.Transparent;
        this.Кнопка_Выметки_всех_строк_.Name = ResourceStore.ResolveString(-415533054);
        this.Кнопка_Выметки_всех_строк_.Size = new Size(91, 22);
        this.Кнопка_Выметки_всех_строк_.Text = UiText.CheckAll();
        this.Кнопка_Выметки_всех_строк_.Click += new EventHandler(this.Нажата_кнопка_Отметить_все);

        this.Кнопка_Снятия_всех_отметок_.Image = Images.UncheckAllIcon();
        this.Кнопка_Снятия_всех_отметок_.ImageTransparentColor = Color.Transparent;
        this.Кнопка_Снятия_всех_отметок_.Name = ResourceStore.ResolveString(-415539995);
        this.Кнопка_Снятия_всех_отметок_.Size = new Size(118, 22);
        this.Кнопка_Снятия_всех_отметок_.Text = UiText.UncheckAll();
        this.Кнопка_Снятия_всех_отметок_.Click += new EventHandler(this.Нажата_кнопка_Снять_все_отметки);

        this.Панель_кнопок.Controls.Add(this.Кнопка_ОК);
        this.Панель_кнопок.Controls.Add(this.Кнопка_Отмена);
        this.Панель_кнопок.Dock = DockStyle.Fill;
        this.Панель_кнопок.Location = new Point(3, 329);
        this.Панель_кнопок.Name = ResourceStore.ResolveString(-415535740);
        this.Панель_кнопок.Size = new Size(718, 34);
        this.Панель_кнопок.TabIndex = 1;

        this.Кнопка_ОК.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.Кнопка_ОК.Image = Images.OkIcon();
        this.Кнопка_ОК.ImageAlign = ContentAlignment.MiddleLeft;
        this.Кнопка_ОК.Location = new Point(507, 8);
        this.Кнопка_ОК.Name = ResourceStore.ResolveString(-415535922);
        this.Кнопка_ОК.Size = new Size(98, 23);
        this.Кнопка_ОК.TabIndex = 3;
        this.Кнопка_ОК.Text = UiText.Select();
        this.Кнопка_ОК.UseVisualStyleBackColor = true;
        this.Кнопка_ОК.Click += new EventHandler(this.Нажата_кнопка_ОК);

        this.Кнопка_Отмена.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.Кнопка_Отмена.DialogResult = DialogResult.Cancel;
        this.Кнопка_Отмена.Image = Images.CancelIcon();
        this.Кнопка_Отмена.ImageAlign = ContentAlignment.MiddleLeft;
        this.Кнопка_Отмена.Location = new Point(611, 8);
        this.Кнопка_Отмена.Name = ResourceStore.ResolveString(-415539977);
        this.Кнопка_Отмена.Size = new Size(98, 23);
        this.Кнопка_Отмена.TabIndex = 5;
        this.Кнопка_Отмена.Text = UiText.Cancel();
        this.Кнопка_Отмена.UseVisualStyleBackColor = true;
        this.Кнопка_Отмена.Click += new EventHandler(this.Нажата_кнопка_Отмена);

        this.AcceptButton = this.Кнопка_ОК;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.Кнопка_Отмена;
        this.ClientSize = new Size(724, 366);
        this.Controls.Add(this.Разметка_окна);
        this.Icon = (Icon)Ресурсы_окна.GetObject(ResourceStore.ResolveString(-415536972));
        this.MinimumSize = new Size(400, 400);
        this.Name = ResourceStore.ResolveString(-415540089);
        this.Text = UiText.SelectItemsTitle();
        this.Разметка_окна.ResumeLayout(false);
        this.Панель_таблицы.ResumeLayout(false);
        this.Панель_таблицы.PerformLayout();
        ((ISupportInitialize)this.Таблица_с_услугами_и_группами).EndInit();
        this.Панель_инструментов.ResumeLayout(false);
        this.Панель_инструментов.PerformLayout();
        this.Панель_кнопок.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    /// <summary>
    /// Visitor for the tree walks, called with each row and the Node stored in its Tag.
    /// </summary>
    private delegate void RowItemAction(TreeGridRow ЭтаСтрочкаССервисом, Node Услуга_в_строке);
}
