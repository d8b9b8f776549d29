/*
 * Grid column that builds its cells from a CalendarCell template and stores optional minimum date,
 * maximum date and required values, which their getters return unchanged.
 */
using System.Windows.Forms;
using TortaRo.Presentation.Controls;

public sealed class CalendarColumn : DataGridViewColumn
{
	private System.Nullable<System.DateTime> minimumDate;

	private System.Nullable<System.DateTime> maximumDate;

	private System.Nullable<bool> isRequired;

	public CalendarColumn()
		: base(new CalendarCell())
	{
	}

	public override DataGridViewCell CellTemplate
	{
		get
		{
			return base.CellTemplate;
		}
		set
		{
			// A null template skips the check; any other value must pass the type test against
			// CalendarCell, or the setter throws before the base template changes.
			if (value != null && !value.GetType().IsAssignableFrom(typeof(CalendarCell)))
			{
				throw new System.InvalidCastException(ResourceStore.ResolveString(-415538569));
			}
			base.CellTemplate = value;
		}
	}

	public System.Nullable<System.DateTime> GetMinimumDate()
	{
		return minimumDate;
	}

	public void SetMinimumDate(System.Nullable<System.DateTime> value)
	{
		minimumDate = value;
	}

	public System.Nullable<System.DateTime> GetMaximumDate()
	{
		return maximumDate;
	}

	public void SetMaximumDate(System.Nullable<System.DateTime> value)
	{
		maximumDate = value;
	}

	public System.Nullable<bool> GetIsRequired()
	{
		return isRequired;
	}

	public void SetIsRequired(System.Nullable<bool> value)
	{
		isRequired = value;
	}
}
