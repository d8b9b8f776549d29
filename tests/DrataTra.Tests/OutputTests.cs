using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// What leaves the screens: the client update's check of the downloaded files, the sum window's
    /// copy and its print where no printer is installed.
    /// </summary>
    public class OutputTests
    {
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void ClientUpdateRefusesDownloadedFilesThatDoNotVerifyAndCloses()
        {
            string directory = AppPaths.GetUpdateDirectory();
            string signature = Path.Combine(directory, SignatureVerifier.GetSignatureFileName());
            string data = Path.Combine(directory, Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            byte[] saved = File.Exists(signature) ? File.ReadAllBytes(signature) : null;
            try
            {
                File.WriteAllText(signature, "not a signature");
                File.WriteAllText(data, "client");
                ClientUpdateForm form = new ClientUpdateForm();
                MethodInfo completed = typeof(ClientUpdateForm).GetMethod("Фоновый_загрузчик_завершил_работу", Private);
                // The worker's end after every file is written: no error, not cancelled.
                List<string> shown = TestSession.RunClosingDialogs(() => completed.Invoke(form, new object[] { null, new RunWorkerCompletedEventArgs(null, null, false) }));
                Assert.Single(shown);
                Assert.Contains("DownloadedFilesInvalid", shown[0]);
                Assert.True(form.IsDisposed);
            }
            finally
            {
                File.Delete(data);
                if (saved != null)
                {
                    File.WriteAllBytes(signature, saved);
                }
                else
                {
                    File.Delete(signature);
                }
            }
        }

        /// <summary>
        /// Fills the sum window from the two amounts selected in a grid of names and amounts, as
        /// ShowSummary does, shows it and runs its action (a toolbar button's work) with every window
        /// that opens answered OK. Returns the texts of those windows.
        /// </summary>
        private static List<string> OnSummary(string action)
        {
            using (Form owner = new Form())
            using (SummaryForm summary = new SummaryForm())
            {
                DataGridView grid = new DataGridView();
                grid.AllowUserToAddRows = false;
                grid.Columns.Add("name", "Name");
                grid.Columns.Add("amount", "Amount");
                owner.Controls.Add(grid);
                owner.Show();
                grid.Rows.Add("Rent", 100m);
                grid.Rows.Add("Food", 25m);
                grid.ClearSelection();
                grid.Rows[0].Cells[1].Selected = true;
                grid.Rows[1].Cells[1].Selected = true;
                typeof(SummaryForm).GetMethod("FillSummary", Private).Invoke(summary, new object[] { grid, grid.Columns[0], "Budget" });
                summary.Show();
                return TestSession.RunClosingDialogs(() => typeof(SummaryForm).GetMethod(action, Private).Invoke(summary, null), form => DialogResult.OK);
            }
        }

        [Fact]
        public void SumWindowCopiesHeadersAndEveryRow()
        {
            Clipboard.Clear();
            Assert.Empty(OnSummary("ExportGrid"));
            string[] lines = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            Assert.Equal(UiText.SummarySourceColumnHeader() + "\tName\t" + UiText.SummaryValueHeader(), lines[1]);
            Assert.Contains(lines, line => line.StartsWith("Amount\tRent\t") && line.EndsWith("100"));
            Assert.Contains(lines, line => line.StartsWith("Amount\tFood\t") && line.EndsWith("25"));
            Assert.Contains(lines, line => line.StartsWith("\t" + UiText.SummaryTotalRow() + "\t") && line.EndsWith("125"));
        }

        [Fact]
        public void SumWindowQuickPrintShowsPrinterErrorWithoutPrinter()
        {
            List<string> shown = OnSummary("QuickPrint");
            Assert.Equal(2, shown.Count);
            Assert.Contains("PrinterErrorFormat", shown[1]);
        }
    }
}
