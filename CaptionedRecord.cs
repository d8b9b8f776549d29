/*
 * Holds five text fields on top of the option record data that goes to the base constructor, and
 * exposes each field through a getter; nothing here checks or changes the strings.
 */
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class CaptionedRecord : OptionRecord
{
	internal string Caption;

	internal string Formula;

	internal string Format;

	internal string Unit;

	internal string Source;

	public CaptionedRecord()
	{
	}

	/// <summary>
	/// The first five arguments go to the base record; the other five are stored as given, nulls
	/// included.
	/// </summary>
	public CaptionedRecord(int id, string name, int? rank, string code, string label, string caption, string formula, string format, string unit, string source) : base(id, name, rank, code, label)
	{
		this.Caption = caption;
		this.Formula = formula;
		this.Format = format;
		this.Unit = unit;
		this.Source = source;
	}

	public string GetCaption()
	{
		return this.Caption;
	}

	public string GetFormula()
	{
		return this.Formula;
	}

	public string GetFormat()
	{
		return this.Format;
	}

	public string GetUnit()
	{
		return this.Unit;
	}

	public string GetSource2()
	{
		return this.Source;
	}
}
