/*
 * User control that picks a year from a combo filled by DateComboHelper and reports it as a Year
 * period running from January 1 through the end of December.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using TortaRo.Common;

public sealed class YearPickerControl : UserControl, IPeriodProvider
{
	private System.ComponentModel.IContainer components;

	private Label yearLabel;

	private ComboBox yearComboBox;

	public YearPickerControl()
	{
		InitializeComponent();
		DateComboHelper.FillYearCombo(yearComboBox);
	}

	public int SelectedYear()
	{
		// Unboxes the selected item, so an item must be selected and it must be an int.
		return (int)yearComboBox.SelectedItem;
	}

	public System.DateTime GetFromDate()
	{
		return new DateTime(SelectedYear(), 1, 1);
	}

	public System.DateTime GetToDate()
	{
		return FileHelpers.GetMonthEnd(SelectedYear(), 12);
	}

	public bool HasPeriod()
	{
		return true;
	}

	public DateRange2 GetPeriodOwner()
	{
		return new DateRange2(GetFromDate(), GetToDate(), PeriodType.Year);
	}

	private void OnYearChanged(object sender, System.EventArgs e)
	{
		// Any year other than 2015 shows a notice and selects 2015 again; when that changes the
		// selection, it re-raises this handler, which then passes the check.
		if ((int)yearComboBox.SelectedItem != 2015)
		{
			AppContext.ShowInfo(UiText.YearNotSupportedInfo());
			yearComboBox.SelectedItem = 2015;
		}
	}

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
		yearLabel = new System.Windows.Forms.Label();
		yearComboBox = new System.Windows.Forms.ComboBox();
		SuspendLayout();
		yearLabel.AutoSize = true;
		yearLabel.Location = new System.Drawing.Point(3, 9);
		yearLabel.Name = ResourceStore.ResolveString(-415538653);
		yearLabel.Size = new System.Drawing.Size(25, 13);
		yearLabel.TabIndex = 0;
		yearLabel.Text = UiText.YearPickerLabel();
		yearComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		yearComboBox.FormattingEnabled = true;
		yearComboBox.Location = new System.Drawing.Point(34, 6);
		yearComboBox.Name = ResourceStore.ResolveString(-415535760);
		yearComboBox.Size = new System.Drawing.Size(213, 21);
		yearComboBox.TabIndex = 1;
		yearComboBox.SelectedIndexChanged += OnYearChanged;
		base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
		base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		Controls.Add(yearComboBox);
		Controls.Add(yearLabel);
		MaximumSize = new System.Drawing.Size(250, 30);
		MinimumSize = new System.Drawing.Size(250, 30);
		base.Name = ResourceStore.ResolveString(-415536802);
		base.Size = new System.Drawing.Size(250, 30);
		ResumeLayout(false);
		PerformLayout();
	}
}
