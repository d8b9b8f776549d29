partial class TreeSelectionDialog
{
    private System.ComponentModel.IContainer components = null;

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TreeSelectionDialog));
        treeView = new System.Windows.Forms.TreeView();
        imageList = new System.Windows.Forms.ImageList(components);
        cancelButton = new System.Windows.Forms.Button();
        openButton = new System.Windows.Forms.Button();
        layoutPannel = new System.Windows.Forms.TableLayoutPanel();
        treePanel = new System.Windows.Forms.Panel();
        filterPanel = new System.Windows.Forms.Panel();
        comboBoxDescription = new System.Windows.Forms.ComboBox();
        comboBoxLabel = new System.Windows.Forms.ComboBox();
        gripperDescription = new System.Windows.Forms.Label();
        gripperLabel = new System.Windows.Forms.Label();
        layoutPannel.SuspendLayout();
        treePanel.SuspendLayout();
        filterPanel.SuspendLayout();
        SuspendLayout();
        // 
        // treeView
        // 
        treeView.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        treeView.ImageIndex = 0;
        treeView.ImageList = imageList;
        treeView.Location = new System.Drawing.Point(3, 3);
        treeView.Name = ResourceStore.ResolveString(-415499115);
        treeView.SelectedImageIndex = 0;
        treeView.Size = new System.Drawing.Size(260, 255);
        treeView.TabIndex = 0;
        treeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(treeView_AfterSelect);
        treeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(treeView_NodeMouseDoubleClick);
        // 
        // imageList
        // 
        imageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
        imageList.ImageSize = new System.Drawing.Size(16, 16);
        imageList.TransparentColor = System.Drawing.Color.Transparent;
        // 
        // cancelButton
        // 
        cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        cancelButton.Image = Images.cancel;
        cancelButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        cancelButton.Location = new System.Drawing.Point(173, 275);
        cancelButton.Name = ResourceStore.ResolveString(-415499093);
        cancelButton.Size = new System.Drawing.Size(90, 23);
        cancelButton.TabIndex = 1;
        cancelButton.Text = UiText.Cancel();
        cancelButton.UseVisualStyleBackColor = true;
        cancelButton.Click += new System.EventHandler(cancelButton_Click);
        // 
        // openButton
        // 
        openButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
        openButton.Image = Images.open;
        openButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
        openButton.Location = new System.Drawing.Point(71, 275);
        openButton.Name = ResourceStore.ResolveString(-415536728);
        openButton.Size = new System.Drawing.Size(96, 23);
        openButton.TabIndex = 2;
        openButton.Text = UiText.Open;
        openButton.UseVisualStyleBackColor = true;
        openButton.Click += new System.EventHandler(openButton_Click);
        // 
        // layoutPannel
        // 
        layoutPannel.ColumnCount = 1;
        layoutPannel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
        layoutPannel.Controls.Add(treePanel, 0, 1);
        layoutPannel.Controls.Add(filterPanel, 0, 0);
        layoutPannel.Dock = System.Windows.Forms.DockStyle.Fill;
        layoutPannel.Location = new System.Drawing.Point(0, 0);
        layoutPannel.Name = ResourceStore.ResolveString(-415535620);
        layoutPannel.RowCount = 2;
        layoutPannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 80F));
        layoutPannel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
        layoutPannel.Size = new System.Drawing.Size(272, 398);
        layoutPannel.TabIndex = 3;
        // 
        // treePanel
        // 
        treePanel.Controls.Add(treeView);
        treePanel.Controls.Add(openButton);
        treePanel.Controls.Add(cancelButton);
        treePanel.Dock = System.Windows.Forms.DockStyle.Fill;
        treePanel.Location = new System.Drawing.Point(3, 83);
        treePanel.Name = ResourceStore.ResolveString(-415535719);
        treePanel.Size = new System.Drawing.Size(266, 312);
        treePanel.TabIndex = 0;
        // 
        // filterPanel
        // 
        filterPanel.Controls.Add(comboBoxDescription);
        filterPanel.Controls.Add(comboBoxLabel);
        filterPanel.Controls.Add(gripperDescription);
        filterPanel.Controls.Add(gripperLabel);
        filterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        filterPanel.Location = new System.Drawing.Point(3, 3);
        filterPanel.Name = ResourceStore.ResolveString(-415535740);
        filterPanel.Size = new System.Drawing.Size(266, 74);
        filterPanel.TabIndex = 1;
        // 
        // comboBoxDescription
        // 
        comboBoxDescription.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboBoxDescription.FormattingEnabled = true;
        comboBoxDescription.Location = new System.Drawing.Point(53, 36);
        comboBoxDescription.Name = ResourceStore.ResolveString(-415539339);
        comboBoxDescription.Size = new System.Drawing.Size(167, 21);
        comboBoxDescription.TabIndex = 3;
        comboBoxDescription.SelectedIndexChanged += new System.EventHandler(comboBoxDescription_SelectedIndexChanged);
        // 
        // comboBoxLabel
        // 
        comboBoxLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        comboBoxLabel.FormattingEnabled = true;
        comboBoxLabel.Location = new System.Drawing.Point(53, 9);
        comboBoxLabel.Name = ResourceStore.ResolveString(-415539356);
        comboBoxLabel.Size = new System.Drawing.Size(167, 21);
        comboBoxLabel.TabIndex = 2;
        comboBoxLabel.SelectedIndexChanged += new System.EventHandler(comboBoxLabel_SelectedIndexChanged);
        // 
        // gripperDescription
        // 
        gripperDescription.AutoSize = true;
        gripperDescription.Location = new System.Drawing.Point(22, 39);
        gripperDescription.Name = ResourceStore.ResolveString(-415538640);
        gripperDescription.Size = new System.Drawing.Size(25, 13);
        gripperDescription.TabIndex = 1;
        gripperDescription.Text = UiText.Year;
        // 
        // gripperLabel
        // 
        gripperLabel.AutoSize = true;
        gripperLabel.Location = new System.Drawing.Point(7, 12);
        gripperLabel.Name = ResourceStore.ResolveString(-415538653);
        gripperLabel.Size = new System.Drawing.Size(40, 13);
        gripperLabel.TabIndex = 0;
        gripperLabel.Text = UiText.Month;
        // 
        // TreeSelectionDialog
        // 
        AcceptButton = openButton;
        AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        CancelButton = cancelButton;
        ClientSize = new System.Drawing.Size(272, 398);
        Controls.Add(layoutPannel);
        Icon = (System.Drawing.Icon)resources.GetObject(ResourceStore.ResolveString(-415536972));
        MinimumSize = new System.Drawing.Size(280, 350);
        Name = ResourceStore.ResolveString(-415499084);
        Text = UiText.ImportTitle;
        layoutPannel.ResumeLayout(false);
        treePanel.ResumeLayout(false);
        filterPanel.ResumeLayout(false);
        filterPanel.PerformLayout();
        ResumeLayout(false);
    }

    private System.Windows.Forms.TreeView treeView;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button openButton;
    private System.Windows.Forms.ImageList imageList;
    private System.Windows.Forms.TableLayoutPanel layoutPannel;
    private System.Windows.Forms.Panel treePanel;
    private System.Windows.Forms.Panel filterPanel;
    private System.Windows.Forms.ComboBox comboBoxDescription;
    private System.Windows.Forms.ComboBox comboBoxLabel;
    private System.Windows.Forms.Label gripperDescription;
    private System.Windows.Forms.Label gripperLabel;
}
