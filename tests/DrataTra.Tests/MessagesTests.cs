using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Xunit;

namespace DrataTra.Tests
{
    /// <summary>
    /// Requests, replies and broadcasts written by their own writer and read back by their static reader.
    /// </summary>
    public class MessagesTests
    {
        private static T RoundTrip<T>(Action<BinaryWriter> write, Func<BinaryReader, T> read)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (BinaryWriter writer = new BinaryWriter(stream, System.Text.Encoding.UTF8, true))
                {
                    write(writer);
                }
                stream.Position = 0;
                using (BinaryReader reader = new BinaryReader(stream))
                {
                    T result = read(reader);
                    Assert.Equal(stream.Length, stream.Position);
                    return result;
                }
            }
        }

        [Fact]
        public void RequestsAndRepliesReadBackEqual()
        {
            // Opcode 2: file chunk request and its data reply.
            FileChunkRequest chunk = new FileChunkRequest("client.dll", 65536L);
            FileChunkRequest chunkRead = RoundTrip(chunk.WriteTo, FileChunkRequest.ReadFrom);
            Assert.Equal("client.dll", chunkRead.GetFileName());
            Assert.Equal(65536L, chunkRead.GetOffset());

            DataResponse data = new DataResponse(ResultCode.Success, null, new byte[] { 1, 2, 3 });
            DataResponse dataRead = RoundTrip(data.WriteTo, DataResponse.ReadFrom);
            Assert.Equal(new byte[] { 1, 2, 3 }, dataRead.GetData());
            Assert.Equal(ResultCode.Success, dataRead.GetMode());
            Assert.Null(dataRead.GetDescription());

            // Opcode 27: a session request (own fields, then revision and token).
            ConfigRequest4 period = new ConfigRequest4(7, new byte[] { 9, 8 }, 3, 2024, true);
            ConfigRequest4 periodRead = RoundTrip(period.Serialize, ConfigRequest4.Deserialize);
            Assert.Equal(3, periodRead.GetMonth());
            Assert.Equal(2024, periodRead.GetYear());
            Assert.True(periodRead.GetIsWholeYear());
            Assert.Equal(7, periodRead.GetRevision());
            Assert.Equal(new byte[] { 9, 8 }, periodRead.GetPayload());

            // Opcode 68: an error reply keeps its code and description.
            ExchangeReply68 reply = new ExchangeReply68(ResultCode.RecordBlocked, "#-1", -1);
            ExchangeReply68 replyRead = RoundTrip(reply.Serialize, ExchangeReply68.Deserialize);
            Assert.Equal(ResultCode.RecordBlocked, replyRead.GetMode());
            Assert.Equal("#-1", replyRead.GetDescription());
        }

        [Fact]
        public void BroadcastsTravelInScheduleState()
        {
            ScheduleData schedule = new ScheduleData();
            schedule.SetSecondaryAuditEntries(new AuditEntry2[] { new AuditEntry2(EventKind.Budget, ActionKind2.Update, true, 12) });
            schedule.SetFlagItems(new FlagItem[] { new FlagItem(EventKind.Agreement, ActionKind2.Delete, false, 5, 40) });
            ScheduleState state = new ScheduleState(ResultCode.Success, null, schedule);

            ScheduleState read = RoundTrip(state.WriteSchedule, ScheduleState.ReadSchedule);
            AuditEntry2 entry = read.GetSchedule().GetSecondaryAuditEntries()[0];
            Assert.Equal(EventKind.Budget, entry.GetKind());
            Assert.Equal(RecordKind.AuditEntry2, entry.GetRecordKind());
            FlagItem item = read.GetSchedule().GetFlagItems()[0];
            Assert.Equal(EventKind.Agreement, item.GetKind());
            Assert.Equal(40, item.GetId());
            Assert.False(item.GetIsDeleted());
        }

        [Fact]
        public void FolderTreesCarryTheFoldersAndColumnsTheRepositoryReads()
        {
            // The item catalog (TableDefinition2), the linked records tree (HierarchyTable) and the report package: a folder and its column as the repository builds them.
            Folder folder = new Folder(3, "folder", 1, "path", "comment");
            ColumnDefinition column = new ColumnDefinition(7, "column", 3, "folderName", "caption", "notes");
            column.SetSource(folder);
            folder.SetColumns(new[] { column });
            folder.SetChildren(new Folder[0]);

            Folder[] read =
            {
                RoundTrip(new TableDefinition2(ResultCode.Success, null, new ColumnDefinition[0], new[] { folder }).Save, TableDefinition2.Load).GetIndexDefinitions()[0],
                RoundTrip(new HierarchyTable(ResultCode.Success, null, new[] { folder }).Write, HierarchyTable.Read).GetRows()[0],
                RoundTrip(new ReportPackage(ResultCode.Success, null, null, null, null, null, null, null, null, null, null, null, null, null, null, null, new[] { folder }).Save, ReportPackage.Load).GetHierarchies()[0],
            };

            foreach (Folder f in read)
            {
                Assert.Equal(new object[] { 3, "folder", 1, 0 }, new object[] { f.GetId(), f.GetName(), f.GetParentId(), f.GetSubFolders().Length });
                ColumnDefinition c = (ColumnDefinition)f.GetColumns().Single();
                Assert.Equal(new object[] { 7, "column", 3, "folderName", "caption", "notes" }, new object[] { c.GetId(), c.GetName(), c.GetFolderId(), c.GetFolderName(), c.GetDescription(), c.GetNotes() });
                Assert.Same(f, c.GetSource());
            }
        }

        [Fact]
        public void PageGroupReplyCarriesTheGroupTheRepositoryReads()
        {
            // The page group opened for editing (DetailedEntry): the values PageGroupEditDialog reads.
            ColumnSpec read = RoundTrip(new DetailedEntry(ResultCode.Success, null, new ColumnSpec(true, "type", 5, "name", 2, "description")).WriteTo, DetailedEntry.Read).GetDetail();

            Assert.Equal(new object[] { true, "type", 5, "name", 2, "description" }, new object[] { read.Nullable, read.Type, read.Ordinal, read.Name, read.DefaultValue, read.Description });
        }

        [Fact]
        public void RecordRepliesCarryEveryValueTheRepositoryPutsIn()
        {
            // Each record as the repository builds it, a distinct value for each argument, through the reply that
            // carries it in server mode; every field comes back.
            ConnectionInfo settings = Build<ConnectionInfo>();
            AssertSameFields(settings, RoundTrip(new ValueDeclaration(ResultCode.Success, null, settings, new ReportOptions2[0]).Save, ValueDeclaration.Load).GetOptions());
            DisplayOptions options = Build<DisplayOptions>();
            AssertSameFields(options, RoundTrip(new OptionsPacket(ResultCode.Success, null, options).Serialize, OptionsPacket.Deserialize).GetOptions());
            DetailedItemRecord item = Build<DetailedItemRecord>();
            AssertSameFields(item, RoundTrip(new FieldSetResult(ResultCode.Success, null, item, null).Write, FieldSetResult.Read).GetFieldSet());
            ComplexInfo fmaGroup = Build<ComplexInfo>();
            AssertSameFields(fmaGroup, RoundTrip(new ComplexResult(ResultCode.Success, null, fmaGroup).Serialize, ComplexResult.Deserialize).GetDetails());
            DetailRecord3 category = Build<DetailRecord3>();
            AssertSameFields(category, RoundTrip(new DetailResponse(ResultCode.Success, null, category).Serialize, DetailResponse.Deserialize).GetDetails());
            DetailBlock payGroup = Build<DetailBlock>();
            AssertSameFields(payGroup, RoundTrip(new ParameterItem(ResultCode.Success, null, payGroup).Write, ParameterItem.Read).GetDetails());
            CacheNode group = Build<CacheNode>();
            AssertSameFields(group, RoundTrip(new TableResult(ResultCode.Success, null, new CacheNode[] { group }).Serialize, TableResult.Deserialize).GetItems()[0]);
            RefTarget target = Build<RefTarget>();
            AssertSameFields(target, RoundTrip(new RefItem(ResultCode.Success, null, target).WriteTo, RefItem.ReadFrom).GetTarget());
            OptionInsertedId inserted = Build<OptionInsertedId>();
            AssertSameFields(inserted, RoundTrip(new ReferenceRecord2(ResultCode.Success, null, inserted).Serialize, ReferenceRecord2.Deserialize).Reference());
        }

        [Fact]
        public void ImportBatchCarriesEveryValueTheRepositoryAndTheRescheduleSet()
        {
            // The import task ApplyAllocations sends: entries as the repository builds them, with the new date
            // and ordinal set, written by BatchPayload.
            BatchEntry entry = Build<BatchEntry>();
            entry.SetDate(new DateTime(2021, 6, 30));
            entry.SetOrdinal(99);
            BatchPayload batch = new BatchPayload(-1, null, new BatchEntry[] { entry }, true);

            BatchEntry read = RoundTrip(batch.WriteTo, BatchPayload.Read).GetEntries()[0];

            Assert.Equal(1, read.GetScheduleId());
            AssertSameFields(entry, read);
        }

        /// <summary>
        /// T through its constructor with values, a distinct value for each argument.
        /// </summary>
        private static T Build<T>()
        {
            ConstructorInfo constructor = typeof(T).GetConstructors().Single(c => c.GetParameters().Length > 0);
            return (T)constructor.Invoke(constructor.GetParameters().Select((p, i) =>
                p.ParameterType == typeof(DateTime) ? new DateTime(2020, 1, 1).AddDays(i) : p.ParameterType == typeof(bool) ? (object)(i % 3 == 0)
                : p.ParameterType == typeof(decimal) ? i + 0.5m : p.ParameterType == typeof(string) ? p.Name : (object)(i + 1)).ToArray());
        }

        private static void AssertSameFields<T>(T sent, T read)
        {
            foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                Assert.Equal(field.GetValue(sent), field.GetValue(read));
            }
        }
    }
}
