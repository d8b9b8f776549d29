using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using TortaRo.Presentation;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The client shell: input filters and parsers, the licence check, the event hub and the settings
    /// dialog.
    /// </summary>
    public class ShellTests
    {
        [Fact]
        public void KeyFiltersAcceptNumbersAndRejectOtherCharacters()
        {
            Assert.True(AppContext.IsDecimalChar('7'));
            Assert.True(AppContext.IsDecimalChar('.'));
            Assert.True(AppContext.IsDecimalChar('\b'));
            Assert.False(AppContext.IsDecimalChar('x'));
            Assert.False(AppContext.IsDecimalChar('-'));
            Assert.True(AppContext.IsAllowedChar('-', true));
            Assert.False(AppContext.IsAllowedChar('-', false));
            Assert.True(AppContext.IsControlKey(new KeyEventArgs(Keys.Control | Keys.V)));
            Assert.False(AppContext.IsControlKey(new KeyEventArgs(Keys.V)));
        }

        [Fact]
        public void ParsersReadNumbersAndRefuseBadInput()
        {
            decimal value;
            Assert.True(AppContext.TryParseDecimal(" 42 ", out value));
            Assert.Equal(42m, value);
            Assert.True(AppContext.TryParseDecimal("-3", out value));
            Assert.Equal(-3m, value);
            Assert.False(AppContext.TryParseDecimal("4x2", out value));
            Assert.True(AppContext.TryParseNonNegative("0", out value));
            Assert.False(AppContext.TryParseNonNegative("-3", out value));
            Assert.False(AppContext.TryParseNonNegative("abc", out value));
        }

        [Fact]
        public void LicenceFileThatDoesNotVerifyGivesNoLicence()
        {
            string path = AppContext.GetLicenseFilePath();
            byte[] saved = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try
            {
                File.WriteAllBytes(path, new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16 });
                Assert.False(AppContext.GetLicense().IsValid());
                File.WriteAllText(path, "not a licence");
                File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddMinutes(1));
                Assert.False(AppContext.GetLicense().IsValid());
            }
            finally
            {
                if (saved != null)
                {
                    File.WriteAllBytes(path, saved);
                }
                else
                {
                    File.Delete(path);
                }
            }
        }

        [Fact]
        public void SettingsWithAPortOutOfRangeStayOpenOnOk()
        {
            const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;
            List<string> errors = new List<string>();
            DialogResult afterOk = DialogResult.OK;
            bool edited = true;

            MainForm previous = AppContext.GetMainWindow();
            try
            {
                using (new MainForm())
                {
                    TestSession.RunAnswering(() => edited = SettingsDialog.EditServerName(), form =>
                    {
                        if (!(form is SettingsDialog))
                        {
                            errors.Add(form.Text);
                            form.Close();
                            return true;
                        }
                        ((TextBox)typeof(SettingsDialog).GetField("txtServerPortForConnection", Private).GetValue(form)).Text = "70000";
                        form.BeginInvoke(new Action(() =>
                        {
                            ((Button)typeof(SettingsDialog).GetField("butOk", Private).GetValue(form)).PerformClick();
                            afterOk = form.DialogResult;
                            ((Button)typeof(SettingsDialog).GetField("butCancel", Private).GetValue(form)).PerformClick();
                        }));
                        return true;
                    });
                }
            }
            finally
            {
                AppContext.SetMainForm(previous);
            }

            Assert.Single(errors);
            Assert.Equal(DialogResult.None, afterOk);
            Assert.False(edited);
        }

        [Fact]
        public void NotifiedEventReachesSubscriberAndMovesDataVersion()
        {
            int receivedId = 0;
            DateTime receivedDate = DateTime.MinValue;
            ScheduleHandler handler = (id, date, previous, parent, flag) =>
            {
                receivedId = id;
                receivedDate = date;
            };
            ulong before = AppContext.GetDataVersion();
            AppContext.SubscribeSchedule(handler);
            try
            {
                AppContext.NotifyEntriesSaved(15, new DateTime(2015, 11, 17), new DateTime(2015, 11, 1), null, false);
            }
            finally
            {
                AppContext.UnsubscribeSchedule(handler);
            }
            Assert.Equal(15, receivedId);
            Assert.Equal(new DateTime(2015, 11, 17), receivedDate);
            Assert.True(AppContext.GetDataVersion() > before);
        }
    }
}
