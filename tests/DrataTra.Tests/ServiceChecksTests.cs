using System;
using System.Collections.Generic;
using System.Reflection;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// Jobs whose outcome rests on a value the service reads from a reply or request: the folder
    /// tree a move is checked against, the payment's listing that decides the rights, and the flag
    /// code the account definitions are locked under. In local mode; where the job reads rows, the
    /// store hands back rows built as the repository builds them.
    /// </summary>
    public class ServiceChecksTests
    {
        private const int UserId = 41;
        private static readonly byte[] Token = new byte[] { 4, 1, 5, 9 };
        private const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        [Fact]
        public void FolderMovedUnderItsOwnDescendantIsRefused()
        {
            Account account = TestSession.Administrator(UserId, "folders", Token);
            account.editAll = true;
            ServiceFacade facade = (ServiceFacade)TestSession.StartLocal(account);
            RecordService service = TestSession.GetService(facade);
            // The lock LockRecord leaves on folder 1.
            Assert.Null(service.AddOrGetSession(new ShortSaltKey(1), service.FindAuthorizedSession(UserId, Token)));
            Dictionary<string, Func<object[], object>> rows = new Dictionary<string, Func<object[], object>>
            {
                { "ReadDetailRow", args => new DetailResult2(new ReportOptions(true, "folder", 0, null, null, null, false)) },
                // Folder 1 holds folder 2, which holds folder 3 (the parent id rides in the fourth value).
                { "ReadList", args => new ListResult2(new FolderNode[] { new FolderNode(1, "one", null, null, false), new FolderNode(2, "two", 1, null, false), new FolderNode(3, "three", 2, null, false) }) }
            };
            ValueReference reply = null;

            TestSession.WithStore(rows, () => reply = facade.SendAckRequest(new ModelPacket(UserId, Token, 1, null, 3)));

            Assert.Equal(ResultCode.RecursiveDependencyFound, reply.GetMode());
        }

        [Fact]
        public void PaymentInAListingOpensOnlyWithThatListingsRight()
        {
            Account account = TestSession.Administrator(UserId, "payments", Token);
            account.incomeRights = EditMode2.Edit;
            account.expenseRights = EditMode2.Edit;
            account.slotRanges = new SlotRange[] { new SlotRange(5, EditMode2.Edit, EditMode2.Edit) };
            TestSession.StartLocal(account);
            // Payment 9 of listing 4, read as the repository builds the header.
            DocumentHeader payment = new DocumentHeader(true, null, 9, "P-9", new DateTime(2015, 11, 3), false, PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Receipts), null, 4, null);
            List<string> shown = null;

            TestSession.WithStore(new Dictionary<string, Func<object[], object>> { { "ReadVersioned", args => new RecordResult3(payment) } },
                () => shown = TestSession.RunClosingDialogs(() => Assert.False(PaymentEntryDialog.EditById(9))));

            Assert.Single(shown);
            Assert.Contains(LocalizedStrings.LocalizedString166(), shown[0]);
        }

        [Fact]
        public void AccountDefinitionsSaveUnderTheLockTakenForTheirFlag()
        {
            ServiceFacade facade = (ServiceFacade)TestSession.StartLocal(TestSession.Administrator(UserId, "definitions", Token));
            RecordService service = TestSession.GetService(facade);
            // The lock CreateRecord leaves when the allocatable definitions are loaded.
            Assert.Null(service.AddOrGetSession(new CodedFault(FlaggedBlobEntry.FlagToInt(true)), service.FindAuthorizedSession(UserId, Token)));

            ValueRecord reply = facade.ExchangeSync(new FlaggedItemsRecord(UserId, Token, new StatusRecord[] { new StatusRecord(3, null, 1, true, false) }, true));

            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
        }

        [Fact]
        public void CallsOnTheCallersScopeRunWithoutASession()
        {
            RecordService service = TestSession.GetService(TestSession.StartLocal(TestSession.Administrator(UserId, "scope", Token)));
            IReportingService store = (IReportingService)typeof(RecordService).GetField("session", Private).GetValue(service);
            ConnectionScope scope = store.OpenConnection(false).GetPayload();
            // Application 9, open and in no listing, as the repository builds the header.
            DocumentHeader application = new DocumentHeader(false, null, 9, "A-9", new DateTime(2015, 11, 3), false, PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Expenditure), null, null, null);
            List<ItemBase> replies = new List<ItemBase>();
            // Record 3 and its owner listing 4, as the repository reads them.
            Dictionary<string, Func<object[], object>> rows = new Dictionary<string, Func<object[], object>>
            {
                { "ReadVersioned", args => new RecordResult3(application) },
                { "LoadFlagRecord", args => new RowPositionFault(4, 0, false) },
                { "LoadNullableValue", args => new TableException2(4) }
            };

            TestSession.WithStore(rows, () =>
            {
                replies.Add(service.SavePayment(new FlaggedRecord3(UserId, Token, true, 9), scope));
                replies.Add(service.DeleteRecord(new DeleteRequest { revision = UserId, payload = Token, recordId = 9 }, scope));
                replies.Add(service.RemoveRecord(new DestroyRequest(UserId, Token, 3), scope));
                replies.Add(service.ChangeRecord(new ChannelRequest(UserId, Token, 3), scope));
                replies.Add(service.UpdateLockedRecord(new AlertData(UserId, Token, 3, "text", null, "label"), scope));
                replies.Add(service.AddRecord(new IndexedBlob2(UserId, Token, 3), scope));
                replies.Add(service.SaveRecord(new BinaryRecord2 { revision = UserId, payload = Token, code = 3 }, scope));
                replies.Add(service.LockAndDeleteRecord(new OptionalRecord(UserId, Token, 3, "text", null), scope));
                replies.Add(service.ArchiveRecord(new VersionedBlobRecord2(UserId, Token, 3), scope));
                replies.Add(service.ApproveRecord(new IndexedPayload(UserId, Token, 3), scope));
            });
            store.CloseConnection(scope);

            // Each call goes past the rights and lock steps to the store, which refuses the hidden
            // statement, and leaves no lock behind.
            Assert.All(replies, reply => Assert.Equal(ResultCode.DBAccessError, reply.GetMode()));
            Assert.False(service.HasSessions());
        }

        [Fact]
        public void ApplicationLockedByAnotherSessionIsNotOfferedForEdit()
        {
            ServiceFacade facade = (ServiceFacade)TestSession.StartLocal(TestSession.Administrator(UserId, "applications", Token));
            RecordService service = TestSession.GetService(facade);
            // Application 5 is open for edit in another user's session.
            RecordService.UserSession other = new RecordService.UserSession(TestSession.Administrator(UserId + 1, "other", new byte[] { 7 }));
            Assert.Null(service.AddOrGetSession(new MaxSizeLimit(5), other));
            AppointmentRecord application = new AppointmentRecord(5, "five", new DateTime(2015, 11, 3), false, 0, null, null, null, null, null, null, null);
            TableDocument reply = null;

            TestSession.WithStore(new Dictionary<string, Func<object[], object>>
            {
                { "GetPaymentRecords", args => new CollectionFailure(new AppointmentRecord[] { application }) },
                { "ListSummaries", args => new ListResult3(new ExtendedRecord2[0]) }
            }, () => reply = facade.ExchangeCatalogRequest(new CatalogRequest2 { revision = UserId, payload = Token, period = (int)TortaRo.Common.PeriodType.Month, applicationId = 1 }));

            Assert.Equal(ResultCode.Success, reply.GetMode());
            Assert.Empty(reply.GetColumns());
            Assert.True(service.ContainsSession(new MaxSizeLimit(5), other));
        }
    }
}
