/*
 * ServiceFacade exposes one method per request type and hands each typed request to a matching
 * method on one QueryFacade instance, which it creates on first use. The queryFacade field is the
 * only state, and every request except SendRequestCode0 reaches it through GetQueryFacade.
 * ApplyOptions goes through that same accessor, so the options it sets land on the instance that
 * later requests use, whether ApplyOptions is called first or after some requests. SetKeys,
 * SetEncryptionEnabled and Connect take their arguments and do nothing with them. No request
 * method checks its argument or catches an exception, so nulls and errors pass between caller and
 * facade unchanged.
 */
using System;

using System.Windows.Forms;

/// <summary>
/// Implements IQueryGateway with no logic of its own. Every request method passes its argument
/// straight to the QueryFacade and returns that result unchanged, so any validation, storage or
/// error reporting happens there. The one exception is SendRequestCode0, which answers
/// without reaching the facade.
/// </summary>
sealed class ServiceFacade: IQueryGateway
{
    
    /// <summary>
    /// Starts as null and is filled in by GetQueryFacade on first use. Read it only through that
    /// method, because direct reads before any request has been made will see null.
    /// </summary>
    private QueryFacade queryFacade;
    
    /// <summary>
    /// The constructor does no work, so building an instance does not create the query handler.
    /// That cost is paid on the first request or on ApplyOptions.
    /// </summary>
    public ServiceFacade()
    {
    }
    
    /// <summary>
    /// Several requests come in pairs that share one request type. One member of the pair calls a
    /// Resolve method and the other calls the matching Prepare method, which returns a
    /// KeyedTextEntry. Both of them go to the same facade instance.
    /// </summary>
    public StructRecord ExchangeCode112(AmountRecord3 request)
    {
        // This is the Resolve side of the AmountRecord3 pair, and ExchangeCode113 sends the same
        // type to PrepareKs. No null check is made, so a null request reaches ResolveAmountRecord3
        // as is. Nothing here catches exceptions, so any exception it throws goes straight to the
        // caller.
        return this.GetQueryFacade().ResolveAmountRecord3(request);
    }
    
    public TableRecord ExchangeCode111(PayloadRecord5 request)
    {
        // The facade is fetched again on every call and never held in a local. Whichever request
        // comes first builds the instance, and this call reuses it. A request of this type can
        // therefore arrive first without any setup step.
        return this.GetQueryFacade().ResolvePayloadRecord5(request);
    }
    
    public KeyedTextEntry ExchangeCode113(AmountRecord3 request)
    {
        // PrepareKs and ResolveAmountRecord3 run on the same facade object because both go through
        // GetQueryFacade on this instance. Whatever the facade keeps between the two calls is
        // shared only within one ServiceFacade; two instances made by Create would use two
        // separate facades.
        return this.GetQueryFacade().PrepareKs(request);
    }
    
    public ModifyResult ExchangeCode114(RecordEntry3 request)
    {
        // ModifyResult is also what Exchange168 returns, from ResolveModifyRequest with a
        // ModifyRequest. The request types differ, so the compiler routes by argument type and the
        // two paths cannot be mixed up at the call site.
        return this.GetQueryFacade().ResolveRecordEntry3(request);
    }
    
    public ConfigReply ExchangeCode115(FileRequest request)
    {
        return this.GetQueryFacade().ResolveFileRequest(request);
    }
    
    public ObjectNode ExchangeCode116(BinaryRecord request)
    {
        return this.GetQueryFacade().ResolveBinaryRecord(request);
    }
    
    public TableDefinition4 ExchangeCode117(ByteArrayRecord request)
    {
        return this.GetQueryFacade().ResolveByteArrayRecord(request);
    }
    
    public FetchResult ExchangeCode118(BlobRecord2 request)
    {
        // FetchResult is the Resolve half for BlobRecord2. ExchangeCode119 sends the same object
        // to PrepareAlo and gets a KeyedTextEntry instead.
        return this.GetQueryFacade().ResolveBlobRecord2(request);
    }
    
    public KeyedTextEntry ExchangeCode119(BlobRecord2 request)
    {
        return this.GetQueryFacade().PrepareAlo(request);
    }
    
    public ObjectResponse ExchangeCode120(ExtendedRecordPacket request)
    {
        return this.GetQueryFacade().ResolveExtendedRecordPacket(request);
    }
    
    public ReferenceResponse ExchangePing121(ExtendedBlobRecord request)
    {
        // ExchangePing121 and ExchangePing are separate names, not overloads. This one takes
        // ExtendedBlobRecord, and the other takes FlaggedRecord3 and calls ResolveFlaggedRecord3.
        return this.GetQueryFacade().ResolveExtendedBlobRecord(request);
    }
    
    public ChoiceEntry ExchangeStatus122(FlaggedPayload2 request)
    {
        return this.GetQueryFacade().ResolveFlaggedPayload2(request);
    }
    
    public QueryTable ExchangeConfig123(BinaryBlob request)
    {
        return this.GetQueryFacade().ResolveBinaryBlob(request);
    }
    
    public DetailedRecord ExchangeQuery124(EntryQuery request)
    {
        return this.GetQueryFacade().ResolveEntryQuery(request);
    }
    
    public KeyedTextEntry ExchangeFetch125(EntryQuery request)
    {
        // An EntryQuery goes to ResolveEntryQuery through ExchangeQuery124 and to PrepareDt here.
        // The request type is the same, so only the method name picks the path.
        return this.GetQueryFacade().PrepareDt(request);
    }
    
    public GroupItem ExchangeUpdate126(DetailedBlob request)
    {
        return this.GetQueryFacade().ResolveDetailedBlob(request);
    }
    
    public ReferenceRecord2 ExchangeList127(InsertEntryRequest request)
    {
        return this.GetQueryFacade().ResolveInsertEntryRequest(request);
    }
    
    public DescriptorRecord ExchangeDelete128(IndexedBlob3 request)
    {
        return this.GetQueryFacade().ResolveIndexedBlob3(request);
    }
    
    public TableRecord2 ExchangeSync129(BlobRecord5 request)
    {
        return this.GetQueryFacade().ResolveBlobRecord5(request);
    }
    
    public TemplateRecord ExchangeCount130(IndexedBlobRecord request)
    {
        return this.GetQueryFacade().ResolveIndexedBlobRecord(request);
    }
    
    public KeyedTextEntry ExchangeFetchAlt131(IndexedBlobRecord request)
    {
        // Prepare half for IndexedBlobRecord. ExchangeCount130 sends the same type to
        // ResolveIndexedBlobRecord for a TemplateRecord.
        return this.GetQueryFacade().PrepareAvi(request);
    }
    
    public StatusResponse ExchangeConfigure(SerializedRecord request)
    {
        return this.GetQueryFacade().ResolveSerializedRecord(request);
    }
    
    public SerializedValue ExchangeCatalog(CatalogRequest request)
    {
        return this.GetQueryFacade().ResolveCatalogRequest(request);
    }
    
    public ParameterEntry ExchangeSession(TaggedBlob2 request)
    {
        return this.GetQueryFacade().ResolveTaggedBlob2(request);
    }
    
    public RecordSetTable ExchangeDeviceInfo(DataBlockRecord request)
    {
        return this.GetQueryFacade().ResolveDataBlockRecord(request);
    }
    
