using System;
using System.Drawing.Design;
using System.Windows.Forms;

/// <summary>
/// Represents a DataGridViewColumn that hosts masked text box cells.
/// </summary>
public sealed class MaskedTextBoxColumn : DataGridViewColumn
{
	private string mask;
	private char promptChar;
	private bool resetOnPrompt;
	private bool resetOnSpace;
	private Type valueType;

	/// <summary>
	/// Initializes a new instance of the MaskedTextBoxColumn class.
	/// </summary>
	public MaskedTextBoxColumn(): base (new MaskedTextBoxCell())
	{
	}

	private static DataGridViewTriState ToTriState(bool _True)
	{
		if (_True)
			return DataGridViewTriState.True;
		else
			return DataGridViewTriState.False;
	}

	/// <summary>
	/// Gets or sets the cell template that is used to create new cells.
	/// </summary>
	public override DataGridViewCell CellTemplate
	{
		get
		{
			return base.CellTemplate;
		}

		set
		{
			// Ensure that the cell used for the template is a MaskedTextBoxCell.
			if (value != null &&
				!value.GetType().IsAssignableFrom(typeof(MaskedTextBoxCell)))
			{
				string tx = "InvalidCast_DataGridViewTextBoxCellRequired";
				throw new InvalidCastException(tx);
			}
			base.CellTemplate = value;
		}
	}

	#region two-way initializeable properties
	public string GetMask()
	{
		return mask;
	}
	public void SetMask(string value)
	{
		if (mask != value)
		{
			mask = value;
			MaskedTextBoxCell cellTemplate;
			cellTemplate = (MaskedTextBoxCell)CellTemplate;
			cellTemplate.SetMask(value);

			// Set the mask on all the existing cells in the column.
			if (DataGridView != null && DataGridView.Rows != null)
			{
				int rowCount = DataGridView.Rows.Count;
				for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
				{
					DataGridViewCell dataGridViewCell = DataGridView.Rows.SharedRow(rowIndex).Cells[Index];
					if (dataGridViewCell is MaskedTextBoxCell)
					{
						var tb = (MaskedTextBoxCell)dataGridViewCell;
						tb.SetMask(value);
					}
				}
			}
		}
	}

	public char GetPromptChar()
	{
		return promptChar;
	}
	public void SetPromptChar(char value)
	{
		if (promptChar != value)
		{
			promptChar = value;
			MaskedTextBoxCell cellTemplate;
			cellTemplate = (MaskedTextBoxCell)CellTemplate;
			cellTemplate.SetPromptChar(value);

			// Set the char on all the existing cells in the column.
			if (DataGridView != null && DataGridView.Rows != null)
			{
				int rowCount = DataGridView.Rows.Count;
				for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
				{
					DataGridViewCell dataGridViewCell = DataGridView.Rows.SharedRow(rowIndex).Cells[Index];
					if (dataGridViewCell is MaskedTextBoxCell)
					{
						var tb = (MaskedTextBoxCell)dataGridViewCell;
						tb.SetPromptChar(value);
					}
				}
			}
		}
	}

	public bool GetResetOnPrompt()
	{
		return resetOnPrompt;
	}
	public void SetResetOnPrompt(bool value)
	{
		if (resetOnPrompt != value)
		{
			resetOnPrompt = value;
			MaskedTextBoxCell cellTemplate;
			cellTemplate = (MaskedTextBoxCell)CellTemplate;
			cellTemplate.SetCutCopyState(ToTriState(value));

			// Set the flag on all the existing cells in the column.
			if (DataGridView != null && DataGridView.Rows != null)
			{
				int rowCount = DataGridView.Rows.Count;
				for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
				{
					DataGridViewCell dataGridViewCell = DataGridView.Rows.SharedRow(rowIndex).Cells[Index];
					if (dataGridViewCell is MaskedTextBoxCell)
					{
						var tb = (MaskedTextBoxCell)dataGridViewCell;
						tb.SetCutCopyState(ToTriState(value));
					}
				}
			}
		}
	}

	public bool GetResetOnSpace()
	{
		return resetOnSpace;
	}
	public void SetResetOnSpace(bool value)
	{
		if (resetOnSpace != value)
		{
			resetOnSpace = value;
			MaskedTextBoxCell cellTemplate;
			cellTemplate = (MaskedTextBoxCell)CellTemplate;
			cellTemplate.SetTextMaskState(ToTriState(value));

			// Set the flag on all the existing cells in the column.
			if (DataGridView != null && DataGridView.Rows != null)
			{
				int rowCount = DataGridView.Rows.Count;
				for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
				{
					DataGridViewCell dataGridViewCell = DataGridView.Rows.SharedRow(rowIndex).Cells[Index];
					if (dataGridViewCell is MaskedTextBoxCell)
					{
						var tb = (MaskedTextBoxCell)dataGridViewCell;
						tb.SetTextMaskState(ToTriState(value));
					}
				}
			}
		}
	}

	public Type GetValueType()
	{
		return valueType;
	}
	public void SetValueType(Type value)
	{
		if (valueType != value)
		{
			valueType = value;
			MaskedTextBoxCell cellTemplate;
			cellTemplate = (MaskedTextBoxCell)CellTemplate;
			cellTemplate.SetValidatingType(value);

			// Set the type on all the existing cells in the column.
			if (DataGridView != null && DataGridView.Rows != null)
			{
				int rowCount = DataGridView.Rows.Count;
				for (int rowIndex = 0; rowIndex < rowCount; rowIndex++)
				{
					DataGridViewCell dataGridViewCell = DataGridView.Rows.SharedRow(rowIndex).Cells[Index];
					if (dataGridViewCell is MaskedTextBoxCell)
					{
						var tb = (MaskedTextBoxCell)dataGridViewCell;
						tb.SetValidatingType(value);
					}
				}
			}
		}
	}
	#endregion two-way initializeable properties
}
