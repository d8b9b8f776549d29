using System;
using System.Windows.Forms;

/// <summary>
/// The program's start: creates the main window and runs the message loop.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(Program.CreateMainWindow());
    }

    /// <summary>
    /// Creates the main window as the start shows it.
    /// </summary>
    internal static MainForm CreateMainWindow()
    {
        return new MainForm();
    }
}