    public DetailResponse ExchangeConfig(Chunk request)
    {
        // ExchangeConfig has two overloads, taking Chunk and IndexedChunkBlob. Overload choice
        // happens at compile time, so a Chunk argument always arrives here and goes to
        // ResolveChunk.
        return this.GetQueryFacade().ResolveChunk(request);
    }
    
    public KeyedTextEntry ExchangeStatus(Chunk request)
    {
        // ExchangeStatus has three overloads. Chunk goes to PrepareBaz, IndexedChunkBlob to
        // PrepareFq, and ItemRecord3 to PrepareOa. The first two return KeyedTextEntry and the
        // third returns NameNode, so the declared argument type decides both the handler and the
        // result type.
        return this.GetQueryFacade().PrepareBaz(request);
    }
    
    public KeyEntry ExchangeProfile(ProfileRequest request)
    {
        return this.GetQueryFacade().ResolveProfileRequest(request);
    }
    
    public ObjectReferenceItem ExchangeTelemetry(AddRequest request)
    {
        // AddRequest and AddRequest2 are different types. This one goes to ResolveAddRequest for
        // an ObjectReferenceItem, while Exchange169 sends AddRequest2 to ResolveAddRequest2 for a
        // ReferenceEntry2.
        return this.GetQueryFacade().ResolveAddRequest(request);
    }
    
    public ItemRecord ExchangeChannel(ChannelRequest2 request)
    {
        return this.GetQueryFacade().ResolveChannelRequest2(request);
    }
    
    public NestedGraphRecord ExchangeFirmware(ChunkBlob request)
    {
        // ExchangeFirmware is overloaded. ChunkBlob ends here in ResolveChunkBlob and returns
        // NestedGraphRecord; ExtendedRecord5 goes to ResolveExtendedRecord5 and returns
        // AmountRecord2.
        return this.GetQueryFacade().ResolveChunkBlob(request);
    }
    
    public FieldSetResult ExchangeFrame142(NumberedRecord request)
    {
        return this.GetQueryFacade().ResolveNumberedRecord(request);
    }
    
    public KeyedTextEntry ExchangeFrame143(NumberedRecord request)
    {
        // Prepare half for NumberedRecord, paired with ExchangeFrame142, which calls
        // ResolveNumberedRecord.
        return this.GetQueryFacade().PrepareAcw(request);
    }
    
    public NamedRecord ExchangeExport144(ExportRecord request)
    {
        return this.GetQueryFacade().ResolveExportRecord(request);
    }
    
    public StatusQueryResponse ExchangeStatus145(FileRecord request)
    {
        return this.GetQueryFacade().ResolveFileRecord(request);
    }
    
    public ConfigResponse ExchangeConfig146(SerializedChunk request)
    {
        return this.GetQueryFacade().ResolveSerializedChunk(request);
    }
    
    public RecordTable ExchangeProbe147(PayloadRecord3 request)
    {
        return this.GetQueryFacade().ResolvePayloadRecord3(request);
    }
    
    public ReferenceRecord4 ExchangeScan148(BinaryBlobItem request)
    {
        return this.GetQueryFacade().ResolveBinaryBlobItem(request);
    }
    
    public KeyedTextEntry ExchangeScan149(BinaryBlobItem request)
    {
        // Prepare half for BinaryBlobItem, paired with ExchangeScan148. Both names share the Scan
        // stem, but the unnumbered ExchangeScan takes a TimedRecord and is unrelated.
        return this.GetQueryFacade().PrepareOu(request);
    }
    
    public SingleItemEntry ExchangeRead150(ReadRequest request)
    {
        return this.GetQueryFacade().ResolveReadRequest(request);
    }
    
    public WriteResponse ExchangeWrite151(IdentityInsertRequest request)
    {
        return this.GetQueryFacade().ResolveIdentityInsertRequest(request);
    }
    
    public ValueEntry ExchangeList152(ListRequest request)
    {
        // ListRequest here is a different type from ListRequest2, ListRequest3 and ListRequest4.
        // Each goes to its own facade method: SendListRequest, SendSegmentationRequest, and
        // ExchangeList or ExchangeItem.
        return this.GetQueryFacade().ResolveListRequest(request);
    }
    
    public ViewSchema ExchangeReset153(ByteBlobRecord request)
    {
        return this.GetQueryFacade().ResolveByteBlobRecord(request);
    }
    
    /// <summary>
    /// This overload and the ExchangeStatus overload that follows differ only by request type from
    /// the ExchangeConfig and ExchangeStatus methods that take a Chunk. The compiler picks the
    /// method from the argument's static type, so which handler runs depends on the type the caller
    /// declares.
    /// </summary>
    public ExtendedRecord4 ExchangeConfig(IndexedChunkBlob request)
    {
        return this.GetQueryFacade().ResolveIndexedChunkBlob(request);
    }
    
    public KeyedTextEntry ExchangeStatus(IndexedChunkBlob request)
    {
        // Prepare half for IndexedChunkBlob. A caller that holds one as a Chunk-typed variable
        // would reach PrepareBaz instead only if the types are related, and nothing shown here
        // makes them so.
        return this.GetQueryFacade().PrepareFq(request);
    }
    
    public PayloadRecord ExchangeLog(LogRequest request)
    {
        return this.GetQueryFacade().ResolveLogRequest(request);
    }
    
    public AmountRecord2 ExchangeFirmware(ExtendedRecord5 request)
    {
        // This is the second ExchangeFirmware overload. Its result type AmountRecord2 differs from
        // the ChunkBlob overload, so changing the argument type also changes what the caller
        // receives.
        return this.GetQueryFacade().ResolveExtendedRecord5(request);
    }
    
    public CalibrationResponse ExchangeCalibration(IndexedPayload2 request)
    {
        return this.GetQueryFacade().ResolveIndexedPayload2(request);
    }
    
    public DataResponse2 ExchangeBinaryBlob(BinaryBlob2 request)
    {
        return this.GetQueryFacade().ResolveBinaryBlob2(request);
    }
    
    public AltValueRecord ExchangeControl(ControlRequest request)
    {
        return this.GetQueryFacade().ResolveControlRequest(request);
    }
    
    public KeyedTextEntry ExchangeControlStatus(ControlRequest request)
    {
        // Prepare half for ControlRequest, paired with ExchangeControl and ResolveControlRequest.
        // ControlReply from SendControlRequest comes from a BaseMessage and is a separate path.
        return this.GetQueryFacade().PrepareJv(request);
    }
    
    public TemplateResponse ExchangeScan(TimedRecord request)
    {
        return this.GetQueryFacade().ResolveTimedRecord(request);
    }
    
    public ObjectRecord2 ExchangeTransfer(InsertRequest request)
    {
        return this.GetQueryFacade().ResolveInsertRequest(request);
    }
    
    public AttachmentLink ExchangeReset(SavedRecord request)
    {
        // ExchangeReset is overloaded. SavedRecord comes here for an AttachmentLink, and
        // FlaggedRecord goes to PrepareAxh for a KeyedTextEntry. ExchangeReset153 is a separate
        // name that takes ByteBlobRecord.
        return this.GetQueryFacade().ResolveSavedRecord(request);
    }
    
