using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The catalog screens in local mode: the list windows opened from the main menu, the import of
    /// a file into a catalog, the link/copy selection and the record card each send their request
    /// through DelegateBridge to RecordService and come back with the database's error for the
    /// hidden SQL, which the screen shows. Also the key checks of the import and the picker mode of
    /// the catalog windows.
    /// </summary>
    public class CatalogsTests
    {
        private const int UserId = 31;
        private static readonly byte[] Token = new byte[] { 2, 7, 1, 8, 2 };

        /// <summary>
        /// Local mode as MainForm.Shell sets it up on a new database file, with a logged-in
        /// administrator in AppContext and registered in RecordService as login leaves it.
        /// </summary>
        private static void StartLocalSession()
        {
            DbHelper helper = new DbHelper();
            helper.SetConnectionString("Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            DelegateBridge.SetDelay(helper, 5, TimeSpan.FromMinutes(1));
            object network = typeof(DelegateBridge).GetField("facade", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object facade = typeof(NetworkFacade).GetField("theDriver", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(network);
            object query = typeof(ServiceFacade).GetField("queryFacade", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(facade);
            RecordService service = (RecordService)typeof(QueryFacade).GetField("service", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(query);

            Account account = new Account();
            account.id = UserId;
            account.login = "catalogs";
            account.administrator = true;
            account.ownerId = Token;
            RecordService.UserSession session = new RecordService.UserSession(account);
            session.SetSendBuffer(new byte[64]);
            session.SetReceiveBuffer(Token);
            session.SetAuthenticated(true);
            session.SetState(RecordService.SessionState.In);
            ConcurrentDictionary<int, RecordService.UserSession> sessions = (ConcurrentDictionary<int, RecordService.UserSession>)typeof(RecordService).GetField("sessionsById", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            sessions[UserId] = session;
            AppContext.SetSession(account);
        }

        /// <summary>
        /// Runs the action while a timer answers each modal window it opens except the wait dialog:
        /// answer handles the window when it is given and returns true, otherwise the window is
        /// cancelled. Returns the texts of the windows cancelled.
        /// </summary>
        private static List<string> RunClosingDialogs(Action action, Func<Form, bool> answer = null)
        {
            List<string> shown = new List<string>();
            Timer timer = new Timer();
            timer.Interval = 200;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (!form.Modal || form is BusyForm)
                    {
                        continue;
                    }
                    if (answer != null && answer(form))
                    {
                        continue;
                    }
                    shown.Add(DescribeDialog(form));
                    form.DialogResult = DialogResult.Cancel;
                    form.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Stop();
                timer.Dispose();
            }
            return shown;
        }

        /// <summary>
        /// The window's title and every string it holds (a message box keeps its text in a field).
        /// </summary>
        private static string DescribeDialog(Form form)
        {
            List<string> texts = new List<string>();
            texts.Add(form.Text);
            for (Type type = form.GetType(); type != typeof(Form); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    if (field.FieldType == typeof(string) && field.GetValue(form) != null)
                    {
                        texts.Add((string)field.GetValue(form));
                    }
                }
            }
            return string.Join("\n", texts);
        }

        [Fact]
        public void LicenseKeyValidatorRejectsAnEmptyValueAndAWrongLength()
        {
            Assert.Equal(UiText.NumberFormatError(), LicenseKeyValidator.ValidateNumber(""));
            Assert.Equal(UiText.NumberFormatError(), LicenseKeyValidator.ValidateNumber("77070838"));
            Assert.Equal(string.Format(UiText.ExactLengthError(), UiText.NineCharacterRefCaption(), 9), LicenseKeyValidator.ValidateNineCharacterRef(""));
            Assert.Equal(string.Format(UiText.ExactLengthError(), UiText.NineCharacterRefCaption(), 9), LicenseKeyValidator.ValidateOptionalNineCharacterRef("04452522"));
            Assert.Equal(string.Format(UiText.ExactLengthError(), UiText.TwentyCharacterCodeCaption(), 20), LicenseKeyValidator.ValidateOptionalTwentyCharacterCode("4070281003800000"));
            Assert.Null(LicenseKeyValidator.ValidateOptionalNineCharacterRef(""));
        }

        [Fact]
        public void EachCatalogMenuEntryOpensItsWindowWhoseLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            string databaseError = DelegateBridge.ConvertPayloadRecord3ToRecordTable(new PayloadRecord3(UserId, Token)).GetDescription();
            using (MainForm main = new MainForm())
            {
                ToolStripMenuItem catalogs = (ToolStripMenuItem)typeof(MainForm).GetField("catalogsMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                Assert.NotEmpty(catalogs.DropDownItems);
                foreach (ToolStripItem entry in catalogs.DropDownItems)
                {
                    List<string> shown = RunClosingDialogs(() => entry.PerformClick());

                    Assert.Single(shown);
                    Assert.Contains(databaseError, shown[0]);
                    Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is CatalogPickerForm);
                }
            }
        }

        [Fact]
        public void ImportFileAsksForTheImportFormatWhoseLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            CompositeTypeDefinition reply = DelegateBridge.ConvertLedgerRequestToCompositeTypeDefinition(new LedgerRequest(UserId, Token, CatalogKind.Contractors));
            bool imported = true;

            List<string> shown = RunClosingDialogs(() => imported = ImportDialog.ImportFile(CatalogKind.Contractors));

            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.False(imported);
            Assert.Single(shown);
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        [Fact]
        public void LinkCopySelectionLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            string databaseError = DelegateBridge.ConvertPayloadRecord3ToRecordTable(new PayloadRecord3(UserId, Token)).GetDescription();

            List<string> shown = RunClosingDialogs(() => ItemSelectionForm3.ShowSelection(CatalogKind.Pages, true));

            Assert.Single(shown);
            Assert.Contains(databaseError, shown[0]);
        }

        [Fact]
        public void RecordCardLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            DetailRecord4 reply = DelegateBridge.ConvertBalanceRequestToDetailRecord4Alt(new BalanceRequest(UserId, Token, 5));
            bool saved = true;

            List<string> shown = RunClosingDialogs(() => saved = RecordEditorForm2.PromptEditOfKind(5, CatalogKind.Contractors));

            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.False(saved);
            Assert.Single(shown);
            Assert.Contains(reply.GetDescription(), shown[0]);
        }

        /// <summary>
        /// A catalog window over two import formats in one group, to pick from.
        /// </summary>
        private sealed class FormatPicker : CatalogPickerForm
        {
            private FormatPicker(CatalogPickerForm.FormMode mode) : base(mode)
            {
                Grid.Columns.Add(new NameColumn());
            }

            protected override bool LoadItems()
            {
                Grid.GetRootRows().Clear();
                TreeGridRow group = Grid.GetRootRows().AddTextRow("group");
                group.Tag = new CacheNode(1, "group", null, null, true);
                foreach (RecordEntry2 entry in new[] { new RecordEntry2(7, "first", 1, null, null, false), new RecordEntry2(8, "second", 1, null, null, false) })
                {
                    TreeGridRow row = group.GetChildRows().AddTextRow(entry.GetTitle());
                    row.Tag = entry;
                }
                return true;
            }

            public void ClickOk()
            {
                OkButton.PerformClick();
            }

            public static StatefulRecordBase Pick(int? selectedId, out bool picked)
            {
                return CatalogPickerForm.PickItem(mode => new FormatPicker(mode), selectedId, out picked);
            }
        }

        [Fact]
        public void PickerModeReturnsTheChosenRow()
        {
            StartLocalSession();
            bool picked = false;
            StatefulRecordBase chosen = null;

            List<string> shown = RunClosingDialogs(() => chosen = FormatPicker.Pick(8, out picked), form =>
            {
                FormatPicker picker = form as FormatPicker;
                if (picker == null)
                {
                    return false;
                }
                picker.ClickOk();
                return true;
            });

            Assert.Empty(shown);
            Assert.True(picked);
            Assert.Equal("second", ((RecordEntry2)chosen).GetTitle());
        }
    }
}
