using System.Windows.Forms;

/// <summary>
/// A MonthCalendar hosted in a tool strip, so that it can drop down from a menu button.
/// </summary>
internal sealed class CalendarControl : ToolStripControlHost
{
    public CalendarControl() : base(new MonthCalendar())
    {
    }

    public MonthCalendar GetCalendar()
    {
        return this.Control as MonthCalendar;
    }
}
