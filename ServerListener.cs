using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using TortaRo;

/// <summary>
/// The server program: accepts ProtocolClient connections over TCP and answers every request
/// through ServiceFacade, the gateway the local client uses in process. A frame starting with
/// four zero bytes carries a plain opcode; otherwise its first word is the session id of an
/// AesPayloadCodec frame, or, when no session keys verify it, the opcode of a client that has not
/// switched encryption on. Replies are encrypted with the session's keys and its next sequence
/// number unless the client sends in the clear or the opcode is in the plain reply set.
/// </summary>
internal sealed class ServerListener
{
    /// <summary>
    /// The server sets no limit of its own on the number of users logged in at once.
    /// </summary>
    private const int UserLimit = int.MaxValue;

    /// <summary>
    /// How long a login may stay begun but not completed; also the period of the idle check.
    /// </summary>
    private static readonly TimeSpan IdleTimeout = TimeSpan.FromMinutes(1);

    private readonly ServiceFacade facade;

    private readonly QueryFacade queryFacade;

    private readonly TcpListener listener;

    private readonly List<TcpClient> connections = new List<TcpClient>();

    private Thread acceptThread;

    private Timer idleTimer;

    /// <summary>
    /// Opens the database file for the server's RecordService and prepares a listener on the
    /// address and port; nothing is accepted before Start.
    /// </summary>
    public ServerListener(string databaseFile, IPAddress address, int port)
    {
        DbHelper helper = new DbHelper();
        DbConnectionStringBuilder connectionString = new DbConnectionStringBuilder();
        connectionString["Data Source"] = databaseFile;
        helper.SetConnectionString(connectionString.ConnectionString);
        facade = ServiceFacade.Create();
        queryFacade = facade.GetQueryFacade();
        queryFacade.ApplyOptions(helper, UserLimit, IdleTimeout, false, databaseFile, false, false, false, false, null);
        listener = new TcpListener(address, port);
    }

    /// <summary>
    /// Runs the server on the address of the ServerName setting (127.0.0.1 unless changed), a host
    /// name resolved as the client resolves it, and the given port, and blocks until it is stopped.
    /// </summary>
    public static void Run(string databaseFile, int port)
    {
        IPAddress address = MainForm.ResolveServerName(TortaRo.Presentation.Properties.Settings.Default.ServerName);
        ServerListener server = new ServerListener(databaseFile, address, port);
        server.Start();
        server.acceptThread.Join();
    }

    /// <summary>
    /// Starts listening and accepting connections on a background thread.
    /// </summary>
    public void Start()
    {
        listener.Start();
        acceptThread = new Thread(AcceptConnections);
        acceptThread.IsBackground = true;
        acceptThread.Start();
        idleTimer = new Timer(CheckIdleSessions, null, IdleTimeout, IdleTimeout);
    }

    /// <summary>
    /// Stops listening and closes every open connection.
    /// </summary>
    public void Stop()
    {
        idleTimer.Dispose();
        listener.Stop();
        lock (connections)
        {
            foreach (TcpClient connection in connections)
            {
                connection.Close();
            }
            connections.Clear();
        }
        acceptThread.Join();
    }

    /// <summary>
    /// Returns the port listened on, the one the system chose when 0 was given.
    /// </summary>
    public int GetPort()
    {
        return ((IPEndPoint)listener.LocalEndpoint).Port;
    }

    private void CheckIdleSessions(object state)
    {
        queryFacade.ResetState();
    }

