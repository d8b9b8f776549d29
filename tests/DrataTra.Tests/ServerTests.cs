using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// The server logic in process: ServiceFacade as NetworkFacade.Initialize sets it up, down to
    /// RecordService's sessions, locks, login and broadcasts.
    /// </summary>
    public class ServerTests
    {
        private static ServiceFacade CreateFacade(string databaseFile)
        {
            DbHelper helper = new DbHelper();
            helper.SetConnectionString("Data Source=" + databaseFile);
            ServiceFacade facade = ServiceFacade.Create();
            facade.ApplyOptions(helper, 5, TimeSpan.FromMinutes(1));
            return facade;
        }

        /// <summary>
        /// Leaves a logged-in administrator session as Login and CompleteLogin leave it: registered
        /// under the account id, with its session keys and token, state In.
        /// </summary>
        private static RecordService.UserSession RegisterSession(RecordService service, int id, string login, byte[] token)
        {
            Account account = new Account();
            account.id = id;
            account.login = login;
            account.administrator = true;
            RecordService.UserSession session = new RecordService.UserSession(account);
            session.SetSendBuffer(new byte[64]);
            session.SetReceiveBuffer(token);
            session.SetAuthenticated(true);
            session.SetState(RecordService.SessionState.In);
            ConcurrentDictionary<int, RecordService.UserSession> sessions = (ConcurrentDictionary<int, RecordService.UserSession>)typeof(RecordService).GetField("sessionsById", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(service);
            sessions[id] = session;
            return session;
        }

        /// <summary>
        /// An operator's session holding the locks that SaveDocument and the payment's open leave on
        /// document 5 opened for editing.
        /// </summary>
        private static void RegisterEditorOfDocument5(RecordService service, int id, string login, byte[] token)
        {
            RecordService.UserSession editor = RegisterSession(service, id, login, token);
            editor.GetAccount().operatorRights = true;
            Assert.Null(service.AddOrGetSession(new PrimaryNotice(5), editor));
            Assert.Null(service.AddOrGetSession(new MaxSizeLimit(5), editor));
        }

        [Fact]
        public void RequestWithoutSessionGetsUserNotConnected()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));

            ScheduleState reply = facade.SendRequest22(new RawDataRecord(1, new byte[] { 1, 2, 3 }));

            Assert.Equal(ResultCode.UserNotConnected, reply.GetMode());
        }

        [Fact]
        public void LoginOnNewDatabaseReturnsTheDatabaseError()
        {
            string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf");
            try
            {
                ServiceFacade facade = CreateFacade(file);

                BinaryPayloadResponse reply = facade.ExchangeLogRequest(new KeyedBlobMessage(0, null, "user", new byte[20], false));

                Assert.Equal(ResultCode.DBAccessError, reply.GetMode());
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void LockHeldByOneSessionBlocksAnotherUntilLogout()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            RecordService service = TestSession.GetService(facade);
            byte[] firstToken = new byte[] { 1, 1, 1 };
            byte[] secondToken = new byte[] { 2, 2, 2 };
            RecordService.UserSession first = RegisterSession(service, 11, "first", firstToken);
            RecordService.UserSession second = RegisterSession(service, 12, "second", secondToken);

            Assert.Null(service.AddOrGetSession(new BoundedSaltedKey(5), first));
            DetailedEntry blocked = facade.SendStateRequest(new ConfigRequest(12, secondToken, 5));

            Assert.Equal(ResultCode.RecordBlocked, blocked.GetMode());
            Assert.True(service.ContainsSession(new BoundedSaltedKey(5), first));

            ScalarResult logout = facade.SendRequest46(new ConfigRequest3(11, firstToken, 0));

            Assert.Equal(ResultCode.Success, logout.GetMode());
            Assert.Null(service.AddOrGetSession(new BoundedSaltedKey(5), second));
        }

        [Fact]
        public void LockIsReleasedWhenTheStoreCannotBeOpened()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            RecordService service = TestSession.GetService(facade);
            byte[] token = new byte[] { 3, 3, 3 };
            Account account = RegisterSession(service, 13, "third", token).GetAccount();
            account.superUser = true;
            account.editAll = true;
            account.operatorRights = true;
            // The store answers every OpenConnection with an open-connection error.
            FieldInfo store = typeof(RecordService).GetField("session", BindingFlags.NonPublic | BindingFlags.Instance);
            store.SetValue(service, new TestSession.Answering(typeof(IReportingService), store.GetValue(service), new Dictionary<string, Func<object[], object>>
            {
                { "OpenConnection", args => new PayloadFault(DatabaseErrorCode.OpenConnectionError, null) }
            }).GetTransparentProxy());
            // Each request takes a lock before it opens its connection.
            Func<ItemBase>[] requests =
            {
                () => facade.SendRequest41(new CounterRecord(13, token, 7)),
                () => facade.ExchangeCode116(new BinaryRecord(13, token, 7)),
                () => facade.ExchangeCode112(new AmountRecord3(13, token, 7)),
                () => facade.ExchangeConfig(new Chunk(13, token, 7)),
                () => facade.ExchangeControl(new ControlRequest(13, token, 7)),
                () => facade.SendRequestCode5(new CountRecord2(13, token, 7)),
                () => facade.SendRequest31(new RangeRecord3 { revision = 13, payload = token, pinned = true, visible = true }),
                () => facade.ExchangeCommand11(new DeleteRequest2(13, token, 7)),
                () => facade.SendRequest35(new DeleteRequest { revision = 13, payload = token, recordId = 7 }),
                () => facade.ExchangeCommand69(new RawChunkBlob(13, token)),
                () => facade.ExchangeClose(new FlaggedBlobEntry(13, token, true)),
                () => facade.ExchangeCommand196(new OrdinalMessage(13, token, 7))
            };

            foreach (Func<ItemBase> request in requests)
            {
                Assert.Equal(ResultCode.DBAccessError, request().GetMode());
                Assert.False(service.HasSessions());
            }
        }

        [Fact]
        public void PostedDeletionsAreCheckedAgainstTheAllowedTables()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            RecordService service = TestSession.GetService(facade);
            byte[] token = new byte[] { 4, 4, 4 };
            RegisterEditorOfDocument5(service, 14, "fourth", token);
            int receipts = PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Receipts);
            // Document 5 holds row 8 of table 3, on the document's direction, and row 9 of table 4, on another.
            FieldInfo field = typeof(RecordService).GetField("session", BindingFlags.NonPublic | BindingFlags.Instance);
            TestSession.Answering store = new TestSession.Answering(typeof(IReportingService), field.GetValue(service), new Dictionary<string, Func<object[], object>>
            {
                { "OpenConnection", args => new PayloadFault(new ConnectionScope(null, null)) },
                { "LoadCountAndLimit", args => new PayDirectionResult3(null, receipts) },
                { "FetchProducts", args => new ProductsException(new TableDefinition3[] { new TableDefinition3(3, "three", null, null, 0, 0, receipts, null, null, null, null, null, null, false), new TableDefinition3(4, "four", null, null, 0, 0, receipts + 1, null, null, null, null, null, null, false) }) },
                { "UpdateLink", args => new ErrorResult3(new PlainMessage2()) },
                { "LoadNullableRange", args => new LineRecordResult(null, 5) },
                { "ReadVersioned", args => new RecordResult3(new DocumentHeader(false, null, 5, "P-5", DateTime.Today, false, receipts, null, null, null)) },
                { "UpdateRecord", args => new ItemResult2(new EmptyRequest()) },
                { "ClearCounter", args => new InternalFault2(DatabaseErrorCode.NoError, null) },
                { "ListEntries", args => new ListResult3(new ExtendedRecord2[] { new ExtendedRecord2(8, 3, null, "a", 0m, 0m, null, null, null, null, null, null, 0, null), new ExtendedRecord2(9, 4, null, "b", 0m, 0m, null, null, null, null, null, null, 0, null) }) },
                { "DeleteRecord", args => new InternalFailure() },
                { "CommitTransaction", args => new TableException() },
                { "RollbackTransaction", args => null },
                { "CloseConnection", args => null }
            });
            field.SetValue(service, store.GetTransparentProxy());

            Assert.Equal(ResultCode.Success, facade.SendRequest59(new DocumentPayload(14, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[] { new DeleteRequest3(8) }, 5, "doc", null, null)).GetMode());
            Assert.Equal(ResultCode.InvalidRequest, facade.SendRequest59(new DocumentPayload(14, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[] { new DeleteRequest3(9) }, 5, "doc", null, null)).GetMode());
            Assert.Equal(ResultCode.Success, facade.SendRequest37(new TableSnapshotRecord(14, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[] { new DeleteRequest3(8) }, 5, false, false, "doc", DateTime.Today, null, false)).GetMode());
            Assert.Equal(ResultCode.InvalidRequest, facade.SendRequest37(new TableSnapshotRecord(14, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[] { new DeleteRequest3(9) }, 5, false, false, "doc", DateTime.Today, null, false)).GetMode());
            Assert.Equal(2, store.Calls.Count(call => call.Key == "DeleteRecord"));
        }

        [Fact]
        public void SavesThatTheStoreRefusesPartWayEndInItsError()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            RecordService service = TestSession.GetService(facade);
            byte[] token = new byte[] { 6, 6, 6 };
            RegisterEditorOfDocument5(service, 16, "sixth", token);
            int receipts = PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Receipts);
            string refused = null;
            FieldInfo field = typeof(RecordService).GetField("session", BindingFlags.NonPublic | BindingFlags.Instance);
            field.SetValue(service, new TestSession.Answering(typeof(IReportingService), field.GetValue(service), new Dictionary<string, Func<object[], object>>
            {
                { "OpenConnection", args => new PayloadFault(new ConnectionScope(null, null)) },
                { "LoadCountAndLimit", args => new PayDirectionResult3(null, receipts) },
                { "FetchProducts", args => refused == "FetchProducts" ? new ProductsException(DatabaseErrorCode.GetDataReaderError, new Exception("refused")) : new ProductsException(new TableDefinition3[0]) },
                { "ClearCounter", args => new InternalFault2(refused == "ClearCounter" ? DatabaseErrorCode.UpdateError : DatabaseErrorCode.NoError, null) },
                { "ReadVersioned", args => new RecordResult3(new DocumentHeader(false, null, 5, "P-5", DateTime.Today, false, receipts, null, null, null)) },
                { "UpdateRecord", args => new ItemResult2(new EmptyRequest()) },
                { "UpdateLink", args => new ErrorResult3(new PlainMessage2()) },
                // An available exchange for income documents, and batch entry 3 of payment 5.
                { "LoadRecord", args => new RecordResult2(new ConnectionInfo { Flag8 = true, Flag28 = true, Text8 = "income" }) },
                { "LoadPages", args => new ListFailure(new ReportOptions2[0]) },
                { "ListDetails", args => new ItemsResult5(new BatchEntry[] { new BatchEntry { Number3 = 3 } }) },
                { "UpdatePageNumber", args => new ErrorResult2(DatabaseErrorCode.DeleteError, null) },
                { "CommitTransaction", args => new TableException() },
                { "RollbackTransaction", args => null },
                { "CloseConnection", args => null }
            }).GetTransparentProxy());

            // The allocation of entry 3, whose old row the store does not delete.
            Assert.Equal(ResultCode.DBAccessError, facade.ExchangeCommand76(new ItemListRecord(16, token, new ScheduleEntry[] { new ScheduleEntry(3, DateTime.Today, 1) }, 5)).GetMode());
            // The payment lines' save of a new title, whose counter the store does not clear.
            refused = "ClearCounter";
            Assert.Equal(ResultCode.DBAccessError, facade.SendRequest37(new TableSnapshotRecord(16, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[0], 5, false, false, "doc", DateTime.Today, null, false)).GetMode());
            // The payment lines' save, the entry post and the batch, whose products the store does not load.
            refused = "FetchProducts";
            Assert.Equal(ResultCode.DBAccessError, facade.SendRequest37(new TableSnapshotRecord(16, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[0], 5, false, false, "doc", DateTime.Today, null, false)).GetMode());
            Assert.Equal(ResultCode.DBAccessError, facade.SendRequest59(new DocumentPayload(16, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[0], 5, "doc", null, null)).GetMode());
            Assert.Equal(ResultCode.DBAccessError, facade.ExchangeOpcode85(new ListPacket(16, token, 5, new EntryRecord[0])).GetMode());
        }

        [Fact]
        public void CallsInTheCallersScopeSkipTheSessionChecks()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            RecordService service = TestSession.GetService(facade);
            ConnectionScope scope = new ConnectionScope(null, null);
            byte[] token = new byte[] { 5, 5, 5 };
            int receipts = PayDirectionConverter.ToInt(TortaRo.Common.FMAPayDirection.Receipts);
            // Record 5 without and then with a direction id; the session only names the account
            // that narrows the posted tables.
            RegisterSession(service, 15, "scope", token);
            foreach (int? directionId in new int?[] { null, 2 })
            {
                FieldInfo field = typeof(RecordService).GetField("session", BindingFlags.NonPublic | BindingFlags.Instance);
                field.SetValue(service, new TestSession.Answering(typeof(IReportingService), field.GetValue(service), new Dictionary<string, Func<object[], object>>
                {
                    { "LoadCountAndLimit", args => new PayDirectionResult3(directionId, receipts) },
                    { "UpdateLink", args => new ErrorResult3(new PlainMessage2()) },
                    { "DeleteLink", args => new TemplateDeleteError(new EmptyRow()) },
                    { "FetchProducts", args => new ProductsException(new TableDefinition3[0]) },
                    { "LoadItemsByLink", args => new ProductsException(new TableDefinition3[0]) },
                    { "ListEntries", args => new ListResult3(new ExtendedRecord2[0]) },
                    { "ReadVersioned", args => new RecordResult3(new DocumentHeader(false, null, 5, "P-5", DateTime.Today, false, receipts, null, null, null)) },
                    { "CommitTransaction", args => new TableException() }
                }).GetTransparentProxy());

                Assert.Equal(ResultCode.Success, service.SaveDocument(new BatchKey(15, token, 5, "doc", null, null), scope).GetMode());
                Assert.Equal(ResultCode.Success, service.DeleteDocument(new VersionedChunk(15, token, 5), scope).GetMode());
                Assert.False(service.HasSessions());
                Assert.Equal(ResultCode.Success, service.PostDocument(new DocumentPayload(15, token, new LineItem[0], new PaymentDetails[0], new DeleteRequest3[0], 5, "doc", null, null), scope).GetMode());
                Assert.Equal(ResultCode.Success, service.SubmitBatch(new ListPacket(15, token, 5, new EntryRecord[0]), scope).GetMode());
            }
        }

        [Fact]
        public void BroadcastFromOneSessionReachesTheOthersUserData()
        {
            ServiceFacade facade = CreateFacade(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sdf"));
            RecordService service = TestSession.GetService(facade);
            byte[] firstToken = new byte[] { 1, 1, 1 };
            byte[] secondToken = new byte[] { 2, 2, 2 };
            RegisterSession(service, 11, "first", firstToken);
            RegisterSession(service, 12, "second", secondToken);

            service.BroadcastToSessions(new AuditEntry2(EventKind.Record, ActionKind2.Edit, false, 7), 11);
            ScheduleState received = facade.SendRequest22(new RawDataRecord(12, secondToken));
            ScheduleState own = facade.SendRequest22(new RawDataRecord(11, firstToken));

            Assert.Equal(ResultCode.Success, received.GetMode());
            Assert.Single(received.GetSchedule().GetSecondaryAuditEntries());
            Assert.Empty(own.GetSchedule().GetSecondaryAuditEntries());
        }
    }
}
