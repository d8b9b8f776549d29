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
        public void SettingsReplyCarriesEveryValueTheRepositoryPutsIn()
        {
            // Opcode 69: the settings the repository builds, a distinct value for each argument.
            ConstructorInfo constructor = typeof(ConnectionInfo).GetConstructors().Single(c => c.GetParameters().Length > 0);
            ConnectionInfo settings = (ConnectionInfo)constructor.Invoke(constructor.GetParameters()
                .Select((p, i) => p.ParameterType == typeof(int) ? i : p.ParameterType == typeof(bool) ? (object)(i % 3 == 0) : p.Name).ToArray());
            ValueDeclaration reply = new ValueDeclaration(ResultCode.Success, null, settings, new ReportOptions2[0]);

            ConnectionInfo read = RoundTrip(reply.Save, ValueDeclaration.Load).GetOptions();

            foreach (MethodInfo getter in typeof(ConnectionInfo).GetMethods().Where(m => m.DeclaringType == typeof(ConnectionInfo) && m.GetParameters().Length == 0))
            {
                Assert.Equal(getter.Invoke(settings, null), getter.Invoke(read, null));
            }
        }

        [Fact]
        public void RecordRepliesCarryEveryValueTheRepositoryPutsIn()
        {
            // Each record as the repository builds it, a distinct value for each argument, through the reply that
            // carries it in server mode; every field comes back.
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

        private static T Build<T>()
        {
            ConstructorInfo constructor = typeof(T).GetConstructors().Single(c => c.GetParameters().Length > 0);
            return (T)constructor.Invoke(constructor.GetParameters()
                .Select((p, i) => p.ParameterType == typeof(bool) ? (object)(i % 3 == 0) : p.ParameterType == typeof(string) ? p.Name : (object)(i + 1)).ToArray());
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
