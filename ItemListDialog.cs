/*
 * Shows a modal, read-only grid of a snapshot's markers and lets the user toggle the declaration
 * for the session's year. ShowFor creates the dialog, calls LoadData to fill the rows and set up
 * btnApply, then shows it. LoadData stores the snapshot, the entry form and two flags in fields
 * that btnApply_Click reads later. The click handler confirms, may save the entry form, sends the
 * inverted flag, and on success rebuilds the grid from the entry form's session and reloads the
 * document. Toolbar buttons and Ctrl shortcuts call find, copy, print and export helpers on the
 * grid.
 */
using System.Drawing;
using System.Windows.Forms;

public sealed class ItemListDialog : Form
{

   /// <summary>
   /// Set by LoadData. The apply handler calls canClose, TrySave and GetSession on it.
   /// </summary>
   private EntryForm objEntryForm;

   /// <summary>
   /// The snapshot LoadData last stored. Its header id goes into the declaration request and the
   /// document reload.
   /// </summary>
   private RecordSnapshot objSnapshot;

   /// <summary>
   /// Active state of the marker whose code matched the session limit. It picks the button text and
   /// which way the apply handler toggles.
   /// </summary>
   private bool blnIsDeclared;

   /// <summary>
   /// True only when a marker matched the limit and the entry form did not report isSaved().
   /// Otherwise btnApply is hidden and its handler returns at once.
   /// </summary>
   private bool blnIsApplyMode;

   private System.ComponentModel.IContainer components;

   private System.Windows.Forms.TableLayoutPanel TableLayoutPanel1;

   private System.Windows.Forms.Panel Panel1;

   private System.Windows.Forms.Button btnClose;

   private System.Windows.Forms.Button btnApply;

   private System.Windows.Forms.Panel Panel2;

   private System.Windows.Forms.ToolStrip ToolStrip1;

   private System.Windows.Forms.DataGridView dgvData;

   private System.Windows.Forms.ToolStripButton OpenToolStripButton;

   private System.Windows.Forms.ToolStripButton PrintToolStripButton;

   private System.Windows.Forms.ToolStripSplitButton ExportToolStripButton;

   private System.Windows.Forms.ToolStripMenuItem ExportToExcelToolStripMenuItem;

   private System.Windows.Forms.DataGridViewTextBoxColumn PutColumn;

   private System.Windows.Forms.DataGridViewTextBoxColumn ProductColumn;

   private System.Windows.Forms.DataGridViewTextBoxColumn IBudgetColumn;

   private System.Windows.Forms.DataGridViewTextBoxColumn RBudgetColumn;

   private System.Windows.Forms.DataGridViewTextBoxColumn ApBudgetColumn;

   private System.Windows.Forms.DataGridViewTextBoxColumn ObligationsColumn;

   private System.Windows.Forms.DataGridViewTextBoxColumn PaymentsColumn;

   public ItemListDialog()
   {
      InitializeComponent();
   }

   private void btnClose_Click(object sender, System.EventArgs e)
   {
      // btnClose also has DialogResult Cancel and is the form's CancelButton, so Escape closes the
      // dialog too. Closing ends the ShowDialog call in ShowFor.
      Close();
   }

