/*
 * Shows a drop-down of years, filled on Load, and returns the chosen year, or null on cancel.
 * ShowAndCreate wraps that year in a temporary RowKey.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// A dialog that asks the user for a year.
/// </summary>
public sealed class NumberPickerDialog : Form
{
	private IContainer components;
	private System.Windows.Forms.ComboBox comboYear;
	private System.Windows.Forms.Button buttonOk;
	private System.Windows.Forms.Button buttonCancel;

	public NumberPickerDialog()
	{
		InitializeComponent();
	}

	private void NumberPickerDialog_Load(object sender, EventArgs e)
	{
		DateComboHelper.FillYearCombo(comboYear);
	}

	private void buttonCancel_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.Cancel;
		Close();
	}

	private void buttonOk_Click(object sender, EventArgs e)
	{
		DialogResult = DialogResult.OK;
		Close();
	}

	private void comboYear_SelectedIndexChanged(object sender, EventArgs e)
	{
		// Any other selected year shows a notice, and the selection is set back to 2015.
		if ((int)comboYear.SelectedItem != 2015)
		{
			AppContext.ShowInfo(UiText.YearNotAvailableText());
			comboYear.SelectedItem = 2015;
		}
	}

	/// <returns> null on cancel. </returns>
	public static int? ShowValueDialog()
	{
		using (NumberPickerDialog form = new NumberPickerDialog())
		{
			if (form.ShowDialog() == DialogResult.OK)
				return (int)form.comboYear.SelectedItem;
			return null;
		}
	}

	/// <summary>
	/// Returns null on cancel; otherwise returns a temporary key with an empty label, version 0 and
	/// the year as item id.
	/// </summary>
	public static RowKey ShowAndCreate()
	{
		int? year = ShowValueDialog();
		if (!year.HasValue)
			return null;

		RowKey key = new RowKey();
		key.SetIsTemporary(true);
		key.SetLabel(string.Empty);
		key.SetVersion(0);
		key.SetItemId(year.Value);
		return key;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NumberPickerDialog));
		this.buttonOk = new System.Windows.Forms.Button();
		this.comboYear = new System.Windows.Forms.ComboBox();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// buttonOk
		// 
		this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.buttonOk.Image = Images.GetOkImage();
		this.buttonOk.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.buttonOk.Location = new System.Drawing.Point(42, 53);
		this.buttonOk.Name = ResourceStore.ResolveString(-415536728);
		this.buttonOk.Size = new System.Drawing.Size(93, 23);
		this.buttonOk.TabIndex = 1;
		this.buttonOk.Text = UiText.OkText();
		this.buttonOk.UseVisualStyleBackColor = true;
		this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
		// 
		// comboYear
		// 
		this.comboYear.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboYear.FormattingEnabled = true;
		this.comboYear.Location = new System.Drawing.Point(12, 12);
		this.comboYear.Name = ResourceStore.ResolveString(-415535760);
		this.comboYear.Size = new System.Drawing.Size(174, 21);
		this.comboYear.TabIndex = 0;
		this.comboYear.SelectedIndexChanged += new System.EventHandler(this.comboYear_SelectedIndexChanged);
		// 
		// buttonCancel
		// 
		this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Image = Images.GetCancelImage();
		this.buttonCancel.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.buttonCancel.Location = new System.Drawing.Point(141, 53);
		this.buttonCancel.Name = ResourceStore.ResolveString(-415499093);
		this.buttonCancel.Size = new System.Drawing.Size(84, 23);
		this.buttonCancel.TabIndex = 2;
		this.buttonCancel.Text = UiText.CancelText();
		this.buttonCancel.UseVisualStyleBackColor = true;
		this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
		// 
		// NumberPickerDialog
		// 
		this.AcceptButton = this.buttonOk;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.buttonCancel;
		this.ClientSize = new System.Drawing.Size(237, 88);
		this.Controls.Add(this.comboYear);
		this.Controls.Add(this.buttonOk);
		this.Controls.Add(this.buttonCancel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject(ResourceStore.ResolveString(-415536972))));
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = ResourceStore.ResolveString(-415498388);
		this.Text = UiText.SelectYearTitle();
		this.Load += new System.EventHandler(this.NumberPickerDialog_Load);
		this.ResumeLayout(false);

	}

	#endregion
}
