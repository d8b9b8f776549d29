using System.ComponentModel;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The empty resource tables.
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
    }
}
