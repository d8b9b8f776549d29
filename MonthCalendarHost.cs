/*
 * Puts a DayPickerControl on a tool strip and turns its day selections into DateRangeEventHandler
 * callbacks. ToolStripControlHost calls the subscribe and unsubscribe overrides when the hosted
 * control is attached or detached, and those overrides wire OnDaySelected to the picker. Handlers
 * are kept in one multicast delegate field that is updated without locks.
 */
using System;
using System.Windows.Forms;

public sealed class MonthCalendarHost : System.Windows.Forms.ToolStripControlHost
{
    
    private System.Windows.Forms.DateRangeEventHandler dateRangeHandler;
    
    public MonthCalendarHost() : 
            base(new DayPickerControl())
    {
    }
    
    public DayPickerControl GetCalendar()
    {
        return this.Control as DayPickerControl;
    }
    
    protected override void OnSubscribeControlEvents(System.Windows.Forms.Control control)
    {
        base.OnSubscribeControlEvents(control);
        DayPickerControl picker = ((DayPickerControl)(control));
        picker.AddDaySelected(new IndexCallback(this.OnDaySelected));
    }
    
    protected override void OnUnsubscribeControlEvents(System.Windows.Forms.Control control)
    {
        base.OnUnsubscribeControlEvents(control);
        DayPickerControl picker = ((DayPickerControl)(control));
        // Removing a newly created delegate works because delegates compare equal when they point
        // to the same method on the same instance.
        picker.RemoveDaySelected(new IndexCallback(this.OnDaySelected));
    }
    
    public void AddDateRangeHandler(System.Windows.Forms.DateRangeEventHandler handler)
    {
        System.Windows.Forms.DateRangeEventHandler current = this.dateRangeHandler;
        System.Windows.Forms.DateRangeEventHandler original;
        do
        {
            original = current;
            // Compare-and-swap retry: if another thread changed the field between the read and the
            // exchange, CompareExchange returns that newer value. The loop then recombines from
            // it, so no concurrent add is lost.
            System.Windows.Forms.DateRangeEventHandler combined = ((System.Windows.Forms.DateRangeEventHandler)(System.Delegate.Combine(original, handler)));
            current = System.Threading.Interlocked.CompareExchange(ref this.dateRangeHandler, combined, original);
        }
        while (!object.ReferenceEquals(current, original));
    }
    
    public void RemoveDateRangeHandler(System.Windows.Forms.DateRangeEventHandler handler)
    {
        System.Windows.Forms.DateRangeEventHandler current = this.dateRangeHandler;
        System.Windows.Forms.DateRangeEventHandler original;
        do
        {
            original = current;
            System.Windows.Forms.DateRangeEventHandler remaining = ((System.Windows.Forms.DateRangeEventHandler)(System.Delegate.Remove(original, handler)));
            current = System.Threading.Interlocked.CompareExchange(ref this.dateRangeHandler, remaining, original);
        }
        while (!object.ReferenceEquals(current, original));
    }
    
    private void OnDaySelected(int day)
    {
        System.DateTime now = System.DateTime.Now;
        // The day is used as a day of January of the current year, so a value of 15 becomes 15
        // January; values outside 1 to 31 throw ArgumentOutOfRangeException.
        System.DateTime date = new DateTime(now.Year, 1, day);
        // Start and end are the same date, reporting a one-day range.
        this.dateRangeHandler(this, new System.Windows.Forms.DateRangeEventArgs(date, date));
    }
}
