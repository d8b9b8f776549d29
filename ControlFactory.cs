using System;
using System.Windows.Forms;
using TortaRo.Common;

/// <summary>
/// Builds the period editor that matches a report block's period type.
/// </summary>
internal static class ControlFactory
{
    /// <summary>
    /// Returns a new editor for the stored period type value; each editor is an IPeriodProvider.
    /// A period type without an editor throws ArgumentOutOfRangeException.
    /// </summary>
    public static Control CreatePeriodEditor(int periodTypeValue)
    {
        switch ((PeriodType)periodTypeValue)
        {
            case PeriodType.Date:
                return new DateRangePicker();
            case PeriodType.Month:
                return new MonthYearPicker();
            case PeriodType.Year:
                return new YearPickerControl();
            case PeriodType.MonthRange:
                return new MonthRangePicker();
            default:
                throw new ArgumentOutOfRangeException("periodTypeValue");
        }
    }
}
