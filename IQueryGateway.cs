/*
 * Declares one contract through which callers hand over a request object and get a typed result
 * back. The interface holds no state and no code, so all behaviour lives in its implementers.
 * Nearly every member takes one request and returns one result, and many request types are
 * accepted by two adjacent members, the second of which returns KeyedTextEntry. Four members
 * instead return void and take setup values: ApplyOptions, Connect, SetKeys and
 * SetEncryptionEnabled. The interface itself imposes no call order among any of them.
 */
using System ;
using System.Net ;

/// <summary>
/// Has no access modifier, so as a top-level type it is internal to its assembly, while its members
/// are implicitly public to anyone who can see the interface.
/// </summary>
interface IQueryGateway {
    /// <summary>
    /// PayloadRecord5 is also accepted by SendRequest23, which returns SerializedModel, so an
    /// implementer maps the same request type to two different results.
    /// </summary>
    TableRecord ExchangeCode111 ( PayloadRecord5 request ) ;
    /// <summary>
    /// This member and the next both take AmountRecord3; the first returns the main result and the
    /// second a KeyedTextEntry. The same pairing repeats for BlobRecord2, EntryQuery,
    /// IndexedBlobRecord and many later request types.
    /// </summary>
    StructRecord ExchangeCode112 ( AmountRecord3 request ) ;
    KeyedTextEntry ExchangeCode113 ( AmountRecord3 request ) ;
    /// <summary>
    /// ModifyResult is also returned by Exchange168 from a ModifyRequest, so code holding a
    /// ModifyResult cannot tell from the type alone which call produced it.
    /// </summary>
    ModifyResult ExchangeCode114 ( RecordEntry3 request ) ;
    ConfigReply ExchangeCode115 ( FileRequest request ) ;
    ObjectNode ExchangeCode116 ( BinaryRecord request ) ;
    TableDefinition4 ExchangeCode117 ( ByteArrayRecord request ) ;
    FetchResult ExchangeCode118 ( BlobRecord2 request ) ;
    KeyedTextEntry ExchangeCode119 ( BlobRecord2 request ) ;
    ObjectResponse ExchangeCode120 ( ExtendedRecordPacket request ) ;
    ReferenceResponse ExchangePing121 ( ExtendedBlobRecord request ) ;
    ChoiceEntry ExchangeStatus122 ( FlaggedPayload2 request ) ;
    QueryTable ExchangeConfig123 ( BinaryBlob request ) ;
    DetailedRecord ExchangeQuery124 ( EntryQuery request ) ;
    KeyedTextEntry ExchangeFetch125 ( EntryQuery request ) ;
    GroupItem ExchangeUpdate126 ( DetailedBlob request ) ;
    ReferenceRecord2 ExchangeList127 ( InsertEntryRequest request ) ;
    DescriptorRecord ExchangeDelete128 ( IndexedBlob3 request ) ;
    TableRecord2 ExchangeSync129 ( BlobRecord5 request ) ;
    TemplateRecord ExchangeCount130 ( IndexedBlobRecord request ) ;
    KeyedTextEntry ExchangeFetchAlt131 ( IndexedBlobRecord request ) ;
    StatusResponse ExchangeConfigure ( SerializedRecord request ) ;
    SerializedValue ExchangeCatalog ( CatalogRequest request ) ;
    ParameterEntry ExchangeSession ( TaggedBlob2 request ) ;
    RecordSetTable ExchangeDeviceInfo ( DataBlockRecord request ) ;
    /// <summary>
    /// ExchangeConfig is overloaded: this version takes Chunk and a later one takes
    /// IndexedChunkBlob. C# picks between them by the compile-time type of the argument, because
    /// the return type never takes part in overload resolution.
    /// </summary>
    DetailResponse ExchangeConfig ( Chunk request ) ;
    /// <summary>
    /// ExchangeStatus has three overloads, taking Chunk, IndexedChunkBlob and ItemRecord3, with two
    /// distinct return types; a variable declared with a less specific type may bind to a different
    /// overload or to none.
    /// </summary>
    KeyedTextEntry ExchangeStatus ( Chunk request ) ;
    KeyEntry ExchangeProfile ( ProfileRequest request ) ;
    ObjectReferenceItem ExchangeTelemetry ( AddRequest request ) ;
    ItemRecord ExchangeChannel ( ChannelRequest2 request ) ;
    /// <summary>
    /// ExchangeFirmware is overloaded with a later version taking ExtendedRecord5 and returning
    /// AmountRecord2, so the argument type alone decides which result comes back.
    /// </summary>
    NestedGraphRecord ExchangeFirmware ( ChunkBlob request ) ;
    FieldSetResult ExchangeFrame142 ( NumberedRecord request ) ;
    KeyedTextEntry ExchangeFrame143 ( NumberedRecord request ) ;
    NamedRecord ExchangeExport144 ( ExportRecord request ) ;
    StatusQueryResponse ExchangeStatus145 ( FileRecord request ) ;
    ConfigResponse ExchangeConfig146 ( SerializedChunk request ) ;
    RecordTable ExchangeProbe147 ( PayloadRecord3 request ) ;
    ReferenceRecord4 ExchangeScan148 ( BinaryBlobItem request ) ;
    KeyedTextEntry ExchangeScan149 ( BinaryBlobItem request ) ;
    SingleItemEntry ExchangeRead150 ( ReadRequest request ) ;
    WriteResponse ExchangeWrite151 ( IdentityInsertRequest request ) ;
    ValueEntry ExchangeList152 ( ListRequest request ) ;
    ViewSchema ExchangeReset153 ( ByteBlobRecord request ) ;
    ExtendedRecord4 ExchangeConfig ( IndexedChunkBlob request ) ;
    KeyedTextEntry ExchangeStatus ( IndexedChunkBlob request ) ;
    PayloadRecord ExchangeLog ( LogRequest request ) ;
    AmountRecord2 ExchangeFirmware ( ExtendedRecord5 request ) ;
    CalibrationResponse ExchangeCalibration ( IndexedPayload2 request ) ;
    DataResponse2 ExchangeBinaryBlob ( BinaryBlob2 request ) ;
    AltValueRecord ExchangeControl ( ControlRequest request ) ;
    KeyedTextEntry ExchangeControlStatus ( ControlRequest request ) ;
    TemplateResponse ExchangeScan ( TimedRecord request ) ;
    ObjectRecord2 ExchangeTransfer ( InsertRequest request ) ;
    /// <summary>
    /// ExchangeReset is overloaded with a later version taking FlaggedRecord that returns
    /// KeyedTextEntry instead of AttachmentLink.
    /// </summary>
    AttachmentLink ExchangeReset ( SavedRecord request ) ;
    ItemSource Exchange165 ( RecordListRequest request ) ;
    SingleResult Exchange166 ( RecordIdRequest request ) ;
    KeyedTextEntry Exchange167 ( RecordIdRequest request ) ;
    ModifyResult Exchange168 ( ModifyRequest request ) ;
    ReferenceEntry2 Exchange169 ( AddRequest2 request ) ;
    AttachmentDeleteResult Exchange170 ( RemoveRequest request ) ;
    TreeNode5 Exchange171 ( RangeMessage request ) ;
    ContractorInfoResult Exchange172 ( VersionedBlobRecord request ) ;
    KeyedTextEntry Exchange173 ( VersionedBlobRecord request ) ;
    EditApplyResult Exchange174 ( NullableLabelRecord request ) ;
    /// <summary>
    /// CheckOutResult is also the return type of SendRequest41, which takes a CounterRecord
    /// instead.
    /// </summary>
    CheckOutResult Exchange175 ( CreateRequest2 request ) ;
    AttachmentRecord ExchangeStatus176 ( DestroyRequest request ) ;
    TableSchema2 ExchangeDevice177 ( FlaggedAmountRecord request ) ;
    ConfigResponse2 ExchangeChannel178 ( ChannelRequest request ) ;
    KeyedTextEntry ExchangeConfig179 ( ChannelRequest request ) ;
    ReferenceDefinition ExchangeAlert180 ( AlertData request ) ;
    RecordPacket ExchangePower181 ( ScheduledRecordPacket request ) ;
    OwnerRecord ExchangeNetwork182 ( IndexedBlob2 request ) ;
    DiagnosticReply ExchangeDiagnostic183 ( PriorityMessage request ) ;
    ValueRecord3 ExchangeConfig184 ( BinaryRecord2 request ) ;
    KeyedTextEntry ExchangeConfigReply185 ( BinaryRecord2 request ) ;
    BindingEntry ExchangeBinding186 ( OptionalRecord request ) ;
    ReferenceRecord3 ExchangeCommand187 ( PackedRecord request ) ;
    SourceNode ExchangeCommand188 ( VersionedBlobRecord2 request ) ;
    TableDefinition5 ExchangeCommand189 ( LimitedRecord request ) ;
    SessionResult ExchangeCommand190 ( IndexedPayload request ) ;
    KeyedTextEntry ExchangeCommand191 ( IndexedPayload request ) ;
    ObjectRecord ExchangeCommand192 ( BatchKey request ) ;
    UpdateResult2 ExchangeCommand193 ( DetailedRecord4 request ) ;
    ValueTextRecord ExchangeCommand194 ( VersionedChunk request ) ;
    ControlReply SendControlRequest ( BaseMessage request ) ;
    /// <summary>
    /// ConfigRequest here is a different type from ConfigRequest2, ConfigRequest3 and
    /// ConfigRequest4 used further down; this member and SendRequest209 form one more request pair.
    /// </summary>
    DetailedEntry SendStateRequest ( ConfigRequest request ) ;
    KeyedTextEntry SendRequest209 ( ConfigRequest request ) ;
    ContractorResult SendRequest210 ( ConditionalUpdateRequest request ) ;
    InfoResult SendRequest211 ( InsertKeyRequest request ) ;
    MemoLink SendRequest212 ( OffsetRecord request ) ;
    SchemaTable SendRequest213 ( BytePayload request ) ;
    ConfigNode SendRequest214 ( SequencedMessage request ) ;
    KeyedTextEntry SendRequest215 ( SequencedMessage request ) ;
    ProfileResult SendRequest216 ( StoredRecord request ) ;
    EventResult SendRequest217 ( LabelledRecord request ) ;
    ContentNode SendRequest218 ( SizedChunkBlob request ) ;
    PageNode SendRequest219 ( ValueBlob request ) ;
    ParameterItem ExchangeOpcode220 ( IndexedBlob request ) ;
    KeyedTextEntry ExchangeOpcode221 ( IndexedBlob request ) ;
    ObjectRefRecord ExchangeOpcode222 ( CountedNamedMessage request ) ;
    ReferenceRecord ExchangeOpcode223 ( NamedAmountRecord request ) ;
    SensorReport ExchangeOpcode224 ( TaggedBlob request ) ;
    TableSchema ExchangeOpcode225 ( BinaryPayloadPacket request ) ;
    /// <summary>
    /// ExchangeOutgoingRequest has exactly this signature, VersionedRecord to ExtendedRecord, so an
    /// implementer must supply both and may make them behave differently.
    /// </summary>
    ExtendedRecord ExchangeOpcode226 ( VersionedRecord request ) ;
    KeyedTextEntry ExchangeOpcode227 ( VersionedRecord request ) ;
    HolderNode ExchangeOpcode228 ( ExtendedPayload request ) ;
    RefItem ExchangeOpcode229 ( DetailedRecord3 request ) ;
    TextRefRecord ExchangeOpcode230 ( DiagnosticsCommand request ) ;
    /// <summary>
    /// From here some member names spell out their request and result types, which the signatures
    /// confirm, though the names themselves play no part in dispatch.
    /// </summary>
    TableResult ExchangeOutboundRequestToTableResult ( OutboundRequest request ) ;
    RecordEntry ExchangeBinaryPayloadToRecordEntry ( BinaryPayload request ) ;
    KeyedTextEntry ExchangeBinaryPayloadToKeyedTextEntry ( BinaryPayload request ) ;
    SerializedDetailRecord ExchangeIndexedRecord5ToSerializedDetailRecord ( IndexedRecord5 request ) ;
    GroupRefNode ExchangeTransferGroup ( TransferRequest2 request ) ;
    OwnedLabelMessage ExchangeCountedRecordToOwnedLabelMessage ( CountedRecord request ) ;
    CompositeTypeDefinition ExchangeLedgerRequestToCompositeTypeDefinition ( LedgerRequest request ) ;
    /// <summary>
    /// ExchangeControlRequest has this identical signature, BalanceRequest to DetailRecord4, and
    /// SendRequest48 below returns KeyedTextEntry for the same request type.
    /// </summary>
    DetailRecord4 ExchangeBalanceRequestToDetailRecord4 ( BalanceRequest request ) ;
    KeyedTextEntry SendRequest48 ( BalanceRequest request ) ;
    SegmentItem ExchangeTransferRequest ( TransferRequest request ) ;
    RecordLink ExchangeHeartbeatRequest ( DetailedRecord2 request ) ;
    InfoResponse SendRequestCode3 ( IndexedRecord2 request ) ;
    HierarchyTable SendRequestCode4 ( BinaryPacket request ) ;
    ScalarRecord SendRequestCode5 ( CountRecord2 request ) ;
    KeyedTextEntry SendRequestCode6 ( CountRecord2 request ) ;
    ResultValue SendRequestCode7 ( SerializableEntry request ) ;
    GroupResponse SendRequestCode8 ( OutgoingRequest8 request ) ;
    ReferenceEntry SendRequestCode9 ( SequencedMessage2 request ) ;
    TableDefinition2 SendRequestCode10 ( EntryListRequest request ) ;
    TemplateRecord2 ExchangeCommand11 ( DeleteRequest2 request ) ;
    KeyedTextEntry ExchangeCommand12 ( DeleteRequest2 request ) ;
    ItemValue ExchangeCommand13 ( ExtendedRecord3 request ) ;
    TypedValueField ExchangeCommand14 ( ContactRecord request ) ;
    LabeledSourceRecord ExchangeCommand15 ( CountedRecord2 request ) ;
    /// <summary>
    /// The signature allows a zero or negative count and a zero or negative TimeSpan, so any limits
    /// on these values are up to the implementation.
    /// </summary>
    void ApplyOptions ( DbHelper helper , int count , TimeSpan timeout ) ;
    /// <summary>
    /// IPAddress comes from the System.Net import above. Because port is a ushort, the type already
    /// confines it to 0 through 65535, so a negative port such as -1 cannot be passed.
    /// </summary>
    void Connect ( IPAddress address , ushort port ) ;
    /// <summary>
    /// Takes two separate byte arrays; the signature neither ties their lengths together nor
    /// excludes null for either one.
    /// </summary>
    void SetKeys ( byte [ ] firstKey , byte [ ] secondKey ) ;
    /// <summary>
    /// Nothing in the interface orders this call relative to SetKeys or Connect.
    /// </summary>
    void SetEncryptionEnabled ( bool enabled ) ;
    /// <summary>
    /// ExchangeCommand16 through ExchangeCommand20 all return KeyedTextEntry. Four of their request
    /// types, IndexedRecord4, CounterRecord, PrioritizedRecord2 and VersionedMessage, are also
    /// accepted by SendRequest24, 41, 36 and 32 respectively, which return other result types.
    /// </summary>
    KeyedTextEntry ExchangeCommand16 ( StatusRequest request ) ;
    KeyedTextEntry ExchangeCommand17 ( IndexedRecord4 request ) ;
    KeyedTextEntry ExchangeCommand18 ( CounterRecord request ) ;
    KeyedTextEntry ExchangeCommand19 ( PrioritizedRecord2 request ) ;
    KeyedTextEntry ExchangeCommand20 ( VersionedMessage request ) ;
    PricedLineItemsMessage ExchangeCommand21 ( TaggedBlock request ) ;
    ScheduleState SendRequest22 ( RawDataRecord request ) ;
    SerializedModel SendRequest23 ( PayloadRecord5 request ) ;
    /// <summary>
    /// DataModel is returned by eight members: SendRequest24, 26, 29, 38, 51, 54, 56 and 57, each
    /// from a different request type except 26 and 38.
    /// </summary>
    DataModel SendRequest24 ( IndexedRecord4 request ) ;
    FlaggedTextRecord SendRequest25 ( SchemaDefinition3 request ) ;
    /// <summary>
    /// SendRequest38 has this identical signature, PrioritizedRecord to DataModel, so the two are
    /// told apart only by name.
    /// </summary>
    DataModel SendRequest26 ( PrioritizedRecord request ) ;
    /// <summary>
    /// ConfigRequest4 is accepted by SendRequest27, 28 and 55; the last two share the identical
    /// signature returning TableResult4.
    /// </summary>
    TableCell SendRequest27 ( ConfigRequest4 request ) ;
    TableResult4 SendRequest28 ( ConfigRequest4 request ) ;
    DataModel SendRequest29 ( ScheduleRecord request ) ;
    ErrorResult SendRequest30 ( RecordRequest request ) ;
    EntryListResponse SendRequest31 ( RangeRecord3 request ) ;
    GroupNode2 SendRequest32 ( VersionedMessage request ) ;
    ReferenceNode SendRequest33 ( DatedRecord request ) ;
    TicketResult SendRequest34 ( DocumentRecord request ) ;
    LoginResponse SendRequest35 ( DeleteRequest request ) ;
    /// <summary>
    /// RecordSnapshot is returned by SendRequest36, 39 and 60, from PrioritizedRecord2,
    /// FlaggedPayload and FlagRecord2 respectively.
    /// </summary>
    RecordSnapshot SendRequest36 ( PrioritizedRecord2 request ) ;
    ScalarEntry SendRequest37 ( TableSnapshotRecord request ) ;
    DataModel SendRequest38 ( PrioritizedRecord request ) ;
    RecordSnapshot SendRequest39 ( FlaggedPayload request ) ;
    /// <summary>
    /// Like CreateNotSupportedForSerializedBlob and CreateNotSupportedForNotSupportedRequest below,
    /// this returns a typed result object; the signature does not require a throw, so whatever the
    /// name implies is left to the implementer.
    /// </summary>
    ExtendedResult CreateNotSupportedForConnectionCheckRequest ( ConnectionCheckRequest request ) ;
    ListResponse SendRequest40 ( PlainDataRecord request ) ;
    CheckOutResult SendRequest41 ( CounterRecord request ) ;
    TaggedPayload SendRequest42 ( CatalogItemData request ) ;
    LinkRecord SendRequest43 ( PageDocument request ) ;
    DeleteResult SendRequest44 ( CodePacket request ) ;
    SingleItemRecord SendRequest45 ( NamedRecord2 request ) ;
    ScalarResult SendRequest46 ( ConfigRequest3 request ) ;
    BinaryPayloadEntry SendRequest47 ( BlobRecord4 request ) ;
    FallbackValueProvider CreateNotSupportedForSerializedBlob ( SerializedBlob request ) ;
    ByteTripleItem SendRequestCode0 ( BlobRecord request ) ;
    DefaultProvider CreateNotSupportedForNotSupportedRequest ( NotSupportedRequest request ) ;
    SaveResponse SendRequest49 ( StatusRecord2 request ) ;
    EntryCollection SendRequest50 ( OffsetRecord2 request ) ;
    DataModel SendRequest51 ( DateRecord request ) ;
    KeyedTextEntry SendRequest52 ( PositionedPayload request ) ;
    ResourceState SendRequest53 ( CodedRecord request ) ;
    DataModel SendRequest54 ( IndexedRecord request ) ;
    TableResult4 SendRequest55 ( ConfigRequest4 request ) ;
    DataModel SendRequest56 ( BatchAltRequest request ) ;
    DataModel SendRequest57 ( ExtendedDataRecord request ) ;
    DetailTable SendRequest58 ( LookupRequest request ) ;
    ScalarEntry SendRequest59 ( DocumentPayload request ) ;
    RecordSnapshot SendRequest60 ( FlagRecord2 request ) ;
    FileSegment SendRequest61 ( FileRequest2 request ) ;
    LoadResult ExchangeCommand195 ( SelectableRecord request ) ;
    StreamResult ExchangeCommand196 ( OrdinalMessage request ) ;
    KeyedTextEntry ExchangeCommand197 ( OrdinalMessage request ) ;
    ValueReference SendAckRequest ( ModelPacket request ) ;
    QueryReply SendQueryRequest ( NamedBlobEntry request ) ;
    ItemResponse SendListRequest ( ListRequest2 request ) ;
    /// <summary>
    /// ExchangeCommand67 has this identical signature, FlaggedRecord2 to TableDefinition.
    /// </summary>
    TableDefinition SendItemRequest ( FlaggedRecord2 request ) ;
    ComplexResult SendRecordRequest ( SequencedRecord request ) ;
    KeyedTextEntry SendRecordSummaryRequest ( SequencedRecord request ) ;
    StatusResult SendTransferRequest ( TransferRequest3 request ) ;
    TargetedMessage SendConfigRequest ( ConfigRequest2 request ) ;
    TargetNode SendSyncRequest ( ChunkRecord request ) ;
    ReportPackage SendAccessCheckRequest ( AccessCheckRequest request ) ;
    ScalarNode SendReportLayoutRequest ( ReportLayoutRecord request ) ;
    ReportSegmentation SendSegmentationRequest ( ListRequest3 request ) ;
    /// <summary>
    /// ExchangeReply68 is returned by this member and by ExchangeCommand68 and
    /// ExchangeProfileRequest, which both take ReportSnapshot rather than PeriodSnapshot and so
    /// share one signature.
    /// </summary>
    ExchangeReply68 SendPeriodSnapshotRequest ( PeriodSnapshot request ) ;
    ReportRecord ExchangeCommand66 ( CommandRequest66 request ) ;
    TableDefinition ExchangeCommand67 ( FlaggedRecord2 request ) ;
    ExchangeReply68 ExchangeCommand68 ( ReportSnapshot request ) ;
    ValueDeclaration ExchangeCommand69 ( RawChunkBlob request ) ;
    KeyedTextEntry ExchangeCommand70 ( RawChunkBlob request ) ;
    FieldDescriptor ExchangeCommand71 ( SaveRecord request ) ;
    ParameterTable ExchangeCommand72 ( PayloadEnvelope request ) ;
    TaggedValue ExchangeCommand73 ( LayoutPacket request ) ;
    OptionsPacket ExchangeCommand74 ( BlobRecord3 request ) ;
    ValueRecord2 ExchangeCommand75 ( BatchPayload request ) ;
    SavedState ExchangeCommand76 ( ItemListRecord request ) ;
    /// <summary>
    /// ExchangeOpcode77 and ExchangeOpcode78 share the identical signature, LockRequest to
    /// CallResult, so callers choose between them only by name.
    /// </summary>
    CallResult ExchangeOpcode77 ( LockRequest request ) ;
    CallResult ExchangeOpcode78 ( LockRequest request ) ;
    /// <summary>
    /// PayloadRecord4 is accepted by six members, ExchangeOpcode79 through 83 and ExchangeToken,
    /// and each returns a different result type for it.
    /// </summary>
    SchemaDefinition ExchangeOpcode79 ( PayloadRecord4 request ) ;
    DatabaseSchema ExchangeOpcode80 ( PayloadRecord4 request ) ;
    SchemaDefinition2 ExchangeOpcode81 ( PayloadRecord4 request ) ;
    TableDescriptor2 ExchangeOpcode82 ( PayloadRecord4 request ) ;
    ItemResult3 ExchangeOpcode83 ( PayloadRecord4 request ) ;
    ColumnTable ExchangeOpcode84 ( DatedBlob request ) ;
    RecordWithItems ExchangeOpcode85 ( ListPacket request ) ;
    TableDescriptor ExchangeOpcode86 ( FlagPayload request ) ;
    IntArrayRecord ExchangeOpcode87 ( DataRequest request ) ;
    EntryList ExchangeHandshake ( KindRecord request ) ;
    NameNode ExchangeStatus ( ItemRecord3 request ) ;
    /// <summary>
    /// This member and ExchangeItem form one more request pair on ListRequest4, the second
    /// returning KeyedTextEntry.
    /// </summary>
    TypedValue2 ExchangeList ( ListRequest4 request ) ;
    KeyedTextEntry ExchangeItem ( ListRequest4 request ) ;
    RuleSet ExchangeToken ( PayloadRecord4 request ) ;
    TableTypeDefinition ExchangeClose ( FlaggedBlobEntry request ) ;
    KeyedTextEntry ExchangeReset ( FlaggedRecord request ) ;
    ValueRecord ExchangeSync ( FlaggedItemsRecord request ) ;
    ScalarCell ExchangePing ( FlaggedRecord3 request ) ;
    /// <summary>
    /// EntryListResponse is also returned by SendRequest31, which takes RangeRecord3 instead of
    /// SizedMessage.
    /// </summary>
    EntryListResponse ExchangeQuery ( SizedMessage request ) ;
    FlaggedEntry ExchangeUpdate ( PayloadRecord6 request ) ;
    ExtendedRecord ExchangeOutgoingRequest ( VersionedRecord request ) ;
    DetailRecord4 ExchangeControlRequest ( BalanceRequest request ) ;
    ExchangeReply68 ExchangeProfileRequest ( ReportSnapshot request ) ;
    KeyedTextEntry ExchangeSyncRequest ( SelectionRequest request ) ;
    TableDocument ExchangeCatalogRequest ( CatalogRequest2 request ) ;
    /// <summary>
    /// Returns KeyedTextValue, a different type from the KeyedTextEntry used throughout the request
    /// pairs.
    /// </summary>
    KeyedTextValue ExchangeConfigRequest ( SelectionRequestRecord request ) ;
    ResourceBundle SendRequestCode1 ( ClientVersionRequest request ) ;
    DataResponse SendRequestCode2 ( FileChunkRequest request ) ;
    BinaryPayloadResponse ExchangeLogRequest ( KeyedBlobMessage request ) ;
    VersionedBlob ExchangeAuthRequest ( AuthRequest request ) ;
    TypedValue ExchangeStatusRequest ( PayloadRecord2 request ) ;
    /// <summary>
    /// This is the only member that accepts SegmentedPayload or returns GenericReply.
    /// </summary>
    GenericReply ExchangeCode110 ( SegmentedPayload request ) ;
}