   /// <summary>
   /// Fills the grid from the snapshot's markers and decides whether the apply button is shown and
   /// what it says. Rows are cleared first, so calling it again after a change rebuilds the grid
   /// instead of appending to it.
   /// </summary>
   private void LoadData(RecordSnapshot snapshot, EntryForm entryForm)
   {
      objSnapshot = snapshot;
      objEntryForm = entryForm;
      bool _hasLiquidation = false;
      bool _isDeclared = false;
      // The same session limit is sent as the first argument of the declaration request.
      int _ffyFilter = AppContext.GetSession().GetLimit();
      dgvData.Rows.Clear();
      foreach (CodedLabel data in objSnapshot.GetMarkers()) {
         // Only a marker whose code equals the configured fiscal year enables apply mode. If
         // several match, the last one decides the declared state.
         if (data.GetCode() == _ffyFilter) {
            _hasLiquidation = true;
            _isDeclared = data.IsActive();
         }
         // Rows.Add() returns the new row's index. Cells are then set by column Index, so the
         // designer's column order doesn't matter. For example, a marker with count 3, active and
         // not locked gives its label, "3", BoolToText(true) and BoolToText(false).
         int _rowIndex = dgvData.Rows.Add();
         DataGridViewRow _row = dgvData.Rows[_rowIndex];
         _row.Cells[PutColumn.Index].Value = data.GetLabel();
         _row.Cells[ProductColumn.Index].Value = data
            .GetCount()
            .ToString();
         _row.Cells[IBudgetColumn.Index].Value = AppContext.BoolToText(data.IsActive());
         _row.Cells[RBudgetColumn.Index].Value = AppContext.BoolToText(data.IsLocked());
      }
      blnIsDeclared = _isDeclared;
      blnIsApplyMode = _hasLiquidation;
      // An entry form reporting isSaved() hides the button even when the current year has a
      // marker.
      if (entryForm.isSaved()) {
         blnIsApplyMode = false;
      }
      if (blnIsApplyMode) {
         btnApply.Visible = true;
         if (blnIsDeclared) {
            btnApply.Text = UiText.UndoDeclarationText();
         }
         else {
            btnApply.Text = UiText.DeclareText();
         }
      }
      else {
         btnApply.Visible = false;
      }
   }

   /// <summary>
   /// Submits or withdraws the current year's declaration, depending on blnIsDeclared.
   /// </summary>
   private void btnApply_Click(object sender, System.EventArgs e)
   {
      // Returns when LoadData found no marker for the limit, or when the entry form reported
      // isSaved().
      if (!(blnIsApplyMode)) {
         return;
      }
      // Pending edits are saved only before a submit. A withdrawal skips this step. Declining the
      // question or a failed save stops the whole action before the server is called.
      if (objEntryForm.canClose()) {
         if (!(blnIsDeclared)) {
            if (AppContext.AskYesNo(UiText.SaveBeforeDeclareQuestion()) != DialogResult.Yes) {
               return;
            }
            else {
               bool _isSaved = objEntryForm.TrySave();
               if (!(_isSaved)) {
                  return;
               }
            }
         }
      }
      // A second confirmation is asked in both directions, including after a save that just
      // succeeded.
      if (blnIsDeclared) {
         if (AppContext.AskYesNo(UiText.UndoDeclarationQuestion()) != DialogResult.Yes) {
            return;
         }
      }
      else {
         if (AppContext.AskYesNo(UiText.DeclareQuestion()) != DialogResult.Yes) {
            return;
         }
      }
      // The flag sent is the inverse of the current state, so one button toggles between declared
      // and not declared.
      ScalarCell _result = DelegateBridge.ConvertFlaggedRecord3ToScalarCell(new FlaggedRecord3(
         AppContext.GetSession().GetLimit(),
         AppContext.GetSession().GetOwnerId(),
         !(blnIsDeclared),
         objSnapshot.GetHeader().GetId()));
      // On a failed result the grid and document are left as they were.
      if (_result.GetMode() != ResultCode.Success) {
         AppContext.ShowError(_result.GetDescription());
         return;
      }
      // The grid is rebuilt only from a non-null session whose mode is Ok. Otherwise the old rows
      // and button text stay.
      RecordSnapshot _newSnapshot = objEntryForm.GetSession();
      if (_newSnapshot != null) {
         if (_newSnapshot.GetMode() == ResultCode.Success) {
            LoadData(_newSnapshot, objEntryForm);
         }
      }
      // When LoadData ran, objSnapshot is already the new snapshot, so this reloads using its
      // header.
      AppContext.ReloadDocument(objSnapshot.GetHeader().GetId(), objSnapshot
         .GetHeader()
         .GetKind());
   }

   private void FindInGrid()
   {
      GridFinder.Show(dgvData);
   }

   private void CopyGrid()
   {
      ClipboardHelper.CopyGrid(dgvData, Text);
   }

   private void PrintMe()
   {
      AppContext.PrintGrid(dgvData, Text);
   }

   private void ExportToXlsx()
   {
      AppContext.ExportGrid(dgvData, Text);
   }

   /// <summary>
   /// The button named Open runs the grid finder.
   /// </summary>
   private void OpenToolStripButton_Click(object sender, System.EventArgs e)
   {
      FindInGrid();
   }