    public ItemSource Exchange165(RecordListRequest request)
    {
        return this.GetQueryFacade().ResolveRecordListRequest(request);
    }
    
    public SingleResult Exchange166(RecordIdRequest request)
    {
        return this.GetQueryFacade().ResolveRecordIdRequest(request);
    }
    
    public KeyedTextEntry Exchange167(RecordIdRequest request)
    {
        // Prepare half for RecordIdRequest, paired with Exchange166, which calls
        // ResolveRecordIdRequest and returns SingleResult.
        return this.GetQueryFacade().PrepareAhc(request);
    }
    
    public ModifyResult Exchange168(ModifyRequest request)
    {
        // This is the second method that returns ModifyResult, next to ExchangeCode114 with
        // RecordEntry3. Callers handling the result cannot tell from its type which request
        // produced it.
        return this.GetQueryFacade().ResolveModifyRequest(request);
    }
    
    public ReferenceEntry2 Exchange169(AddRequest2 request)
    {
        return this.GetQueryFacade().ResolveAddRequest2(request);
    }
    
    public AttachmentDeleteResult Exchange170(RemoveRequest request)
    {
        return this.GetQueryFacade().ResolveRemoveRequest(request);
    }
    
    public TreeNode5 Exchange171(RangeMessage request)
    {
        return this.GetQueryFacade().ResolveRangeMessage(request);
    }
    
    public ContractorInfoResult Exchange172(VersionedBlobRecord request)
    {
        return this.GetQueryFacade().ResolveVersionedBlobRecord(request);
    }
    
    public KeyedTextEntry Exchange173(VersionedBlobRecord request)
    {
        // Prepare half for VersionedBlobRecord. VersionedBlobRecord2 is a distinct type that goes
        // to ResolveVersionedBlobRecord2 through ExchangeCommand188.
        return this.GetQueryFacade().PrepareAna(request);
    }
    
    public EditApplyResult Exchange174(NullableLabelRecord request)
    {
        return this.GetQueryFacade().ResolveNullableLabelRecord(request);
    }
    
    public CheckOutResult Exchange175(CreateRequest2 request)
    {
        // CheckOutResult also comes back from SendRequest41 for a CounterRecord. The two share a
        // result type but not a request type or a handler.
        return this.GetQueryFacade().ResolveCreateRequest2(request);
    }
    
    public AttachmentRecord ExchangeStatus176(DestroyRequest request)
    {
        return this.GetQueryFacade().ResolveDestroyRequest(request);
    }
    
    public TableSchema2 ExchangeDevice177(FlaggedAmountRecord request)
    {
        return this.GetQueryFacade().ResolveFlaggedAmountRecord(request);
    }
    
    public ConfigResponse2 ExchangeChannel178(ChannelRequest request)
    {
        return this.GetQueryFacade().ResolveChannelRequest(request);
    }
    
    public KeyedTextEntry ExchangeConfig179(ChannelRequest request)
    {
        // Prepare half for ChannelRequest, paired with ExchangeChannel178. ChannelRequest2 is
        // separate and goes through ExchangeChannel to ResolveChannelRequest2.
        return this.GetQueryFacade().PrepareWl(request);
    }
    
    public ReferenceDefinition ExchangeAlert180(AlertData request)
    {
        return this.GetQueryFacade().ResolveAlertData(request);
    }
    
    public RecordPacket ExchangePower181(ScheduledRecordPacket request)
    {
        return this.GetQueryFacade().ResolveScheduledRecordPacket(request);
    }
    
    public OwnerRecord ExchangeNetwork182(IndexedBlob2 request)
    {
        return this.GetQueryFacade().ResolveIndexedBlob2(request);
    }
    
    public DiagnosticReply ExchangeDiagnostic183(PriorityMessage request)
    {
        return this.GetQueryFacade().ResolvePriorityMessage(request);
    }
    
    public ValueRecord3 ExchangeConfig184(BinaryRecord2 request)
    {
        return this.GetQueryFacade().ResolveBinaryRecord2(request);
    }
    
    public KeyedTextEntry ExchangeConfigReply185(BinaryRecord2 request)
    {
        // Prepare half for BinaryRecord2. The plain BinaryRecord goes through ExchangeCode116 to
        // ResolveBinaryRecord.
        return this.GetQueryFacade().PrepareCi(request);
    }
    
    public BindingEntry ExchangeBinding186(OptionalRecord request)
    {
        return this.GetQueryFacade().ResolveOptionalRecord(request);
    }
    
    public ReferenceRecord3 ExchangeCommand187(PackedRecord request)
    {
        return this.GetQueryFacade().ResolvePackedRecord(request);
    }
    
    public SourceNode ExchangeCommand188(VersionedBlobRecord2 request)
    {
        return this.GetQueryFacade().ResolveVersionedBlobRecord2(request);
    }
    
    public TableDefinition5 ExchangeCommand189(LimitedRecord request)
    {
        return this.GetQueryFacade().ResolveLimitedRecord(request);
    }
    
    public SessionResult ExchangeCommand190(IndexedPayload request)
    {
        return this.GetQueryFacade().ResolveIndexedPayload(request);
    }
    
    public KeyedTextEntry ExchangeCommand191(IndexedPayload request)
    {
        // Prepare half for IndexedPayload, paired with ExchangeCommand190. IndexedPayload2 is a
        // different type handled by ExchangeCalibration.
        return this.GetQueryFacade().PrepareGh(request);
    }
    
    public ObjectRecord ExchangeCommand192(BatchKey request)
    {
        return this.GetQueryFacade().ResolveBatchKey(request);
    }
    
    public UpdateResult2 ExchangeCommand193(DetailedRecord4 request)
    {
        return this.GetQueryFacade().ResolveDetailedRecord4(request);
    }
    
    public ValueTextRecord ExchangeCommand194(VersionedChunk request)
    {
        return this.GetQueryFacade().ResolveVersionedChunk(request);
    }
    
    public LoadResult ExchangeCommand195(SelectableRecord request)
    {
        return this.GetQueryFacade().ResolveSelectableRecord(request);
    }
    
    public StreamResult ExchangeCommand196(OrdinalMessage request)
    {
        return this.GetQueryFacade().ResolveOrdinalMessage(request);
    }
    
    public KeyedTextEntry ExchangeCommand197(OrdinalMessage request)
    {
        // Prepare half for OrdinalMessage, paired with ExchangeCommand196, which returns
        // StreamResult.
        return this.GetQueryFacade().PrepareAak(request);
    }
    
    public ValueReference SendAckRequest(ModelPacket request)
    {
        return this.GetQueryFacade().ResolveModelPacket(request);
    }
    
    public QueryReply SendQueryRequest(NamedBlobEntry request)
    {
        return this.GetQueryFacade().ResolveNamedBlobEntry(request);
    }
    
    public ItemResponse SendListRequest(ListRequest2 request)
    {
        return this.GetQueryFacade().ResolveListRequest2(request);
    }
    
    public TableDefinition SendItemRequest(FlaggedRecord2 request)
    {
        return this.GetQueryFacade().ResolveFlaggedRecord2ToTableDefinition(request);
    }
    
    public ComplexResult SendRecordRequest(SequencedRecord request)
    {
        return this.GetQueryFacade().ResolveSequencedRecord(request);
    }
    
