/*
 * Shows a modal dialog that lists the numeric values of the cells selected in another grid,
 * followed by their total. ShowSummary creates the form and calls FillSummary, which reads the
 * source grid's selection, converts each value to decimal and adds one row per value, then a total
 * row. After that the dialog is shown modally and disposed. The result grid is filled once before
 * ShowDialog and never refreshed. Toolbar buttons and Ctrl shortcuts hand that grid and the form
 * caption to find, copy and print helpers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed class SummaryForm : Form
{
    private IContainer components;
    private ToolStrip toolStrip1;
    private ToolStripButton btnSearch;
    private ToolStripButton btnExport;
    private ToolStripSplitButton btnMore;
    private ToolStripMenuItem btnPrint;
    private DataGridView dgStat;
    private DataGridViewTextBoxColumn clNo;
    private DataGridViewTextBoxColumn clName;
    private DataGridViewTextBoxColumn clValue;
    private TableLayoutPanel mainTLP;
    private Panel pnlBtns;
    private Button btnClose;
    private DataGridViewTextBoxColumn Column1;
    private DataGridViewTextBoxColumn clKolona;
    private DataGridViewTextBoxColumn clIznosKolone;

    public SummaryForm()
    {
        this.InitializeComponent();
        // The value column and the total share one number format, set after the columns exist.
        this.clValue.DefaultCellStyle.Format = DateComboHelper.GetNumberFormat(false);
    }

    /// <summary>
    /// The column argument is an optional label column of the source grid; when it is null or
    /// hidden, values get no label.
    /// </summary>
    public static void ShowSummary(DataGridView grid, DataGridViewColumn column, string title)
    {
        // A null title is replaced by an empty string before it is formatted into the caption.
        title = title ?? string.Empty;
        // The form is disposed once the modal dialog closes.
        using (SummaryForm o_dlgStat = new SummaryForm())
        {
            o_dlgStat.FillSummary(grid, column, title);
            o_dlgStat.ShowDialog();
        }
    }

    /// <summary>
    /// The caption is set before the selection check, so the dialog still shows the title when
    /// there is no selection. If the cells enumerate as 10, "abc" and 2.5, the list shows 2.5, then
    /// 10, then a total of 12.5, and "abc" is dropped.
    /// </summary>
    private void FillSummary(DataGridView grid, DataGridViewColumn column, string title)
    {
        string l_sTitle = string.Format(UiText.SummaryTitleFormat(), title);
        base.Text = l_sTitle;
        DataGridViewSelectedCellCollection l_dgSelection = grid.SelectedCells;
        if (l_dgSelection == null)
        {
            return;
        }

        decimal l_decSum = 0M;
        bool l_bCopyColHeader = false;
        // A hidden label column is ignored, so no label column is filled.
        if (column != null && column.Visible)
        {
            l_bCopyColHeader = true;
            // When the source grid hides its headers, the label column keeps its designer header
            // text.
            if (grid.ColumnHeadersVisible)
            {
                this.clName.HeaderText = column.HeaderText;
            }
        }
        bool l_bCopyRowHeader = false;
        // The column-header text of each value's column is copied only when the source grid shows
        // column headers. Otherwise that dialog column is hidden.
        if (grid.ColumnHeadersVisible)
        {
            this.clNo.Visible = true;
            l_bCopyRowHeader = true;
        }
        else
        {
            this.clNo.Visible = false;
        }

        foreach (DataGridViewCell l_dgCell in l_dgSelection)
        {
            int l_iRow = l_dgCell.RowIndex;
            // Negative indexes mark header cells, which have no value to add.
            if (l_iRow < 0)
            {
                continue;
            }
            int l_iCol = l_dgCell.ColumnIndex;
            if (l_iCol < 0)
            {
                continue;
            }

            // Value is the cell's stored object, not its displayed text, so cell formatting in the
            // source grid does not affect conversion.
            object l_obj = l_dgCell.Value;
            if (l_obj == null || l_obj == DBNull.Value)
            {
                continue;
            }

            // Values that cannot be converted, including non-numeric text, DBNull and out-of-range
            // numbers, are skipped silently and count neither in the list nor in the total.
            decimal l_dec = 0;
            try
            {
                // For string values the conversion parses using the current culture's number
                // format.
                l_dec = Convert.ToDecimal(l_obj);
            }
            catch (FormatException)
            {
                continue;
            }
            catch (InvalidCastException)
            {
                continue;
            }
            catch (OverflowException)
            {
                continue;
            }

            // Each value row is inserted at index 0, so the list ends up in reverse of the
            // selection enumeration order, and the new row is always at index 0.
            this.dgStat.Rows.Insert(0, 1);
            int l_iNewRow = 0;
            DataGridViewRow l_newRow = this.dgStat.Rows[l_iNewRow];
            if (l_bCopyColHeader)
            {
                // The label comes from the given column's cell in the same row as the selected
                // value, not from a header. A null or DBNull cell gives an empty label.
                DataGridViewCell l_dgHeader = grid.Rows[l_iRow].Cells[column.Index];
                string l_sHeader = string.Empty;
                object l_objTemp = l_dgHeader.Value;
                if (l_objTemp != null && l_objTemp != DBNull.Value)
                {
                    l_sHeader = l_objTemp.ToString();
                }
                l_newRow.Cells[this.clName.Index].Value = l_sHeader;
            }
            if (l_bCopyRowHeader)
            {
                DataGridViewColumn col = grid.Columns[l_iCol];
                // Every value taken from the same source column gets the same header text.
                l_newRow.Cells[this.clNo.Index].Value = col.HeaderText;
            }
            l_newRow.Cells[this.clValue.Index].Value = l_dec;
            try
            {
                // decimal addition throws OverflowException rather than wrapping. The partial list
                // is then cleared and the method returns before the total row is added, so the
                // dialog shows no rows at all.
                l_decSum += l_dec;
            }
            catch (OverflowException)
            {
                AppContext.ShowError(UiText.AmountOverflowError());
                this.dgStat.Rows.Clear();
                return;
            }
        }

        // The total row is appended last and made current, so the dialog opens scrolled to the
        // total. With no numeric cells selected, it is the only row and shows zero.
        int l_iRowNo = this.dgStat.Rows.Add();
        DataGridViewRow l_sumRow = this.dgStat.Rows[l_iRowNo];
        l_sumRow.Cells[this.clName.Index].Value = UiText.SummaryTotalRow();
        l_sumRow.Cells[this.clValue.Index].Value = l_decSum;
        this.dgStat.CurrentCell = l_sumRow.Cells[this.clValue.Index];
        this.dgStat.FirstDisplayedScrollingRowIndex = l_iRowNo;
        this.ActiveControl = this.dgStat;
    }

    private void FindInGrid()
    {
        GridFinder.Show(this.dgStat);
    }

    /// <summary>
    /// Copies the result grid, including the total row, using the caption as its title.
    /// </summary>
    private void ExportGrid()
    {
        ClipboardHelper.CopyGrid(this.dgStat, this.Text);
    }

    /// <summary>
    /// Used both by the split button's main part and by Ctrl+P on the result grid.
    /// </summary>
    private void QuickPrint()
    {
        AppContext.PrintGrid(this.dgStat, this.Text);
    }

    /// <summary>
    /// Reached only from the drop-down item under the split button.
    /// </summary>
    private void PrintGrid()
    {
        AppContext.PrintGridPreview(this.dgStat, this.Text);
    }

    private void MoreButton_ButtonClick(object sender, EventArgs e)
    {
        this.QuickPrint();
    }

    private void CloseButton_Click(object sender, EventArgs e)
    {
        this.Close();
    }

    /// <summary>
    /// The container is disposed only on an explicit Dispose, not from a finalizer, and it may be
    /// null when the form holds no components.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (this.components != null))
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// Builds a toolbar over a two-row layout: the result grid fills the top row and a fixed
    /// 40-pixel panel holds the close button. Only clNo, clName and clValue are added to the result
    /// grid. The grid's Ctrl+F, Ctrl+P and Ctrl+X keys call the same methods as the toolbar. The
    /// close button has DialogResult Cancel and is the form's CancelButton, so Esc also closes the
    /// dialog.
    /// </summary>
    private void InitializeComponent()
    {
        ComponentResourceManager resources = new ComponentResourceManager(typeof(SummaryForm));
        this.toolStrip1 = new ToolStrip();
        this.btnSearch = new ToolStripButton();
        this.btnExport = new ToolStripButton();
        this.btnMore = new ToolStripSplitButton();
        this.btnPrint = new ToolStripMenuItem();
        this.dgStat = new DataGridView();
        this.mainTLP = new TableLayoutPanel();
        this.pnlBtns = new Panel();
        this.btnClose = new Button();
        this.Column1 = new DataGridViewTextBoxColumn();
        this.clKolona = new DataGridViewTextBoxColumn();
        this.clIznosKolone = new DataGridViewTextBoxColumn();
        this.clNo = new DataGridViewTextBoxColumn();
        this.clName = new DataGridViewTextBoxColumn();
        this.clValue = new DataGridViewTextBoxColumn();
        this.toolStrip1.SuspendLayout();
        ((ISupportInitialize)(this.dgStat)).BeginInit();
        this.mainTLP.SuspendLayout();
        this.pnlBtns.SuspendLayout();
        this.SuspendLayout();
        this.toolStrip1.Items.AddRange(new ToolStripItem[] { this.btnSearch, this.btnExport, this.btnMore });
        this.toolStrip1.Location = new Point(0, 0);
        this.toolStrip1.Name = ResourceStore.ResolveString(-415535337);
        this.toolStrip1.Size = new Size(334, 25);
        this.toolStrip1.TabIndex = 0;
        this.toolStrip1.Text = ResourceStore.ResolveString(-415535337);
        this.btnSearch.Image = (Image)Images.FindImage();
        this.btnSearch.ImageTransparentColor = Color.Transparent;
        this.btnSearch.Name = ResourceStore.ResolveString(-415535154);
        this.btnSearch.Size = new Size(62, 22);
        this.btnSearch.Text = UiText.FindButtonText();
        this.btnSearch.Click += new EventHandler((object sender, EventArgs e) =>
        {
            this.FindInGrid();
        });
        this.btnExport.Image = (Image)Images.CopyGridImage();
        this.btnExport.ImageTransparentColor = Color.Transparent;
        this.btnExport.Name = ResourceStore.ResolveString(-415539328);
        this.btnExport.Size = new Size(110, 22);
        this.btnExport.Text = UiText.CopyButtonText();
        this.btnExport.Click += new EventHandler((object sender, EventArgs e) =>
        {
            this.ExportGrid();
        });
        this.btnMore.DropDownItems.AddRange(new ToolStripItem[] { this.btnPrint });
        this.btnMore.Image = (Image)Images.PrintButtonImage();
        this.btnMore.ImageTransparentColor = Color.Transparent;
        this.btnMore.Name = ResourceStore.ResolveString(-415535125);
        this.btnMore.Size = new Size(78, 22);
        this.btnMore.Text = UiText.PrintMenuText();
        this.btnMore.ButtonClick += new EventHandler(this.MoreButton_ButtonClick);
        this.btnPrint.Name = ResourceStore.ResolveString(-415535115);
        this.btnPrint.Size = new Size(233, 22);
        this.btnPrint.Text = UiText.PrintPreviewItem();
        this.btnPrint.Click += new EventHandler((object sender, EventArgs e) =>
        {
            this.PrintGrid();
        });
        this.dgStat.AllowUserToAddRows = false;
        this.dgStat.AllowUserToDeleteRows = false;
        this.dgStat.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dgStat.Columns.AddRange(new DataGridViewColumn[] { this.clNo, this.clName, this.clValue });
        this.dgStat.Dock = DockStyle.Fill;
        this.dgStat.Location = new Point(3, 3);
        this.dgStat.Name = ResourceStore.ResolveString(-415499767);
        this.dgStat.ReadOnly = true;
        this.dgStat.RowHeadersVisible = false;
        this.dgStat.Size = new Size(328, 190);
        this.dgStat.TabIndex = 1;
        this.dgStat.KeyDown += new KeyEventHandler((object sender, KeyEventArgs e) =>
        {
            if (e.Control && e.KeyCode == Keys.F)
            {
                this.FindInGrid();
            }
            if (e.Control && e.KeyCode == Keys.P)
            {
                this.QuickPrint();
            }
            if (e.Control && e.KeyCode == Keys.X)
            {
                this.ExportGrid();
            }
        });
        this.mainTLP.ColumnCount = 1;
        this.mainTLP.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.mainTLP.Controls.Add(this.dgStat, 0, 0);
        this.mainTLP.Controls.Add(this.pnlBtns, 0, 1);
        this.mainTLP.Dock = DockStyle.Fill;
        this.mainTLP.Location = new Point(0, 25);
        this.mainTLP.Name = ResourceStore.ResolveString(-415535620);
        this.mainTLP.RowCount = 2;
        this.mainTLP.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.mainTLP.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        this.mainTLP.Size = new Size(334, 236);
        this.mainTLP.TabIndex = 2;
        this.pnlBtns.Controls.Add(this.btnClose);
        this.pnlBtns.Dock = DockStyle.Fill;
        this.pnlBtns.Location = new Point(3, 199);
        this.pnlBtns.Name = ResourceStore.ResolveString(-415535719);
        this.pnlBtns.Size = new Size(328, 34);
        this.pnlBtns.TabIndex = 2;
        this.btnClose.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.btnClose.DialogResult = DialogResult.Cancel;
        this.btnClose.Image = (Image)Images.CloseButtonImage();
        this.btnClose.ImageAlign = ContentAlignment.MiddleLeft;
        this.btnClose.Location = new Point(227, 8);
        this.btnClose.Name = ResourceStore.ResolveString(-415536299);
        this.btnClose.Size = new Size(98, 23);
        this.btnClose.TabIndex = 0;
        this.btnClose.Text = UiText.CloseButtonCaption();
        this.btnClose.UseVisualStyleBackColor = true;
        this.btnClose.Click += new EventHandler(this.CloseButton_Click);
        this.Column1.HeaderText = UiText.SummarySourceColumnHeader();
        this.Column1.Name = ResourceStore.ResolveString(-415532681);
        this.clKolona.HeaderText = UiText.SummaryColumnNameHeader();
        this.clKolona.Name = ResourceStore.ResolveString(-415532784);
        this.clKolona.Width = 120;
        this.clIznosKolone.HeaderText = UiText.SummaryValueHeader();
        this.clIznosKolone.Name = ResourceStore.ResolveString(-415532751);
        this.clNo.HeaderText = UiText.SummarySourceColumnHeader();
        this.clNo.Name = ResourceStore.ResolveString(-415499745);
        this.clNo.ReadOnly = true;
        this.clName.HeaderText = UiText.SummaryColumnNameHeader();
        this.clName.Name = ResourceStore.ResolveString(-415535181);
        this.clName.ReadOnly = true;
        this.clName.Width = 120;
        this.clValue.HeaderText = UiText.SummaryValueHeader();
        this.clValue.Name = ResourceStore.ResolveString(-415540005);
        this.clValue.ReadOnly = true;
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.CancelButton = this.btnClose;
        this.ClientSize = new Size(334, 261);
        this.Controls.Add(this.mainTLP);
        this.Controls.Add(this.toolStrip1);
        this.Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        this.MinimizeBox = false;
        this.MinimumSize = new Size(350, 300);
        this.Name = ResourceStore.ResolveString(-415499738);
        this.ShowInTaskbar = false;
        this.Text = UiText.SummaryText();
        this.toolStrip1.ResumeLayout(false);
        this.toolStrip1.PerformLayout();
        ((ISupportInitialize)(this.dgStat)).EndInit();
        this.mainTLP.ResumeLayout(false);
        this.pnlBtns.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();
    }
}
