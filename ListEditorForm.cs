/*
 * Lets the user add, edit and remove records of a list passed to the static ShowEditor, using a
 * read-only single-select grid driven by toolbar buttons, double-click and the Delete, Insert and
 * Enter keys. ShowEditor sets the fields and fills the grid before ShowDialog, and every user
 * action then funnels into AddRecord, EditRecord or DeleteSelected, which hand the record itself
 * to RecordEditorForm. The selection handler keeps the edit and delete buttons in step with
 * whether a cell is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Modal editor over a caller-owned list: rows mirror _data one to one, each row's Tag holds its
/// item, and every add, edit or delete updates both and then calls the change callback.
/// </summary>
public sealed class ListEditorForm : Form
{
    /// <summary>
    /// Holds the caller's list itself, not a copy, so every add, edit or delete is visible to the
    /// caller once ShowEditor returns.
    /// </summary>
    private List<ReportOptions2> _data = null;
    /// <summary>
    /// Forwarded only when creating a record; editing an existing record does not pass it on.
    /// </summary>
    private Boolean _showCounts = false;
    private ChangedCallback _onChange = null;
    private System.ComponentModel.IContainer components = null;
    private TableLayoutPanel tableLayoutPanel;
    private Panel buttonPanel;
    private Button closeButton;
    private Panel gridPanel;
    private ToolStrip toolStrip;
    private ToolStripButton addButton;
    private ToolStripButton deleteButton;
    private ToolStripButton editButton;
    private DataGridView dataGrid;
    private DataGridViewTextBoxColumn nameColumn;

    /// <summary>
    /// Raised once after each completed add, edit or delete, never after a cancel.
    /// </summary>
    public delegate void ChangedCallback();

    public ListEditorForm()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Edit and delete need a selected cell; the add button stays enabled regardless.
    /// </summary>
    private void SetButtonsButList()
    {
        if (dataGrid.SelectedCells.Count > 0)
        {
            editButton.Enabled = true;
            deleteButton.Enabled = true;
            return;
        }
        editButton.Enabled = false;
        deleteButton.Enabled = false;
    }

    private void ListEditorForm_Load(Object sender, EventArgs e)
    {
        // Load fires inside ShowDialog, after Data_Load has filled the grid, so the buttons
        // reflect the grid's selection at that moment.
        SetButtonsButList();
    }

    /// <summary>
    /// Runs before ShowDialog, so the grid is filled before the Load event; a null list leaves the
    /// grid empty.
    /// </summary>
    private void Data_Load()
    {
        if (_data == null)
            return;
        foreach (ReportOptions2 item in _data)
        {
            // Rows.Add returns the new row's index, which is used to attach the item as the row's
            // Tag; only the comment text is shown.
            Int32 rowIndex = dataGrid.Rows.Add(new Object[] { item.GetComment() });
            dataGrid.Rows[rowIndex].Tag = item;
        }
    }

    /// <summary>
    /// A null from the record editor means the user cancelled, so nothing is added and the callback
    /// is not raised.
    /// </summary>
    private void AddRecord()
    {
        ReportOptions2 item = CreateRecord();
        if (item == null)
            return;
        Int32 rowIndex = dataGrid.Rows.Add(new Object[] { item.GetComment() });
        dataGrid.Rows[rowIndex].Tag = item;
        // The item is appended to the end of the list, just as its row is appended to the end of
        // the grid.
        _data.Add(item);
        // _onChange is invoked without a null check, so ShowEditor needs a non-null callback.
        _onChange.Invoke();
    }

    private ReportOptions2 CreateRecord()
    {
        return RecordEditorForm.CreateRecord(_showCounts);
    }

    private void EditSelected()
    {
        if (dataGrid.SelectedCells.Count == 0)
            return;
        // The row of the first selected cell identifies the record to act on.
        DataGridViewRow row = dataGrid.SelectedCells[0].OwningRow;
        if (row.Tag == null)
            return;
        ReportOptions2 item = row.Tag as ReportOptions2;
        if (item == null)
            return;
        EditRecord(item, row);
    }

    /// <summary>
    /// The edited record replaces the original at the same index, keeping list order equal to row
    /// order.
    /// </summary>
    private void EditRecord(ReportOptions2 item, DataGridViewRow row)
    {
        // A null result leaves the row, the list and the callback untouched.
        ReportOptions2 edited = OpenEditor(item);
        if (edited != null)
        {
            // The cell is addressed through nameColumn.Index rather than a fixed position.
            row.Cells[nameColumn.Index].Value = edited.GetComment();
            row.Tag = edited;
            // IndexOf compares with the list's equality rules; if the item is no longer in _data,
            // index is -1 and RemoveAt throws.
            Int32 index = _data.IndexOf(item);
            _data.RemoveAt(index);
            // Inserting at the same index keeps the position: an item at index 2 of 5 is removed,
            // leaving 4, and the edited one goes back in at 2.
            _data.Insert(index, edited);
            _onChange.Invoke();
        }
    }

    private ReportOptions2 OpenEditor(ReportOptions2 item)
    {
        return RecordEditorForm.EditRecord(item);
    }

    private void DeleteSelected()
    {
        if (dataGrid.SelectedCells.Count == 0)
            return;
        DataGridViewRow row = dataGrid.SelectedCells[0].OwningRow;
        if (row.Tag == null)
            return;
        ReportOptions2 item = row.Tag as ReportOptions2;
        if (item == null)
            return;
        // Nothing is removed unless the confirmation returns Yes.
        if (AppContext.AskYesNo(UiText.ConfirmDeleteListItem()) != DialogResult.Yes)
            return;
        // The row is removed before the list entry; both must go so grid and list stay in step.
        dataGrid.Rows.Remove(row);
        // List.Remove drops the first item equal to this one.
        _data.Remove(item);
        _onChange.Invoke();
    }

    private void bttEdit_Click(Object sender, EventArgs e)
    {
        EditSelected();
    }

    private void closeButton_Click(Object sender, EventArgs e)
    {
        Close();
    }

    private void addButton_Click(Object sender, EventArgs e)
    {
        AddRecord();
    }

    private void deleteButton_Click(Object sender, EventArgs e)
    {
        DeleteSelected();
    }

    private void dataGrid_SelectionChanged(Object sender, EventArgs e)
    {
        SetButtonsButList();
    }

    private void dataGrid_CellDoubleClick(Object sender, DataGridViewCellEventArgs e)
    {
        // A negative row index is the column header, which has no record.
        if (e.RowIndex < 0)
            return;
        // The clicked row is used directly, whether or not it is the selected row.
        DataGridViewRow row = dataGrid.Rows[e.RowIndex];
        ReportOptions2 item = row.Tag as ReportOptions2;
        if (item == null)
            return;
        EditRecord(item, row);
    }

    /// <summary>
    /// KeyData includes modifiers, so Shift+Delete and similar combinations match no case.
    /// </summary>
    private void dataGrid_KeyDown(Object sender, KeyEventArgs e)
    {
        switch (e.KeyData)
        {
            // Each key goes through the same helper as its button, so Delete still asks for
            // confirmation.
            case Keys.Delete:
                DeleteSelected();
                return;
            case Keys.Insert:
                AddRecord();
                return;
            case Keys.Return:
                EditSelected();
                return;
        }
    }

    /// <summary>
    /// The list is edited in place and the form is disposed when the dialog closes.
    /// </summary>
    public static void ShowEditor(List<ReportOptions2> data, Boolean showCounts, ChangedCallback onChange)
    {
        // Nothing is returned; the caller sees the results only through the shared list and the
        // callback.
        using (ListEditorForm form = new ListEditorForm())
        {
            form._data = data;
            form._showCounts = showCounts;
            form._onChange = onChange;
            // Data_Load has to follow the assignment of _data and come before ShowDialog, or the
            // grid opens empty.
            form.Data_Load();
            form.ShowDialog();
        }
    }

    protected override void Dispose(Boolean disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The grid is read-only and allows no user-added or user-deleted rows, so rows change only
    /// through these handlers; edit and delete start disabled, and the layout gives the grid all
    /// space above a 40-pixel button row.
    /// </summary>
    private void InitializeComponent()
    {
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListEditorForm));
        this.tableLayoutPanel = new TableLayoutPanel();
        this.buttonPanel = new Panel();
        this.closeButton = new Button();
        this.gridPanel = new Panel();
        this.dataGrid = new DataGridView();
        this.nameColumn = new DataGridViewTextBoxColumn();
        this.toolStrip = new ToolStrip();
        this.addButton = new ToolStripButton();
        this.deleteButton = new ToolStripButton();
        this.editButton = new ToolStripButton();
        this.tableLayoutPanel.SuspendLayout();
        this.buttonPanel.SuspendLayout();
        this.gridPanel.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).BeginInit();
        this.toolStrip.SuspendLayout();
        this.SuspendLayout();
        // 
        // tableLayoutPanel
        // 
        this.tableLayoutPanel.ColumnCount = 1;
        this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel.Controls.Add(this.buttonPanel, 0, 1);
        this.tableLayoutPanel.Controls.Add(this.gridPanel, 0, 0);
        this.tableLayoutPanel.Dock = DockStyle.Fill;
        this.tableLayoutPanel.Location = new Point(0, 0);
        this.tableLayoutPanel.Name = ResourceStore.ResolveString(-415535620);
        this.tableLayoutPanel.RowCount = 2;
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
        this.tableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 40F));
        this.tableLayoutPanel.Size = new Size(492, 366);
        this.tableLayoutPanel.TabIndex = 0;
        // 
        // buttonPanel
        // 
        this.buttonPanel.Controls.Add(this.closeButton);
        this.buttonPanel.Dock = DockStyle.Fill;
        this.buttonPanel.Location = new Point(3, 329);
        this.buttonPanel.Name = ResourceStore.ResolveString(-415535719);
        this.buttonPanel.Size = new Size(486, 34);
        this.buttonPanel.TabIndex = 0;
        // 
        // closeButton
        // 
        this.closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.closeButton.Location = new Point(400, 8);
        this.closeButton.Name = ResourceStore.ResolveString(-415536299);
        this.closeButton.Size = new Size(75, 23);
        this.closeButton.TabIndex = 0;
        this.closeButton.Text = UiText.CloseButtonCaption();
        this.closeButton.UseVisualStyleBackColor = true;
        this.closeButton.Click += new EventHandler(this.closeButton_Click);
        // 
        // gridPanel
        // 
        this.gridPanel.Controls.Add(this.dataGrid);
        this.gridPanel.Controls.Add(this.toolStrip);
        this.gridPanel.Dock = DockStyle.Fill;
        this.gridPanel.Location = new Point(3, 3);
        this.gridPanel.Name = ResourceStore.ResolveString(-415535740);
        this.gridPanel.Size = new Size(486, 320);
        this.gridPanel.TabIndex = 1;
        // 
        // dataGrid
        // 
        this.dataGrid.AllowUserToAddRows = false;
        this.dataGrid.AllowUserToDeleteRows = false;
        this.dataGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
        this.dataGrid.Columns.AddRange(new DataGridViewColumn[] { this.nameColumn });
        this.dataGrid.Dock = DockStyle.Fill;
        this.dataGrid.Location = new Point(0, 25);
        this.dataGrid.MultiSelect = false;
        this.dataGrid.Name = ResourceStore.ResolveString(-415556960);
        this.dataGrid.ReadOnly = true;
        this.dataGrid.RowHeadersVisible = false;
        this.dataGrid.Size = new Size(486, 295);
        this.dataGrid.TabIndex = 1;
        this.dataGrid.CellDoubleClick += new DataGridViewCellEventHandler(this.dataGrid_CellDoubleClick);
        this.dataGrid.SelectionChanged += new EventHandler(this.dataGrid_SelectionChanged);
        this.dataGrid.KeyDown += new KeyEventHandler(this.dataGrid_KeyDown);
        // 
        // nameColumn
        // 
        this.nameColumn.HeaderText = UiText.ListNameHeader();
        this.nameColumn.Name = ResourceStore.ResolveString(-415535375);
        this.nameColumn.ReadOnly = true;
        this.nameColumn.Width = 300;
        // 
        // toolStrip
        // 
        this.toolStrip.Items.AddRange(new ToolStripItem[] { this.addButton, this.deleteButton, this.editButton });
        this.toolStrip.Location = new Point(0, 0);
        this.toolStrip.Name = ResourceStore.ResolveString(-415535337);
        this.toolStrip.Size = new Size(486, 25);
        this.toolStrip.TabIndex = 0;
        this.toolStrip.Text = ResourceStore.ResolveString(-415535337);
        // 
        // addButton
        // 
        this.addButton.Image = (Image)Images.InsertImage();
        this.addButton.ImageTransparentColor = Color.Transparent;
        this.addButton.Name = ResourceStore.ResolveString(-415536442);
        this.addButton.Size = new Size(77, 22);
        this.addButton.Text = UiText.AddButtonText();
        this.addButton.Click += new EventHandler(this.addButton_Click);
        // 
        // deleteButton
        // 
        this.deleteButton.Enabled = false;
        this.deleteButton.Image = (Image)Images.DeleteImage();
        this.deleteButton.ImageTransparentColor = Color.Transparent;
        this.deleteButton.Name = ResourceStore.ResolveString(-415532700);
        this.deleteButton.Size = new Size(71, 22);
        this.deleteButton.Text = UiText.DeleteButtonText();
        this.deleteButton.Click += new EventHandler(this.deleteButton_Click);
        // 
        // editButton
        // 
        this.editButton.Enabled = false;
        this.editButton.Image = (Image)Images.EditImage();
        this.editButton.ImageTransparentColor = Color.Transparent;
        this.editButton.Name = ResourceStore.ResolveString(-415556943);
        this.editButton.Size = new Size(106, 22);
        this.editButton.Text = UiText.EditButtonText();
        this.editButton.Click += new EventHandler(this.bttEdit_Click);
        // 
        // ListEditorForm
        // 
        this.AutoScaleDimensions = new SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.ClientSize = new Size(492, 366);
        this.Controls.Add(this.tableLayoutPanel);
        this.Icon = (Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        this.MinimumSize = new Size(500, 400);
        this.Name = ResourceStore.ResolveString(-415505086);
        this.ShowInTaskbar = false;
        this.Text = UiText.ListEditorTitle();
        this.Load += new EventHandler(this.ListEditorForm_Load);
        this.tableLayoutPanel.ResumeLayout(false);
        this.buttonPanel.ResumeLayout(false);
        this.gridPanel.ResumeLayout(false);
        this.gridPanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dataGrid)).EndInit();
        this.toolStrip.ResumeLayout(false);
        this.toolStrip.PerformLayout();
        this.ResumeLayout(false);
    }
}