    public KeyedTextEntry SendRecordSummaryRequest(SequencedRecord request)
    {
        // Prepare half for SequencedRecord, paired with SendRecordRequest. Here the naming scheme
        // moves from Exchange to Send, but the forwarding is the same.
        return this.GetQueryFacade().PrepareAgd(request);
    }
    
    public StatusResult SendTransferRequest(TransferRequest3 request)
    {
        return this.GetQueryFacade().ResolveTransferRequest3(request);
    }
    
    public TargetedMessage SendConfigRequest(ConfigRequest2 request)
    {
        return this.GetQueryFacade().ResolveConfigRequest2(request);
    }
    
    public TargetNode SendSyncRequest(ChunkRecord request)
    {
        return this.GetQueryFacade().ResolveChunkRecord(request);
    }
    
    public ControlReply SendControlRequest(BaseMessage request)
    {
        return this.GetQueryFacade().ResolveBaseMessage(request);
    }
    
    public DetailedEntry SendStateRequest(ConfigRequest request)
    {
        return this.GetQueryFacade().ResolveConfigRequest(request);
    }
    
    public KeyedTextEntry SendRequest209(ConfigRequest request)
    {
        // Prepare half for ConfigRequest, paired with SendStateRequest. ConfigRequest2,
        // ConfigRequest3 and ConfigRequest4 are distinct types with their own methods.
        return this.GetQueryFacade().PrepareAce(request);
    }
    
    public ContractorResult SendRequest210(ConditionalUpdateRequest request)
    {
        return this.GetQueryFacade().ResolveConditionalUpdateRequest(request);
    }
    
    public InfoResult SendRequest211(InsertKeyRequest request)
    {
        return this.GetQueryFacade().ResolveInsertKeyRequest(request);
    }
    
    public MemoLink SendRequest212(OffsetRecord request)
    {
        return this.GetQueryFacade().ResolveOffsetRecord(request);
    }
    
    public SchemaTable SendRequest213(BytePayload request)
    {
        return this.GetQueryFacade().ResolveBytePayload(request);
    }
    
    public ConfigNode SendRequest214(SequencedMessage request)
    {
        return this.GetQueryFacade().ResolveSequencedMessage(request);
    }
    
    public KeyedTextEntry SendRequest215(SequencedMessage request)
    {
        // Prepare half for SequencedMessage. SequencedMessage2 is handled separately by
        // SendRequestCode9.
        return this.GetQueryFacade().PrepareAaf(request);
    }
    
    public ProfileResult SendRequest216(StoredRecord request)
    {
        return this.GetQueryFacade().ResolveStoredRecord(request);
    }
    
    public EventResult SendRequest217(LabelledRecord request)
    {
        return this.GetQueryFacade().ResolveLabelledRecord(request);
    }
    
    public ContentNode SendRequest218(SizedChunkBlob request)
    {
        return this.GetQueryFacade().ResolveSizedChunkBlob(request);
    }
    
    public PageNode SendRequest219(ValueBlob request)
    {
        return this.GetQueryFacade().ResolveValueBlob(request);
    }
    
    public ParameterItem ExchangeOpcode220(IndexedBlob request)
    {
        return this.GetQueryFacade().ResolveIndexedBlob(request);
    }
    
    public KeyedTextEntry ExchangeOpcode221(IndexedBlob request)
    {
        // Prepare half for IndexedBlob. IndexedBlob2 and IndexedBlob3 go to ExchangeNetwork182 and
        // ExchangeDelete128.
        return this.GetQueryFacade().PrepareApc(request);
    }
    
    public ObjectRefRecord ExchangeOpcode222(CountedNamedMessage request)
    {
        return this.GetQueryFacade().ResolveCountedNamedMessage(request);
    }
    
    public ReferenceRecord ExchangeOpcode223(NamedAmountRecord request)
    {
        return this.GetQueryFacade().ResolveNamedAmountRecord(request);
    }
    
    public SensorReport ExchangeOpcode224(TaggedBlob request)
    {
        return this.GetQueryFacade().ResolveTaggedBlob(request);
    }
    
    public TableSchema ExchangeOpcode225(BinaryPayloadPacket request)
    {
        return this.GetQueryFacade().ResolveBinaryPayloadPacket(request);
    }
    
    public ExtendedRecord ExchangeOpcode226(VersionedRecord request)
    {
        // VersionedRecord is accepted by three methods. This one calls
        // ResolveVersionedRecordToExtendedRecord, ExchangeOpcode227 calls PrepareAgq, and
        // ExchangeOutgoingRequest calls the Alt variant for the same ExtendedRecord type.
        return this.GetQueryFacade().ResolveVersionedRecordToExtendedRecord(request);
    }
    
    public KeyedTextEntry ExchangeOpcode227(VersionedRecord request)
    {
        return this.GetQueryFacade().PrepareAgq(request);
    }
    
    public HolderNode ExchangeOpcode228(ExtendedPayload request)
    {
        return this.GetQueryFacade().ResolveExtendedPayload(request);
    }
    
    public RefItem ExchangeOpcode229(DetailedRecord3 request)
    {
        return this.GetQueryFacade().ResolveDetailedRecord3(request);
    }
    
    public TextRefRecord ExchangeOpcode230(DiagnosticsCommand request)
    {
        return this.GetQueryFacade().ResolveDiagnosticsCommand(request);
    }
    
    public TableResult ExchangeOutboundRequestToTableResult(OutboundRequest request)
    {
        return this.GetQueryFacade().ResolveOutboundRequest(request);
    }
    
    public RecordEntry ExchangeBinaryPayloadToRecordEntry(BinaryPayload request)
    {
        return this.GetQueryFacade().ResolveBinaryPayload(request);
    }
    
    public KeyedTextEntry ExchangeBinaryPayloadToKeyedTextEntry(BinaryPayload request)
    {
        // Prepare half for BinaryPayload. BinaryPayloadPacket is a different type that
        // ExchangeOpcode225 handles.
        return this.GetQueryFacade().PrepareAuh(request);
    }
    
    public SerializedDetailRecord ExchangeIndexedRecord5ToSerializedDetailRecord(IndexedRecord5 request)
    {
        return this.GetQueryFacade().ResolveIndexedRecord5(request);
    }
    
    public GroupRefNode ExchangeTransferGroup(TransferRequest2 request)
    {
        return this.GetQueryFacade().ResolveTransferRequest2(request);
    }
    
    public OwnedLabelMessage ExchangeCountedRecordToOwnedLabelMessage(CountedRecord request)
    {
        return this.GetQueryFacade().ResolveCountedRecord(request);
    }
    
    public CompositeTypeDefinition ExchangeLedgerRequestToCompositeTypeDefinition(LedgerRequest request)
    {
        return this.GetQueryFacade().ResolveLedgerRequest(request);
    }
    
    public DetailRecord4 ExchangeBalanceRequestToDetailRecord4(BalanceRequest request)
    {
        // BalanceRequest is accepted by three methods: this one, SendRequest48 with PrepareYt, and
        // ExchangeControlRequest with the Alt resolver.
        return this.GetQueryFacade().ResolveBalanceRequestToDetailRecord4(request);
    }
    
    public KeyedTextEntry SendRequest48(BalanceRequest request)
    {
        // The name breaks the Exchange pattern of its neighbours, and the SendRequest numbers do
        // not follow file order. SendRequest48 sits here while SendRequest47 and SendRequest49
        // appear much later, so search by name rather than by position.
        return this.GetQueryFacade().PrepareYt(request);
    }
    
