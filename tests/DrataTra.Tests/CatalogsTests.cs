using System;
using System.Collections.Generic;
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
        /// Local mode with a logged-in administrator who may edit all (the folder catalog asks for
        /// that even of administrators).
        /// </summary>
        private static void StartLocalSession()
        {
            Account account = TestSession.Administrator(UserId, "catalogs", Token);
            account.editAll = true;
            TestSession.StartLocal(account);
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
            MainForm previous = AppContext.GetMainWindow();
            try
            {
                using (MainForm main = new MainForm())
                {
                    ToolStripMenuItem catalogs = (ToolStripMenuItem)typeof(MainForm).GetField("catalogsMenu", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
                    Assert.NotEmpty(catalogs.DropDownItems);
                    foreach (ToolStripItem entry in catalogs.DropDownItems)
                    {
                        List<string> shown = TestSession.RunClosingDialogs(() => entry.PerformClick());

                        Assert.True(shown.Count == 1 && shown[0].Contains(databaseError), entry.Text + ": " + string.Join(" | ", shown));
                        Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is CatalogPickerForm);
                    }
                }
            }
            finally
            {
                // The main window made here is gone: later windows take back the one before it.
                AppContext.SetMainForm(previous);
            }
        }

        /// <summary>
        /// A list window whose first load fails is disposed unshown, so its FormClosed handler never
        /// runs: the listener its constructor added must be gone again.
        /// </summary>
        [Fact]
        public void ListWindowWhoseFirstLoadFailsLeavesNoListenerBehind()
        {
            StartLocalSession();
            FieldInfo[] handlers = { typeof(AppContext).GetField("entryHandlers", BindingFlags.NonPublic | BindingFlags.Static), typeof(AppContext).GetField("messageHandlers", BindingFlags.NonPublic | BindingFlags.Static) };
            Action[] opens = { BudgetTemplateListForm.ShowOrFocus, FmaSearchForm.ShowForm, ContractorForm.ShowForm, DrataTra.ItemListForm.Show, FmaListForm.OpenOrActivate, ItemSelectorForm2.ShowSingleton, SelectionGridForm.Show, ItemSelectionForm.ShowOrActivate, ItemSelectorForm.ShowOrActivate, LookupService.ShowForm, PageTreeForm.OpenPageList, SegmentListForm.ShowOrActivate, ProjectBrowserForm.ShowInstance, ItemBrowserForm.ShowForm, TemplatePickerForm.OpenSingleton, () => ItemPickerForm.ShowSingleton(new Listing(), new PageRecord(), false) };
            foreach (Action open in opens)
            {
                object[] before = handlers.Select(field => field.GetValue(null)).ToArray();

                List<string> shown = TestSession.RunClosingDialogs(open);

                Assert.Single(shown);
                Assert.Equal(before, handlers.Select(field => field.GetValue(null)));
            }
        }

        [Fact]
        public void ImportFileAsksForTheImportFormatWhoseLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            CompositeTypeDefinition reply = DelegateBridge.ConvertLedgerRequestToCompositeTypeDefinition(new LedgerRequest(UserId, Token, CatalogKind.Contractors));
            bool imported = true;

            List<string> shown = TestSession.RunClosingDialogs(() => imported = ImportDialog.ImportFile(CatalogKind.Contractors));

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

            List<string> shown = TestSession.RunClosingDialogs(() => ItemSelectionForm3.ShowSelection(CatalogKind.Pages, true));

            Assert.Single(shown);
            Assert.Contains(databaseError, shown[0]);
        }

        [Fact]
        public void LinkCopySelectionWhoseLoadFailsReleasesTheCatalogLock()
        {
            StartLocalSession();
            string databaseError = DelegateBridge.ConvertPayloadRecord3ToRecordTable(new PayloadRecord3(UserId, Token)).GetDescription();

            List<string> shown = TestSession.RunClosingDialogs(() =>
            {
                ItemSelectionForm3.ShowSelection(CatalogKind.Fma, false);
                ItemSelectionForm3.ShowSelection(CatalogKind.Fma, false);
            });

            Assert.Equal(2, shown.Count);
            Assert.All(shown, text => Assert.Contains(databaseError, text));
        }

        [Fact]
        public void RecordCardLoadComesBackWithTheDatabaseError()
        {
            StartLocalSession();
            DetailRecord4 reply = DelegateBridge.ConvertBalanceRequestToDetailRecord4Alt(new BalanceRequest(UserId, Token, 5));
            bool saved = true;

            List<string> shown = TestSession.RunClosingDialogs(() => saved = RecordEditorForm2.PromptEditOfKind(5, CatalogKind.Contractors));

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

            /// <summary>
            /// Makes the row of the item with the given id the current one, as a click on it does,
            /// and confirms with OK.
            /// </summary>
            public void ChooseAndConfirm(int id)
            {
                SelectRowById(id, false);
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

            TestSession.RunAnswering(() => chosen = FormatPicker.Pick(7, out picked), form =>
            {
                FormatPicker picker = form as FormatPicker;
                if (picker == null)
                {
                    return false;
                }
                picker.ChooseAndConfirm(8);
                return true;
            });

            Assert.True(picked);
            Assert.Equal("second", ((RecordEntry2)chosen).GetTitle());
        }
    }
}
