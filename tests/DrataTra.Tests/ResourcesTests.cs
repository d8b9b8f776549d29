using System.ComponentModel;
using TortaRo.Presentation.Properties;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The empty resource tables and the user settings kept between runs.
    /// </summary>
    public class ResourcesTests
    {
        [Fact]
        public void MissingResourcesAnswerNull()
        {
            Assert.Null(new ComponentResourceManager(typeof(FilePathDialog)).GetObject("$this.Icon"));
            using (FilePathDialog dialog = new FilePathDialog())
            {
                Assert.NotNull(dialog);
            }
            Assert.Null(Messages.GetMessage01());
        }

        [Fact]
        public void SavedSettingIsReadBackByNewInstance()
        {
            string old = Settings.Default.DefaultConnectionName;
            try
            {
                Settings.Default.DefaultConnectionName = "ResourcesTests";
                Settings.Default.Save();
                Settings settings = new Settings();
                settings.Reload();
                Assert.Equal("ResourcesTests", settings.DefaultConnectionName);
                Assert.Equal(Settings.Default.ServerName, settings.ServerName);
            }
            finally
            {
                Settings.Default.DefaultConnectionName = old;
                Settings.Default.Save();
            }
        }
    }
}