    public SegmentItem ExchangeTransferRequest(TransferRequest request)
    {
        return this.GetQueryFacade().ResolveTransferRequest(request);
    }
    
    public RecordLink ExchangeHeartbeatRequest(DetailedRecord2 request)
    {
        return this.GetQueryFacade().ResolveDetailedRecord2(request);
    }
    
    public InfoResponse SendRequestCode3(IndexedRecord2 request)
    {
        return this.GetQueryFacade().ResolveIndexedRecord2(request);
    }
    
    public HierarchyTable SendRequestCode4(BinaryPacket request)
    {
        return this.GetQueryFacade().ResolveBinaryPacket(request);
    }
    
    public ScalarRecord SendRequestCode5(CountRecord2 request)
    {
        return this.GetQueryFacade().ResolveCountRecord2(request);
    }
    
    public KeyedTextEntry SendRequestCode6(CountRecord2 request)
    {
        // Prepare half for CountRecord2, paired with SendRequestCode5, which returns ScalarRecord.
        return this.GetQueryFacade().PrepareNe(request);
    }
    
    public ResultValue SendRequestCode7(SerializableEntry request)
    {
        return this.GetQueryFacade().ResolveSerializableEntry(request);
    }
    
    public GroupResponse SendRequestCode8(OutgoingRequest8 request)
    {
        return this.GetQueryFacade().ResolveOutgoingRequest8(request);
    }
    
    public ReferenceEntry SendRequestCode9(SequencedMessage2 request)
    {
        return this.GetQueryFacade().ResolveSequencedMessage2(request);
    }
    
    public TableDefinition2 SendRequestCode10(EntryListRequest request)
    {
        return this.GetQueryFacade().ResolveEntryListRequest(request);
    }
    
    public TemplateRecord2 ExchangeCommand11(DeleteRequest2 request)
    {
        return this.GetQueryFacade().ResolveDeleteRequest2(request);
    }
    
    public KeyedTextEntry ExchangeCommand12(DeleteRequest2 request)
    {
        // Prepare half for DeleteRequest2. The plain DeleteRequest goes through SendRequest35 to
        // ResolveDeleteRequest and returns LoginResponse.
        return this.GetQueryFacade().PrepareAhp(request);
    }
    
    public ItemValue ExchangeCommand13(ExtendedRecord3 request)
    {
        return this.GetQueryFacade().ResolveExtendedRecord3(request);
    }
    
    public TypedValueField ExchangeCommand14(ContactRecord request)
    {
        return this.GetQueryFacade().ResolveContactRecord(request);
    }
    
    public LabeledSourceRecord ExchangeCommand15(CountedRecord2 request)
    {
        return this.GetQueryFacade().ResolveCountedRecord2(request);
    }
    
    /// <summary>
    /// Lazy creation with a plain null check and no lock. If two threads make their first call at
    /// the same moment, each can build its own QueryFacade, and one of them overwrites the other.
    /// Once the field is set, every later call reuses the same instance.
    /// </summary>
    internal QueryFacade GetQueryFacade()
    {
        // The field is the only marker of whether the facade exists. Once it is non-null, no shown
        // code sets it back, so the check fails on every later call.
        if ((this.queryFacade == null))
        {
            // The new instance is stored before it is returned, so the next call finds it and does
            // not build another. Without the assignment, each request would get a fresh facade and
            // lose anything ApplyOptions had set.
            this.queryFacade = new QueryFacade();
        }
        // Both branches end here, so the caller always gets the stored field and not a local copy.
        return this.queryFacade;
    }
    
    /// <summary>
    /// A factory that only calls the parameterless constructor. Callers get a new, independent
    /// instance each time, not a shared one.
    /// </summary>
    public static ServiceFacade Create()
    {
        // Each instance owns its own lazy field. Options applied through one ServiceFacade
        // therefore never reach a facade created by another.
        return new ServiceFacade();
    }
    
    /// <summary>
    /// Kept so the type still satisfies its interface. The key and iv are ignored and nothing is
    /// stored, so calling this has no effect on any later request.
    /// </summary>
    public void SetKeys(byte[] key, byte[] iv)
    {
    }
    
    /// <summary>
    /// The flag is ignored. Requests behave the same whether it is passed true or false.
    /// </summary>
    public void SetEncryptionEnabled(bool enabled)
    {
    }
    
    /// <summary>
    /// Only dbHelper, option and timeout come from the caller. Every other argument is always
    /// passed as false or null. This call also creates the QueryFacade if no request has done so
    /// yet.
    /// </summary>
    public void ApplyOptions(DbHelper dbHelper, int option, System.TimeSpan timeout)
    {
        // For example, ApplyOptions(helper, 2, a 30-second span) passes helper, 2 and that span,
        // followed by seven fixed values: false, null, false, false, false, false, null. If this
        // is the first call on the instance, it builds the facade that later requests will reuse.
        this.GetQueryFacade().ApplyOptions(dbHelper, option, timeout, false, null, false, false, false, false, null);
    }
    
    public KeyedTextEntry ExchangeCommand16(StatusRequest request)
    {
        // ExchangeCommand16 to ExchangeCommand20 all go to Prepare methods that return
        // KeyedTextEntry. This one takes StatusRequest, which no other method here accepts.
        return this.GetQueryFacade().PrepareAkc(request);
    }
    
    public KeyedTextEntry ExchangeCommand17(IndexedRecord4 request)
    {
        // IndexedRecord4 is also accepted by SendRequest24, which calls ResolveIndexedRecord4 and
        // returns DataModel.
        return this.GetQueryFacade().PrepareEl(request);
    }
    
    public KeyedTextEntry ExchangeCommand18(CounterRecord request)
    {
        // CounterRecord also goes through SendRequest41 to ResolveCounterRecord, which returns
        // CheckOutResult.
        return this.GetQueryFacade().PrepareGx(request);
    }
    
    public KeyedTextEntry ExchangeCommand19(PrioritizedRecord2 request)
    {
        // PrioritizedRecord2 also goes through SendRequest36 to ResolvePrioritizedRecord2, which
        // returns RecordSnapshot.
        return this.GetQueryFacade().PrepareAjh(request);
    }
    
    public KeyedTextEntry ExchangeCommand20(VersionedMessage request)
    {
        // VersionedMessage also goes through SendRequest32 to ResolveVersionedMessage, which
        // returns GroupNode2.
        return this.GetQueryFacade().PrepareZz(request);
    }
    
    public PricedLineItemsMessage ExchangeCommand21(TaggedBlock request)
    {
        return this.GetQueryFacade().ResolveTaggedBlock(request);
    }
    
    public ScheduleState SendRequest22(RawDataRecord request)
    {
        return this.GetQueryFacade().ResolveRawDataRecord(request);
    }
    
    /// <summary>
    /// The address and port are ignored and nothing is opened. All requests are handled in this
    /// process, whether or not Connect has been called.
    /// </summary>
    public void Connect(System.Net.IPAddress address, ushort port)
    {
    }
    
