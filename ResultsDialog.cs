/*
 * Shows a modal, read-only grid of a table document's sections, one row per resolved target with
 * that target's date, the target's name and its own name. ShowResults is the entry point: it
 * creates the dialog, fills it through FillRows, then shows it modally. Toolbar buttons and Ctrl
 * key shortcuts on the grid lead to the same private helpers for find, copy, print and print
 * preview. The close button is also the form's cancel button, so Escape closes the dialog too.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Форма просмотра найденных элементов.
/// </summary>
public sealed class ResultsDialog : Form
{
    #region Поля

    /// <summary>
    /// Set by FillRows to the document whose sections fill the grid.
    /// </summary>
    private TableDocument _document;
    private IContainer components;
    private ToolStrip tlsMain;
    private ToolStripButton btnFind;
    private ToolStripButton btnCopy;
    private ToolStripSplitButton btnPrint;
    private ToolStripMenuItem mnuPreview;
    private DataGridView dgvResults;
    private TableLayoutPanel tbpMain;
    private Panel pnlButtons;
    private Button btnClose;
    private DataGridViewTextBoxColumn colDate;
    private DataGridViewTextBoxColumn colTarget;
    private DataGridViewTextBoxColumn colName;

    #endregion


    #region Конструктор

    public ResultsDialog()
    {
        InitializeComponent();
    }

    #endregion


    #region Методы

    /// <summary>
    /// Показ формы для документа, если в нем есть разделы.
    /// </summary>
    /// <param name="document">Документ.</param>
    public static void ShowResults(TableDocument document)
    {
        // The dialog opens only when there is at least one section; a null document, null sections
        // or an empty array return without showing anything.
        if (document == null)
            return;

        if (document.GetSections() == null)
            return;

        if (document.GetSections().Length == 0)
            return;

        // The using block disposes the form once the modal ShowDialog returns.
        using (ResultsDialog dialog = new ResultsDialog())
        {
            dialog.FillRows(document);
            dialog.ShowDialog();
        }
    }

    private void FillRows(TableDocument document)
    {
        // The document is kept for the lifetime of the dialog; rows are added once with no
        // clearing, so FillRows runs only on a fresh instance.
        _document = document;

        foreach (ResolvedTarget target in _document.GetSections())
        {
            // The cell values must follow the column order: date, target title, then name.
            dgvResults.Rows.Add(
                target.GetTarget().GetDate().ToString(UiText.GetDateFormat()),
                target.GetTarget().GetName(),
                target.GetName());
        }
    }

    /// <summary>
    /// Print, copy and preview pass the grid and the form title to an outside helper, and find
    /// passes only the grid, so the toolbar and keyboard paths give the same result.
    /// </summary>
    private void PrintGrid()
    {
        AppContext.PrintGrid(dgvResults, Text);
    }

    private void CopyGrid()
    {
        ClipboardHelper.CopyGrid(dgvResults, Text);
    }

    private void PreviewGrid()
    {
        AppContext.PrintGridPreview(dgvResults, Text);
    }

    private void FindInGrid()
    {
        GridFinder.Show(dgvResults);
    }

    private void OnBtnCopyClick(object sender, EventArgs e)
    {
        CopyGrid();
    }

    private void OnBtnFindClick(object sender, EventArgs e)
    {
        FindInGrid();
    }

    private void OnBtnPrintButtonClick(object sender, EventArgs e)
    {
        PrintGrid();
    }

    /// <summary>
    /// Ctrl+X copies rather than cuts, because the grid is read-only.
    /// </summary>
    private void OnDgvResultsKeyDown(object sender, KeyEventArgs e)
    {
        // Each shortcut returns once handled, so one key press runs at most one action; keys other
        // than Ctrl+F, Ctrl+P and Ctrl+X are left unhandled.
        if (e.Control && e.KeyCode == Keys.F)
        {
            FindInGrid();
            return;
        }

        if (e.Control && e.KeyCode == Keys.P)
        {
            PrintGrid();
            return;
        }

        if (e.Control && e.KeyCode == Keys.X)
        {
            CopyGrid();
        }
    }

    protected override void Dispose(bool disposing)
    {
        // components may stay null if no designer component needs it, hence the check.
        if (disposing && components != null)
        {
            components.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// The grid fills the top row of a two-row layout that takes all spare height, while the button
    /// panel gets a fixed 50 pixels below it; layout stays suspended until every control is set up.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(ResultsDialog));
        this.tlsMain = new ToolStrip();
        this.btnFind = new ToolStripButton();
        this.btnCopy = new ToolStripButton();
        this.btnPrint = new ToolStripSplitButton();
        this.mnuPreview = new ToolStripMenuItem();
        this.dgvResults = new DataGridView();
        this.colDate = new DataGridViewTextBoxColumn();
        this.colTarget = new DataGridViewTextBoxColumn();
        this.colName = new DataGridViewTextBoxColumn();
        this.tbpMain = new TableLayoutPanel();
        this.pnlButtons = new Panel();
        this.btnClose = new Button();
        this.tlsMain.SuspendLayout();
        ((ISupportInitialize)(this.dgvResults)).BeginInit();
        this.tbpMain.SuspendLayout();
        this.pnlButtons.SuspendLayout();
        this.SuspendLayout();
        // 
        // tlsMain
        // 
        this.tlsMain.Items.AddRange(new ToolStripItem[] {
            this.btnFind,
            this.btnCopy,
            this.btnPrint});
        this.tlsMain.Location = new Point(0, 0);
        this.tlsMain.Name = ResourceStore.ResolveString(-415535337);
        this.tlsMain.Size = new Size(784, 25);
        this.tlsMain.TabIndex = 0;
        this.tlsMain.Text = ResourceStore.ResolveString(-415535337);
        // 
        // btnFind
        // 
        this.btnFind.Image = (Image)Images.GetFindImage();
        this.btnFind.ImageTransparentColor = Color.Transparent;
        this.btnFind.Name = ResourceStore.ResolveString(-415535154);
        this.btnFind.Size = new Size(62, 22);
        this.btnFind.Text = UiText.GetFindText();
        this.btnFind.Click += new EventHandler(this.OnBtnFindClick);
        // 
        // btnCopy
        // 
        this.btnCopy.Image = (Image)Images.GetCopyImage();
        this.btnCopy.ImageTransparentColor = Color.Transparent;
        this.btnCopy.Name = ResourceStore.ResolveString(-415539328);
        this.btnCopy.Size = new Size(110, 22);
        this.btnCopy.Text = UiText.GetCopyText();
        this.btnCopy.Click += new EventHandler(this.OnBtnCopyClick);
        // 
        // btnPrint
        // 
        this.btnPrint.DropDownItems.AddRange(new ToolStripItem[] {
            this.mnuPreview});
        this.btnPrint.Image = (Image)Images.GetPrintImage();
        this.btnPrint.ImageTransparentColor = Color.Transparent;
        this.btnPrint.Name = ResourceStore.ResolveString(-415535125);
        this.btnPrint.Size = new Size(78, 22);
        this.btnPrint.Text = UiText.GetPrintText();
        this.btnPrint.ButtonClick += new EventHandler(this.OnBtnPrintButtonClick);
        // 
        // mnuPreview
        // 
        this.mnuPreview.Name = ResourceStore.ResolveString(-415535115);
        this.mnuPreview.Size = new Size(233, 22);
        this.mnuPreview.Text = UiText.GetPreviewText();
        this.mnuPreview.Click += (sender, e) => PreviewGrid();
        // 
        // dgvResults
        // 
        this.dgvResults.AllowUserToAddRows = false;
        this.dgvResults.AllowUserToDeleteRows = false;
        this.dgvResults.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgvResults.Columns.AddRange(new DataGridViewColumn[] {
            this.colDate,
            this.colTarget,
            this.colName});
        this.dgvResults.Dock = DockStyle.Fill;
        this.dgvResults.Location = new Point(3, 3);
        this.dgvResults.Name = ResourceStore.ResolveString(-415539284);
        this.dgvResults.ReadOnly = true;
        this.dgvResults.RowHeadersVisible = false;
        this.dgvResults.Size = new Size(778, 181);
        this.dgvResults.TabIndex = 1;
        this.dgvResults.KeyDown += new KeyEventHandler(this.OnDgvResultsKeyDown);
        // 
        // colDate
        // 
        this.colDate.HeaderText = UiText.GetDateHeader();
        this.colDate.Name = ResourceStore.ResolveString(-415544722);
        this.colDate.ReadOnly = true;
        this.colDate.Width = 150;
        // 
        // colTarget
        // 
        this.colTarget.HeaderText = UiText.GetTargetHeader();
        this.colTarget.Name = ResourceStore.ResolveString(-415535375);
        this.colTarget.ReadOnly = true;
        this.colTarget.Width = 200;
        // 
        // colName
        // 
        this.colName.HeaderText = UiText.GetNameHeader();
        this.colName.Name = ResourceStore.ResolveString(-415593741);
        this.colName.ReadOnly = true;
        this.colName.Width = 400;
        // 
        // tbpMain
        // 
        this.tbpMain.ColumnCount = 1;
        this.tbpMain.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tbpMain.Controls.Add(this.dgvResults, 0, 0);
        this.tbpMain.Controls.Add(this.pnlButtons, 0, 1);
        this.tbpMain.Dock = DockStyle.Fill;
        this.tbpMain.Location = new Point(0, 25);
        this.tbpMain.Name = ResourceStore.ResolveString(-415535620);
        this.tbpMain.RowCount = 2;
        this.tbpMain.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tbpMain.RowStyles.Add(new RowStyle(SizeType.Absolute, 50F));
        this.tbpMain.Size = new Size(784, 237);
        this.tbpMain.TabIndex = 2;
        // 
        // pnlButtons
        // 
        this.pnlButtons.Controls.Add(this.btnClose);
        this.pnlButtons.Dock = DockStyle.Fill;
        this.pnlButtons.Location = new Point(3, 190);
        this.pnlButtons.Name = ResourceStore.ResolveString(-415535719);
        this.pnlButtons.Size = new Size(778, 44);
        this.pnlButtons.TabIndex = 2;
        // 
        // btnClose
        // 
        this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnClose.DialogResult = DialogResult.Cancel;
        this.btnClose.Location = new Point(694, 12);
        this.btnClose.Name = ResourceStore.ResolveString(-415536299);
        this.btnClose.Size = new Size(75, 23);
        this.btnClose.TabIndex = 0;
        this.btnClose.Text = UiText.GetCloseText();
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += (sender, e) => Close();
        // 
        // ResultsDialog
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.btnClose;
        this.ClientSize = new Size(784, 262);
        this.Controls.Add(this.tbpMain);
        this.Controls.Add(this.tlsMain);
        this.Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        this.MinimumSize = new Size(800, 300);
        this.Name = ResourceStore.ResolveString(-415539265);
        this.ShowInTaskbar = false;
        this.Text = UiText.GetResultsTitle();
        this.tlsMain.ResumeLayout(false);
        this.tlsMain.PerformLayout();
        ((ISupportInitialize)(this.dgvResults)).EndInit();
        this.tbpMain.ResumeLayout(false);
        this.pnlButtons.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }

    #endregion
}
