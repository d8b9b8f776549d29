using System.Windows.Forms;

/// <summary>
/// The client's shared state: the main window, the session and the services every screen calls.
/// </summary>
internal static class AppContext
{
    private static MainForm mainForm;

    /// <summary>
    /// Records the main window that list and document windows open in.
    /// </summary>
    public static void SetMainForm(MainForm form)
    {
        AppContext.mainForm = form;
    }

    /// <summary>
    /// Returns the main MDI window.
    /// </summary>
    public static Form GetMainForm()
    {
        return AppContext.mainForm;
    }
}