    /// <summary>
    /// This takes the same request type as ExchangeCode111 but calls ResolveQkLookup and returns
    /// SerializedModel, not TableRecord.
    /// </summary>
    public SerializedModel SendRequest23(PayloadRecord5 request)
    {
        return this.GetQueryFacade().ResolveQkLookup(request);
    }
    
    public DataModel SendRequest24(IndexedRecord4 request)
    {
        // The Resolve path for IndexedRecord4, beside the PrepareEl path in ExchangeCommand17.
        return this.GetQueryFacade().ResolveIndexedRecord4(request);
    }
    
    public FlaggedTextRecord SendRequest25(SchemaDefinition3 request)
    {
        return this.GetQueryFacade().ResolveSchemaDefinition3(request);
    }
    
    /// <summary>
    /// SendRequest26 and SendRequest38 take the same request type and return the same type, but
    /// they call ResolvePrioritizedRecord and ResolveAgjBranch respectively. Keep the two separate.
    /// </summary>
    public DataModel SendRequest26(PrioritizedRecord request)
    {
        return this.GetQueryFacade().ResolvePrioritizedRecord(request);
    }
    
    /// <summary>
    /// Three methods take a ConfigRequest4: this one, SendRequest28 and SendRequest55. Each goes to
    /// a different facade method (ResolveConfigRequest4ToTableCell, ResolveJtOp and ResolveConfigRequest4ToTableResult4). Calling the wrong one
    /// sends the request down a different path.
    /// </summary>
    public TableCell SendRequest27(ConfigRequest4 request)
    {
        return this.GetQueryFacade().ResolveConfigRequest4ToTableCell(request);
    }
    
    public TableResult4 SendRequest28(ConfigRequest4 request)
    {
        return this.GetQueryFacade().ResolveJtOp(request);
    }
    
    public DataModel SendRequest29(ScheduleRecord request)
    {
        // Eight methods return DataModel: SendRequest24, 26, 29, 38, 51, 54, 56 and 57. Each takes
        // its own request type except 26 and 38, which both take PrioritizedRecord.
        return this.GetQueryFacade().ResolveScheduleRecord(request);
    }
    
    public ErrorResult SendRequest30(RecordRequest request)
    {
        return this.GetQueryFacade().ResolveRecordRequest(request);
    }
    
    public EntryListResponse SendRequest31(RangeRecord3 request)
    {
        return this.GetQueryFacade().ResolveRangeRecord3(request);
    }
    
    public GroupNode2 SendRequest32(VersionedMessage request)
    {
        // The Resolve path for VersionedMessage, beside PrepareZz in ExchangeCommand20.
        return this.GetQueryFacade().ResolveVersionedMessage(request);
    }
    
    public ReferenceNode SendRequest33(DatedRecord request)
    {
        return this.GetQueryFacade().ResolveDatedRecord(request);
    }
    
    public TicketResult SendRequest34(DocumentRecord request)
    {
        return this.GetQueryFacade().ResolveDocumentRecord(request);
    }
    
    public LoginResponse SendRequest35(DeleteRequest request)
    {
        return this.GetQueryFacade().ResolveDeleteRequest(request);
    }
    
    public RecordSnapshot SendRequest36(PrioritizedRecord2 request)
    {
        // RecordSnapshot comes back from SendRequest36, SendRequest39 and SendRequest60, each fed
        // by a different request type and facade method.
        return this.GetQueryFacade().ResolvePrioritizedRecord2(request);
    }
    
    public ScalarEntry SendRequest37(TableSnapshotRecord request)
    {
        // ScalarEntry is also returned by SendRequest59 for a DocumentPayload, so the result type
        // alone does not show which request produced it.
        return this.GetQueryFacade().ResolveTableSnapshotRecord(request);
    }
    
    public DataModel SendRequest38(PrioritizedRecord request)
    {
        return this.GetQueryFacade().ResolveAgjBranch(request);
    }
    
    public RecordSnapshot SendRequest39(FlaggedPayload request)
    {
        return this.GetQueryFacade().ResolveFlaggedPayload(request);
    }
    
    /// <summary>
    /// Despite the CreateNotSupportedFor prefix, this is passed to PrepareJp on the facade like any
    /// other request. The reply is whatever that method builds.
    /// </summary>
    public ExtendedResult CreateNotSupportedForConnectionCheckRequest(ConnectionCheckRequest request)
    {
        return this.GetQueryFacade().PrepareJp(request);
    }
    
    public ListResponse SendRequest40(PlainDataRecord request)
    {
        return this.GetQueryFacade().ResolvePlainDataRecord(request);
    }
    
    public CheckOutResult SendRequest41(CounterRecord request)
    {
        // The Resolve path for CounterRecord, beside PrepareGx in ExchangeCommand18.
        return this.GetQueryFacade().ResolveCounterRecord(request);
    }
    
    public TaggedPayload SendRequest42(CatalogItemData request)
    {
        return this.GetQueryFacade().ResolveCatalogItemData(request);
    }
    
    public LinkRecord SendRequest43(PageDocument request)
    {
        return this.GetQueryFacade().ResolvePageDocument(request);
    }
    
    public DeleteResult SendRequest44(CodePacket request)
    {
        return this.GetQueryFacade().ResolveCodePacket(request);
    }
    
    public SingleItemRecord SendRequest45(NamedRecord2 request)
    {
        // Unlike most Prepare calls here, PrepareNk returns SingleItemRecord rather than
        // KeyedTextEntry.
        return this.GetQueryFacade().PrepareNk(request);
    }
    
    public ScalarResult SendRequest46(ConfigRequest3 request)
    {
        // PrepareAtr returns ScalarResult. ConfigRequest3 appears in no other method here.
        return this.GetQueryFacade().PrepareAtr(request);
    }
    
    public BinaryPayloadEntry SendRequest47(BlobRecord4 request)
    {
        return this.GetQueryFacade().ResolveBlobRecord4(request);
    }
    
    /// <summary>
    /// Passed on to PrepareB on the facade. This method does not build a not-supported reply
    /// itself.
    /// </summary>
    public FallbackValueProvider CreateNotSupportedForSerializedBlob(SerializedBlob request)
    {
        return this.GetQueryFacade().PrepareB(request);
    }
    
    /// <summary>
    /// Passed on to PrepareAzx on the facade. This method does not build a not-supported reply
    /// itself.
    /// </summary>
    public DefaultProvider CreateNotSupportedForNotSupportedRequest(NotSupportedRequest request)
    {
        return this.GetQueryFacade().PrepareAzx(request);
    }

    /// <summary>
    /// This is the only request answered without the facade, so no handler is created for it. It
    /// always returns ResultCode.NotSupportedInLocalVersion, with null, false and 0 in the
    /// remaining fields, whatever the request holds; the request itself is not read.
    /// </summary>
    public ByteTripleItem SendRequestCode0(BlobRecord request)
    {
        // A new ByteTripleItem is built on every call, so two results are never the same
        // reference. The result code is the first of eight arguments. Because GetQueryFacade is
        // not called, options from ApplyOptions have no effect on this reply.
        return new ByteTripleItem(ResultCode.NotSupportedInLocalVersion, null, null, null, false, 0, null, false);
    }

    /// <summary>
    /// Numbering picks up at 49 after SendRequest48 appeared much earlier, next to
    /// ExchangeBalanceRequestToDetailRecord4.
    /// </summary>
    public SaveResponse SendRequest49(StatusRecord2 request)
    {
        return this.GetQueryFacade().ResolveStatusRecord2(request);
    }
    
