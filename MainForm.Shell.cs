using System;
using System.Windows.Forms;

/// <summary>
/// The main window's members that the start and the screens call. The connection and the login
/// themselves are in MainForm.Session.cs.
/// </summary>
public partial class MainForm
{
    private NotifyIcon balloonIcon;

    /// <summary>
    /// Connects as the settings say (a database file, else the server), offering the settings
    /// dialog while that fails, then asks for the login. The window closes when the user gives up.
    /// </summary>
    public void StartSession()
    {
        this.OpenSession();
    }

    /// <summary>
    /// Drops the session and connects and logs in again with the saved settings. False when that
    /// fails or the login is cancelled.
    /// </summary>
    public bool Reconnect()
    {
        bool connected = false;
        this.ReopenSession(ref connected);
        return connected;
    }

    // Implemented in MainForm.Session.cs.
    partial void OpenSession();

    // Implemented in MainForm.Session.cs; sets connected when the new session is open.
    partial void ReopenSession(ref bool connected);

    /// <summary>
    /// The local database file in use, or null in server mode.
    /// </summary>
    public string GetDatabasePath()
    {
        if (AppContext.IsServerMode())
        {
            return null;
        }
        return TortaRo.Presentation.Properties.Settings.Default.DataBasePath;
    }

    /// <summary>
    /// Called once a client update has been downloaded: the client closes so that the update can
    /// replace its files.
    /// </summary>
    public void CloseForUpdate()
    {
        this.Close();
    }

    /// <summary>
    /// Shows a balloon message from the notification area.
    /// </summary>
    public void ShowBalloon(string text, ToolTipIcon icon, BalloonKind kind)
    {
        if (this.balloonIcon == null)
        {
            this.balloonIcon = new NotifyIcon();
            this.balloonIcon.Icon = this.Icon;
            this.balloonIcon.Text = this.Text;
            this.FormClosed += delegate { this.balloonIcon.Dispose(); };
        }
        this.balloonIcon.Visible = true;
        this.balloonIcon.ShowBalloonTip(5000, this.Text, text, icon);
    }
}