   /// <summary>
   /// The button named Print copies the grid to the clipboard, passing the dialog title.
   /// </summary>
   private void PrintToolStripButton_Click(object sender, System.EventArgs e)
   {
      CopyGrid();
   }

   /// <summary>
   /// The main part of the split button prints the grid. Only its drop-down item exports.
   /// </summary>
   private void ExportToolStripButton_ButtonClick(object sender, System.EventArgs e)
   {
      PrintMe();
   }

   private void ExportToExcelToolStripMenuItem_Click(object sender, System.EventArgs e)
   {
      ExportToXlsx();
   }

   /// <summary>
   /// This handler is attached to the grid's KeyDown, so these shortcuts act only while the grid
   /// has focus.
   /// </summary>
   private void ItemListDialog_KeyDown(object sender, KeyEventArgs e)
   {
      // Ctrl+F finds, Ctrl+P prints and Ctrl+X copies. Each key is checked on its own, and one key
      // press matches at most one of them.
      if (e.Control) {
         if (e.KeyCode == Keys.F) {
            FindInGrid();
         }
      }
      if (e.Control) {
         if (e.KeyCode == Keys.P) {
            PrintMe();
         }
      }
      if (e.Control) {
         if (e.KeyCode == Keys.X) {
            CopyGrid();
         }
      }
   }
   /// <summary>
   /// The dialog is modal and disposed when it closes. LoadData must run before ShowDialog so the
   /// button state is set when the dialog first appears.
   /// </summary>
   public static void ShowFor(RecordSnapshot snapshot, EntryForm entryForm)
   {
      using (ItemListDialog frm = new ItemListDialog())
      {
         frm.LoadData(snapshot, entryForm);
         frm.ShowDialog();
      }
   }
   /// <summary>
   /// components is disposed only on an explicit dispose and when it exists. The base class is
   /// always called.
   /// </summary>
   protected override void Dispose(bool disposing)
   {
      if (disposing && components != null) {
         components.Dispose();
      }
      base.Dispose(disposing);
   }