    public EntryCollection SendRequest50(OffsetRecord2 request)
    {
        return this.GetQueryFacade().ResolveOffsetRecord2(request);
    }
    
    public DataModel SendRequest51(DateRecord request)
    {
        return this.GetQueryFacade().ResolveDateRecord(request);
    }
    
    public KeyedTextEntry SendRequest52(PositionedPayload request)
    {
        // PositionedPayload goes only to PrepareZv. No Resolve method takes this type, so the
        // KeyedTextEntry is the only result for it.
        return this.GetQueryFacade().PrepareZv(request);
    }
    
    public ResourceState SendRequest53(CodedRecord request)
    {
        return this.GetQueryFacade().ResolveCodedRecord(request);
    }
    
    public DataModel SendRequest54(IndexedRecord request)
    {
        return this.GetQueryFacade().ResolveIndexedRecord(request);
    }
    
    public TableResult4 SendRequest55(ConfigRequest4 request)
    {
        // This is one of two methods that return TableResult4; the other is SendRequest28. Both
        // take ConfigRequest4 but call different resolvers.
        return this.GetQueryFacade().ResolveConfigRequest4ToTableResult4(request);
    }
    
    public DataModel SendRequest56(BatchAltRequest request)
    {
        // BatchAltRequest and ExtendedDataRecord, in the next method, both give DataModel through
        // separate resolvers.
        return this.GetQueryFacade().ResolveBatchAltRequest(request);
    }
    
    public DataModel SendRequest57(ExtendedDataRecord request)
    {
        return this.GetQueryFacade().ResolveExtendedDataRecord(request);
    }
    
    public DetailTable SendRequest58(LookupRequest request)
    {
        return this.GetQueryFacade().ResolveLookupRequest(request);
    }
    
    public ScalarEntry SendRequest59(DocumentPayload request)
    {
        return this.GetQueryFacade().ResolveDocumentPayload(request);
    }
    
    public RecordSnapshot SendRequest60(FlagRecord2 request)
    {
        return this.GetQueryFacade().ResolveFlagRecord2(request);
    }
    
    public FileSegment SendRequest61(FileRequest2 request)
    {
        // FileRequest2 is distinct from FileRequest, which ExchangeCode115 sends to
        // ResolveFileRequest for a ConfigReply.
        return this.GetQueryFacade().ResolveFileRequest2(request);
    }
    
    public ReportPackage SendAccessCheckRequest(AccessCheckRequest request)
    {
        return this.GetQueryFacade().ResolveAccessCheckRequest(request);
    }
    
    public ScalarNode SendReportLayoutRequest(ReportLayoutRecord request)
    {
        return this.GetQueryFacade().ResolveReportLayoutRecord(request);
    }
    
    public ReportSegmentation SendSegmentationRequest(ListRequest3 request)
    {
        return this.GetQueryFacade().ResolveListRequest3(request);
    }
    
    public ExchangeReply68 SendPeriodSnapshotRequest(PeriodSnapshot request)
    {
        // ExchangeReply68 is returned here from a PeriodSnapshot and by ExchangeCommand68 and
        // ExchangeProfileRequest from a ReportSnapshot. That makes three routes to one result
        // type.
        return this.GetQueryFacade().ResolvePeriodSnapshot(request);
    }
    
    public ReportRecord ExchangeCommand66(CommandRequest66 request)
    {
        return this.GetQueryFacade().ResolveCommandRequest66(request);
    }
    
    /// <summary>
    /// This has the same signature shape as SendItemRequest but calls ResolveFlaggedRecord2ToTableDefinitionAlt instead of
    /// ResolveFlaggedRecord2ToTableDefinition.
    /// </summary>
    public TableDefinition ExchangeCommand67(FlaggedRecord2 request)
    {
        return this.GetQueryFacade().ResolveFlaggedRecord2ToTableDefinitionAlt(request);
    }
    
    public ExchangeReply68 ExchangeCommand68(ReportSnapshot request)
    {
        // The ReportSnapshot route without the Alt suffix. ExchangeProfileRequest takes the same
        // type to the Alt resolver.
        return this.GetQueryFacade().ResolveReportSnapshotToExchangeReply68(request);
    }
    
    public ValueDeclaration ExchangeCommand69(RawChunkBlob request)
    {
        return this.GetQueryFacade().ResolveRawChunkBlob(request);
    }
    
    public KeyedTextEntry ExchangeCommand70(RawChunkBlob request)
    {
        // Prepare half for RawChunkBlob, paired with ExchangeCommand69, which returns
        // ValueDeclaration.
        return this.GetQueryFacade().PrepareFs(request);
    }
    
    public FieldDescriptor ExchangeCommand71(SaveRecord request)
    {
        return this.GetQueryFacade().ResolveSaveRecord(request);
    }
    
    public ParameterTable ExchangeCommand72(PayloadEnvelope request)
    {
        return this.GetQueryFacade().ResolvePayloadEnvelope(request);
    }
    
    public TaggedValue ExchangeCommand73(LayoutPacket request)
    {
        return this.GetQueryFacade().ResolveLayoutPacket(request);
    }
    
    public OptionsPacket ExchangeCommand74(BlobRecord3 request)
    {
        return this.GetQueryFacade().ResolveBlobRecord3(request);
    }
    
    public ValueRecord2 ExchangeCommand75(BatchPayload request)
    {
        return this.GetQueryFacade().ResolveBatchPayload(request);
    }
    
    public SavedState ExchangeCommand76(ItemListRecord request)
    {
        return this.GetQueryFacade().ResolveItemListRecord(request);
    }
    
    /// <summary>
    /// ExchangeOpcode77 and ExchangeOpcode78 share both the request type and the return type, but
    /// they call ResolveLockRequestToCallResult and ResolveLockRequestToCallResultAlt respectively. The compiler will not catch it if the
    /// two are swapped.
    /// </summary>
    public CallResult ExchangeOpcode77(LockRequest request)
    {
        return this.GetQueryFacade().ResolveLockRequestToCallResult(request);
    }
    
    public CallResult ExchangeOpcode78(LockRequest request)
    {
        return this.GetQueryFacade().ResolveLockRequestToCallResultAlt(request);
    }
    
    /// <summary>
    /// Six methods take a PayloadRecord4: this one, ExchangeOpcode80 to 83, and ExchangeToken. Each
    /// goes to a different facade method and returns its own result type, so they cannot be swapped
    /// for one another.
    /// </summary>
    public SchemaDefinition ExchangeOpcode79(PayloadRecord4 request)
    {
        return this.GetQueryFacade().ResolvePayloadRecord4(request);
    }
    
    public DatabaseSchema ExchangeOpcode80(PayloadRecord4 request)
    {
        // ExchangeOpcode80 to 83 call ResolveKuTwo to ResolveKuFive in order, and ExchangeToken
        // calls ResolveKuSix. The result types differ, so each caller is tied to one method.
        return this.GetQueryFacade().ResolveKuTwo(request);
    }
    
    public SchemaDefinition2 ExchangeOpcode81(PayloadRecord4 request)
    {
        return this.GetQueryFacade().ResolveKuThree(request);
    }
    
