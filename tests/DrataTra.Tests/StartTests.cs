using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The program's start: the main window that Main runs.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void StartShowsTheMainWindowAsMdiContainer()
        {
            MainForm form = Program.CreateMainWindow();
            try
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible);
                Assert.True(form.IsMdiContainer);
                Assert.Same(form, AppContext.GetMainForm());
                Assert.NotNull(form.MainMenuStrip);
            }
            finally
            {
                form.Close();
                form.Dispose();
            }
        }
    }
}
