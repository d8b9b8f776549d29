using System;
using System.Windows.Forms;

/// <summary>
/// The logged-in session and the polling of the broadcasts the server queues for it.
/// </summary>
internal static partial class AppContext
{
    /// <summary>
    /// How often the broadcasts queued for the session are fetched, in milliseconds.
    /// </summary>
    private const int PollInterval = 2000;

    private static Account session;
    private static Timer pollTimer;

    /// <summary>
    /// The logged-in account: its id (GetLimit) and session token (GetOwnerId) go with every
    /// request, its rights gate the screens. Null while nobody is logged in.
    /// </summary>
    public static Account GetSession()
    {
        return session;
    }

    /// <summary>
    /// Sets the logged-in account and starts fetching its broadcasts; null logs out and stops.
    /// </summary>
    public static void SetSession(Account account)
    {
        session = account;
        if (pollTimer != null)
        {
            pollTimer.Stop();
        }
        if (account == null)
        {
            return;
        }
        if (pollTimer == null)
        {
            pollTimer = new Timer();
            pollTimer.Interval = PollInterval;
            pollTimer.Tick += new EventHandler(OnPollTimer);
        }
        pollTimer.Start();
    }

    /// <summary>
    /// Fetches the session's queued broadcasts. The timer is stopped during the call, so a failing
    /// call ends the polling instead of repeating.
    /// </summary>
    private static void OnPollTimer(object sender, EventArgs e)
    {
        Account current = session;
        if (current == null)
        {
            return;
        }
        pollTimer.Stop();
        ScheduleState state = DelegateBridge.ConvertRawDataRecordToScheduleState(new RawDataRecord(current.GetLimit(), current.GetOwnerId()));
        if (state == null || state.GetMode() != ResultCode.Success)
        {
            return;
        }
        DispatchUserData(state.GetSchedule());
        if (session == current)
        {
            pollTimer.Start();
        }
    }
}
