/*
 * Modal read-only list that shows each given string as one row of a single-column grid, under an
 * info label and above a button that closes it. ShowItems fills the rows, shows the dialog and
 * disposes it afterwards.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

public sealed class ItemListDialog2 : System.Windows.Forms.Form {

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TableLayoutPanel layoutPanel;
        private System.Windows.Forms.Panel topPanel;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.DataGridView grid;
        private System.Windows.Forms.Label infoLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn infoColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn spareInfoColumn;
    
        public ItemListDialog2() {
            InitializeComponent();
        }

        private void OnOkClick(object sender, System.EventArgs e) {
            // The button's Cancel result and the form's CancelButton setting also let Escape close
            // the dialog.
            Close();
        }

        public static void ShowItems(System.Collections.Generic.List<string> items) {
            ItemListDialog2 dialog = new ItemListDialog2();
            try {
                // The list must not be null, since foreach over null throws; an empty list shows
                // an empty grid.
                foreach (string item in items) {
                    System.Windows.Forms.DataGridViewRowCollection rows = dialog.grid.Rows;
                    object[] values = new object[1];
                    values[0] = item;
                    rows.Add(values);
                }
                dialog.ShowDialog();
                dialog.grid.AutoResizeColumns(System.Windows.Forms.DataGridViewAutoSizeColumnsMode.AllCells);
            }
            finally {
                ((System.IDisposable)dialog).Dispose();
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout has three rows: 40 px for the label, a fill row for the grid, and 40 px for
        /// the button.
        /// </summary>
        private void InitializeComponent() {
            System.Windows.Forms.DataGridViewCellStyle spareCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle infoCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ItemListDialog2));
            this.layoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.topPanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.bottomPanel = new System.Windows.Forms.Panel();
            this.okButton = new System.Windows.Forms.Button();
            this.grid = new System.Windows.Forms.DataGridView();
            this.spareInfoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.infoColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.layoutPanel.SuspendLayout();
            this.topPanel.SuspendLayout();
            this.bottomPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.grid)).BeginInit();
            this.SuspendLayout();
            this.layoutPanel.ColumnCount = 1;
            this.layoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.Controls.Add(this.topPanel, 0, 0);
            this.layoutPanel.Controls.Add(this.bottomPanel, 0, 2);
            this.layoutPanel.Controls.Add(this.grid, 0, 1);
            this.layoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutPanel.Location = new System.Drawing.Point(0, 0);
            this.layoutPanel.Name = ResourceStore.ResolveString(-415535620);
            this.layoutPanel.RowCount = 3;
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.layoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.layoutPanel.Size = new System.Drawing.Size(392, 266);
            this.layoutPanel.TabIndex = 0;
            this.topPanel.Controls.Add(this.infoLabel);
            this.topPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.topPanel.Location = new System.Drawing.Point(3, 3);
            this.topPanel.Name = ResourceStore.ResolveString(-415535719);
            this.topPanel.Size = new System.Drawing.Size(386, 34);
            this.topPanel.TabIndex = 0;
            this.infoLabel.AutoSize = true;
            this.infoLabel.Location = new System.Drawing.Point(9, 6);
            this.infoLabel.Name = ResourceStore.ResolveString(-415538653);
            this.infoLabel.Size = new System.Drawing.Size(347, 13);
            this.infoLabel.TabIndex = 0;
            this.infoLabel.Text = UiText.ListInfo();
            this.bottomPanel.Controls.Add(this.okButton);
            this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bottomPanel.Location = new System.Drawing.Point(3, 229);
            this.bottomPanel.Name = ResourceStore.ResolveString(-415535740);
            this.bottomPanel.Size = new System.Drawing.Size(386, 34);
            this.bottomPanel.TabIndex = 1;
            this.okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Location = new System.Drawing.Point(302, 8);
            this.okButton.Name = ResourceStore.ResolveString(-415536895);
            this.okButton.Size = new System.Drawing.Size(75, 23);
            this.okButton.TabIndex = 0;
            this.okButton.Text = UiText.OkButton();
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += new System.EventHandler(this.OnOkClick);
            this.grid.AllowUserToAddRows = false;
            this.grid.AllowUserToDeleteRows = false;
            this.grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.grid.ColumnHeadersVisible = false;
            this.grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                        this.infoColumn});
            this.grid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.grid.Location = new System.Drawing.Point(3, 43);
            this.grid.Name = ResourceStore.ResolveString(-415539841);
            this.grid.ReadOnly = true;
            this.grid.RowHeadersVisible = false;
            this.grid.Size = new System.Drawing.Size(386, 180);
            this.grid.TabIndex = 2;
            spareCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.spareInfoColumn.DefaultCellStyle = spareCellStyle;
            this.spareInfoColumn.HeaderText = UiText.InfoHeader();
            this.spareInfoColumn.Name = ResourceStore.ResolveString(-415532681);
            this.spareInfoColumn.Width = 350;
            infoCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.infoColumn.DefaultCellStyle = infoCellStyle;
            this.infoColumn.HeaderText = UiText.InfoHeader();
            this.infoColumn.Name = ResourceStore.ResolveString(-415539960);
            this.infoColumn.ReadOnly = true;
            this.infoColumn.Width = 350;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.okButton;
            this.ClientSize = new System.Drawing.Size(392, 266);
            this.Controls.Add(this.layoutPanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStore.ResolveString(-415536972))));
            this.MinimumSize = new System.Drawing.Size(400, 300);
            this.Name = ResourceStore.ResolveString(-415539941);
            this.ShowInTaskbar = false;
            this.Text = UiText.ListTitle();
            this.layoutPanel.ResumeLayout(false);
            this.topPanel.ResumeLayout(false);
            this.topPanel.PerformLayout();
            this.bottomPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.grid)).EndInit();
            this.ResumeLayout(false);
        }
    }
