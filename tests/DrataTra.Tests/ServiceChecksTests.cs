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
                { "LoadNullableValue", args => new TableException2(4) },
                // Record 3 at row 4, empty lists and groups, catalog item 3, and payment form 1 under
                // direction 4 and form 2 under none.
                { "LoadFlagRecordById", args => new RowPositionFault(4, 0, false) },
                { "SearchRecords", args => args[0] is DataBlockRecord ? (object)new FmaGroupResponse(new CategoryNode3[0]) : args[0] is int ? (object)new ListResult3(new ExtendedRecord2[0]) : store.SearchRecords((RangeMessage)args[0], scope) },
                { "LoadEntriesByDirectory", args => new FmaViewFault(new ItemRecord2[0]) },
                { "LoadEntriesByLink", args => new FmaViewFault(new ItemRecord2[0]) },
                { "LoadEntriesInRange", args => new FmaViewFault(new ItemRecord2[0]) },
                { "LoadItemsByParent", args => new ProductsException(new TableDefinition3[0]) },
                { "LoadItemsByLink", args => new ProductsException(new TableDefinition3[0]) },
                { "ListByRange", args => new ProductsException(new TableDefinition3[0]) },
                { "FetchProducts", args => new ProductsException(new TableDefinition3[0]) },
                { "SearchByDateRange", args => new ListResult3(new ExtendedRecord2[0]) },
                { "ListEntries", args => new ListResult3(new ExtendedRecord2[0]) },
                { "CheckEntriesInRange", args => new FlagResult2(false) },
                { "LoadSettings", args => new CodeErrorResult(-1, string.Empty) },
                { "ReadSummary", args => new ErrorResponse(new QueryRequest2()) },
                { "ReadCsvImport", args => new CsvImportResponse(new ColumnDefinition2()) },
                { "LoadCountAndLimit", args => new PayDirectionResult3((int)args[0] == 1 ? 4 : (int?)null, PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Expenditure)) },
                { "ReadList", args => new ListResult2(new FolderNode[0]) },
                { "ReadRecords", args => new TableReportResult(new ProfileEntry[0]) },
                // An open, empty November 2015 and an empty chart of accounts.
                { "HasRecord", args => args[0] is PrioritizedRecord ? (object)new ExistsResult(false) : store.HasRecord((int)args[0], scope) },
                { "SumAmounts", args => new BalanceResult(new AmountRecord[0], 0m) },
                { "LoadPaymentSummariesByYear", args => new ItemsErrorException(new PaymentSummary[0]) },
                { "SelectDetailedList", args => new AccountListException(new ItemDetails[0]) },
                { "FetchCategory", args => new CategoryResult(new ReportNode[0]) }
            };
            List<ItemBase> read = new List<ItemBase>();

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
                replies.Add(service.GetRelatedItems(new ExtendedDataRecord(UserId, Token, 1, 1, 4, false), scope));
                replies.Add(service.UpdateRecord(new IndexedRecord5(UserId, Token, 3, "text", null), scope));
                replies.Add(service.UpdateRecordField(new TransferRequest(UserId, Token, 3, "text", null, "text", 1, "text", "text", "text", "text", default(CodePage), "text", null), scope));
                replies.Add(service.DeleteRecordItem(new IndexedRecord2(UserId, Token, 3), scope));
                replies.Add(service.SavePayment(new ScheduleRecord(UserId, Token, 1, 1, 0, false), scope));
                replies.Add(service.ReadPayment(new IndexedRecord(UserId, Token, 1, 1, 4, false), scope));
                replies.Add(service.UpdatePayment(new SchemaDefinition3(UserId, Token, new AddedRecord[0], new PaymentEntry[0], new RowCursor[0], 4, 0, 1, 1, false, false, false, null, "text", null, "text"), scope));
                replies.Add(service.ProcessBatch(new CodedRecord(UserId, Token, 1, 1, 9, new int[] { 5 }), scope));
                replies.Add(service.SavePayment(new TableSnapshotRecord(UserId, Token, new LineItem[0], new DrataTra.PaymentDetails[0], new DeleteRequest3[0], 9, false, false, "A-9", new DateTime(2015, 11, 3), null, false), scope));
                replies.Add(service.LoadPayment(new VersionedMessage(UserId, Token, 9), scope));
                replies.Add(service.CreateRecord(new DatedRecord(UserId, Token, 9, "text", new DateTime(2015, 11, 3), null), scope));
                replies.Add(service.StartEdit(new VersionedBlobRecord(UserId, Token, 3), scope));
                replies.Add(service.ApplyEdit(new NullableLabelRecord { revision = UserId, payload = Token, index = 3 }, scope));
                read.Add(service.OpenDocument(new IndexedRecord4(UserId, Token, 4, 0, 1, 1, false, false, null), scope));
                read.Add(service.GetBalanceReport(new TaggedBlock(UserId, Token, 2015, 11, false, false, false), scope));
                read.Add(service.GetDocumentInfo(new LookupRequest(UserId, Token, 3, false), scope));
                read.Add(service.FetchRecord(new BinaryPayload(UserId, Token, 3), scope));
                read.Add(service.FetchRecordSummary(new BalanceRequest(UserId, Token, 3), scope));
                read.Add(service.LoadPaymentForm(new FileRequest2(UserId, Token, 1), scope));
                read.Add(service.LoadPaymentForm(new FileRequest2(UserId, Token, 2), scope));
                read.Add(service.FetchRecords(new FlaggedRecord2(UserId, Token), scope));
                replies.Add(service.SaveDocument(new FlagRecord2(UserId, Token, 1, false), scope));
                replies.Add(service.SavePeriodDocument(new PrioritizedRecord2(UserId, Token, 9, false, false), scope));
            });
            store.CloseConnection(scope);

            // Each call goes past the rights and lock steps to the store, which refuses the hidden
            // statement, and leaves no lock behind.
            Assert.All(replies, reply => Assert.Equal(ResultCode.DBAccessError, reply.GetMode()));
            // Where every read is answered, the call succeeds.
            Assert.All(read, reply => Assert.Equal(ResultCode.Success, reply.GetMode()));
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

        [Fact]
        public void TransferWhoseChargeMoveFailsInTheStoreIsNotReportedAsDone()
        {
            ServiceFacade facade = (ServiceFacade)TestSession.StartLocal(TestSession.Administrator(UserId, "transfer", Token));
            RecordService service = TestSession.GetService(facade);
            RecordService.UserSession user = service.FindAuthorizedSession(UserId, Token);
            // The target application 9 and the source 5, held as the page selection's load leaves them.
            Assert.Null(service.AddOrGetSession(new MaxSizeLimit(9), user));
            Assert.Null(service.AddOrGetSession(new MaxSizeLimit(5), user));
            DocumentHeader application = new DocumentHeader(false, null, 9, "A-9", new DateTime(2015, 11, 3), false, PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Expenditure), null, null, null);
            KeyedTextValue reply = null;

            TestSession.WithStore(new Dictionary<string, Func<object[], object>>
            {
                { "ReadVersioned", args => new RecordResult3(application) },
                // Source 5 holds charge 7, whose move the store refuses.
                { "ListSummaries", args => new ListResult3(new ExtendedRecord2[] { new ExtendedRecord2(7, 3, null, "a", 0m, 0m, null, null, null, null, null, null, 0, null) }) },
                { "UpdateRecordStatus", args => new InternalFailure(DatabaseErrorCode.UpdateError, new Exception("refused")) }
            }, () => reply = DelegateBridge.ConvertSelectionRequestRecordToKeyedTextValue(new SelectionRequestRecord(UserId, Token, new int[] { 5 }, new IndexPair[] { new IndexPair(5, 7) }, 9)));

            Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
        }
    }
}
