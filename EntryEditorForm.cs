using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TortaRo.Presentation.Utils;

/// <summary>
/// Editor of the named entries of the settings file (SettingsList): a grid of names and values,
/// saved on OK.
/// </summary>
public sealed class EntryEditorForm : Form
{
    private DataGridView grid;
    private Button okButton;
    private Button cancelButton;
    private BindingSource entries;

    private EntryEditorForm()
    {
        this.InitializeComponent();
        this.entries.DataSource = new List<Setting>(SettingsList.Load().Settings ?? new Setting[0]);
    }

    /// <summary>
    /// Shows the editor modally; the entries are saved when it is closed with OK.
    /// </summary>
    public static void ShowEditor()
    {
        using (EntryEditorForm form = new EntryEditorForm())
        {
            if (form.ShowDialog(AppContext.GetMainForm()) != DialogResult.OK)
            {
                return;
            }
            SettingsList list = new SettingsList();
            list.Settings = ((List<Setting>)form.entries.DataSource).Where(s => !string.IsNullOrEmpty(s.Name)).ToArray();
            list.Save();
        }
    }

    private void InitializeComponent()
    {
        this.grid = new DataGridView();
        this.okButton = new Button();
        this.cancelButton = new Button();
        this.entries = new BindingSource();
        this.SuspendLayout();
        this.entries.AllowNew = true;
        this.grid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        this.grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        this.grid.DataSource = this.entries;
        this.grid.Location = new System.Drawing.Point(12, 12);
        this.grid.Size = new System.Drawing.Size(460, 250);
        this.grid.TabIndex = 0;
        this.okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.okButton.DialogResult = DialogResult.OK;
        this.okButton.Location = new System.Drawing.Point(316, 272);
        this.okButton.Size = new System.Drawing.Size(75, 23);
        this.okButton.TabIndex = 1;
        this.okButton.Text = UiText.OkText();
        this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        this.cancelButton.DialogResult = DialogResult.Cancel;
        this.cancelButton.Location = new System.Drawing.Point(397, 272);
        this.cancelButton.Size = new System.Drawing.Size(75, 23);
        this.cancelButton.TabIndex = 2;
        this.cancelButton.Text = UiText.CancelText();
        this.AcceptButton = this.okButton;
        this.CancelButton = this.cancelButton;
        this.ClientSize = new System.Drawing.Size(484, 307);
        this.Controls.Add(this.grid);
        this.Controls.Add(this.okButton);
        this.Controls.Add(this.cancelButton);
        this.MinimizeBox = false;
        this.MaximizeBox = false;
        this.ShowInTaskbar = false;
        this.StartPosition = FormStartPosition.CenterParent;
        this.Text = UiText.EditorTitle;
        this.ResumeLayout(false);
    }
}
