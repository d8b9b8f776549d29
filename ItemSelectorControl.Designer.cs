sealed partial class ItemSelectorControl
{
    /// <summary> 
    /// Требуется переменная конструктора.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Освободить все используемые ресурсы.
    /// </summary>
    /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #region Код, автоматически созданный конструктором компонентов

    /// <summary> 
    /// Обязательный метод для поддержки конструктора - не изменяйте 
    /// содержимое данного метода при помощи редактора кода.
    /// </summary>
    private void InitializeComponent()
    {
        System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
        this.tsMain = new System.Windows.Forms.ToolStrip();
        this.tsbExpandAll = new System.Windows.Forms.ToolStripButton();
        this.tsbCollapseAll = new System.Windows.Forms.ToolStripButton();
        this.tsbFind = new System.Windows.Forms.ToolStripButton();
        this.tsbCopy = new System.Windows.Forms.ToolStripButton();
        this.tssbPrint = new System.Windows.Forms.ToolStripSplitButton();
        this.tsmiPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
        this.dgvItems = new RecordGrid();
        this.dgvcName = new NameColumn();
        this.dgvcChecked = new System.Windows.Forms.DataGridViewCheckBoxColumn();
        this.tsMain.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).BeginInit();
        this.SuspendLayout();
        // 
        // tsMain
        // 
        this.tsMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsbExpandAll,
        this.tsbCollapseAll,
        this.tsbFind,
        this.tsbCopy,
        this.tssbPrint});
        this.tsMain.Location = new System.Drawing.Point(0, 0);
        this.tsMain.Name = ResourceStore.ResolveString(-415535348);
        this.tsMain.Size = new System.Drawing.Size(500, 25);
        this.tsMain.TabIndex = 0;
        this.tsMain.Text = ResourceStore.ResolveString(-415535337);
        // 
        // tsbExpandAll
        // 
        this.tsbExpandAll.Image = Images.ExpandAll();
        this.tsbExpandAll.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.tsbExpandAll.Name = ResourceStore.ResolveString(-415535328);
        this.tsbExpandAll.Size = new System.Drawing.Size(106, 22);
        this.tsbExpandAll.Text = UiText.ExpandAll();
        this.tsbExpandAll.Click += new System.EventHandler(this.tsbExpandAll_Click);
        // 
        // tsbCollapseAll
        // 
        this.tsbCollapseAll.Image = Images.CollapseAll();
        this.tsbCollapseAll.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.tsbCollapseAll.Name = ResourceStore.ResolveString(-415610928);
        this.tsbCollapseAll.Size = new System.Drawing.Size(96, 22);
        this.tsbCollapseAll.Text = UiText.CollapseAll();
        this.tsbCollapseAll.Click += new System.EventHandler(this.tsbCollapseAll_Click);
        // 
        // tsbFind
        // 
        this.tsbFind.Image = Images.Find();
        this.tsbFind.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.tsbFind.Name = ResourceStore.ResolveString(-415535154);
        this.tsbFind.Size = new System.Drawing.Size(57, 22);
        this.tsbFind.Text = UiText.Find();
        this.tsbFind.Click += new System.EventHandler(this.tsbFind_Click);
        // 
        // tsbCopy
        // 
        this.tsbCopy.Image = Images.Copy();
        this.tsbCopy.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.tsbCopy.Name = ResourceStore.ResolveString(-415535143);
        this.tsbCopy.Size = new System.Drawing.Size(106, 22);
        this.tsbCopy.Text = UiText.CopyToClipboard();
        this.tsbCopy.Click += new System.EventHandler(this.tsbCopy_Click);
        // 
        // tssbPrint
        // 
        this.tssbPrint.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.tsmiPrintPreview});
        this.tssbPrint.Image = Images.Print();
        this.tssbPrint.ImageTransparentColor = System.Drawing.Color.Transparent;
        this.tssbPrint.Name = ResourceStore.ResolveString(-415535125);
        this.tssbPrint.Size = new System.Drawing.Size(76, 22);
        this.tssbPrint.Text = UiText.Print();
        this.tssbPrint.ButtonClick += new System.EventHandler(this.tssbPrint_ButtonClick);
        // 
        // tsmiPrintPreview
        // 
        this.tsmiPrintPreview.Name = ResourceStore.ResolveString(-415535115);
        this.tsmiPrintPreview.Size = new System.Drawing.Size(229, 22);
        this.tsmiPrintPreview.Text = UiText.PrintPreview();
        this.tsmiPrintPreview.Click += new System.EventHandler(this.tsmiPrintPreview_Click);
        // 
        // dgvItems
        // 
        this.dgvItems.AllowUserToAddRows = false;
        this.dgvItems.AllowUserToDeleteRows = false;
        this.dgvItems.AllowUserToResizeRows = false;
        this.dgvItems.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
        this.dgvcName,
        this.dgvcChecked});
        dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
        dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
        dataGridViewCellStyle1.Font = new System.Drawing.Font(ResourceStore.ResolveString(-415536120), 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
        dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
        dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
        dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
        dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
        this.dgvItems.DefaultCellStyle = dataGridViewCellStyle1;
        this.dgvItems.Dock = System.Windows.Forms.DockStyle.Fill;
        this.dgvItems.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
        this.dgvItems.SetImageList(null);
        this.dgvItems.Location = new System.Drawing.Point(0, 25);
        this.dgvItems.MultiSelect = false;
        this.dgvItems.Name = ResourceStore.ResolveString(-415535215);
        this.dgvItems.RowHeadersVisible = false;
        this.dgvItems.Size = new System.Drawing.Size(500, 175);
        this.dgvItems.TabIndex = 1;
        this.dgvItems.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvItems_CellClick);
        this.dgvItems.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvItems_CellValueChanged);
        this.dgvItems.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvItems_KeyDown);
        // 
        // dgvcName
        // 
        this.dgvcName.SetImage(null);
        this.dgvcName.HeaderText = UiText.ColumnName();
        this.dgvcName.Name = ResourceStore.ResolveString(-415535181);
        this.dgvcName.ReadOnly = true;
        this.dgvcName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
        this.dgvcName.Width = 150;
        // 
        // dgvcChecked
        // 
        this.dgvcChecked.HeaderText = UiText.Selected();
        this.dgvcChecked.Name = ResourceStore.ResolveString(-415535521);
        // 
        // ItemSelectorControl
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.Controls.Add(this.dgvItems);
        this.Controls.Add(this.tsMain);
        this.MinimumSize = new System.Drawing.Size(500, 200);
        this.Name = ResourceStore.ResolveString(-415535510);
        this.Size = new System.Drawing.Size(500, 200);
        this.tsMain.ResumeLayout(false);
        this.tsMain.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.dgvItems)).EndInit();
        this.ResumeLayout(false);
        this.PerformLayout();

    }

    #endregion

    private System.Windows.Forms.ToolStrip tsMain;
    private RecordGrid dgvItems;
    private NameColumn dgvcName;
    private System.Windows.Forms.DataGridViewCheckBoxColumn dgvcChecked;
    private System.Windows.Forms.ToolStripButton tsbExpandAll;
    private System.Windows.Forms.ToolStripButton tsbCollapseAll;
    private System.Windows.Forms.ToolStripButton tsbFind;
    private System.Windows.Forms.ToolStripButton tsbCopy;
    private System.Windows.Forms.ToolStripSplitButton tssbPrint;
    private System.Windows.Forms.ToolStripMenuItem tsmiPrintPreview;
}