    private void AcceptConnections()
    {
        while (true)
        {
            TcpClient connection;
            try
            {
                connection = listener.AcceptTcpClient();
            }
            catch (SocketException)
            {
                return;
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            lock (connections)
            {
                connections.Add(connection);
            }
            Thread thread = new Thread(Serve);
            thread.IsBackground = true;
            thread.Start(connection);
        }
    }

    /// <summary>
    /// Answers the frames of one connection in order. A request that cannot be read or answered
    /// gets an empty reply, which the client takes as an invalid response. When the connection
    /// ends, the session it worked for ends with it.
    /// </summary>
    private void Serve(object state)
    {
        TcpClient connection = (TcpClient)state;
        int sessionId = 0;
        try
        {
            NetworkStream stream = connection.GetStream();
            while (true)
            {
                byte[] frame = Client.ReadFrame(stream);
                if (frame == null)
                {
                    break;
                }
                byte[] reply;
                try
                {
                    reply = Answer(frame, ref sessionId);
                }
                catch (Exception)
                {
                    reply = new byte[0];
                }
                Client.WriteFrame(stream, reply);
            }
        }
        catch (IOException)
        {
        }
        catch (ObjectDisposedException)
        {
        }
        finally
        {
            lock (connections)
            {
                connections.Remove(connection);
            }
            connection.Close();
            if (sessionId != 0)
            {
                queryFacade.ReleaseIndex(sessionId);
            }
        }
    }

    /// <summary>
    /// Undoes the frame's plain prefix or encryption, refuses an encrypted request whose sequence
    /// number is not the session's, answers the request and encrypts the reply where the client
    /// expects it encrypted.
    /// </summary>
    private byte[] Answer(byte[] frame, ref int sessionId)
    {
        uint first = BitConverter.ToUInt32(frame, 0);
        byte[] body = frame;
        bool encrypted = false;
        if (first == 0)
        {
            body = new byte[frame.Length - 4];
            Array.Copy(frame, 4, body, 0, body.Length);
        }
        else
        {
            SessionInfo session = queryFacade.ResolveByIndex((int)first);
            DataBlock block = null;
            if (session != null)
            {
                block = AesPayloadCodec.DecryptAndVerify(frame, session.GetEncryptionKey(), session.GetSigningKey());
            }
            if (block != null)
            {
                if (block.GetLength() != session.GetSequence())
                {
                    return new byte[0];
                }
                body = block.GetData();
                encrypted = true;
                sessionId = block.GetFlags();
            }
        }

        uint opcode = BitConverter.ToUInt32(body, 0);
        int revision;
        byte[] reply;
        using (MemoryStream input = new MemoryStream(body, 4, body.Length - 4))
        using (BinaryReader reader = new BinaryReader(input))
        using (MemoryStream output = new MemoryStream())
        using (BinaryWriter writer = new BinaryWriter(output))
        {
            revision = Dispatch(opcode, reader, writer);
            writer.Flush();
            reply = output.ToArray();
        }

        if ((encrypted || first == 0) && !ProtocolClient.CoreOpcodes.Contains(opcode))
        {
            SessionInfo session = queryFacade.ResolveNextByIndex(revision);
            if (session != null)
            {
                reply = AesPayloadCodec.EncryptAndSign(reply, session.GetEncryptionKey(), session.GetSigningKey(), revision, session.GetSequence());
                sessionId = revision;
            }
        }
        return reply;
    }

    /// <summary>
    /// Answers the request through the gateway and returns its revision (the session id).
    /// </summary>
    private static int Reply<T>(T request, BinaryWriter writer, Action<T, BinaryWriter> answer) where T : BinaryPayload2
    {
        answer(request, writer);
        return request.GetRevision();
    }

    /// <summary>
    /// Reads the request of the opcode with its static reader, calls the gateway member of the
    /// opcode and writes the reply. Opcode 0 goes to ReadClientPackage, which the in-process
    /// gateway does not offer.
    /// </summary>
    private int Dispatch(uint opcode, BinaryReader reader, BinaryWriter writer)
    {
        switch (opcode)
        {
            case 0u:
                return Reply(BlobRecord.Read(reader), writer, (request, output) => queryFacade.PrepareAje(request).WriteTo(output));
            case 1u:
                return Reply(ClientVersionRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode1(request).WriteTo(output));
            case 2u:
                return Reply(FileChunkRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode2(request).WriteTo(output));
            case 3u:
                return Reply(IndexedRecord2.Read(reader), writer, (request, output) => facade.SendRequestCode3(request).WriteTo(output));
            case 4u:
                return Reply(BinaryPacket.Deserialize(reader), writer, (request, output) => facade.SendRequestCode4(request).Write(output));
            case 5u:
                return Reply(CountRecord2.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode5(request).Serialize(output));
            case 6u:
                return Reply(CountRecord2.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode6(request).Serialize(output));
            case 7u:
                return Reply(SerializableEntry.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode7(request).Serialize(output));
            case 8u:
                return Reply(OutgoingRequest8.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode8(request).WriteTo(output));
            case 9u:
                return Reply(SequencedMessage2.Deserialize(reader), writer, (request, output) => facade.SendRequestCode9(request).Serialize(output));
            case 10u:
                return Reply(EntryListRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequestCode10(request).Save(output));
            case 11u:
                return Reply(DeleteRequest2.Read(reader), writer, (request, output) => facade.ExchangeCommand11(request).WriteTemplate(output));
            case 12u:
                return Reply(DeleteRequest2.Read(reader), writer, (request, output) => facade.ExchangeCommand12(request).Serialize(output));
            case 13u:
                return Reply(ExtendedRecord3.Read(reader), writer, (request, output) => facade.ExchangeCommand13(request).WriteTo(output));
            case 14u:
                return Reply(ContactRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand14(request).WriteTo(output));
            case 15u:
                return Reply(CountedRecord2.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand15(request).Serialize(output));
            case 16u:
                return Reply(StatusRequest.Read(reader), writer, (request, output) => facade.ExchangeCommand16(request).Serialize(output));
            case 17u:
                return Reply(IndexedRecord4.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand17(request).Serialize(output));
            case 18u:
                return Reply(CounterRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand18(request).Serialize(output));
            case 19u:
                return Reply(PrioritizedRecord2.Read(reader), writer, (request, output) => facade.ExchangeCommand19(request).Serialize(output));
            case 20u:
                return Reply(VersionedMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand20(request).Serialize(output));
            case 21u:
                return Reply(TaggedBlock.Load(reader), writer, (request, output) => facade.ExchangeCommand21(request).WriteTo(output));
            case 22u:
                return Reply(RawDataRecord.Read(reader), writer, (request, output) => facade.SendRequest22(request).WriteSchedule(output));
            case 23u:
                return Reply(PayloadRecord5.DeserializePayload(reader), writer, (request, output) => facade.SendRequest23(request).WriteTo(output));
            case 24u:
                return Reply(IndexedRecord4.Deserialize(reader), writer, (request, output) => facade.SendRequest24(request).Save(output));
            case 25u:
                return Reply(SchemaDefinition3.ReadFrom(reader), writer, (request, output) => facade.SendRequest25(request).Save(output));
            case 26u:
                return Reply(PrioritizedRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest26(request).Save(output));
            case 27u:
                return Reply(ConfigRequest4.Deserialize(reader), writer, (request, output) => facade.SendRequest27(request).Save(output));
            case 28u:
                return Reply(ConfigRequest4.Deserialize(reader), writer, (request, output) => facade.SendRequest28(request).WriteTo(output));
            case 29u:
                return Reply(ScheduleRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest29(request).Save(output));
            case 30u:
                return Reply(RecordRequest.Deserialize(reader), writer, (request, output) => facade.SendRequest30(request).Serialize(output));
            case 31u:
                return Reply(RangeRecord3.Load(reader), writer, (request, output) => facade.SendRequest31(request).Serialize(output));
            case 32u:
                return Reply(VersionedMessage.ReadFrom(reader), writer, (request, output) => facade.SendRequest32(request).Save(output));
            case 33u:
                return Reply(DatedRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest33(request).Serialize(output));
            case 34u:
                return Reply(DocumentRecord.Load(reader), writer, (request, output) => facade.SendRequest34(request).WriteTo(output));
            case 35u:
                return Reply(DeleteRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequest35(request).WriteTo(output));
            case 36u:
                return Reply(PrioritizedRecord2.Read(reader), writer, (request, output) => facade.SendRequest36(request).WriteTo(output));
            case 37u:
                return Reply(TableSnapshotRecord.ReadFrom(reader), writer, (request, output) => facade.SendRequest37(request).Save(output));
            case 38u:
                return Reply(PrioritizedRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest38(request).Save(output));
            case 39u:
                return Reply(FlaggedPayload.Read(reader), writer, (request, output) => facade.SendRequest39(request).WriteTo(output));
            case 40u:
                return Reply(PlainDataRecord.FromReader(reader), writer, (request, output) => facade.SendRequest40(request).WriteTo(output));
            case 41u:
                return Reply(CounterRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest41(request).Serialize(output));
            case 42u:
                return Reply(CatalogItemData.ReadFrom(reader), writer, (request, output) => facade.SendRequest42(request).WriteTo(output));
            case 43u:
                return Reply(PageDocument.ReadFrom(reader), writer, (request, output) => facade.SendRequest43(request).WriteTo(output));
            case 44u:
                return Reply(CodePacket.Deserialize(reader), writer, (request, output) => facade.SendRequest44(request).WriteTo(output));
            case 45u:
                return Reply(NamedRecord2.ReadFrom(reader), writer, (request, output) => facade.SendRequest45(request).WriteTo(output));
            case 46u:
                return Reply(ConfigRequest3.ReadFrom(reader), writer, (request, output) => facade.SendRequest46(request).WriteTo(output));
            case 47u:
                return Reply(BlobRecord4.Read(reader), writer, (request, output) => facade.SendRequest47(request).Write(output));
            case 48u:
                return Reply(BalanceRequest.Deserialize(reader), writer, (request, output) => facade.SendRequest48(request).Serialize(output));
            case 49u:
                return Reply(StatusRecord2.Deserialize(reader), writer, (request, output) => facade.SendRequest49(request).WriteTo(output));
            case 50u:
                return Reply(OffsetRecord2.ReadFrom(reader), writer, (request, output) => facade.SendRequest50(request).WriteEntries(output));
            case 51u:
                return Reply(DateRecord.Read(reader), writer, (request, output) => facade.SendRequest51(request).Save(output));
            case 52u:
                return Reply(PositionedPayload.ReadFrom(reader), writer, (request, output) => facade.SendRequest52(request).Serialize(output));
            case 53u:
                return Reply(CodedRecord.Read(reader), writer, (request, output) => facade.SendRequest53(request).Write(output));
            case 54u:
                return Reply(IndexedRecord.Load(reader), writer, (request, output) => facade.SendRequest54(request).Save(output));
            case 55u:
                return Reply(ConfigRequest4.Deserialize(reader), writer, (request, output) => facade.SendRequest55(request).WriteTo(output));
            case 56u:
                return Reply(BatchAltRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequest56(request).Save(output));
            case 57u:
                return Reply(ExtendedDataRecord.FromReader(reader), writer, (request, output) => facade.SendRequest57(request).Save(output));
            case 58u:
                return Reply(LookupRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequest58(request).WriteTable(output));
            case 59u:
                return Reply(DocumentPayload.Deserialize(reader), writer, (request, output) => facade.SendRequest59(request).Save(output));
            case 60u:
                return Reply(FlagRecord2.Deserialize(reader), writer, (request, output) => facade.SendRequest60(request).WriteTo(output));
            case 61u:
                return Reply(FileRequest2.Read(reader), writer, (request, output) => facade.SendRequest61(request).WriteTo(output));
            case 62u:
                return Reply(AccessCheckRequest.ReadFrom(reader), writer, (request, output) => facade.SendAccessCheckRequest(request).Save(output));
            case 63u:
                return Reply(ReportLayoutRecord.ReadLayoutRecord(reader), writer, (request, output) => facade.SendReportLayoutRequest(request).Save(output));
            case 64u:
                return Reply(ListRequest3.ReadFrom(reader), writer, (request, output) => facade.SendSegmentationRequest(request).Serialize(output));
            case 65u:
                return Reply(PeriodSnapshot.Read(reader), writer, (request, output) => facade.SendPeriodSnapshotRequest(request).Serialize(output));
            case 66u:
                return Reply(CommandRequest66.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand66(request).Serialize(output));
            case 67u:
                return Reply(FlaggedRecord2.Read(reader), writer, (request, output) => facade.ExchangeCommand67(request).Write(output));
            case 68u:
                return Reply(ReportSnapshot.Load(reader), writer, (request, output) => facade.ExchangeCommand68(request).Serialize(output));
            case 69u:
                return Reply(RawChunkBlob.Load(reader), writer, (request, output) => facade.ExchangeCommand69(request).Save(output));
            case 70u:
                return Reply(RawChunkBlob.Load(reader), writer, (request, output) => facade.ExchangeCommand70(request).Serialize(output));
            case 71u:
                return Reply(SaveRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand71(request).Serialize(output));
            case 72u:
                return Reply(PayloadEnvelope.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand72(request).Serialize(output));
            case 73u:
                return Reply(LayoutPacket.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand73(request).Serialize(output));
            case 74u:
                return Reply(BlobRecord3.Load(reader), writer, (request, output) => facade.ExchangeCommand74(request).Serialize(output));
            case 75u:
                return Reply(BatchPayload.Read(reader), writer, (request, output) => facade.ExchangeCommand75(request).WriteTo(output));
            case 76u:
                return Reply(ItemListRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand76(request).Write(output));
            case 77u:
                return Reply(LockRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode77(request).WriteTo(output));
            case 78u:
                return Reply(LockRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode78(request).WriteTo(output));
            case 79u:
                return Reply(PayloadRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode79(request).Serialize(output));
            case 80u:
                return Reply(PayloadRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode80(request).Serialize(output));
            case 81u:
                return Reply(PayloadRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode81(request).Serialize(output));
            case 82u:
                return Reply(PayloadRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode82(request).WriteTo(output));
            case 83u:
                return Reply(PayloadRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode83(request).WriteTo(output));
            case 84u:
                return Reply(DatedBlob.Load(reader), writer, (request, output) => facade.ExchangeOpcode84(request).Serialize(output));
            case 85u:
                return Reply(ListPacket.Deserialize(reader), writer, (request, output) => facade.ExchangeOpcode85(request).WriteTo(output));
            case 86u:
                return Reply(FlagPayload.Load(reader), writer, (request, output) => facade.ExchangeOpcode86(request).Save(output));
            case 87u:
                return Reply(DataRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode87(request).WriteTo(output));
            case 88u:
                return Reply(KindRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeHandshake(request).WriteTo(output));
            case 89u:
                return Reply(ItemRecord3.Read(reader), writer, (request, output) => facade.ExchangeStatus(request).Serialize(output));
            case 90u:
                return Reply(ListRequest4.ReadFrom(reader), writer, (request, output) => facade.ExchangeList(request).Serialize(output));
            case 91u:
                return Reply(ListRequest4.ReadFrom(reader), writer, (request, output) => facade.ExchangeItem(request).Serialize(output));
            case 92u:
                return Reply(PayloadRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeToken(request).Serialize(output));
            case 93u:
                return Reply(FlaggedBlobEntry.Deserialize(reader), writer, (request, output) => facade.ExchangeClose(request).Serialize(output));
            case 94u:
                return Reply(FlaggedRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeReset(request).Serialize(output));
            case 95u:
                return Reply(FlaggedItemsRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeSync(request).SaveTo(output));
            case 96u:
                return Reply(FlaggedRecord3.Deserialize(reader), writer, (request, output) => facade.ExchangePing(request).Save(output));
            case 97u:
                return Reply(SizedMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeQuery(request).Serialize(output));
            case 98u:
                return Reply(PayloadRecord6.Deserialize(reader), writer, (request, output) => facade.ExchangeUpdate(request).Serialize(output));
            case 99u:
                return Reply(VersionedRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeOutgoingRequest(request).WriteData(output));
            case 100u:
                return Reply(BalanceRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeControlRequest(request).WriteTo(output));
            case 101u:
                return Reply(ReportSnapshot.Load(reader), writer, (request, output) => facade.ExchangeProfileRequest(request).Serialize(output));
            case 102u:
                return Reply(SelectionRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeSyncRequest(request).Serialize(output));
            case 103u:
                return Reply(CatalogRequest2.Deserialize(reader), writer, (request, output) => facade.ExchangeCatalogRequest(request).Serialize(output));
            case 104u:
                return Reply(SelectionRequestRecord.FromReader(reader), writer, (request, output) => facade.ExchangeConfigRequest(request).Serialize(output));
            case 105u:
                return Reply(TransferRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeTransferRequest(request).Write(output));
            case 106u:
                return Reply(DetailedRecord2.Read(reader), writer, (request, output) => facade.ExchangeHeartbeatRequest(request).SaveTo(output));
            case 107u:
                return Reply(KeyedBlobMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeLogRequest(request).Serialize(output));
            case 108u:
                return Reply(AuthRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeAuthRequest(request).Serialize(output));
            case 109u:
                return Reply(PayloadRecord2.Deserialize(reader), writer, (request, output) => facade.ExchangeStatusRequest(request).WriteTo(output));
            case 110u:
                return Reply(SegmentedPayload.ReadFrom(reader), writer, (request, output) => facade.ExchangeCode110(request).Serialize(output));
            case 111u:
                return Reply(PayloadRecord5.DeserializePayload(reader), writer, (request, output) => facade.ExchangeCode111(request).WriteTo(output));
            case 112u:
                return Reply(AmountRecord3.ReadFrom(reader), writer, (request, output) => facade.ExchangeCode112(request).Write(output));
            case 113u:
                return Reply(AmountRecord3.ReadFrom(reader), writer, (request, output) => facade.ExchangeCode113(request).Serialize(output));
            case 114u:
                return Reply(RecordEntry3.Load(reader), writer, (request, output) => facade.ExchangeCode114(request).Write(output));
            case 115u:
                return Reply(FileRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeCode115(request).Serialize(output));
            case 116u:
                return Reply(BinaryRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCode116(request).Serialize(output));
            case 117u:
                return Reply(ByteArrayRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCode117(request).Write(output));
            case 118u:
                return Reply(BlobRecord2.Read(reader), writer, (request, output) => facade.ExchangeCode118(request).Serialize(output));
            case 119u:
                return Reply(BlobRecord2.Read(reader), writer, (request, output) => facade.ExchangeCode119(request).Serialize(output));
            case 120u:
                return Reply(ExtendedRecordPacket.Deserialize(reader), writer, (request, output) => facade.ExchangeCode120(request).Serialize(output));
            case 121u:
                return Reply(ExtendedBlobRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangePing121(request).Serialize(output));
            case 122u:
                return Reply(FlaggedPayload2.Load(reader), writer, (request, output) => facade.ExchangeStatus122(request).Serialize(output));
            case 123u:
                return Reply(BinaryBlob.Read(reader), writer, (request, output) => facade.ExchangeConfig123(request).Write(output));
            case 124u:
                return Reply(EntryQuery.ReadFrom(reader), writer, (request, output) => facade.ExchangeQuery124(request).WriteTo(output));
            case 125u:
                return Reply(EntryQuery.ReadFrom(reader), writer, (request, output) => facade.ExchangeFetch125(request).Serialize(output));
            case 126u:
                return Reply(DetailedBlob.Read(reader), writer, (request, output) => facade.ExchangeUpdate126(request).Write(output));
            case 127u:
                return Reply(InsertEntryRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeList127(request).Serialize(output));
            case 128u:
                return Reply(IndexedBlob3.ReadFrom(reader), writer, (request, output) => facade.ExchangeDelete128(request).Write(output));
            case 129u:
                return Reply(BlobRecord5.ReadBlob(reader), writer, (request, output) => facade.ExchangeSync129(request).Serialize(output));
            case 130u:
                return Reply(IndexedBlobRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeCount130(request).WriteTo(output));
            case 131u:
                return Reply(IndexedBlobRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeFetchAlt131(request).Serialize(output));
            case 132u:
                return Reply(SerializedRecord.Read(reader), writer, (request, output) => facade.ExchangeConfigure(request).WriteTo(output));
            case 133u:
                return Reply(CatalogRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeCatalog(request).Write(output));
            case 134u:
                return Reply(TaggedBlob2.Deserialize(reader), writer, (request, output) => facade.ExchangeSession(request).Serialize(output));
            case 135u:
                return Reply(DataBlockRecord.FromReader(reader), writer, (request, output) => facade.ExchangeDeviceInfo(request).Serialize(output));
            case 136u:
                return Reply(Chunk.Load(reader), writer, (request, output) => facade.ExchangeConfig(request).Serialize(output));
            case 137u:
                return Reply(Chunk.Load(reader), writer, (request, output) => facade.ExchangeStatus(request).Serialize(output));
            case 138u:
                return Reply(ProfileRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeProfile(request).Serialize(output));
            case 139u:
                return Reply(AddRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeTelemetry(request).WriteTo(output));
            case 140u:
                return Reply(ChannelRequest2.ReadFrom(reader), writer, (request, output) => facade.ExchangeChannel(request).Write(output));
            case 141u:
                return Reply(ChunkBlob.Load(reader), writer, (request, output) => facade.ExchangeFirmware(request).WriteTo(output));
            case 142u:
                return Reply(NumberedRecord.Load(reader), writer, (request, output) => facade.ExchangeFrame142(request).Write(output));
            case 143u:
                return Reply(NumberedRecord.Load(reader), writer, (request, output) => facade.ExchangeFrame143(request).Serialize(output));
            case 144u:
                return Reply(ExportRecord.Read(reader), writer, (request, output) => facade.ExchangeExport144(request).WriteNamedRecord(output));
            case 145u:
                return Reply(FileRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeStatus145(request).WriteTo(output));
            case 146u:
                return Reply(SerializedChunk.ReadFrom(reader), writer, (request, output) => facade.ExchangeConfig146(request).WriteTo(output));
            case 147u:
                return Reply(PayloadRecord3.Read(reader), writer, (request, output) => facade.ExchangeProbe147(request).WriteTree(output));
            case 148u:
                return Reply(BinaryBlobItem.ReadFrom(reader), writer, (request, output) => facade.ExchangeScan148(request).WriteTo(output));
            case 149u:
                return Reply(BinaryBlobItem.ReadFrom(reader), writer, (request, output) => facade.ExchangeScan149(request).Serialize(output));
            case 150u:
                return Reply(ReadRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeRead150(request).WriteState(output));
            case 151u:
                return Reply(IdentityInsertRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeWrite151(request).WriteTo(output));
            case 152u:
                return Reply(ListRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeList152(request).WriteTo(output));
            case 153u:
                return Reply(ByteBlobRecord.ReadBlob(reader), writer, (request, output) => facade.ExchangeReset153(request).WriteView(output));
            case 154u:
                return Reply(IndexedChunkBlob.Load(reader), writer, (request, output) => facade.ExchangeConfig(request).WriteTo(output));
            case 155u:
                return Reply(IndexedChunkBlob.Load(reader), writer, (request, output) => facade.ExchangeStatus(request).Serialize(output));
            case 156u:
                return Reply(LogRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeLog(request).Serialize(output));
            case 157u:
                return Reply(ExtendedRecord5.Read(reader), writer, (request, output) => facade.ExchangeFirmware(request).Serialize(output));
            case 158u:
                return Reply(IndexedPayload2.ReadFrom(reader), writer, (request, output) => facade.ExchangeCalibration(request).WriteTo(output));
            case 159u:
                return Reply(BinaryBlob2.ReadBlob(reader), writer, (request, output) => facade.ExchangeBinaryBlob(request).WriteTo(output));
            case 160u:
                return Reply(ControlRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeControl(request).Write(output));
            case 161u:
                return Reply(ControlRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeControlStatus(request).Serialize(output));
            case 162u:
                return Reply(TimedRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeScan(request).WriteTo(output));
            case 163u:
                return Reply(InsertRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeTransfer(request).WriteRecord(output));
            case 164u:
                return Reply(SavedRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeReset(request).WriteTo(output));
            case 165u:
                return Reply(RecordListRequest.Deserialize(reader), writer, (request, output) => facade.Exchange165(request).Serialize(output));
            case 166u:
                return Reply(RecordIdRequest.Deserialize(reader), writer, (request, output) => facade.Exchange166(request).Serialize(output));
            case 167u:
                return Reply(RecordIdRequest.Deserialize(reader), writer, (request, output) => facade.Exchange167(request).Serialize(output));
            case 168u:
                return Reply(ModifyRequest.Deserialize(reader), writer, (request, output) => facade.Exchange168(request).Write(output));
            case 169u:
                return Reply(AddRequest2.Deserialize(reader), writer, (request, output) => facade.Exchange169(request).Serialize(output));
            case 170u:
                return Reply(RemoveRequest.Read(reader), writer, (request, output) => facade.Exchange170(request).Serialize(output));
            case 171u:
                return Reply(RangeMessage.Deserialize(reader), writer, (request, output) => facade.Exchange171(request).Save(output));
            case 172u:
                return Reply(VersionedBlobRecord.Read(reader), writer, (request, output) => facade.Exchange172(request).Serialize(output));
            case 173u:
                return Reply(VersionedBlobRecord.Read(reader), writer, (request, output) => facade.Exchange173(request).Serialize(output));
            case 174u:
                return Reply(NullableLabelRecord.ReadFrom(reader), writer, (request, output) => facade.Exchange174(request).Serialize(output));
            case 175u:
                return Reply(CreateRequest2.Deserialize(reader), writer, (request, output) => facade.Exchange175(request).Serialize(output));
            case 176u:
                return Reply(DestroyRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeStatus176(request).WriteTo(output));
            case 177u:
                return Reply(FlaggedAmountRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeDevice177(request).Serialize(output));
            case 178u:
                return Reply(ChannelRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeChannel178(request).Serialize(output));
            case 179u:
                return Reply(ChannelRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeConfig179(request).Serialize(output));
            case 180u:
                return Reply(AlertData.Deserialize(reader), writer, (request, output) => facade.ExchangeAlert180(request).Serialize(output));
            case 181u:
                return Reply(ScheduledRecordPacket.Deserialize(reader), writer, (request, output) => facade.ExchangePower181(request).Serialize(output));
            case 182u:
                return Reply(IndexedBlob2.ReadIndexedBlob(reader), writer, (request, output) => facade.ExchangeNetwork182(request).WriteTo(output));
            case 183u:
                return Reply(PriorityMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeDiagnostic183(request).Serialize(output));
            case 184u:
                return Reply(BinaryRecord2.Deserialize(reader), writer, (request, output) => facade.ExchangeConfig184(request).Write(output));
            case 185u:
                return Reply(BinaryRecord2.Deserialize(reader), writer, (request, output) => facade.ExchangeConfigReply185(request).Serialize(output));
            case 186u:
                return Reply(OptionalRecord.Load(reader), writer, (request, output) => facade.ExchangeBinding186(request).Serialize(output));
            case 187u:
                return Reply(PackedRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand187(request).WriteTo(output));
            case 188u:
                return Reply(VersionedBlobRecord2.ReadBinary(reader), writer, (request, output) => facade.ExchangeCommand188(request).Serialize(output));
            case 189u:
                return Reply(LimitedRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand189(request).Serialize(output));
            case 190u:
                return Reply(IndexedPayload.Load(reader), writer, (request, output) => facade.ExchangeCommand190(request).Serialize(output));
            case 191u:
                return Reply(IndexedPayload.Load(reader), writer, (request, output) => facade.ExchangeCommand191(request).Serialize(output));
            case 192u:
                return Reply(BatchKey.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand192(request).Serialize(output));
            case 193u:
                return Reply(DetailedRecord4.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand193(request).Serialize(output));
            case 194u:
                return Reply(VersionedChunk.Read(reader), writer, (request, output) => facade.ExchangeCommand194(request).Serialize(output));
            case 195u:
                return Reply(SelectableRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeCommand195(request).Serialize(output));
            case 196u:
                return Reply(OrdinalMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand196(request).Serialize(output));
            case 197u:
                return Reply(OrdinalMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeCommand197(request).Serialize(output));
            case 198u:
                return Reply(ModelPacket.Deserialize(reader), writer, (request, output) => facade.SendAckRequest(request).Write(output));
            case 199u:
                return Reply(NamedBlobEntry.Deserialize(reader), writer, (request, output) => facade.SendQueryRequest(request).Serialize(output));
            case 200u:
                return Reply(ListRequest2.Deserialize(reader), writer, (request, output) => facade.SendListRequest(request).Serialize(output));
            case 201u:
                return Reply(FlaggedRecord2.Read(reader), writer, (request, output) => facade.SendItemRequest(request).Write(output));
            case 202u:
                return Reply(SequencedRecord.Deserialize(reader), writer, (request, output) => facade.SendRecordRequest(request).Serialize(output));
            case 203u:
                return Reply(SequencedRecord.Deserialize(reader), writer, (request, output) => facade.SendRecordSummaryRequest(request).Serialize(output));
            case 204u:
                return Reply(TransferRequest3.Deserialize(reader), writer, (request, output) => facade.SendTransferRequest(request).WriteTo(output));
            case 205u:
                return Reply(ConfigRequest2.Deserialize(reader), writer, (request, output) => facade.SendConfigRequest(request).WriteTo(output));
            case 206u:
                return Reply(ChunkRecord.ReadFrom(reader), writer, (request, output) => facade.SendSyncRequest(request).Save(output));
            case 207u:
                return Reply(BaseMessage.ReadFrom(reader), writer, (request, output) => facade.SendControlRequest(request).Write(output));
            case 208u:
                return Reply(ConfigRequest.Deserialize(reader), writer, (request, output) => facade.SendStateRequest(request).WriteTo(output));
            case 209u:
                return Reply(ConfigRequest.Deserialize(reader), writer, (request, output) => facade.SendRequest209(request).Serialize(output));
            case 210u:
                return Reply(ConditionalUpdateRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequest210(request).WriteTo(output));
            case 211u:
                return Reply(InsertKeyRequest.ReadFrom(reader), writer, (request, output) => facade.SendRequest211(request).Write(output));
            case 212u:
                return Reply(OffsetRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest212(request).WriteTo(output));
            case 213u:
                return Reply(BytePayload.ReadFrom(reader), writer, (request, output) => facade.SendRequest213(request).Serialize(output));
            case 214u:
                return Reply(SequencedMessage.ReadFrom(reader), writer, (request, output) => facade.SendRequest214(request).Serialize(output));
            case 215u:
                return Reply(SequencedMessage.ReadFrom(reader), writer, (request, output) => facade.SendRequest215(request).Serialize(output));
            case 216u:
                return Reply(StoredRecord.Deserialize(reader), writer, (request, output) => facade.SendRequest216(request).Write(output));
            case 217u:
                return Reply(LabelledRecord.Read(reader), writer, (request, output) => facade.SendRequest217(request).Write(output));
            case 218u:
                return Reply(SizedChunkBlob.Load(reader), writer, (request, output) => facade.SendRequest218(request).Save(output));
            case 219u:
                return Reply(ValueBlob.ReadBlob(reader), writer, (request, output) => facade.SendRequest219(request).Save(output));
            case 220u:
                return Reply(IndexedBlob.Read(reader), writer, (request, output) => facade.ExchangeOpcode220(request).Write(output));
            case 221u:
                return Reply(IndexedBlob.Read(reader), writer, (request, output) => facade.ExchangeOpcode221(request).Serialize(output));
            case 222u:
                return Reply(CountedNamedMessage.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode222(request).Write(output));
            case 223u:
                return Reply(NamedAmountRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode223(request).Write(output));
            case 224u:
                return Reply(TaggedBlob.Read(reader), writer, (request, output) => facade.ExchangeOpcode224(request).WriteTo(output));
            case 225u:
                return Reply(BinaryPayloadPacket.Deserialize(reader), writer, (request, output) => facade.ExchangeOpcode225(request).WriteSchema(output));
            case 226u:
                return Reply(VersionedRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeOpcode226(request).WriteData(output));
            case 227u:
                return Reply(VersionedRecord.Deserialize(reader), writer, (request, output) => facade.ExchangeOpcode227(request).Serialize(output));
            case 228u:
                return Reply(ExtendedPayload.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode228(request).WriteTo(output));
            case 229u:
                return Reply(DetailedRecord3.Deserialize(reader), writer, (request, output) => facade.ExchangeOpcode229(request).WriteTo(output));
            case 230u:
                return Reply(DiagnosticsCommand.ReadFrom(reader), writer, (request, output) => facade.ExchangeOpcode230(request).Write(output));
            case 231u:
                return Reply(OutboundRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeOutboundRequestToTableResult(request).Serialize(output));
            case 232u:
                return Reply(BinaryPayload.Load(reader), writer, (request, output) => facade.ExchangeBinaryPayloadToRecordEntry(request).Write(output));
            case 233u:
                return Reply(BinaryPayload.Load(reader), writer, (request, output) => facade.ExchangeBinaryPayloadToKeyedTextEntry(request).Serialize(output));
            case 234u:
                return Reply(IndexedRecord5.ReadFrom(reader), writer, (request, output) => facade.ExchangeIndexedRecord5ToSerializedDetailRecord(request).Write(output));
            case 235u:
                return Reply(TransferRequest2.ReadFrom(reader), writer, (request, output) => facade.ExchangeTransferGroup(request).Serialize(output));
            case 236u:
                return Reply(CountedRecord.ReadFrom(reader), writer, (request, output) => facade.ExchangeCountedRecordToOwnedLabelMessage(request).WriteTo(output));
            case 237u:
                return Reply(LedgerRequest.ReadFrom(reader), writer, (request, output) => facade.ExchangeLedgerRequestToCompositeTypeDefinition(request).Serialize(output));
            case 238u:
                return Reply(BalanceRequest.Deserialize(reader), writer, (request, output) => facade.ExchangeBalanceRequestToDetailRecord4(request).WriteTo(output));
            default:
                throw new InvalidDataException();
        }
    }
}
