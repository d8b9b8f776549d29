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
    /// The entry, payment and payment register screens opened from their start in local mode: each
    /// load goes through DelegateBridge and the wait dialog to RecordService and comes back with the
    /// database's error for its hidden SQL, which the screen shows. The column importers read lines
    /// the tests write.
    /// </summary>
    public class EntriesTests
    {
        private const int UserId = 31;
        private const int ListingId = 4;
        private static readonly byte[] Token = new byte[] { 2, 7, 1, 8, 2 };

        /// <summary>
        /// An administrator who may edit the test listing, logged in in local mode. Returns the
        /// service facade local mode talks to.
        /// </summary>
        private static object StartLocalSession()
        {
            Account account = TestSession.Administrator(UserId, "entries", Token);
            account.slotRanges = new SlotRange[] { new SlotRange(ListingId, EditMode2.Edit, EditMode2.Edit) };
            return TestSession.StartLocal(account);
        }

        /// <summary>
        /// An import profile with the code in field 1, the price in field 2, the quantity in field
        /// 3 and the note in field 4, fields separated by ';' and no header line.
        /// </summary>
        private static DetailRecord Profile()
        {
            return new DetailRecord(true, "profile", 0, null, null, null, null, 1, ";", null, null, null, CodePage.UTF8,
                1, 0, 2, 3, 0, 0, 0, 0, 0, 0, 4, null, 0, false);
        }

        private static List<ColumnImporter> Columns(DetailRecord profile)
        {
            return new List<ColumnImporter>
            {
                new IdColumnImporter(profile.GetWidth(), profile),
                new TextColumnImporter(profile.GetDepth(), profile),
                new NumberColumnImporter(profile.GetOffset(), profile),
                new NoteColumnImporter(profile.GetEnd(), profile)
            };
        }

        [Fact]
        public void ColumnImportersReadAGoodLine()
        {
            DetailRecord profile = Profile();

            List<OrderLine> lines = EntryForm.ParseEntries("\"A-17\";\"12\";\"4\";\"paid\"\r\n", profile, Columns(profile), 4);

            Assert.Single(lines);
            Assert.Equal("A-17", lines[0].Code);
            Assert.Equal(12m, lines[0].Price);
            Assert.Equal(4m, lines[0].Quantity);
            Assert.Equal(48m, lines[0].Total);
            Assert.Equal("paid", lines[0].Note);
        }

        [Fact]
        public void LineWithTooFewFieldsIsRejected()
        {
            DetailRecord profile = Profile();
            List<OrderLine> lines = new List<OrderLine>();

            List<string> shown = TestSession.RunClosingDialogs(() => lines = EntryForm.ParseEntries("\"A-17\";\"12\";\"4\";\"paid\"\r\n\"A-18\";\"5\"\r\n", profile, Columns(profile), 4));

            Assert.Null(lines);
            Assert.Single(shown);
            Assert.Contains(UiText.FileLineFieldsCount(), shown[0]);
        }

        [Fact]
        public void ImportAsksForTheDocumentTypeAndLoadsItsSettings()
        {
            StartLocalSession();
            TableSchema profiles = new TableSchema(ResultCode.Success, null, new ValidatedValue[] { new ValidatedValue(7, "bank", null, null, null, false) }, new HierarchyNode[0]);
            List<OrderLine> lines = new List<OrderLine>();
            List<string> shown = null;

            TestSession.WithGateway(new Dictionary<string, Func<object[], object>> { { "ExchangeOpcode225", args => profiles } }, () => shown = TestSession.RunClosingDialogs(() => lines = EntryForm.ImportEntriesFromFile(null, null), form =>
            {
                if (!(form is ProfilePicker))
                {
                    return null;
                }
                RecordGrid grid = (RecordGrid)typeof(CatalogPickerForm).GetField("Grid", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                grid.SetCurrentCell(grid.GetRootRows()[0].GetCells()[0]);
                return DialogResult.OK;
            }));

            ExtendedRecord settings = DelegateBridge.ConvertVersionedRecordToExtendedRecordAlt(new VersionedRecord(UserId, Token, 7));
            Assert.Null(lines);
            Assert.Equal(ResultCode.DBAccessError, settings.GetMode());
            Assert.Equal(2, shown.Count);
            Assert.Contains(UiText.ProfilePickerTitle(), shown[0]);
            Assert.Contains(settings.GetDescription(), shown[1]);
        }

        [Fact]
        public void EntryDocumentsLoadComeBackWithTheDatabaseError()
        {
            StartLocalSession();
            AppointmentRecord record = new AppointmentRecord(9, "document", new DateTime(2015, 11, 3), false, 0, null, null, null, null, null, null, null);

            List<string> queue = TestSession.RunClosingDialogs(EntryForm.openCurrentDocument);
            List<string> document = TestSession.RunClosingDialogs(() => EntryForm.openDocument(new OpenRequest(record, true, null)));

            EntryListResponse documents = DelegateBridge.ConvertSizedMessageToEntryListResponse(new SizedMessage(UserId, Token, 0, int.MaxValue));
            RecordSnapshot snapshot = DelegateBridge.ConvertPrioritizedRecord2ToRecordSnapshot(new PrioritizedRecord2(UserId, Token, 9, true, false));
            Assert.Equal(ResultCode.DBAccessError, documents.GetMode());
            Assert.Equal(ResultCode.DBAccessError, snapshot.GetMode());
            Assert.Single(queue);
            Assert.Contains(documents.GetDescription(), queue[0]);
            Assert.Single(document);
            Assert.Contains(snapshot.GetDescription(), document[0]);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is EntryForm);
        }

        [Fact]
        public void EntryPickersLoadComeBackWithTheDatabaseError()
        {
            StartLocalSession();
            bool accepted = true;
            bool confirmed = true;

            List<string> categories = TestSession.RunClosingDialogs(() => CategoryLookup.SelectItem(null, null, out accepted));
            List<string> agreements = TestSession.RunClosingDialogs(() => RecordPicker.Pick(null, null, out confirmed, null, null));

            Assert.False(accepted);
            Assert.False(confirmed);
            Assert.Single(categories);
            Assert.Single(agreements);
        }

        [Fact]
        public void PaymentScreensLoadComeBackWithTheDatabaseError()
        {
            StartLocalSession();
            bool edited = true;
            bool allocated = true;
            DocumentHeader header = new DocumentHeader(true, null, 9, "9", new DateTime(2015, 11, 3), false, 1, null, null, null);

            List<string> payment = TestSession.RunClosingDialogs(() => edited = PaymentEntryDialog.EditById(9));
            List<string> allocation = TestSession.RunClosingDialogs(() => allocated = PaymentAllocationForm.TryEditSelection(header, new ExtendedRecord2[0]));

            GroupNode2 reply = DelegateBridge.ConvertVersionedMessageToGroupNode2(new VersionedMessage(UserId, Token, 9));
            Assert.False(edited);
            Assert.False(allocated);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Single(payment);
            Assert.Contains(reply.GetDescription(), payment[0]);
            Assert.Single(allocation);
        }

        [Fact]
        public void NewPaymentOfAUserWhoMayEditOneSideOnlyGetsThatSidesDirection()
        {
            // The server's list need not follow the directions' ids.
            PayDirection[] directions = { new PayDirection(1, "expenditure"), new PayDirection(0, "receipts") };
            foreach (bool incomeOnly in new[] { true, false })
            {
                Account account = TestSession.Administrator(UserId, "entries", Token);
                account.incomeRights = incomeOnly ? EditMode2.Edit : EditMode2.View;
                account.expenseRights = incomeOnly ? EditMode2.None : EditMode2.Edit;
                TestSession.StartLocal(account);
                ComboBox combo = null;
                object picked = null;
                int paymentId;

                TestSession.WithGateway(new Dictionary<string, Func<object[], object>> { { "SendRequest32", args => new GroupNode2(ResultCode.Success, null, null, directions) } }, () => TestSession.RunAnswering(() => PaymentEntryDialog.PickNewDate(out paymentId), form =>
                {
                    if (!(form is PaymentEntryDialog))
                    {
                        return false;
                    }
                    combo = (ComboBox)typeof(PaymentEntryDialog).GetField("directionComboBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    picked = combo.SelectedItem;
                    form.Close();
                    return true;
                }));

                Assert.Same(directions[incomeOnly ? 1 : 0], picked);
                Assert.False(combo.Enabled);
            }
        }

        [Fact]
        public void PaymentRegisterScreensLoadComeBackWithTheDatabaseError()
        {
            StartLocalSession();
            Listing listing = new Listing(ListingId, "listing", null, null, null, null, null, null, true);
            PageRecord page = new PageRecord(3, "page", null, null, null, null, true);
            SearchCriteria2 picked = new SearchCriteria2();
            ExtendedRecord2[] pages = new ExtendedRecord2[0];

            List<string> registers = TestSession.RunClosingDialogs(() => picked = TreeSelectionDialog.ShowAndPick());
            List<string> categories = TestSession.RunClosingDialogs(() => ItemPickerForm.ShowSingleton(listing, page, false));
            List<string> open = TestSession.RunClosingDialogs(() => pages = PageSelectionForm.SelectPages(1, "document", 9, new DateTime(2015, 11, 3)));
            bool saved = true;
            List<string> record = TestSession.RunClosingDialogs(() => saved = RecordEditForm.ShowEditDialogById(5, listing, page, false));

            TableDefinition4 reply = DelegateBridge.ConvertByteArrayRecordToTableDefinition4(new ByteArrayRecord(UserId, Token));
            Assert.Null(picked);
            Assert.Null(pages);
            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            Assert.Single(registers);
            Assert.Contains(reply.GetDescription(), registers[0]);
            Assert.Single(categories);
            Assert.Single(open);
            Assert.False(saved);
            Assert.Single(record);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), form => form is ItemPickerForm);
        }
    }
}
