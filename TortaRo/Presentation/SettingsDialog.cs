/*
 * Shows a modal, three-tab settings form that copies stored application settings into its
 * controls, tracks edits, and writes them back to Properties.Settings.Default. On Load the
 * controls are filled while isLoading is set. After that, every tracked change handler goes
 * through ChangeChanges, which sets isDbChanged and enables Apply. SaveChanges, run by Apply and
 * OK, checks the port and stores every option; when the database path or server address changed it
 * may ask the main window to reconnect, and puts the old connection values back if that fails. The
 * static ShowSettings, EditDatabasePath and EditServerName create, show and dispose the form, and
 * the last two set isNotAutoside, a tab and the focus between construction and ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace TortaRo.Presentation
{
   /// <summary>
   /// Представляет форму параметров
   /// </summary>
   public sealed class SettingsDialog : Form
   {
      #region Поля

      /// <summary>
      /// When true and no session is open, SaveChanges does not reconnect on its own after a path
      /// or server change. Only EditDatabasePath and EditServerName set it to true.
      /// </summary>
      bool isNotAutoside;

      /// <summary>
      /// True only while SettingsDialog_Load fills the controls, so the change events raised by
      /// that filling do not count as user edits.
      /// </summary>
      bool isLoading;

      /// <summary>
      /// Set by the first tracked edit and cleared by ResetChanges. SaveChanges does nothing while
      /// it is false, and butOk_Click reads it after saving to tell whether the save stopped at the
      /// port check.
      /// </summary>
      bool isDbChanged;

      /// <summary>
      /// Set by butNewDatabase_Click when the chosen new file is the current database file. This
      /// makes SaveChanges treat the path as changed even though the text did not change.
      /// </summary>
      bool isDbPathChanged;

      /// <summary>
      /// Disposed in Dispose when it is not null.
      /// </summary>
      IContainer components;
      TableLayoutPanel tlpMain;
      Panel pnlButtons;
      TabControl tabControl;
      TabPage tabPage1;
      TabPage tabPage2;
      Label lblPasswordForServerConnection;
      TextBox txtServerName;
      Label lblServerName;
      Button butApply;
      TextBox txtUserNameForConnection;
      Label lblUserName;
      TextBox txtPasswordForServerConnection;
      Button butCancel;
      Button butOk;
      Label lblYear;
      /// <summary>
      /// A drop-down list whose handler only accepts the item 2015, and whose selected item
      /// SaveChanges casts to int.
      /// </summary>
      ComboBox cboYear;
      GroupBox grpPrint;
      CheckBox cbxPrintRowHeader;
      CheckBox cbxColoredPrint;
      GroupBox grpGeneral;
      TextBox txtDatabasePath;
      Label lblDatabasePath;
      Button butBrowseDatabase;
      OpenFileDialog ofdDatabase;
      Button butNewDatabase;
      SaveFileDialog sfdDatabase;
      GroupBox grpUser;
      GroupBox grpDatabase;
      TextBox txtDbName;
      Label lblAppVersion;
      Label lblDbName;
      TextBox txtAppVersion;
      Panel pnlDatabase;
      Panel pnlFileDatabase;
      Panel pnlServerDatabase;
      TextBox txtServerPortForConnection;
      Label lblServerPort;
      TextBox txtServerNameForConnection;
      Label lblServerNameForConnection;
      Label lblServerHeader;
      TextBox txtPasswordForLanConnection;
      Label lblPassword;
      Button butSaveCopy;
      CheckBox cbxAutoShowIntegralIndicator;
      TabPage tabPage3;
      Label lblSupportEmailCaption;
      Label lblSupportInfo;
      TextBox txtSupportEmail;
      TextBox txtDataFolder;
      Label lblDataFolder;
      Label lblSupportEmail;
      Label lblSupportText;
      Button butOpenDataFolder;
      Button butCheckUpdates;
      GroupBox grpBudgetNumbersAlignment;
      RadioButton rbBudgetNumbersRight;
      RadioButton rbBudgetNumbersLeft;
      CheckBox cbxAutoOpenBudgets;
      CheckBox cbxAutoOpenCatalogs;
      GroupBox grpReportNumbersAlignment;
      RadioButton rbReportNumbersRight;
      RadioButton rbReportNumbersLeft;
      TextBox txtConnectionName;
      Label lblConnectionName;
      Button butEditConnection;
      Button butLocalComponentImport;
      Button butAdoImport;
      Button butReziseImport;
      CheckBox cbxAutoShowPaymentForConfirmation;
      Button butOpenDatabaseCopy;
      Button butEditDatabaseCopy;
      Button butClientUpdate;
      CheckBox cbxSavePassword;
      Label lblDigitsAfterSeparator;
      /// <summary>
      /// Limited to 0 through 20 by the Maximum set in InitializeComponent and the default Minimum
      /// of zero.
      /// </summary>
      NumericUpDown nudDigitsAfterSeparator;

      #endregion Поля

      #region Конструктор

      /// <summary>
      /// Инициализирует новый экземпляр класса SettingsDialog
      /// </summary>
      public SettingsDialog()
      {
         // Must run first, since every following line reads or writes controls that
         // InitializeComponent creates.
         InitializeComponent();

         // Both database panels start hidden in InitializeComponent, so this makes exactly one of
         // them visible: the server panel in server mode, the file panel otherwise.
         if (AppContext.IsServerMode())
         {
            pnlFileDatabase.Visible = false;
            pnlServerDatabase.Visible = true;
         }
         else
         {
            pnlFileDatabase.Visible = true;
            pnlServerDatabase.Visible = false;
         }

         // Cleared here and set by the static editors after construction, so only EditDatabasePath
         // and EditServerName skip the automatic reconnect.
         isNotAutoside = false;

         if (AppContext.IsServerMode())
            butCheckUpdates.Visible = false;
         else
            butCheckUpdates.Visible = true;

         // These boxes are read-only, so their text is shown but never edited or saved by this
         // form.
         txtServerName.Text = UiText.gbc();
         txtPasswordForServerConnection.Text = string.Empty;
         txtUserNameForConnection.Text = UiText.DefaultLanUserName();
         txtPasswordForLanConnection.Text = ResourceStore.ResolveString(-415498375);

         // This overrides the visibility chosen just above, so the update check button is always
         // hidden.
         butCheckUpdates.Visible = false;

         // Without a session the login and full name boxes stay empty.
         if (AppContext.GetSession() != null)
         {
            txtDbName.Text = AppContext.GetSession().GetLogin();
            txtAppVersion.Text = AppContext.GetSession().GetFullName();
         }

         // Saving a copy needs a current database path from the main window, which
         // butSaveCopy_Click passes on.
         if (AppContext.GetMainWindow().GetDatabasePath() != null)
            butSaveCopy.Enabled = true;
         else
            butSaveCopy.Enabled = false;

         // Local component import needs an open database of either kind, no holding mode and the
         // CanImportLocalComponents permission.
         if (AppContext.GetSession() != null && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanManageParameters()) && !AppContext.IsHoldingMode() && Permissions.CanImportLocalComponents())
            butLocalComponentImport.Visible = true;
         else
            butLocalComponentImport.Visible = false;

         // The ADO and Rezise import buttons need a session whose user is an administrator or can
         // manage parameters, and no holding mode. The local component button above also needs
         // Permissions.CanImportLocalComponents.
         if (AppContext.GetSession() != null && (AppContext.GetSession().IsAdministrator() || AppContext.GetSession().CanManageParameters()) && !AppContext.IsHoldingMode())
         {
            butAdoImport.Visible = true;
            butReziseImport.Visible = true;
         }
         else
         {
            butAdoImport.Visible = false;
            butReziseImport.Visible = false;
         }
      }

      #endregion Конструктор
      
      /// <summary>
      /// Called from SettingsDialog_Load. Layout is suspended while labels and rows are moved, so
      /// the form is laid out once at the end.
      /// </summary>
      private void AlignControls()
      {
         this.SuspendLayout();

         // The same bindings are used for aligning the labels and for stacking the rows, so their
         // order sets the vertical order.
         ControlBinding[] userBindings = new ControlBinding[]
         {
            Bind(lblServerName, txtServerName),
            Bind(lblPasswordForServerConnection, txtPasswordForServerConnection),
            Bind(lblUserName, txtUserNameForConnection),
            Bind(lblPassword, txtPasswordForLanConnection)
         };

         ControlLayout.AlignLabels(userBindings);

         // Visibility is set between aligning and stacking, so stacking can place the rows
         // according to whether this box is shown.
         txtPasswordForServerConnection.Visible = Permissions.ShowServerPassword();

         ControlLayout.StackControls(userBindings);

         // The login and full name rows are only aligned, not stacked, so their vertical positions
         // stay as set in InitializeComponent.
         ControlLayout.AlignLabels(new ControlBinding[]
         {
            Bind(lblDbName, txtDbName),
            Bind(lblAppVersion, txtAppVersion)
         });

         // Each of these single label and control pairs is placed on its own, without a binding
         // array.
         ControlLayout.AlignRightOf(lblYear, cboYear);
         ControlLayout.AlignRightOf(lblSupportEmailCaption, txtSupportEmail);
         ControlLayout.AlignRightOf(lblDataFolder, txtDataFolder);

         // Passing true makes the suspended moves take effect in one layout pass.
         this.ResumeLayout(true);
      }

      /// <summary>
      /// Pairs a label with the text box it describes, for the ControlLayout alignment and stacking
      /// calls in AlignControls.
      /// </summary>
      static ControlBinding Bind(Label label, TextBox textBox)
      {
         ControlBinding binding = new ControlBinding();
         binding.SetLabel(label);
         binding.SetControl(textBox);
         return binding;
      }

      /// <summary>
      /// Shared target of every text box, check box, radio button and up-down change handler that
      /// this form tracks.
      /// </summary>
      void ChangeChanges()
      {
         // Only the first change after a reset enables Apply. Later calls do nothing until
         // ResetChanges runs.
         if (isLoading)
            return;

         if (!isDbChanged)
         {
            isDbChanged = true;
            butApply.Enabled = true;
         }
      }

      /// <summary>
      /// Run at the end of SaveChanges, so Apply stays disabled until the next tracked edit.
      /// </summary>
      void ResetChanges()
      {
         isDbChanged = false;
         butApply.Enabled = false;
      }

      /// <summary>
      /// The two radio buttons share one group box, so checking one unchecks the other. Right gives
      /// true and left gives false.
      /// </summary>
      bool GetBudgetNumbersAlignment()
      {
         return rbBudgetNumbersRight.Checked;
      }

      /// <summary>
      /// Checking a radio button raises CheckedChanged and so option_Changed, which is ignored
      /// while isLoading is set during Load.
      /// </summary>
      void SetBudgetNumbersAlignment(bool alignRight)
      {
         if (alignRight)
            rbBudgetNumbersRight.Checked = true;
         else
            rbBudgetNumbersLeft.Checked = true;
      }

      bool GetBudgetReportsNumbersAlignment()
      {
         return rbReportNumbersRight.Checked;
      }

      void SetBudgetReportsNumbersAlignment(bool alignRight)
      {
         if (alignRight)
            rbReportNumbersRight.Checked = true;
         else
            rbReportNumbersLeft.Checked = true;
      }

      /// <summary>
      /// Runs for both Apply and OK. Every path through it either returns before writing anything
      /// or ends with ResetChanges.
      /// </summary>
      void SaveChanges()
      {
         // Nothing is written unless a tracked control changed after loading. The year combo is
         // not tracked, so changing only the year leaves Apply disabled.
         if (!isDbChanged)
            return;

         ushort serverPort = 0;
         // The port must parse as 0 to 65535. Otherwise the error is shown at the port box and
         // nothing is saved, and isDbChanged stays set so Apply remains enabled.
         if (!ushort.TryParse(txtServerPortForConnection.Text, out serverPort))
         {
            AppContext.ShowErrorAt(txtServerPortForConnection, UiText.InvalidPortError());
            return;
         }

         // Captured before any change so the path can be restored if reconnecting fails.
         string oldDatabasePath = TortaRo.Presentation.Properties.Settings.Default.DataBasePath;
         // Either the path branch or the server branch can set this, and a single Reconnect call
         // at the end covers both.
         bool reconnect = false;

         // A new database file at the same path as the current one leaves the text unchanged, so
         // isDbPathChanged forces this branch anyway.
         if (TortaRo.Presentation.Properties.Settings.Default.DataBasePath != txtDatabasePath.Text || isDbPathChanged)
         {
            // With an open database the user is asked before reconnecting. With none open,
            // reconnection is automatic unless the dialog was opened through EditDatabasePath or
            // EditServerName.
            if (AppContext.GetSession() != null)
            {
               if (AppContext.AskYesNo(UiText.ReconnectDatabaseQuestion()) == DialogResult.Yes)
                  reconnect = true;
            }
            else if (!isNotAutoside)
               reconnect = true;

            // The new path is stored even when the user declines the reconnect, so it takes effect
            // on the next connection.
            TortaRo.Presentation.Properties.Settings.Default.DataBasePath = txtDatabasePath.Text;
         }

         // Read before the comparison below so a failed reconnect can put these values back.
         string oldServerName = TortaRo.Presentation.Properties.Settings.Default.ServerName;
         ushort oldServerPort = TortaRo.Presentation.Properties.Settings.Default.ServerPort;

         // For example, a stored name "srv" with port 5000 and boxes holding "srv" and "5001"
         // differ only in the port, yet this branch still runs and may ask to reconnect.
         if (oldServerName != txtServerNameForConnection.Text || oldServerPort != serverPort)
         {
            if (AppContext.GetSession() != null)
            {
               if (AppContext.AskYesNo(UiText.ReconnectServerQuestion()) == DialogResult.Yes)
                  reconnect = true;
            }
            else if (!isNotAutoside)
               reconnect = true;

            TortaRo.Presentation.Properties.Settings.Default.ServerName = txtServerNameForConnection.Text;
            TortaRo.Presentation.Properties.Settings.Default.ServerPort = serverPort;
         }
         
         // The cast assumes the year combo holds int items and has a selection.
         TortaRo.Presentation.Properties.Settings.Default.Year = (int)cboYear.SelectedItem;
         // These options are written every time SaveChanges gets this far, whether or not each one
         // changed.
         TortaRo.Presentation.Properties.Settings.Default.ColoredPrint = cbxColoredPrint.Checked;
         TortaRo.Presentation.Properties.Settings.Default.PrintRowHeaderOnEveryPage = cbxPrintRowHeader.Checked;
         TortaRo.Presentation.Properties.Settings.Default.AutoShowIntegralIndicator = cbxAutoShowIntegralIndicator.Checked;
         TortaRo.Presentation.Properties.Settings.Default.ShowPaymentRegistersForConfirmationOnStart = cbxAutoShowPaymentForConfirmation.Checked;

         TortaRo.Presentation.Properties.Settings.Default.AlignBudgetNumbersRight = GetBudgetNumbersAlignment();
         TortaRo.Presentation.Properties.Settings.Default.AlignReportNumbersRight = GetBudgetReportsNumbersAlignment();
         TortaRo.Presentation.Properties.Settings.Default.OpenCatalogsExpanded = cbxAutoOpenCatalogs.Checked;
         TortaRo.Presentation.Properties.Settings.Default.OpenBudgetsExpanded = cbxAutoOpenBudgets.Checked;
         TortaRo.Presentation.Properties.Settings.Default.DefaultConnectionName = txtConnectionName.Text;

         TortaRo.Presentation.Properties.Settings.Default.SavePassword = cbxSavePassword.Checked;
         // Turning off password saving also clears the stored password data and salt.
         if (!cbxSavePassword.Checked)
         {
            TortaRo.Presentation.Properties.Settings.Default.PasswordData = string.Empty;
            TortaRo.Presentation.Properties.Settings.Default.PasswordSalt = string.Empty;
         }
         // The up-down value is a decimal in 0 through 20, so the cast to int keeps it exactly.
         TortaRo.Presentation.Properties.Settings.Default.DigitsAfterDecimalSeparator = (int)nudDigitsAfterSeparator.Value;
         // Persists all values set above in one call, before any reconnect is tried.
         TortaRo.Presentation.Properties.Settings.Default.Save();

         // If reconnecting fails, the old path, server name and port are written back and saved
         // again, so the stored settings keep pointing at the connection that still works. All
         // other options saved above stay as entered.
         if (reconnect && !AppContext.GetMainWindow().Reconnect())
         {
            // Restoring the text raises TextChanged, but isDbChanged is still true here, so
            // ChangeChanges does nothing, and ResetChanges then clears the flag.
            txtDatabasePath.Text = oldDatabasePath;
            TortaRo.Presentation.Properties.Settings.Default.ServerName = oldServerName;
            TortaRo.Presentation.Properties.Settings.Default.ServerPort = oldServerPort;
            TortaRo.Presentation.Properties.Settings.Default.DataBasePath = oldDatabasePath;
            TortaRo.Presentation.Properties.Settings.Default.Save();
         }

         // Reached after both a successful and a failed reconnect, so Apply is disabled in both
         // cases.
         ResetChanges();
      }

      void butOk_Click(object sender, EventArgs e)
      {
         // DialogResult is set before saving because SaveChanges may show dialogs or return early
         // on a bad port. In that case the form stays open so the port can be corrected.
         DialogResult = DialogResult.OK;
         SaveChanges();
         // A full pass through SaveChanges ends with ResetChanges, so the flag can still be true
         // only when the port failed to parse.
         if (isDbChanged)
         {
            // Setting the result back to None stops the modal dialog from closing when this
            // handler returns.
            DialogResult = DialogResult.None;
            return;
         }
         Close();
      }

      void butApply_Click(object sender, EventArgs e)
      {
         SaveChanges();
      }

      /// <summary>
      /// The button also has a Cancel DialogResult and is the form's CancelButton, so Esc ends the
      /// dialog the same way. Values already saved with Apply stay saved.
      /// </summary>
      void butCancel_Click(object sender, EventArgs e)
      {
         DialogResult = DialogResult.Cancel;
         Close();
      }

      /// <summary>
      /// Отображает форму параметров
      /// </summary>
      public static void ShowSettings()
      {
         // The form is disposed on return. Any saved settings have already been written by then.
         using (SettingsDialog form = new SettingsDialog())
         {
            form.ShowDialog();
         }
      }

      /// <summary>
      /// Отображает форму параметров для изменения пути к базе данных
      /// </summary>
      /// <returns>true - форма закрыта кнопкой OK<br/>
      /// false - операция прервана</returns>
      public static bool EditDatabasePath()
      {
         // The constructor has already run, so isNotAutoside is set after it and before
         // ShowDialog, where SaveChanges can read it.
         using (SettingsDialog form = new SettingsDialog())
         {
            // Opens on the second tab with the path selected so the user can type over it at once.
            form.isNotAutoside = true;
            form.tabControl.SelectedTab = form.tabPage2;
            form.ActiveControl = form.txtDatabasePath;
            form.txtDatabasePath.SelectAll();

            // OK ends the dialog only after a save without a port error or when nothing changed.
            // Cancel after Apply still returns false.
            if (form.ShowDialog() == DialogResult.OK)
               return true;

            return false;
         }
      }
      
      /// <summary>
      /// Отображает форму соединения с сервером
      /// </summary>
      /// <returns>true - форма закрыта кнопкой OK;<br/>
      /// false - операция прервана.</returns>
      public static bool EditServerName()
      {
         // Works like EditDatabasePath, but focuses the server name box and does not select its
         // text.
         using (SettingsDialog form = new SettingsDialog())
         {
            form.isNotAutoside = true;
            form.tabControl.SelectedTab = form.tabPage2;
            form.ActiveControl = form.txtServerNameForConnection;
            
            if (form.ShowDialog() == DialogResult.OK)
               return true;

            return false;
         }
      }

      /// <summary>
      /// Runs once when the form is first shown, after the constructor and any setup done by the
      /// static editors.
      /// </summary>
      void SettingsDialog_Load(object sender, EventArgs e)
      {
         // While isLoading is set, ChangeChanges ignores the change events raised by filling the
         // controls, so loading does not enable Apply.
         isLoading = true;

         // Alignment runs here, after the constructor, so the stacking sees the visibility set
         // inside AlignControls.
         AlignControls();

         // The connection name controls are hidden when caching is off, but their value is still
         // loaded below and saved by SaveChanges.
         if (!SystemDefaults.IsCachingEnabled())
         {
            butEditConnection.Visible = false;
            txtConnectionName.Visible = false;
            lblConnectionName.Visible = false;
         }

         DateComboHelper.FillYearCombo(cboYear);
         cbxColoredPrint.Checked = TortaRo.Presentation.Properties.Settings.Default.ColoredPrint;
         cbxPrintRowHeader.Checked = TortaRo.Presentation.Properties.Settings.Default.PrintRowHeaderOnEveryPage;
         cbxAutoShowIntegralIndicator.Checked = TortaRo.Presentation.Properties.Settings.Default.AutoShowIntegralIndicator;
         cbxAutoShowPaymentForConfirmation.Checked = TortaRo.Presentation.Properties.Settings.Default.ShowPaymentRegistersForConfirmationOnStart;
         // Each assignment raises TextChanged or CheckedChanged, which ChangeChanges ignores
         // because isLoading is set.
         txtDatabasePath.Text = TortaRo.Presentation.Properties.Settings.Default.DataBasePath;
         txtServerNameForConnection.Text = TortaRo.Presentation.Properties.Settings.Default.ServerName;
         // The port is shown as decimal digits, which SaveChanges parses back as a ushort.
         txtServerPortForConnection.Text = TortaRo.Presentation.Properties.Settings.Default.ServerPort.ToString();
         SetBudgetNumbersAlignment(TortaRo.Presentation.Properties.Settings.Default.AlignBudgetNumbersRight);
         SetBudgetReportsNumbersAlignment(TortaRo.Presentation.Properties.Settings.Default.AlignReportNumbersRight);
         cbxAutoOpenCatalogs.Checked = TortaRo.Presentation.Properties.Settings.Default.OpenCatalogsExpanded;
         cbxAutoOpenBudgets.Checked = TortaRo.Presentation.Properties.Settings.Default.OpenBudgetsExpanded;
         txtConnectionName.Text = TortaRo.Presentation.Properties.Settings.Default.DefaultConnectionName;
         cbxSavePassword.Checked = TortaRo.Presentation.Properties.Settings.Default.SavePassword;
         // A stored value outside 0 through 20 makes this assignment throw
         // ArgumentOutOfRangeException, since NumericUpDown rejects values beyond its range.
         nudDigitsAfterSeparator.Value = TortaRo.Presentation.Properties.Settings.Default.DigitsAfterDecimalSeparator;

         // The data folder text and the client update button are set after loading ends, but
         // neither raises a tracked change.
         isLoading = false;

         txtDataFolder.Text = AppPaths.GetDataFolder();

         // The client update button starts hidden and is shown only in server mode.
         if (AppContext.IsServerMode())
            butClientUpdate.Visible = true;
         else
            butClientUpdate.Visible = false;
      }

      /// <summary>
      /// Any edit of the path box, typed or set by the browse and new database buttons, counts as a
      /// change.
      /// </summary>
      private void txtDatabasePath_TextChanged(object sender, EventArgs e)
      {
         ChangeChanges();
      }

      private void txtServerNameForConnection_TextChanged(object sender, EventArgs e)
      {
         ChangeChanges();
      }

      private void txtServerPortForConnection_TextChanged(object sender, EventArgs e)
      {
         ChangeChanges();
      }

      /// <summary>
      /// Runs before KeyPress for the same key, so the flag it sets decides the filtering there.
      /// </summary>
      private void txtServerPortForConnection_KeyDown(object sender, KeyEventArgs e)
      {
         // KeyDown records whether the key passes dqy. KeyPress then lets that character through
         // unfiltered.
         AllowNumeric = AppContext.IsControlKey(e);
      }
      
      /// <summary>
      /// Rewritten on every KeyDown in the port box and read by the KeyPress that follows.
      /// </summary>
      bool AllowNumeric;
      /// <summary>
      /// MaxLength 5 limits the length but not the value. For example, "70000" passes this filter,
      /// then fails ushort.TryParse in SaveChanges, which shows the port error and saves nothing.
      /// </summary>
      private void txtServerPortForConnection_KeyPress(object sender, KeyPressEventArgs e)
      {
         if (AllowNumeric)
            return;

         // Other characters must pass dqw, and the decimal separators '.' and ',' are always
         // rejected, since the port must be a whole number.
         if (!AppContext.IsDecimalChar(e.KeyChar) || e.KeyChar == '.' || e.KeyChar == ',')
            e.Handled = true;
      }

      /// <summary>
      /// Gives the main window's current database path to FileHelpers.SaveCopyAs.
      /// </summary>
      private void butSaveCopy_Click(object sender, EventArgs e)
      {
         // Enabled in the constructor only when pzu is not null.
         FileHelpers.SaveCopyAs(AppContext.GetMainWindow().GetDatabasePath());
      }
            
      /// <summary>
      /// Asks the yes or no question only after ActivationForm.TryLoadLicense returns true.
      /// Application.Restart closes the application, so edits not yet saved in this form are lost.
      /// </summary>
      private void butCheckUpdates_Click(object sender, EventArgs e)
      {         
         if (ActivationForm.TryLoadLicense() && AppContext.AskYesNo(UiText.glt()) == DialogResult.Yes)
         {
            Application.Restart();
         }
      }

      private void txtConnectionName_TextChanged(object sender, EventArgs e)
      {
         ChangeChanges();
      }

      /// <summary>
      /// Shared by every check box, both radio button pairs and the digits up-down. Switching a
      /// radio pair raises it twice, and the second call changes nothing.
      /// </summary>
      void option_Changed(object sender, EventArgs e)
      {
         ChangeChanges();
      }

      private void butLocalComponentImport_Click(object sender, EventArgs e)
      {
         Maintenance.ImportLocalComponents();
      }

      private void butAdoImport_Click(object sender, EventArgs e)
      {
         // Opens the same editor as the Rezise button, but with false instead of true.
         EntryListForm.ShowEditor(false);
      }

      private void butReziseImport_Click(object sender, EventArgs e)
      {
         EntryListForm.ShowEditor(true);
      }

      private void butEditConnection_Click(object sender, EventArgs e)
      {
         EntryEditorForm.ShowEditor();
      }

      private void butClientUpdate_Click(object sender, EventArgs e)
      {
         // pzv runs only when the update dialog returns true.
         if (ClientUpdateForm.ShowUpdateDialog())
            AppContext.GetMainWindow().CloseForUpdate();
      }

      /// <summary>
      /// Only an OK result changes the path, and its TextChanged handler then marks the change.
      /// Cancelling the file dialog leaves everything as it was.
      /// </summary>
      private void butBrowseDatabase_Click(object sender, EventArgs e)
      {
         if (ofdDatabase.ShowDialog() == DialogResult.OK)
            txtDatabasePath.Text = ofdDatabase.FileName;
      }

      private void butNewDatabase_Click(object sender, EventArgs e)
      {
         if (sfdDatabase.ShowDialog() != DialogResult.OK)
            return;

         // A non-null result is an error message, shown with the chosen file name, and the path is
         // left as it was.
         string error = FileValidator.CheckDatabaseFile(sfdDatabase.FileName, false);
         // The false argument is passed to FileValidator.CheckDatabaseFile as shown, and a null
         // result means the file passed the check.
         if (error != null)
         {
            // The format gets the chosen file name first and the error text second.
            AppContext.ShowError(string.Format(UiText.NewDatabaseErrorFormat(), sfdDatabase.FileName, error));
            return;
         }

         if (AppContext.AskYesNo(UiText.ConfirmUseNewDatabase()) == DialogResult.Yes)
         {
            // Picking the current database file does not change the text, so the change is flagged
            // here to force a reconnect.
            if (FileHelpers.IsSameFile(TortaRo.Presentation.Properties.Settings.Default.DataBasePath, sfdDatabase.FileName))
            {
               isDbPathChanged = true;
               ChangeChanges();
            }
            // The path is changed only after the user confirms. Its TextChanged handler then marks
            // the change.
            txtDatabasePath.Text = sfdDatabase.FileName;
         }
      }

      /// <summary>
      /// The cast assumes an int item is selected. Setting the item below raises this handler
      /// again, and that call sees 2015 and does nothing.
      /// </summary>
      private void cboYear_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Only 2015 is accepted. Any other choice shows a message and is set back to 2015, which
         // raises this handler once more with 2015 and stops.
         if ((int)cboYear.SelectedItem != 2015)
         {
            AppContext.ShowInfo(UiText.YearNotSupportedInfo());
            cboYear.SelectedItem = 2015;
         }
      }

      /// <summary>
      /// Starting a folder path through the shell opens it. The handler does not report whether the
      /// folder opened.
      /// </summary>
      private void butOpenDataFolder_Click(object sender, EventArgs e)
      {
         try
         {
            // The returned process object is disposed at once. Failures to start are ignored, so a
            // missing folder shows nothing.
            using (Process.Start(txtDataFolder.Text))
            {
            }
         }
         catch (Win32Exception)
         {
         }
         catch (ObjectDisposedException)
         {
         }
         catch (FileNotFoundException)
         {
         }
      }

      private void lblSupportEmail_Click(object sender, EventArgs e)
      {
         // Address and subject both come from UiText, so the same address is shown in the label
         // and in the read-only box.
         string address = UiText.SupportEmailAddress();
         string subject = UiText.SupportEmailSubject();
         // The link is built from the support address and subject joined by two resource strings.
         string link = ResourceStore.ResolveString(-415536671) + address + ResourceStore.ResolveString(-415546366) + subject;
         try
         {
            using (Process.Start(link))
            {
            }
         }
         catch (Win32Exception)
         {
         }
         catch (ObjectDisposedException)
         {
         }
         catch (FileNotFoundException)
         {
         }
      }

      /// <summary>
      /// The base Dispose also disposes the child controls added in InitializeComponent.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
            components.Dispose();

         base.Dispose(disposing);
      }

      /// <summary>
      /// Builds the control tree with layout suspended and resumes it at the end. It wires every
      /// change handler that feeds ChangeChanges, and starts Apply disabled, both database panels
      /// hidden and the client update button hidden. The main table has a filling tab row above a
      /// fixed 40-pixel button row. Control names and several texts come from ResourceStore by
      /// number, and visible captions come from UiText.
      /// </summary>
      private void InitializeComponent()
      {
         this.tlpMain = new TableLayoutPanel();
         this.pnlButtons = new Panel();
         this.butOk = new Button();
         this.butCancel = new Button();
         this.butApply = new Button();
         this.tabControl = new TabControl();
         this.tabPage1 = new TabPage();
         this.grpDatabase = new GroupBox();
         this.txtAppVersion = new TextBox();
         this.txtDbName = new TextBox();
         this.lblAppVersion = new Label();
         this.lblDbName = new Label();
         this.grpUser = new GroupBox();
         this.txtPasswordForLanConnection = new TextBox();
         this.lblPassword = new Label();
         this.txtUserNameForConnection = new TextBox();
         this.lblServerName = new Label();
         this.lblUserName = new Label();
         this.txtServerName = new TextBox();
         this.txtPasswordForServerConnection = new TextBox();
         this.lblPasswordForServerConnection = new Label();
         this.tabPage2 = new TabPage();
         this.cbxAutoShowPaymentForConfirmation = new CheckBox();
         this.butReziseImport = new Button();
         this.butAdoImport = new Button();
         this.butLocalComponentImport = new Button();
         this.grpReportNumbersAlignment = new GroupBox();
         this.rbReportNumbersRight = new RadioButton();
         this.rbReportNumbersLeft = new RadioButton();
         this.grpBudgetNumbersAlignment = new GroupBox();
         this.rbBudgetNumbersRight = new RadioButton();
         this.rbBudgetNumbersLeft = new RadioButton();
         this.cbxAutoOpenBudgets = new CheckBox();
         this.cbxAutoOpenCatalogs = new CheckBox();
         this.cbxAutoShowIntegralIndicator = new CheckBox();
         this.grpPrint = new GroupBox();
         this.cbxPrintRowHeader = new CheckBox();
         this.cbxColoredPrint = new CheckBox();
         this.grpGeneral = new GroupBox();
         this.cbxSavePassword = new CheckBox();
         this.pnlDatabase = new Panel();
         this.pnlFileDatabase = new Panel();
         this.butOpenDatabaseCopy = new Button();
         this.butEditDatabaseCopy = new Button();
         this.butSaveCopy = new Button();
         this.butNewDatabase = new Button();
         this.lblDatabasePath = new Label();
         this.butBrowseDatabase = new Button();
         this.txtDatabasePath = new TextBox();
         this.pnlServerDatabase = new Panel();
         this.butEditConnection = new Button();
         this.txtConnectionName = new TextBox();
         this.lblConnectionName = new Label();
         this.txtServerPortForConnection = new TextBox();
         this.lblServerPort = new Label();
         this.txtServerNameForConnection = new TextBox();
         this.lblServerNameForConnection = new Label();
         this.lblServerHeader = new Label();
         this.butCheckUpdates = new Button();
         this.cboYear = new ComboBox();
         this.lblYear = new Label();
         this.tabPage3 = new TabPage();
         this.butClientUpdate = new Button();
         this.butOpenDataFolder = new Button();
         this.lblSupportEmail = new Label();
         this.lblSupportText = new Label();
         this.txtDataFolder = new TextBox();
         this.lblDataFolder = new Label();
         this.txtSupportEmail = new TextBox();
         this.lblSupportEmailCaption = new Label();
         this.lblSupportInfo = new Label();
         this.ofdDatabase = new OpenFileDialog();
         this.sfdDatabase = new SaveFileDialog();
         this.nudDigitsAfterSeparator = new NumericUpDown();
         this.lblDigitsAfterSeparator = new Label();
         this.tlpMain.SuspendLayout();
         this.pnlButtons.SuspendLayout();
         this.tabControl.SuspendLayout();
         this.tabPage1.SuspendLayout();
         this.grpDatabase.SuspendLayout();
         this.grpUser.SuspendLayout();
         this.tabPage2.SuspendLayout();
         this.grpReportNumbersAlignment.SuspendLayout();
         this.grpBudgetNumbersAlignment.SuspendLayout();
         this.grpPrint.SuspendLayout();
         this.grpGeneral.SuspendLayout();
         this.pnlDatabase.SuspendLayout();
         this.pnlFileDatabase.SuspendLayout();
         this.pnlServerDatabase.SuspendLayout();
         this.tabPage3.SuspendLayout();
         ((ISupportInitialize)(this.nudDigitsAfterSeparator)).BeginInit();
         this.SuspendLayout();
         // 
         // tlpMain
         // 
         this.tlpMain.ColumnCount = 1;
         this.tlpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
         this.tlpMain.Controls.Add(this.pnlButtons, 0, 1);
         this.tlpMain.Controls.Add(this.tabControl, 0, 0);
         this.tlpMain.Dock = DockStyle.Fill;
         this.tlpMain.Location = new Point(0, 0);
         this.tlpMain.Name = ResourceStore.ResolveString(-415535620);
         this.tlpMain.RowCount = 2;
         this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
         this.tlpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
         this.tlpMain.Size = new Size(605, 500);
         this.tlpMain.TabIndex = 0;
         // 
         // pnlButtons
         // 
         this.pnlButtons.Controls.Add(this.butOk);
         this.pnlButtons.Controls.Add(this.butCancel);
         this.pnlButtons.Controls.Add(this.butApply);
         this.pnlButtons.Dock = DockStyle.Fill;
         this.pnlButtons.Location = new Point(3, 463);
         this.pnlButtons.Name = ResourceStore.ResolveString(-415535719);
         this.pnlButtons.Size = new Size(599, 34);
         this.pnlButtons.TabIndex = 0;
         // 
         // butOk
         // 
         this.butOk.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.butOk.Location = new Point(353, 8);
         this.butOk.Name = ResourceStore.ResolveString(-415536728);
         this.butOk.Size = new Size(75, 23);
         this.butOk.TabIndex = 10;
         this.butOk.Text = UiText.SettingsOkButton();
         this.butOk.UseVisualStyleBackColor = true;
         this.butOk.Click += new EventHandler(this.butOk_Click);
         // 
         // butCancel
         // 
         this.butCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.butCancel.DialogResult = DialogResult.Cancel;
         this.butCancel.Location = new Point(434, 8);
         this.butCancel.Name = ResourceStore.ResolveString(-415536895);
         this.butCancel.Size = new Size(75, 23);
         this.butCancel.TabIndex = 11;
         this.butCancel.Text = UiText.CancelButtonText();
         this.butCancel.UseVisualStyleBackColor = true;
         this.butCancel.Click += new EventHandler(this.butCancel_Click);
         // 
         // butApply
         // 
         this.butApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
         this.butApply.Enabled = false;
         this.butApply.Location = new Point(515, 8);
         this.butApply.Name = ResourceStore.ResolveString(-415498466);
         this.butApply.Size = new Size(75, 23);
         this.butApply.TabIndex = 12;
         this.butApply.Text = UiText.SettingsApplyButton();
         this.butApply.UseVisualStyleBackColor = true;
         this.butApply.Click += new EventHandler(this.butApply_Click);
         // 
         // tabControl
         // 
         this.tabControl.Controls.Add(this.tabPage1);
         this.tabControl.Controls.Add(this.tabPage2);
         this.tabControl.Controls.Add(this.tabPage3);
         this.tabControl.Dock = DockStyle.Fill;
         this.tabControl.Location = new Point(3, 3);
         this.tabControl.Name = ResourceStore.ResolveString(-415503934);
         this.tabControl.SelectedIndex = 0;
         this.tabControl.Size = new Size(599, 454);
         this.tabControl.TabIndex = 0;
         // 
         // tabPage1
         // 
         this.tabPage1.Controls.Add(this.grpDatabase);
         this.tabPage1.Controls.Add(this.grpUser);
         this.tabPage1.Location = new Point(4, 22);
         this.tabPage1.Name = ResourceStore.ResolveString(-415498456);
         this.tabPage1.Padding = new Padding(3);
         this.tabPage1.Size = new Size(591, 428);
         this.tabPage1.TabIndex = 0;
         this.tabPage1.Text = UiText.SettingsUserTab();
         this.tabPage1.UseVisualStyleBackColor = true;
         // 
         // grpDatabase
         // 
         this.grpDatabase.Controls.Add(this.txtAppVersion);
         this.grpDatabase.Controls.Add(this.txtDbName);
         this.grpDatabase.Controls.Add(this.lblAppVersion);
         this.grpDatabase.Controls.Add(this.lblDbName);
         this.grpDatabase.Location = new Point(9, 140);
         this.grpDatabase.Name = ResourceStore.ResolveString(-415498447);
         this.grpDatabase.Size = new Size(577, 72);
         this.grpDatabase.TabIndex = 6;
         this.grpDatabase.TabStop = false;
         this.grpDatabase.Text = UiText.DatabaseGroupTitle();
         // 
         // txtAppVersion
         // 
         this.txtAppVersion.Location = new Point(83, 45);
         this.txtAppVersion.Name = ResourceStore.ResolveString(-415590412);
         this.txtAppVersion.ReadOnly = true;
         this.txtAppVersion.Size = new Size(488, 20);
         this.txtAppVersion.TabIndex = 9;
         // 
         // txtDbName
         // 
         this.txtDbName.Location = new Point(83, 19);
         this.txtDbName.Name = ResourceStore.ResolveString(-415536486);
         this.txtDbName.ReadOnly = true;
         this.txtDbName.Size = new Size(488, 20);
         this.txtDbName.TabIndex = 8;
         // 
         // lblAppVersion
         // 
         this.lblAppVersion.AutoSize = true;
         this.lblAppVersion.Location = new Point(6, 48);
         this.lblAppVersion.Name = ResourceStore.ResolveString(-415536956);
         this.lblAppVersion.Size = new Size(71, 13);
         this.lblAppVersion.TabIndex = 1;
         this.lblAppVersion.Text = UiText.SessionFullNameLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // lblDbName
         // 
         this.lblDbName.AutoSize = true;
         this.lblDbName.Location = new Point(36, 22);
         this.lblDbName.Name = ResourceStore.ResolveString(-415536918);
         this.lblDbName.Size = new Size(41, 13);
         this.lblDbName.TabIndex = 0;
         this.lblDbName.Text = UiText.SessionLoginLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // grpUser
         // 
         this.grpUser.Controls.Add(this.txtPasswordForLanConnection);
         this.grpUser.Controls.Add(this.lblPassword);
         this.grpUser.Controls.Add(this.txtUserNameForConnection);
         this.grpUser.Controls.Add(this.lblServerName);
         this.grpUser.Controls.Add(this.lblUserName);
         this.grpUser.Controls.Add(this.txtServerName);
         this.grpUser.Controls.Add(this.txtPasswordForServerConnection);
         this.grpUser.Controls.Add(this.lblPasswordForServerConnection);
         this.grpUser.Location = new Point(6, 6);
         this.grpUser.Name = ResourceStore.ResolveString(-415498303);
         this.grpUser.Size = new Size(580, 128);
         this.grpUser.TabIndex = 5;
         this.grpUser.TabStop = false;
         this.grpUser.Text = UiText.UserGroupTitle();
         // 
         // txtPasswordForLanConnection
         // 
         this.txtPasswordForLanConnection.Location = new Point(155, 97);
         this.txtPasswordForLanConnection.Name = ResourceStore.ResolveString(-415498287);
         this.txtPasswordForLanConnection.ReadOnly = true;
         this.txtPasswordForLanConnection.Size = new Size(136, 20);
         this.txtPasswordForLanConnection.TabIndex = 6;
         // 
         // lblPassword
         // 
         this.lblPassword.AutoSize = true;
         this.lblPassword.Location = new Point(0, 100);
         this.lblPassword.Name = ResourceStore.ResolveString(-415545893);
         this.lblPassword.Size = new Size(149, 13);
         this.lblPassword.TabIndex = 5;
         this.lblPassword.Text = UiText.LanPasswordLabel();
         // 
         // txtUserNameForConnection
         // 
         this.txtUserNameForConnection.Location = new Point(117, 71);
         this.txtUserNameForConnection.Name = ResourceStore.ResolveString(-415590803);
         this.txtUserNameForConnection.ReadOnly = true;
         this.txtUserNameForConnection.Size = new Size(457, 20);
         this.txtUserNameForConnection.TabIndex = 4;
         // 
         // lblServerName
         // 
         this.lblServerName.AutoSize = true;
         this.lblServerName.Location = new Point(51, 22);
         this.lblServerName.Name = ResourceStore.ResolveString(-415538653);
         this.lblServerName.Size = new Size(60, 13);
         this.lblServerName.TabIndex = 0;
         this.lblServerName.Text = UiText.ServerNameLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // lblUserName
         // 
         this.lblUserName.AutoSize = true;
         this.lblUserName.Location = new Point(0, 74);
         this.lblUserName.Name = ResourceStore.ResolveString(-415536109);
         this.lblUserName.Size = new Size(111, 13);
         this.lblUserName.TabIndex = 4;
         this.lblUserName.Text = UiText.LanUserNameLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // txtServerName
         // 
         this.txtServerName.Location = new Point(117, 19);
         this.txtServerName.Name = ResourceStore.ResolveString(-415498247);
         this.txtServerName.ReadOnly = true;
         this.txtServerName.Size = new Size(457, 20);
         this.txtServerName.TabIndex = 1;
         // 
         // txtPasswordForServerConnection
         // 
         this.txtPasswordForServerConnection.Location = new Point(117, 45);
         this.txtPasswordForServerConnection.Name = ResourceStore.ResolveString(-415590511);
         this.txtPasswordForServerConnection.ReadOnly = true;
         this.txtPasswordForServerConnection.Size = new Size(457, 20);
         this.txtPasswordForServerConnection.TabIndex = 3;
         // 
         // lblPasswordForServerConnection
         // 
         this.lblPasswordForServerConnection.AutoSize = true;
         this.lblPasswordForServerConnection.Location = new Point(77, 48);
         this.lblPasswordForServerConnection.Name = ResourceStore.ResolveString(-415538640);
         this.lblPasswordForServerConnection.Size = new Size(34, 13);
         this.lblPasswordForServerConnection.TabIndex = 2;
         this.lblPasswordForServerConnection.Text = UiText.gkk() + ResourceStore.ResolveString(-415535698);
         // 
         // tabPage2
         // 
         this.tabPage2.Controls.Add(this.lblDigitsAfterSeparator);
         this.tabPage2.Controls.Add(this.nudDigitsAfterSeparator);
         this.tabPage2.Controls.Add(this.cbxAutoShowPaymentForConfirmation);
         this.tabPage2.Controls.Add(this.butReziseImport);
         this.tabPage2.Controls.Add(this.butAdoImport);
         this.tabPage2.Controls.Add(this.butLocalComponentImport);
         this.tabPage2.Controls.Add(this.grpReportNumbersAlignment);
         this.tabPage2.Controls.Add(this.grpBudgetNumbersAlignment);
         this.tabPage2.Controls.Add(this.cbxAutoOpenBudgets);
         this.tabPage2.Controls.Add(this.cbxAutoOpenCatalogs);
         this.tabPage2.Controls.Add(this.cbxAutoShowIntegralIndicator);
         this.tabPage2.Controls.Add(this.grpPrint);
         this.tabPage2.Controls.Add(this.grpGeneral);
         this.tabPage2.Location = new Point(4, 22);
         this.tabPage2.Name = ResourceStore.ResolveString(-415498362);
         this.tabPage2.Padding = new Padding(3);
         this.tabPage2.Size = new Size(591, 428);
         this.tabPage2.TabIndex = 1;
         this.tabPage2.Text = UiText.SettingsOptionsTab();
         this.tabPage2.UseVisualStyleBackColor = true;
         // 
         // cbxAutoShowPaymentForConfirmation
         // 
         this.cbxAutoShowPaymentForConfirmation.AutoSize = true;
         this.cbxAutoShowPaymentForConfirmation.Location = new Point(6, 259);
         this.cbxAutoShowPaymentForConfirmation.Name = ResourceStore.ResolveString(-415498324);
         this.cbxAutoShowPaymentForConfirmation.Size = new Size(350, 17);
         this.cbxAutoShowPaymentForConfirmation.TabIndex = 18;
         this.cbxAutoShowPaymentForConfirmation.Text = UiText.AutoShowPaymentForConfirmationOption();
         this.cbxAutoShowPaymentForConfirmation.UseVisualStyleBackColor = true;
         this.cbxAutoShowPaymentForConfirmation.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // butReziseImport
         // 
         this.butReziseImport.Image = Images.SettingsImportImage();
         this.butReziseImport.ImageAlign = ContentAlignment.MiddleLeft;
         this.butReziseImport.Location = new Point(376, 363);
         this.butReziseImport.Name = ResourceStore.ResolveString(-415498659);
         this.butReziseImport.Size = new Size(200, 55);
         this.butReziseImport.TabIndex = 17;
         this.butReziseImport.Text = UiText.ReziseImportButton();
         this.butReziseImport.UseVisualStyleBackColor = true;
         this.butReziseImport.Click += new EventHandler(this.butReziseImport_Click);
         // 
         // butAdoImport
         // 
         this.butAdoImport.Image = Images.SettingsImportImage();
         this.butAdoImport.ImageAlign = ContentAlignment.MiddleLeft;
         this.butAdoImport.Location = new Point(170, 363);
         this.butAdoImport.Name = ResourceStore.ResolveString(-415498737);
         this.butAdoImport.Size = new Size(200, 55);
         this.butAdoImport.TabIndex = 16;
         this.butAdoImport.Text = UiText.AdoImportButton();
         this.butAdoImport.UseVisualStyleBackColor = true;
         this.butAdoImport.Click += new EventHandler(this.butAdoImport_Click);
         // 
         // butLocalComponentImport
         // 
         this.butLocalComponentImport.Image = Images.SettingsImportImage();
         this.butLocalComponentImport.ImageAlign = ContentAlignment.MiddleLeft;
         this.butLocalComponentImport.Location = new Point(5, 363);
         this.butLocalComponentImport.Name = ResourceStore.ResolveString(-415498719);
         this.butLocalComponentImport.Size = new Size(159, 55);
         this.butLocalComponentImport.TabIndex = 15;
         this.butLocalComponentImport.Text = UiText.LocalComponentImportButton();
         this.butLocalComponentImport.UseVisualStyleBackColor = true;
         this.butLocalComponentImport.Click += new EventHandler(this.butLocalComponentImport_Click);
         // 
         // grpReportNumbersAlignment
         // 
         this.grpReportNumbersAlignment.Controls.Add(this.rbReportNumbersRight);
         this.grpReportNumbersAlignment.Controls.Add(this.rbReportNumbersLeft);
         this.grpReportNumbersAlignment.Location = new Point(242, 286);
         this.grpReportNumbersAlignment.Name = ResourceStore.ResolveString(-415498553);
         this.grpReportNumbersAlignment.Size = new Size(200, 71);
         this.grpReportNumbersAlignment.TabIndex = 14;
         this.grpReportNumbersAlignment.TabStop = false;
         this.grpReportNumbersAlignment.Text = UiText.ReportNumbersAlignmentGroupTitle();
         // 
         // rbReportNumbersRight
         // 
         this.rbReportNumbersRight.AutoSize = true;
         this.rbReportNumbersRight.Location = new Point(10, 42);
         this.rbReportNumbersRight.Name = ResourceStore.ResolveString(-415498537);
         this.rbReportNumbersRight.Size = new Size(114, 17);
         this.rbReportNumbersRight.TabIndex = 1;
         this.rbReportNumbersRight.TabStop = true;
         this.rbReportNumbersRight.Text = UiText.NumbersRightOption();
         this.rbReportNumbersRight.UseVisualStyleBackColor = true;
         this.rbReportNumbersRight.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // rbReportNumbersLeft
         // 
         this.rbReportNumbersLeft.AutoSize = true;
         this.rbReportNumbersLeft.Location = new Point(10, 19);
         this.rbReportNumbersLeft.Name = ResourceStore.ResolveString(-415498508);
         this.rbReportNumbersLeft.Size = new Size(108, 17);
         this.rbReportNumbersLeft.TabIndex = 0;
         this.rbReportNumbersLeft.TabStop = true;
         this.rbReportNumbersLeft.Text = UiText.NumbersLeftOption();
         this.rbReportNumbersLeft.UseVisualStyleBackColor = true;
         this.rbReportNumbersLeft.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // grpBudgetNumbersAlignment
         // 
         this.grpBudgetNumbersAlignment.Controls.Add(this.rbBudgetNumbersRight);
         this.grpBudgetNumbersAlignment.Controls.Add(this.rbBudgetNumbersLeft);
         this.grpBudgetNumbersAlignment.Location = new Point(6, 286);
         this.grpBudgetNumbersAlignment.Name = ResourceStore.ResolveString(-415498600);
         this.grpBudgetNumbersAlignment.Size = new Size(221, 71);
         this.grpBudgetNumbersAlignment.TabIndex = 13;
         this.grpBudgetNumbersAlignment.TabStop = false;
         this.grpBudgetNumbersAlignment.Text = UiText.BudgetNumbersAlignmentGroupTitle();
         // 
         // rbBudgetNumbersRight
         // 
         this.rbBudgetNumbersRight.AutoSize = true;
         this.rbBudgetNumbersRight.Location = new Point(6, 42);
         this.rbBudgetNumbersRight.Name = ResourceStore.ResolveString(-415498584);
         this.rbBudgetNumbersRight.Size = new Size(114, 17);
         this.rbBudgetNumbersRight.TabIndex = 1;
         this.rbBudgetNumbersRight.TabStop = true;
         this.rbBudgetNumbersRight.Text = UiText.NumbersRightOption();
         this.rbBudgetNumbersRight.UseVisualStyleBackColor = true;
         this.rbBudgetNumbersRight.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // rbBudgetNumbersLeft
         // 
         this.rbBudgetNumbersLeft.AutoSize = true;
         this.rbBudgetNumbersLeft.Location = new Point(6, 19);
         this.rbBudgetNumbersLeft.Name = ResourceStore.ResolveString(-415498569);
         this.rbBudgetNumbersLeft.Size = new Size(108, 17);
         this.rbBudgetNumbersLeft.TabIndex = 0;
         this.rbBudgetNumbersLeft.TabStop = true;
         this.rbBudgetNumbersLeft.Text = UiText.NumbersLeftOption();
         this.rbBudgetNumbersLeft.UseVisualStyleBackColor = true;
         this.rbBudgetNumbersLeft.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // cbxAutoOpenBudgets
         // 
         this.cbxAutoOpenBudgets.AutoSize = true;
         this.cbxAutoOpenBudgets.Location = new Point(303, 236);
         this.cbxAutoOpenBudgets.Name = ResourceStore.ResolveString(-415499939);
         this.cbxAutoOpenBudgets.Size = new Size(209, 17);
         this.cbxAutoOpenBudgets.TabIndex = 12;
         this.cbxAutoOpenBudgets.Text = UiText.AutoOpenBudgetsOption();
         this.cbxAutoOpenBudgets.UseVisualStyleBackColor = true;
         this.cbxAutoOpenBudgets.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // cbxAutoOpenCatalogs
         // 
         this.cbxAutoOpenCatalogs.AutoSize = true;
         this.cbxAutoOpenCatalogs.Location = new Point(303, 213);
         this.cbxAutoOpenCatalogs.Name = ResourceStore.ResolveString(-415499929);
         this.cbxAutoOpenCatalogs.Size = new Size(227, 17);
         this.cbxAutoOpenCatalogs.TabIndex = 11;
         this.cbxAutoOpenCatalogs.Text = UiText.AutoOpenCatalogsOption();
         this.cbxAutoOpenCatalogs.UseVisualStyleBackColor = true;
         this.cbxAutoOpenCatalogs.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // cbxAutoShowIntegralIndicator
         // 
         this.cbxAutoShowIntegralIndicator.AutoSize = true;
         this.cbxAutoShowIntegralIndicator.Location = new Point(303, 190);
         this.cbxAutoShowIntegralIndicator.Name = ResourceStore.ResolveString(-415500022);
         this.cbxAutoShowIntegralIndicator.Size = new Size(262, 17);
         this.cbxAutoShowIntegralIndicator.TabIndex = 7;
         this.cbxAutoShowIntegralIndicator.Text = UiText.AutoShowIntegralIndicatorOption();
         this.cbxAutoShowIntegralIndicator.UseVisualStyleBackColor = true;
         this.cbxAutoShowIntegralIndicator.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // grpPrint
         // 
         this.grpPrint.Controls.Add(this.cbxPrintRowHeader);
         this.grpPrint.Controls.Add(this.cbxColoredPrint);
         this.grpPrint.Location = new Point(6, 180);
         this.grpPrint.Name = ResourceStore.ResolveString(-415534056);
         this.grpPrint.Size = new Size(293, 66);
         this.grpPrint.TabIndex = 10;
         this.grpPrint.TabStop = false;
         this.grpPrint.Text = UiText.PrintMenuText();
         // 
         // cbxPrintRowHeader
         // 
         this.cbxPrintRowHeader.AutoSize = true;
         this.cbxPrintRowHeader.Location = new Point(7, 42);
         this.cbxPrintRowHeader.Name = ResourceStore.ResolveString(-415499998);
         this.cbxPrintRowHeader.Size = new Size(280, 17);
         this.cbxPrintRowHeader.TabIndex = 6;
         this.cbxPrintRowHeader.Text = UiText.PrintRowHeaderOption();
         this.cbxPrintRowHeader.UseVisualStyleBackColor = true;
         this.cbxPrintRowHeader.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // cbxColoredPrint
         // 
         this.cbxColoredPrint.AutoSize = true;
         this.cbxColoredPrint.Location = new Point(7, 19);
         this.cbxColoredPrint.Name = ResourceStore.ResolveString(-415499838);
         this.cbxColoredPrint.Size = new Size(250, 17);
         this.cbxColoredPrint.TabIndex = 5;
         this.cbxColoredPrint.Text = UiText.ColoredPrintOption();
         this.cbxColoredPrint.UseVisualStyleBackColor = true;
         this.cbxColoredPrint.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // grpGeneral
         // 
         this.grpGeneral.Controls.Add(this.cbxSavePassword);
         this.grpGeneral.Controls.Add(this.pnlDatabase);
         this.grpGeneral.Controls.Add(this.butCheckUpdates);
         this.grpGeneral.Controls.Add(this.cboYear);
         this.grpGeneral.Controls.Add(this.lblYear);
         this.grpGeneral.Location = new Point(6, 6);
         this.grpGeneral.Name = ResourceStore.ResolveString(-415533221);
         this.grpGeneral.Size = new Size(578, 168);
         this.grpGeneral.TabIndex = 2;
         this.grpGeneral.TabStop = false;
         this.grpGeneral.Text = UiText.GeneralGroupTitle();
         // 
         // cbxSavePassword
         // 
         this.cbxSavePassword.AutoSize = true;
         this.cbxSavePassword.Location = new Point(177, 21);
         this.cbxSavePassword.Name = ResourceStore.ResolveString(-415540051);
         this.cbxSavePassword.Size = new Size(118, 17);
         this.cbxSavePassword.TabIndex = 19;
         this.cbxSavePassword.Text = UiText.SavePasswordOption();
         this.cbxSavePassword.UseVisualStyleBackColor = true;
         this.cbxSavePassword.CheckedChanged += new EventHandler(this.option_Changed);
         // 
         // pnlDatabase
         // 
         this.pnlDatabase.Controls.Add(this.pnlFileDatabase);
         this.pnlDatabase.Controls.Add(this.pnlServerDatabase);
         this.pnlDatabase.Location = new Point(6, 51);
         this.pnlDatabase.Name = ResourceStore.ResolveString(-415499795);
         this.pnlDatabase.Size = new Size(566, 111);
         this.pnlDatabase.TabIndex = 7;
         // 
         // pnlFileDatabase
         // 
         this.pnlFileDatabase.Controls.Add(this.butOpenDatabaseCopy);
         this.pnlFileDatabase.Controls.Add(this.butEditDatabaseCopy);
         this.pnlFileDatabase.Controls.Add(this.butSaveCopy);
         this.pnlFileDatabase.Controls.Add(this.butNewDatabase);
         this.pnlFileDatabase.Controls.Add(this.lblDatabasePath);
         this.pnlFileDatabase.Controls.Add(this.butBrowseDatabase);
         this.pnlFileDatabase.Controls.Add(this.txtDatabasePath);
         this.pnlFileDatabase.Location = new Point(0, 0);
         this.pnlFileDatabase.Name = ResourceStore.ResolveString(-415499777);
         this.pnlFileDatabase.Size = new Size(566, 111);
         this.pnlFileDatabase.TabIndex = 6;
         this.pnlFileDatabase.Visible = false;
         // 
         // butOpenDatabaseCopy
         // 
         this.butOpenDatabaseCopy.Location = new Point(230, 76);
         this.butOpenDatabaseCopy.Name = ResourceStore.ResolveString(-415499895);
         this.butOpenDatabaseCopy.Size = new Size(209, 23);
         this.butOpenDatabaseCopy.TabIndex = 8;
         this.butOpenDatabaseCopy.Text = UiText.OpenDatabaseCopyButton();
         this.butOpenDatabaseCopy.UseVisualStyleBackColor = true;
         // 
         // butEditDatabaseCopy
         // 
         this.butEditDatabaseCopy.Location = new Point(13, 76);
         this.butEditDatabaseCopy.Name = ResourceStore.ResolveString(-415499883);
         this.butEditDatabaseCopy.Size = new Size(201, 23);
         this.butEditDatabaseCopy.TabIndex = 7;
         this.butEditDatabaseCopy.Text = UiText.EditDatabaseCopyButton();
         this.butEditDatabaseCopy.UseVisualStyleBackColor = true;
         // 
         // butSaveCopy
         // 
         this.butSaveCopy.Image = Images.PropertiesImage();
         this.butSaveCopy.ImageAlign = ContentAlignment.MiddleLeft;
         this.butSaveCopy.Location = new Point(230, 47);
         this.butSaveCopy.Name = ResourceStore.ResolveString(-415499871);
         this.butSaveCopy.Size = new Size(262, 23);
         this.butSaveCopy.TabIndex = 6;
         this.butSaveCopy.Text = UiText.SaveDatabaseCopyButton();
         this.butSaveCopy.UseVisualStyleBackColor = true;
         this.butSaveCopy.Click += new EventHandler(this.butSaveCopy_Click);
         // 
         // butNewDatabase
         // 
         this.butNewDatabase.Image = Images.NewDatabaseImage();
         this.butNewDatabase.ImageAlign = ContentAlignment.MiddleLeft;
         this.butNewDatabase.Location = new Point(12, 47);
         this.butNewDatabase.Name = ResourceStore.ResolveString(-415500216);
         this.butNewDatabase.Size = new Size(202, 23);
         this.butNewDatabase.TabIndex = 5;
         this.butNewDatabase.Text = UiText.NewDatabaseButton();
         this.butNewDatabase.UseVisualStyleBackColor = true;
         this.butNewDatabase.Click += new EventHandler(this.butNewDatabase_Click);
         // 
         // lblDatabasePath
         // 
         this.lblDatabasePath.AutoSize = true;
         this.lblDatabasePath.Location = new Point(9, 5);
         this.lblDatabasePath.Name = ResourceStore.ResolveString(-415537119);
         this.lblDatabasePath.Size = new Size(463, 13);
         this.lblDatabasePath.TabIndex = 2;
         this.lblDatabasePath.Text = UiText.DatabasePathLabel();
         // 
         // butBrowseDatabase
         // 
         this.butBrowseDatabase.Location = new Point(478, 19);
         this.butBrowseDatabase.Name = ResourceStore.ResolveString(-415500203);
         this.butBrowseDatabase.Size = new Size(75, 23);
         this.butBrowseDatabase.TabIndex = 4;
         this.butBrowseDatabase.Text = UiText.BrowseButtonText() + ResourceStore.ResolveString(-415535911);
         this.butBrowseDatabase.UseVisualStyleBackColor = true;
         this.butBrowseDatabase.Click += new EventHandler(this.butBrowseDatabase_Click);
         // 
         // txtDatabasePath
         // 
         this.txtDatabasePath.Location = new Point(12, 21);
         this.txtDatabasePath.Name = ResourceStore.ResolveString(-415500190);
         this.txtDatabasePath.Size = new Size(460, 20);
         this.txtDatabasePath.TabIndex = 3;
         this.txtDatabasePath.TextChanged += new EventHandler(this.txtDatabasePath_TextChanged);
         // 
         // pnlServerDatabase
         // 
         this.pnlServerDatabase.Controls.Add(this.butEditConnection);
         this.pnlServerDatabase.Controls.Add(this.txtConnectionName);
         this.pnlServerDatabase.Controls.Add(this.lblConnectionName);
         this.pnlServerDatabase.Controls.Add(this.txtServerPortForConnection);
         this.pnlServerDatabase.Controls.Add(this.lblServerPort);
         this.pnlServerDatabase.Controls.Add(this.txtServerNameForConnection);
         this.pnlServerDatabase.Controls.Add(this.lblServerNameForConnection);
         this.pnlServerDatabase.Controls.Add(this.lblServerHeader);
         this.pnlServerDatabase.Dock = DockStyle.Fill;
         this.pnlServerDatabase.Location = new Point(0, 0);
         this.pnlServerDatabase.Name = ResourceStore.ResolveString(-415500275);
         this.pnlServerDatabase.Size = new Size(566, 111);
         this.pnlServerDatabase.TabIndex = 6;
         this.pnlServerDatabase.Visible = false;
         // 
         // butEditConnection
         // 
         this.butEditConnection.Location = new Point(445, 17);
         this.butEditConnection.Name = ResourceStore.ResolveString(-415498850);
         this.butEditConnection.Size = new Size(108, 23);
         this.butEditConnection.TabIndex = 9;
         this.butEditConnection.Text = UiText.EditConnectionButton() + ResourceStore.ResolveString(-415535911);
         this.butEditConnection.UseVisualStyleBackColor = true;
         this.butEditConnection.Click += new EventHandler(this.butEditConnection_Click);
         // 
         // txtConnectionName
         // 
         this.txtConnectionName.Location = new Point(356, 45);
         this.txtConnectionName.Name = ResourceStore.ResolveString(-415500285);
         this.txtConnectionName.Size = new Size(197, 20);
         this.txtConnectionName.TabIndex = 8;
         this.txtConnectionName.TextChanged += new EventHandler(this.txtConnectionName_TextChanged);
         // 
         // lblConnectionName
         // 
         this.lblConnectionName.AutoSize = true;
         this.lblConnectionName.Location = new Point(209, 48);
         this.lblConnectionName.Name = ResourceStore.ResolveString(-415500253);
         this.lblConnectionName.Size = new Size(141, 13);
         this.lblConnectionName.TabIndex = 7;
         this.lblConnectionName.Text = UiText.ConnectionNameLabel();
         // 
         // txtServerPortForConnection
         // 
         this.txtServerPortForConnection.Location = new Point(92, 45);
         this.txtServerPortForConnection.MaxLength = 5;
         this.txtServerPortForConnection.Name = ResourceStore.ResolveString(-415500095);
         this.txtServerPortForConnection.Size = new Size(100, 20);
         this.txtServerPortForConnection.TabIndex = 3;
         this.txtServerPortForConnection.TextChanged += new EventHandler(this.txtServerPortForConnection_TextChanged);
         this.txtServerPortForConnection.KeyDown += new KeyEventHandler(this.txtServerPortForConnection_KeyDown);
         this.txtServerPortForConnection.KeyPress += new KeyPressEventHandler(this.txtServerPortForConnection_KeyPress);
         // 
         // lblServerPort
         // 
         this.lblServerPort.AutoSize = true;
         this.lblServerPort.Location = new Point(10, 48);
         this.lblServerPort.Name = ResourceStore.ResolveString(-415532073);
         this.lblServerPort.Size = new Size(76, 13);
         this.lblServerPort.TabIndex = 2;
         this.lblServerPort.Text = UiText.ServerPortLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // txtServerNameForConnection
         // 
         this.txtServerNameForConnection.Location = new Point(92, 19);
         this.txtServerNameForConnection.Name = ResourceStore.ResolveString(-415561888);
         this.txtServerNameForConnection.Size = new Size(347, 20);
         this.txtServerNameForConnection.TabIndex = 1;
         this.txtServerNameForConnection.TextChanged += new EventHandler(this.txtServerNameForConnection_TextChanged);
         // 
         // lblServerHeader
         // 
         this.lblServerHeader.AutoSize = true;
         this.lblServerHeader.Location = new Point(9, 0);
         this.lblServerHeader.Name = ResourceStore.ResolveString(-415500055);
         this.lblServerHeader.Size = new Size(77, 13);
         this.lblServerHeader.TabIndex = 0;
         this.lblServerHeader.Text = ResourceStore.ResolveString(-415500151);
         // 
         // lblServerNameForConnection
         // 
         this.lblServerNameForConnection.AutoSize = true;
         this.lblServerNameForConnection.Location = new Point(9, 22);
         this.lblServerNameForConnection.Name = ResourceStore.ResolveString(-415537016);
         this.lblServerNameForConnection.Size = new Size(77, 13);
         this.lblServerNameForConnection.TabIndex = 0;
         this.lblServerNameForConnection.Text = UiText.ConnectionServerNameLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // butCheckUpdates
         // 
         this.butCheckUpdates.Location = new Point(370, 17);
         this.butCheckUpdates.Name = ResourceStore.ResolveString(-415499310);
         this.butCheckUpdates.Size = new Size(202, 23);
         this.butCheckUpdates.TabIndex = 8;
         this.butCheckUpdates.Text = UiText.CheckUpdatesButton();
         this.butCheckUpdates.UseVisualStyleBackColor = true;
         this.butCheckUpdates.Click += new EventHandler(this.butCheckUpdates_Click);
         // 
         // cboYear
         // 
         this.cboYear.DropDownStyle = ComboBoxStyle.DropDownList;
         this.cboYear.FormattingEnabled = true;
         this.cboYear.Location = new Point(38, 19);
         this.cboYear.Name = ResourceStore.ResolveString(-415539339);
         this.cboYear.Size = new Size(121, 21);
         this.cboYear.TabIndex = 1;
         this.cboYear.SelectedIndexChanged += new EventHandler(this.cboYear_SelectedIndexChanged);
         // 
         // lblYear
         // 
         this.lblYear.AutoSize = true;
         this.lblYear.Location = new Point(4, 22);
         this.lblYear.Name = ResourceStore.ResolveString(-415537029);
         this.lblYear.Size = new Size(28, 13);
         this.lblYear.TabIndex = 0;
         this.lblYear.Text = UiText.YearPickerLabel() + ResourceStore.ResolveString(-415535698);
         // 
         // tabPage3
         // 
         this.tabPage3.Controls.Add(this.butClientUpdate);
         this.tabPage3.Controls.Add(this.butOpenDataFolder);
         this.tabPage3.Controls.Add(this.lblSupportEmail);
         this.tabPage3.Controls.Add(this.lblSupportText);
         this.tabPage3.Controls.Add(this.txtDataFolder);
         this.tabPage3.Controls.Add(this.lblDataFolder);
         this.tabPage3.Controls.Add(this.txtSupportEmail);
         this.tabPage3.Controls.Add(this.lblSupportEmailCaption);
         this.tabPage3.Controls.Add(this.lblSupportInfo);
         this.tabPage3.Location = new Point(4, 22);
         this.tabPage3.Name = ResourceStore.ResolveString(-415499267);
         this.tabPage3.Padding = new Padding(3);
         this.tabPage3.Size = new Size(591, 428);
         this.tabPage3.TabIndex = 2;
         this.tabPage3.Text = UiText.SettingsSupportTab();
         this.tabPage3.UseVisualStyleBackColor = true;
         // 
         // butClientUpdate
         // 
         this.butClientUpdate.Image = Images.RefreshImage();
         this.butClientUpdate.ImageAlign = ContentAlignment.MiddleLeft;
         this.butClientUpdate.Location = new Point(440, 174);
         this.butClientUpdate.Name = ResourceStore.ResolveString(-415499379);
         this.butClientUpdate.Size = new Size(145, 23);
         this.butClientUpdate.TabIndex = 8;
         this.butClientUpdate.Text = UiText.ClientUpdateButton();
         this.butClientUpdate.UseVisualStyleBackColor = true;
         this.butClientUpdate.Visible = false;
         this.butClientUpdate.Click += new EventHandler(this.butClientUpdate_Click);
         // 
         // butOpenDataFolder
         // 
         this.butOpenDataFolder.Location = new Point(466, 145);
         this.butOpenDataFolder.Name = ResourceStore.ResolveString(-415499369);
         this.butOpenDataFolder.Size = new Size(119, 23);
         this.butOpenDataFolder.TabIndex = 7;
         this.butOpenDataFolder.Text = UiText.OpenDataFolderButton();
         this.butOpenDataFolder.UseVisualStyleBackColor = true;
         this.butOpenDataFolder.Click += new EventHandler(this.butOpenDataFolder_Click);
         // 
         // lblSupportEmail
         // 
         this.lblSupportEmail.AutoSize = true;
         this.lblSupportEmail.Cursor = Cursors.Hand;
         this.lblSupportEmail.Font = new Font(ResourceStore.ResolveString(-415536120), 9.75F, FontStyle.Underline, GraphicsUnit.Point, ((byte)(204)));
         this.lblSupportEmail.ForeColor = Color.Blue;
         this.lblSupportEmail.Location = new Point(402, 85);
         this.lblSupportEmail.Name = ResourceStore.ResolveString(-415555242);
         this.lblSupportEmail.Size = new Size(129, 16);
         this.lblSupportEmail.TabIndex = 6;
         this.lblSupportEmail.Text = UiText.SupportEmailAddress();
         this.lblSupportEmail.Click += new EventHandler(this.lblSupportEmail_Click);
         // 
         // lblSupportText
         // 
         this.lblSupportText.AutoSize = true;
         this.lblSupportText.Location = new Point(3, 42);
         this.lblSupportText.Name = ResourceStore.ResolveString(-415555402);
         this.lblSupportText.Size = new Size(541, 26);
         this.lblSupportText.TabIndex = 5;
         this.lblSupportText.Text = UiText.SupportTextLabel();
         // 
         // txtDataFolder
         // 
         this.txtDataFolder.Location = new Point(163, 110);
         this.txtDataFolder.Name = ResourceStore.ResolveString(-415499330);
         this.txtDataFolder.ReadOnly = true;
         this.txtDataFolder.Size = new Size(422, 20);
         this.txtDataFolder.TabIndex = 4;
         // 
         // lblDataFolder
         // 
         this.lblDataFolder.AutoSize = true;
         this.lblDataFolder.Location = new Point(6, 113);
         this.lblDataFolder.Name = ResourceStore.ResolveString(-415552144);
         this.lblDataFolder.Size = new Size(151, 13);
         this.lblDataFolder.TabIndex = 3;
         this.lblDataFolder.Text = UiText.DataFolderLabel();
         // 
         // txtSupportEmail
         // 
         this.txtSupportEmail.Location = new Point(192, 82);
         this.txtSupportEmail.Name = ResourceStore.ResolveString(-415534344);
         this.txtSupportEmail.ReadOnly = true;
         this.txtSupportEmail.Size = new Size(204, 20);
         this.txtSupportEmail.TabIndex = 2;
         this.txtSupportEmail.Text = UiText.SupportEmailAddress();
         // 
         // lblSupportEmailCaption
         // 
         this.lblSupportEmailCaption.AutoSize = true;
         this.lblSupportEmailCaption.Location = new Point(6, 85);
         this.lblSupportEmailCaption.Name = ResourceStore.ResolveString(-415552029);
         this.lblSupportEmailCaption.Size = new Size(180, 13);
         this.lblSupportEmailCaption.TabIndex = 1;
         this.lblSupportEmailCaption.Text = UiText.SupportEmailLabel();
         // 
         // lblSupportInfo
         // 
         this.lblSupportInfo.AutoSize = true;
         this.lblSupportInfo.Location = new Point(6, 13);
         this.lblSupportInfo.Name = ResourceStore.ResolveString(-415545940);
         this.lblSupportInfo.Size = new Size(390, 13);
         this.lblSupportInfo.TabIndex = 0;
         this.lblSupportInfo.Text = UiText.SupportInfoLabel();
         // 
         // ofdDatabase
         // 
         this.ofdDatabase.Filter = ResourceStore.ResolveFilter(-415603636);
         // 
         // sfdDatabase
         // 
         this.sfdDatabase.DefaultExt = ResourceStore.ResolveString(-415603272);
         this.sfdDatabase.FileName = ResourceStore.ResolveString(-415499706);
         this.sfdDatabase.Filter = ResourceStore.ResolveFilter(-415603636);
         // 
         // nudDigitsAfterSeparator
         // 
         this.nudDigitsAfterSeparator.Location = new Point(524, 325);
         this.nudDigitsAfterSeparator.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
         this.nudDigitsAfterSeparator.Name = ResourceStore.ResolveString(-415499695);
         this.nudDigitsAfterSeparator.Size = new Size(54, 20);
         this.nudDigitsAfterSeparator.TabIndex = 19;
         this.nudDigitsAfterSeparator.ValueChanged += new EventHandler(this.option_Changed);
         // 
         // lblDigitsAfterSeparator
         // 
         this.lblDigitsAfterSeparator.AutoSize = true;
         this.lblDigitsAfterSeparator.Location = new Point(450, 296);
         this.lblDigitsAfterSeparator.Name = ResourceStore.ResolveString(-415554017);
         this.lblDigitsAfterSeparator.Size = new Size(128, 26);
         this.lblDigitsAfterSeparator.TabIndex = 20;
         this.lblDigitsAfterSeparator.Text = UiText.DigitsAfterSeparatorLabel();
         // 
         // SettingsDialog
         // 
         this.AutoScaleDimensions = new SizeF(6F, 13F);
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.butCancel;
         this.ClientSize = new Size(605, 500);
         this.Controls.Add(this.tlpMain);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.MinimumSize = new Size(611, 330);
         this.Name = ResourceStore.ResolveString(-415499652);
         this.Text = UiText.SettingsTitle();
         this.Load += new EventHandler(this.SettingsDialog_Load);
         this.tlpMain.ResumeLayout(false);
         this.pnlButtons.ResumeLayout(false);
         this.tabControl.ResumeLayout(false);
         this.tabPage1.ResumeLayout(false);
         this.grpDatabase.ResumeLayout(false);
         this.grpDatabase.PerformLayout();
         this.grpUser.ResumeLayout(false);
         this.grpUser.PerformLayout();
         this.tabPage2.ResumeLayout(false);
         this.tabPage2.PerformLayout();
         this.grpReportNumbersAlignment.ResumeLayout(false);
         this.grpReportNumbersAlignment.PerformLayout();
         this.grpBudgetNumbersAlignment.ResumeLayout(false);
         this.grpBudgetNumbersAlignment.PerformLayout();
         this.grpPrint.ResumeLayout(false);
         this.grpPrint.PerformLayout();
         this.grpGeneral.ResumeLayout(false);
         this.grpGeneral.PerformLayout();
         this.pnlDatabase.ResumeLayout(false);
         this.pnlFileDatabase.ResumeLayout(false);
         this.pnlFileDatabase.PerformLayout();
         this.pnlServerDatabase.ResumeLayout(false);
         this.pnlServerDatabase.PerformLayout();
         this.tabPage3.ResumeLayout(false);
         this.tabPage3.PerformLayout();
         ((ISupportInitialize)(this.nudDigitsAfterSeparator)).EndInit();
         this.ResumeLayout(false);
      }
   }
}
