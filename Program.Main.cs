using System;
using System.Windows.Forms;

/// <summary>
/// The program's start. With no arguments it runs the client: the main window, which connects and
/// asks for the login once it is shown. With `--server <database file> [port]` it runs the server
/// on that database file instead.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        if (args.Length >= 2 && args[0] == "--server")
        {
            int port = args.Length >= 3 ? int.Parse(args[2]) : TortaRo.Presentation.Properties.Settings.Default.ServerPort;
            ServerListener.Run(args[1], port);
            return;
        }
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        MainForm form = Program.CreateMainWindow();
        form.Shown += delegate { form.StartSession(); };
        Application.Run(form);
    }

    /// <summary>
    /// Creates the main window as the start shows it.
    /// </summary>
    internal static MainForm CreateMainWindow()
    {
        return new MainForm();
    }
}