    public TableDescriptor2 ExchangeOpcode82(PayloadRecord4 request)
    {
        return this.GetQueryFacade().ResolveKuFour(request);
    }
    
    public ItemResult3 ExchangeOpcode83(PayloadRecord4 request)
    {
        // This is the last of the numbered PayloadRecord4 methods. The sixth, ExchangeToken, sits
        // further down under a different name.
        return this.GetQueryFacade().ResolveKuFive(request);
    }
    
    public ColumnTable ExchangeOpcode84(DatedBlob request)
    {
        return this.GetQueryFacade().ResolveDatedBlob(request);
    }
    
    public RecordWithItems ExchangeOpcode85(ListPacket request)
    {
        return this.GetQueryFacade().ResolveListPacket(request);
    }
    
    public TableDescriptor ExchangeOpcode86(FlagPayload request)
    {
        return this.GetQueryFacade().ResolveFlagPayload(request);
    }
    
    public IntArrayRecord ExchangeOpcode87(DataRequest request)
    {
        // PrepareDv returns IntArrayRecord, not KeyedTextEntry, even though it shares the Prepare
        // prefix with the pair methods.
        return this.GetQueryFacade().PrepareDv(request);
    }
    
    public EntryList ExchangeHandshake(KindRecord request)
    {
        return this.GetQueryFacade().PrepareKx(request);
    }
    
    public NameNode ExchangeStatus(ItemRecord3 request)
    {
        // This is the third ExchangeStatus overload and the only one of the three that returns
        // NameNode.
        return this.GetQueryFacade().PrepareOa(request);
    }
    
    public TypedValue2 ExchangeList(ListRequest4 request)
    {
        // ExchangeList and ExchangeItem both take ListRequest4. This one returns TypedValue2 from
        // PrepareUr, and ExchangeItem returns KeyedTextEntry from PrepareUrPending.
        return this.GetQueryFacade().PrepareUr(request);
    }
    
    /// <summary>
    /// This is paired with ExchangeList on ListRequest4. It calls PrepareUrPending, not PrepareUr.
    /// </summary>
    public KeyedTextEntry ExchangeItem(ListRequest4 request)
    {
        return this.GetQueryFacade().PrepareUrPending(request);
    }
    
    public RuleSet ExchangeToken(PayloadRecord4 request)
    {
        // The sixth PayloadRecord4 method. It returns RuleSet from ResolveKuSix, which no other
        // method calls.
        return this.GetQueryFacade().ResolveKuSix(request);
    }
    
    public TableTypeDefinition ExchangeClose(FlaggedBlobEntry request)
    {
        return this.GetQueryFacade().ResolveFlaggedBlobEntry(request);
    }
    
    public KeyedTextEntry ExchangeReset(FlaggedRecord request)
    {
        // FlaggedRecord goes only to PrepareAxh. FlaggedRecord2 and FlaggedRecord3 are separate
        // types handled by SendItemRequest, ExchangeCommand67 and ExchangePing.
        return this.GetQueryFacade().PrepareAxh(request);
    }
    
    public ValueRecord ExchangeSync(FlaggedItemsRecord request)
    {
        return this.GetQueryFacade().ResolveFlaggedItemsRecord(request);
    }
    
    public ScalarCell ExchangePing(FlaggedRecord3 request)
    {
        return this.GetQueryFacade().ResolveFlaggedRecord3(request);
    }
    
    public EntryListResponse ExchangeQuery(SizedMessage request)
    {
        // EntryListResponse also comes from SendRequest31 for a RangeRecord3, through a different
        // resolver.
        return this.GetQueryFacade().ResolveSizedMessage(request);
    }
    
    public FlaggedEntry ExchangeUpdate(PayloadRecord6 request)
    {
        return this.GetQueryFacade().ResolvePayloadRecord6(request);
    }
    
    /// <summary>
    /// This has the same request and result types as ExchangeOpcode226 but calls ResolveVersionedRecordToExtendedRecordAlt.
    /// </summary>
    public ExtendedRecord ExchangeOutgoingRequest(VersionedRecord request)
    {
        return this.GetQueryFacade().ResolveVersionedRecordToExtendedRecordAlt(request);
    }
    
    /// <summary>
    /// This has the same request and result types as ExchangeBalanceRequestToDetailRecord4 but calls ResolveBalanceRequestToDetailRecord4Alt.
    /// </summary>
    public DetailRecord4 ExchangeControlRequest(BalanceRequest request)
    {
        return this.GetQueryFacade().ResolveBalanceRequestToDetailRecord4Alt(request);
    }
    
    /// <summary>
    /// This has the same request and result types as ExchangeCommand68 but calls ResolveReportSnapshotToExchangeReply68Alt.
    /// </summary>
    public ExchangeReply68 ExchangeProfileRequest(ReportSnapshot request)
    {
        return this.GetQueryFacade().ResolveReportSnapshotToExchangeReply68Alt(request);
    }
    
    public KeyedTextEntry ExchangeSyncRequest(SelectionRequest request)
    {
        // SelectionRequest and SelectionRequestRecord are distinct types. This one gives a
        // KeyedTextEntry from PrepareJr, and ExchangeConfigRequest gives a KeyedTextValue from
        // ResolveSelectionRequestRecord.
        return this.GetQueryFacade().PrepareJr(request);
    }
    
    public TableDocument ExchangeCatalogRequest(CatalogRequest2 request)
    {
        return this.GetQueryFacade().ResolveCatalogRequest2(request);
    }
    
    public KeyedTextValue ExchangeConfigRequest(SelectionRequestRecord request)
    {
        return this.GetQueryFacade().ResolveSelectionRequestRecord(request);
    }
    
    public ResourceBundle SendRequestCode1(ClientVersionRequest request)
    {
        // Of the SendRequestCode methods, Code0 is answered here without the facade. Code1 and
        // Code2 go to Prepare methods returning ResourceBundle and DataResponse, and Code3 onward
        // mostly go to Resolve methods.
        return this.GetQueryFacade().PrepareAkk(request);
    }
    
    public DataResponse SendRequestCode2(FileChunkRequest request)
    {
        return this.GetQueryFacade().PrepareAxs(request);
    }
    
    public BinaryPayloadResponse ExchangeLogRequest(KeyedBlobMessage request)
    {
        // PrepareZy returns BinaryPayloadResponse. KeyedBlobMessage is accepted by no other method
        // here.
        return this.GetQueryFacade().PrepareZy(request);
    }
    
    public VersionedBlob ExchangeAuthRequest(AuthRequest request)
    {
        // PrepareDn returns VersionedBlob. Like other forwarders, the AuthRequest is passed on
        // without any check here.
        return this.GetQueryFacade().PrepareDn(request);
    }
    
    public TypedValue ExchangeStatusRequest(PayloadRecord2 request)
    {
        // PayloadRecord2 is distinct from PayloadRecord3, 4, 5 and 6, which have their own
        // methods.
        return this.GetQueryFacade().ResolvePayloadRecord2(request);
    }
    
    public GenericReply ExchangeCode110(SegmentedPayload request)
    {
        // ExchangeCode110 comes last in the file even though its number is lower than
        // ExchangeCode111 near the top. It forwards the same way as every other request method.
        return this.GetQueryFacade().ResolveSegmentedPayload(request);
    }
}
