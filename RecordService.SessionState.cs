internal sealed partial class RecordService
{
    /// <summary>
    /// State of a user session: Idle until the login completes, In while the user is logged in.
    /// </summary>
    internal enum SessionState
    {
        Idle = 0,
        In = 1,
    }
}