   /// <summary>
   /// Builds a two-row table. The top row fills the space left over with the toolbar and grid. The
   /// bottom row is a fixed 40-pixel strip with the Apply and Close buttons. The grid is read-only,
   /// edits only from code, allows no added or deleted rows, and gets four columns. btnApply starts
   /// hidden with the declare text until LoadData decides.
   /// </summary>
   private void InitializeComponent()
   {
      System.ComponentModel.ComponentResourceManager resources =
         new System.ComponentModel.ComponentResourceManager(
            typeof(ItemListDialog));
      this.TableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.Panel1 = new System.Windows.Forms.Panel();
      this.btnApply = new System.Windows.Forms.Button();
      this.btnClose = new System.Windows.Forms.Button();
      this.Panel2 = new System.Windows.Forms.Panel();
      this.dgvData = new System.Windows.Forms.DataGridView();
      this.ToolStrip1 = new System.Windows.Forms.ToolStrip();
      this.OpenToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.PrintToolStripButton = new System.Windows.Forms.ToolStripButton();
      this.ExportToolStripButton = new System.Windows.Forms.ToolStripSplitButton();
      this.ExportToExcelToolStripMenuItem =
         new System.Windows.Forms.ToolStripMenuItem();
      this.ApBudgetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ObligationsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PaymentsColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.PutColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.ProductColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.IBudgetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.RBudgetColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
      this.TableLayoutPanel1.SuspendLayout();
      this.Panel1.SuspendLayout();
      this.Panel2.SuspendLayout();
      (
         (System.ComponentModel.ISupportInitialize)
         this.dgvData).BeginInit();
      this.ToolStrip1.SuspendLayout();
      this.SuspendLayout();
      this.TableLayoutPanel1.ColumnCount = 1;
      this.TableLayoutPanel1.ColumnStyles.Add(
         new System.Windows.Forms.ColumnStyle(
            System.Windows.Forms.SizeType.Percent, 100F));
      this.TableLayoutPanel1.Controls.Add(this.Panel1, 0, 1);
      this.TableLayoutPanel1.Controls.Add(this.Panel2, 0, 0);
      this.TableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
      this.TableLayoutPanel1.Name = ResourceStore.ResolveString(-415535620);
      this.TableLayoutPanel1.RowCount = 2;
      this.TableLayoutPanel1.RowStyles.Add(
         new System.Windows.Forms.RowStyle(
            System.Windows.Forms.SizeType.Percent, 100F));
      this.TableLayoutPanel1.RowStyles.Add(
         new System.Windows.Forms.RowStyle(
            System.Windows.Forms.SizeType.Absolute, 40F));
      this.TableLayoutPanel1.Size = new System.Drawing.Size(532, 306);
      this.TableLayoutPanel1.TabIndex = 0;
      this.Panel1.Controls.Add(this.btnApply);
      this.Panel1.Controls.Add(this.btnClose);
      this.Panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Panel1.Location = new System.Drawing.Point(3, 269);
      this.Panel1.Name = ResourceStore.ResolveString(-415535719);
      this.Panel1.Size = new System.Drawing.Size(526, 34);
      this.Panel1.TabIndex = 0;
      this.btnApply.Anchor = (
            (System.Windows.Forms.AnchorStyles)(
               (
                  System.Windows.Forms.AnchorStyles.Bottom
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.btnApply.Location = new System.Drawing.Point(294, 8);
      this.btnApply.Name = ResourceStore.ResolveString(-415505360);
      this.btnApply.Size = new System.Drawing.Size(142, 23);
      this.btnApply.TabIndex = 1;
      this.btnApply.Text = UiText.DeclareText();
      this.btnApply.UseVisualStyleBackColor = true;
      this.btnApply.Visible = false;
      this.btnApply.Click += new System.EventHandler(this.btnApply_Click);
      this.btnClose.Anchor = (
            (System.Windows.Forms.AnchorStyles)(
               (
                  System.Windows.Forms.AnchorStyles.Bottom
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnClose.Location = new System.Drawing.Point(442, 8);
      this.btnClose.Name = ResourceStore.ResolveString(-415536895);
      this.btnClose.Size = new System.Drawing.Size(75, 23);
      this.btnClose.TabIndex = 0;
      this.btnClose.Text = UiText.CloseText();
      this.btnClose.UseVisualStyleBackColor = true;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      this.Panel2.Controls.Add(this.dgvData);
      this.Panel2.Controls.Add(this.ToolStrip1);
      this.Panel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.Panel2.Location = new System.Drawing.Point(3, 3);
      this.Panel2.Name = ResourceStore.ResolveString(-415535740);
      this.Panel2.Size = new System.Drawing.Size(526, 260);
      this.Panel2.TabIndex = 1;
      this.dgvData.AllowUserToAddRows = false;
      this.dgvData.AllowUserToDeleteRows = false;
      this.dgvData.ColumnHeadersHeightSizeMode =
         System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
      this.dgvData.Columns.AddRange(
         new System.Windows.Forms.DataGridViewColumn[] {
            this.PutColumn,
            this.ProductColumn,
            this.IBudgetColumn,
            this.RBudgetColumn});
      this.dgvData.Dock = System.Windows.Forms.DockStyle.Fill;
      this.dgvData.EditMode =
         System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
      this.dgvData.Location = new System.Drawing.Point(0, 25);
      this.dgvData.Name = ResourceStore.ResolveString(-415505188);
      this.dgvData.ReadOnly = true;
      this.dgvData.RowHeadersVisible = false;
      this.dgvData.Size = new System.Drawing.Size(526, 235);
      this.dgvData.TabIndex = 1;
      this.dgvData.KeyDown +=
         new System.Windows.Forms.KeyEventHandler(this.ItemListDialog_KeyDown);
      this.ToolStrip1.Items.AddRange(
         new System.Windows.Forms.ToolStripItem[] {
            this.OpenToolStripButton,
            this.PrintToolStripButton,
            this.ExportToolStripButton});
      this.ToolStrip1.Location = new System.Drawing.Point(0, 0);
      this.ToolStrip1.Name = ResourceStore.ResolveString(-415535337);
      this.ToolStrip1.Size = new System.Drawing.Size(526, 25);
      this.ToolStrip1.TabIndex = 0;
      this.ToolStrip1.Text = ResourceStore.ResolveString(-415535337);
      this.OpenToolStripButton.Image = (
            (System.Drawing.Image)(Images.OpenImage()));
      this.OpenToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.OpenToolStripButton.Name = ResourceStore.ResolveString(-415535154);
      this.OpenToolStripButton.Size = new System.Drawing.Size(57, 22);
      this.OpenToolStripButton.Text = UiText.OpenButtonText();
      this.OpenToolStripButton.Click +=
         new System.EventHandler(this.OpenToolStripButton_Click);
      this.PrintToolStripButton.Image = ((System.Drawing.Image)(Images.PrintImage()));
      this.PrintToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.PrintToolStripButton.Name = ResourceStore.ResolveString(-415535383);
      this.PrintToolStripButton.Size = new System.Drawing.Size(106, 22);
      this.PrintToolStripButton.Text = UiText.PrintButtonText();
      this.PrintToolStripButton.Click +=
         new System.EventHandler(this.PrintToolStripButton_Click);
      this.ExportToolStripButton.DropDownItems.AddRange(
         new System.Windows.Forms.ToolStripItem[] {
            this.ExportToExcelToolStripMenuItem});
      this.ExportToolStripButton.Image = ((System.Drawing.Image)(Images.ExportImage()));
      this.ExportToolStripButton.ImageTransparentColor = System.Drawing.Color.Transparent;
      this.ExportToolStripButton.Name = ResourceStore.ResolveString(-415535125);
      this.ExportToolStripButton.Size = new System.Drawing.Size(76, 22);
      this.ExportToolStripButton.Text = UiText.ExportButtonText();
      this.ExportToolStripButton.ButtonClick +=
         new System.EventHandler(this.ExportToolStripButton_ButtonClick);
      this.ExportToExcelToolStripMenuItem.Name = ResourceStore.ResolveString(-415535115);
      this.ExportToExcelToolStripMenuItem.Size = new System.Drawing.Size(229, 22);
      this.ExportToExcelToolStripMenuItem.Text = UiText.ExportToExcelText();
      this.ExportToExcelToolStripMenuItem.Click +=
         new System.EventHandler(this.ExportToExcelToolStripMenuItem_Click);
      this.ApBudgetColumn.HeaderText = UiText.LabelHeader();
      this.ApBudgetColumn.Name = ResourceStore.ResolveString(-415532681);
      this.ApBudgetColumn.Width = 200;
      this.ObligationsColumn.HeaderText = UiText.CountHeader();
      this.ObligationsColumn.Name = ResourceStore.ResolveString(-415532784);
      this.PaymentsColumn.HeaderText = UiText.ActiveHeader();
      this.PaymentsColumn.Name = ResourceStore.ResolveString(-415532751);
      this.PaymentsColumn.Width = 90;
      this.PutColumn.HeaderText = UiText.LabelHeader();
      this.PutColumn.Name = ResourceStore.ResolveString(-415505180);
      this.PutColumn.ReadOnly = true;
      this.PutColumn.Width = 200;
      this.ProductColumn.HeaderText = UiText.CountHeader();
      this.ProductColumn.Name = ResourceStore.ResolveString(-415505167);
      this.ProductColumn.ReadOnly = true;
      this.IBudgetColumn.HeaderText = UiText.ActiveHeader();
      this.IBudgetColumn.Name = ResourceStore.ResolveString(-415505257);
      this.IBudgetColumn.ReadOnly = true;
      this.IBudgetColumn.Width = 90;
      this.RBudgetColumn.HeaderText = UiText.LockedHeader();
      this.RBudgetColumn.Name = ResourceStore.ResolveString(-415505310);
      this.RBudgetColumn.ReadOnly = true;
      this.RBudgetColumn.Width = 120;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnClose;
      this.ClientSize = new System.Drawing.Size(532, 306);
      this.Controls.Add(this.TableLayoutPanel1);
      this.Icon = (System.Drawing.Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
      this.MinimumSize = new System.Drawing.Size(540, 340);
      this.Name = ResourceStore.ResolveString(-415505219);
      this.Text = UiText.ItemListTitle();
      this.TableLayoutPanel1.ResumeLayout(false);
      this.Panel1.ResumeLayout(false);
      this.Panel2.ResumeLayout(false);
      this.Panel2.PerformLayout();
      (
         (System.ComponentModel.ISupportInitialize)
         this.dgvData).EndInit();
      this.ToolStrip1.ResumeLayout(false);
      this.ToolStrip1.PerformLayout();
      this.ResumeLayout(false);
   }

}
