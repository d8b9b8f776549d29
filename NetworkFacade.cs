/// <summary>
/// Forwards each typed request to one shared query gateway and returns that gateway's reply, so
/// callers use a single object whatever gateway sits behind it. The gateway is created either by
/// Connect, which builds a ProtocolClient and connects it to an address and port, or by Initialize,
/// which takes one from ServiceFacade.Create and applies options to it. One of these two must run
/// before any other public method, because until then the gateway field is null and every forwarder
/// throws a NullReferenceException. SendBytes and SetFlag pass two byte arrays and an encryption
/// switch to the current gateway. The six QueryGroups methods do more than forward: on a successful
/// reply they link the flat group and member arrays into a tree with BuildHierarchy and
/// BuildGroupTree, then return a rebuilt reply that holds only root groups and ungrouped members.
/// </summary>
internal sealed class NetworkFacade
{
    /// <summary>
    /// Holds the gateway that every forwarder calls. It is null until Connect or Initialize assigns
    /// it, and each of those overwrites the previous value, so whichever ran last decides where all
    /// later requests go.
    /// </summary>
    private IQueryGateway theDriver;
    /// <summary>
    /// Sets nothing up, so the gateway stays null. A request sent before Connect or Initialize
    /// fails with a NullReferenceException when the forwarder calls through the null gateway.
    /// </summary>
    public NetworkFacade()
    {
    }
    /// <summary>
    /// Shows the pattern the plain forwarders follow: the request goes to the gateway method of the
    /// same name and the reply comes back untouched. Nothing here validates, retries or converts. A
    /// null request is handed on as it is, and an exception thrown by the gateway is not caught
    /// here.
    /// </summary>
    public TableRecord ExchangeCode111(PayloadRecord5 request)
    {
        return GetDriver().ExchangeCode111(request);
    }
    public StructRecord ExchangeCode112(AmountRecord3 request)
    {
        return GetDriver().ExchangeCode112(request);
    }
    /// <summary>
    /// Takes the same AmountRecord3 as ExchangeCode112 but calls a different gateway method, and
    /// returns a KeyedTextEntry instead of a StructRecord. Many request types below are served by
    /// such a pair: one forwarder returns a specific reply and the next returns a KeyedTextEntry.
    /// Calling the wrong member of a pair still compiles, so check the gateway method name when
    /// changing either one.
    /// </summary>
    public KeyedTextEntry ExchangeCode113(AmountRecord3 request)
    {
        return GetDriver().ExchangeCode113(request);
    }
    public ModifyResult ExchangeCode114(RecordEntry3 request)
    {
        return GetDriver().ExchangeCode114(request);
    }
    public ConfigReply ExchangeCode115(FileRequest request)
    {
        return GetDriver().ExchangeCode115(request);
    }
    public ObjectNode ExchangeCode116(BinaryRecord request)
    {
        return GetDriver().ExchangeCode116(request);
    }
    public TableDefinition4 ExchangeCode117(ByteArrayRecord request)
    {
        return GetDriver().ExchangeCode117(request);
    }
    public FetchResult ExchangeCode118(BlobRecord2 request)
    {
        return GetDriver().ExchangeCode118(request);
    }
    public KeyedTextEntry ExchangeCode119(BlobRecord2 request)
    {
        return GetDriver().ExchangeCode119(request);
    }
    public ObjectResponse ExchangeCode120(ExtendedRecordPacket request)
    {
        return GetDriver().ExchangeCode120(request);
    }
    public ReferenceResponse ExchangePing121(ExtendedBlobRecord request)
    {
        return GetDriver().ExchangePing121(request);
    }
    public ChoiceEntry ExchangeStatus122(FlaggedPayload2 request)
    {
        return GetDriver().ExchangeStatus122(request);
    }
    public QueryTable ExchangeConfig123(BinaryBlob request)
    {
        return GetDriver().ExchangeConfig123(request);
    }
    public DetailedRecord ExchangeQuery124(EntryQuery request)
    {
        return GetDriver().ExchangeQuery124(request);
    }
    public KeyedTextEntry ExchangeFetch125(EntryQuery request)
    {
        return GetDriver().ExchangeFetch125(request);
    }
    public GroupItem ExchangeUpdate126(DetailedBlob request)
    {
        return GetDriver().ExchangeUpdate126(request);
    }
    public ReferenceRecord2 ExchangeList127(InsertEntryRequest request)
    {
        return GetDriver().ExchangeList127(request);
    }
    public DescriptorRecord ExchangeDelete128(IndexedBlob3 request)
    {
        return GetDriver().ExchangeDelete128(request);
    }
    public TableRecord2 ExchangeSync129(BlobRecord5 request)
    {
        return GetDriver().ExchangeSync129(request);
    }
    public TemplateRecord ExchangeCount130(IndexedBlobRecord request)
    {
        return GetDriver().ExchangeCount130(request);
    }
    public KeyedTextEntry ExchangeFetchAlt131(IndexedBlobRecord request)
    {
        return GetDriver().ExchangeFetchAlt131(request);
    }
    public StatusResponse ExchangeConfigure(SerializedRecord request)
    {
        return GetDriver().ExchangeConfigure(request);
    }
    public SerializedValue ExchangeCatalog(CatalogRequest request)
    {
        return GetDriver().ExchangeCatalog(request);
    }
    public ParameterEntry ExchangeSession(TaggedBlob2 request)
    {
        return GetDriver().ExchangeSession(request);
    }
    public RecordSetTable ExchangeDeviceInfo(DataBlockRecord request)
    {
        return GetDriver().ExchangeDeviceInfo(request);
    }
    /// <summary>
    /// ExchangeConfig is overloaded: this one takes a Chunk and the one further down takes an
    /// IndexedChunkBlob. The compiler picks between them by the request's static type.
    /// ExchangeStatus is overloaded the same way and also has a third form taking ItemRecord3. Each
    /// overload reaches the gateway overload that has the same request type.
    /// </summary>
    public DetailResponse ExchangeConfig(Chunk request)
    {
        return GetDriver().ExchangeConfig(request);
    }
    public KeyedTextEntry ExchangeStatus(Chunk request)
    {
        return GetDriver().ExchangeStatus(request);
    }
    public KeyEntry ExchangeProfile(ProfileRequest request)
    {
        return GetDriver().ExchangeProfile(request);
    }
    public ObjectReferenceItem ExchangeTelemetry(AddRequest request)
    {
        return GetDriver().ExchangeTelemetry(request);
    }
    public ItemRecord ExchangeChannel(ChannelRequest2 request)
    {
        return GetDriver().ExchangeChannel(request);
    }
    /// <summary>
    /// ExchangeFirmware has a second overload that takes an ExtendedRecord5 and has a different
    /// reply type. Overload resolution on the request type decides which gateway method runs.
    /// </summary>
    public NestedGraphRecord ExchangeFirmware(ChunkBlob request)
    {
        return GetDriver().ExchangeFirmware(request);
    }
    public FieldSetResult ExchangeFrame142(NumberedRecord request)
    {
        return GetDriver().ExchangeFrame142(request);
    }
    public KeyedTextEntry ExchangeFrame143(NumberedRecord request)
    {
        return GetDriver().ExchangeFrame143(request);
    }
    public NamedRecord ExchangeExport144(ExportRecord request)
    {
        return GetDriver().ExchangeExport144(request);
    }
    public StatusQueryResponse ExchangeStatus145(FileRecord request)
    {
        return GetDriver().ExchangeStatus145(request);
    }
    public ConfigResponse ExchangeConfig146(SerializedChunk request)
    {
        return GetDriver().ExchangeConfig146(request);
    }
    public RecordTable ExchangeProbe147(PayloadRecord3 request)
    {
        return GetDriver().ExchangeProbe147(request);
    }
    public ReferenceRecord4 ExchangeScan148(BinaryBlobItem request)
    {
        return GetDriver().ExchangeScan148(request);
    }
    public KeyedTextEntry ExchangeScan149(BinaryBlobItem request)
    {
        return GetDriver().ExchangeScan149(request);
    }
    public SingleItemEntry ExchangeRead150(ReadRequest request)
    {
        return GetDriver().ExchangeRead150(request);
    }
    public WriteResponse ExchangeWrite151(IdentityInsertRequest request)
    {
        return GetDriver().ExchangeWrite151(request);
    }
    public ValueEntry ExchangeList152(ListRequest request)
    {
        return GetDriver().ExchangeList152(request);
    }
    public ViewSchema ExchangeReset153(ByteBlobRecord request)
    {
        return GetDriver().ExchangeReset153(request);
    }
    public ExtendedRecord4 ExchangeConfig(IndexedChunkBlob request)
    {
        return GetDriver().ExchangeConfig(request);
    }
    public KeyedTextEntry ExchangeStatus(IndexedChunkBlob request)
    {
        return GetDriver().ExchangeStatus(request);
    }
    public PayloadRecord ExchangeLog(LogRequest request)
    {
        return GetDriver().ExchangeLog(request);
    }
    public AmountRecord2 ExchangeFirmware(ExtendedRecord5 request)
    {
        return GetDriver().ExchangeFirmware(request);
    }
    public CalibrationResponse ExchangeCalibration(IndexedPayload2 request)
    {
        return GetDriver().ExchangeCalibration(request);
    }
    public DataResponse2 ExchangeBinaryBlob(BinaryBlob2 request)
    {
        return GetDriver().ExchangeBinaryBlob(request);
    }
    public AltValueRecord ExchangeControl(ControlRequest request)
    {
        return GetDriver().ExchangeControl(request);
    }
    public KeyedTextEntry ExchangeControlStatus(ControlRequest request)
    {
        return GetDriver().ExchangeControlStatus(request);
    }
    public TemplateResponse ExchangeScan(TimedRecord request)
    {
        return GetDriver().ExchangeScan(request);
    }
    public ObjectRecord2 ExchangeTransfer(InsertRequest request)
    {
        return GetDriver().ExchangeTransfer(request);
    }
    /// <summary>
    /// ExchangeReset is also overloaded: a FlaggedRecord request goes to a different gateway
    /// method, which returns a KeyedTextEntry.
    /// </summary>
    public AttachmentLink ExchangeReset(SavedRecord request)
    {
        return GetDriver().ExchangeReset(request);
    }
    public ItemSource Exchange165(RecordListRequest request)
    {
        return GetDriver().Exchange165(request);
    }
    public SingleResult Exchange166(RecordIdRequest request)
    {
        return GetDriver().Exchange166(request);
    }
    public KeyedTextEntry Exchange167(RecordIdRequest request)
    {
        return GetDriver().Exchange167(request);
    }
    public ModifyResult Exchange168(ModifyRequest request)
    {
        return GetDriver().Exchange168(request);
    }
    public ReferenceEntry2 Exchange169(AddRequest2 request)
    {
        return GetDriver().Exchange169(request);
    }
    public AttachmentDeleteResult Exchange170(RemoveRequest request)
    {
        return GetDriver().Exchange170(request);
    }
    public TreeNode5 Exchange171(RangeMessage request)
    {
        return GetDriver().Exchange171(request);
    }
    public ContractorInfoResult Exchange172(VersionedBlobRecord request)
    {
        return GetDriver().Exchange172(request);
    }
    public KeyedTextEntry Exchange173(VersionedBlobRecord request)
    {
        return GetDriver().Exchange173(request);
    }
    public EditApplyResult Exchange174(NullableLabelRecord request)
    {
        return GetDriver().Exchange174(request);
    }
    public CheckOutResult Exchange175(CreateRequest2 request)
    {
        return GetDriver().Exchange175(request);
    }
    public AttachmentRecord ExchangeStatus176(DestroyRequest request)
    {
        return GetDriver().ExchangeStatus176(request);
    }
    public TableSchema2 ExchangeDevice177(FlaggedAmountRecord request)
    {
        return GetDriver().ExchangeDevice177(request);
    }
    public ConfigResponse2 ExchangeChannel178(ChannelRequest request)
    {
        return GetDriver().ExchangeChannel178(request);
    }
    public KeyedTextEntry ExchangeConfig179(ChannelRequest request)
    {
        return GetDriver().ExchangeConfig179(request);
    }
    public ReferenceDefinition ExchangeAlert180(AlertData request)
    {
        return GetDriver().ExchangeAlert180(request);
    }
    public RecordPacket ExchangePower181(ScheduledRecordPacket request)
    {
        return GetDriver().ExchangePower181(request);
    }
    public OwnerRecord ExchangeNetwork182(IndexedBlob2 request)
    {
        return GetDriver().ExchangeNetwork182(request);
    }
    public DiagnosticReply ExchangeDiagnostic183(PriorityMessage request)
    {
        return GetDriver().ExchangeDiagnostic183(request);
    }
    public ValueRecord3 ExchangeConfig184(BinaryRecord2 request)
    {
        return GetDriver().ExchangeConfig184(request);
    }
    public KeyedTextEntry ExchangeConfigReply185(BinaryRecord2 request)
    {
        return GetDriver().ExchangeConfigReply185(request);
    }
    public BindingEntry ExchangeBinding186(OptionalRecord request)
    {
        return GetDriver().ExchangeBinding186(request);
    }
    public ReferenceRecord3 ExchangeCommand187(PackedRecord request)
    {
        return GetDriver().ExchangeCommand187(request);
    }
    public SourceNode ExchangeCommand188(VersionedBlobRecord2 request)
    {
        return GetDriver().ExchangeCommand188(request);
    }
    public TableDefinition5 ExchangeCommand189(LimitedRecord request)
    {
        return GetDriver().ExchangeCommand189(request);
    }
    public SessionResult ExchangeCommand190(IndexedPayload request)
    {
        return GetDriver().ExchangeCommand190(request);
    }
    public KeyedTextEntry ExchangeCommand191(IndexedPayload request)
    {
        return GetDriver().ExchangeCommand191(request);
    }
    public ObjectRecord ExchangeCommand192(BatchKey request)
    {
        return GetDriver().ExchangeCommand192(request);
    }
    public UpdateResult2 ExchangeCommand193(DetailedRecord4 request)
    {
        return GetDriver().ExchangeCommand193(request);
    }
    public ValueTextRecord ExchangeCommand194(VersionedChunk request)
    {
        return GetDriver().ExchangeCommand194(request);
    }
    public LoadResult ExchangeCommand195(SelectableRecord request)
    {
        return GetDriver().ExchangeCommand195(request);
    }
    public StreamResult ExchangeCommand196(OrdinalMessage request)
    {
        return GetDriver().ExchangeCommand196(request);
    }
    public KeyedTextEntry ExchangeCommand197(OrdinalMessage request)
    {
        return GetDriver().ExchangeCommand197(request);
    }
    public ValueReference SendAckRequest(ModelPacket request)
    {
        return GetDriver().SendAckRequest(request);
    }
    public QueryReply SendQueryRequest(NamedBlobEntry request)
    {
        return GetDriver().SendQueryRequest(request);
    }
    public ItemResponse SendListRequest(ListRequest2 request)
    {
        return GetDriver().SendListRequest(request);
    }
    public TableDefinition SendItemRequest(FlaggedRecord2 request)
    {
        return GetDriver().SendItemRequest(request);
    }
    public ComplexResult SendRecordRequest(SequencedRecord request)
    {
        return GetDriver().SendRecordRequest(request);
    }
    public KeyedTextEntry SendRecordSummaryRequest(SequencedRecord request)
    {
        return GetDriver().SendRecordSummaryRequest(request);
    }
    public StatusResult SendTransferRequest(TransferRequest3 request)
    {
        return GetDriver().SendTransferRequest(request);
    }
    public TargetedMessage SendConfigRequest(ConfigRequest2 request)
    {
        return GetDriver().SendConfigRequest(request);
    }
    public TargetNode SendSyncRequest(ChunkRecord request)
    {
        return GetDriver().SendSyncRequest(request);
    }
    public ControlReply SendControlRequest(BaseMessage request)
    {
        return GetDriver().SendControlRequest(request);
    }
    public DetailedEntry SendStateRequest(ConfigRequest request)
    {
        return GetDriver().SendStateRequest(request);
    }
    /// <summary>
    /// Pairs with SendStateRequest above: it takes the same ConfigRequest but gets a KeyedTextEntry
    /// reply from a separate gateway method.
    /// </summary>
    public KeyedTextEntry SendRequest209(ConfigRequest request)
    {
        return GetDriver().SendRequest209(request);
    }
    public ContractorResult SendRequest210(ConditionalUpdateRequest request)
    {
        return GetDriver().SendRequest210(request);
    }
    public InfoResult SendRequest211(InsertKeyRequest request)
    {
        return GetDriver().SendRequest211(request);
    }
    public MemoLink SendRequest212(OffsetRecord request)
    {
        return GetDriver().SendRequest212(request);
    }
    public SchemaTable SendRequest213(BytePayload request)
    {
        return GetDriver().SendRequest213(request);
    }
    public ConfigNode SendRequest214(SequencedMessage request)
    {
        return GetDriver().SendRequest214(request);
    }
    public KeyedTextEntry SendRequest215(SequencedMessage request)
    {
        return GetDriver().SendRequest215(request);
    }
    public ProfileResult SendRequest216(StoredRecord request)
    {
        return GetDriver().SendRequest216(request);
    }
    public EventResult SendRequest217(LabelledRecord request)
    {
        return GetDriver().SendRequest217(request);
    }
    public ContentNode SendRequest218(SizedChunkBlob request)
    {
        return GetDriver().SendRequest218(request);
    }
    public PageNode SendRequest219(ValueBlob request)
    {
        return GetDriver().SendRequest219(request);
    }
    public ParameterItem ExchangeOpcode220(IndexedBlob request)
    {
        return GetDriver().ExchangeOpcode220(request);
    }
    public KeyedTextEntry ExchangeOpcode221(IndexedBlob request)
    {
        return GetDriver().ExchangeOpcode221(request);
    }
    public ObjectRefRecord ExchangeOpcode222(CountedNamedMessage request)
    {
        return GetDriver().ExchangeOpcode222(request);
    }
    public ReferenceRecord ExchangeOpcode223(NamedAmountRecord request)
    {
        return GetDriver().ExchangeOpcode223(request);
    }
    public SensorReport ExchangeOpcode224(TaggedBlob request)
    {
        return GetDriver().ExchangeOpcode224(request);
    }
    public TableSchema ExchangeOpcode225(BinaryPayloadPacket request)
    {
        return GetDriver().ExchangeOpcode225(request);
    }
    /// <summary>
    /// ExchangeOutgoingRequest takes the same VersionedRecord and returns the same ExtendedRecord
    /// type, but it calls a different gateway method. Whether the two behave alike therefore
    /// depends on the gateway, not on this class.
    /// </summary>
    public ExtendedRecord ExchangeOpcode226(VersionedRecord request)
    {
        return GetDriver().ExchangeOpcode226(request);
    }
    public KeyedTextEntry ExchangeOpcode227(VersionedRecord request)
    {
        return GetDriver().ExchangeOpcode227(request);
    }
    public HolderNode ExchangeOpcode228(ExtendedPayload request)
    {
        return GetDriver().ExchangeOpcode228(request);
    }
    public RefItem ExchangeOpcode229(DetailedRecord3 request)
    {
        return GetDriver().ExchangeOpcode229(request);
    }
    public TextRefRecord ExchangeOpcode230(DiagnosticsCommand request)
    {
        return GetDriver().ExchangeOpcode230(request);
    }
    public TableResult ExchangeOutboundRequestToTableResult(OutboundRequest request)
    {
        return GetDriver().ExchangeOutboundRequestToTableResult(request);
    }
    /// <summary>
    /// This method and the next take the same BinaryPayload. One yields a RecordEntry and the other
    /// a KeyedTextEntry, each from its own gateway method.
    /// </summary>
    public RecordEntry ExchangeBinaryPayloadToRecordEntry(BinaryPayload request)
    {
        return GetDriver().ExchangeBinaryPayloadToRecordEntry(request);
    }
    public KeyedTextEntry ExchangeBinaryPayloadToKeyedTextEntry(BinaryPayload request)
    {
        return GetDriver().ExchangeBinaryPayloadToKeyedTextEntry(request);
    }
    public SerializedDetailRecord ExchangeIndexedRecord5ToSerializedDetailRecord(IndexedRecord5 request)
    {
        return GetDriver().ExchangeIndexedRecord5ToSerializedDetailRecord(request);
    }
    public GroupRefNode ExchangeTransferGroup(TransferRequest2 request)
    {
        return GetDriver().ExchangeTransferGroup(request);
    }
    public OwnedLabelMessage ExchangeCountedRecordToOwnedLabelMessage(CountedRecord request)
    {
        return GetDriver().ExchangeCountedRecordToOwnedLabelMessage(request);
    }
    public CompositeTypeDefinition ExchangeLedgerRequestToCompositeTypeDefinition(LedgerRequest request)
    {
        return GetDriver().ExchangeLedgerRequestToCompositeTypeDefinition(request);
    }
    /// <summary>
    /// ExchangeControlRequest has the same BalanceRequest-to-DetailRecord4 signature but forwards
    /// to another gateway method. SendRequest48 below takes the same request and returns a
    /// KeyedTextEntry.
    /// </summary>
    public DetailRecord4 ExchangeBalanceRequestToDetailRecord4(BalanceRequest request)
    {
        return GetDriver().ExchangeBalanceRequestToDetailRecord4(request);
    }
    public KeyedTextEntry SendRequest48(BalanceRequest request)
    {
        return GetDriver().SendRequest48(request);
    }
    public SegmentItem ExchangeTransferRequest(TransferRequest request)
    {
        return GetDriver().ExchangeTransferRequest(request);
    }
    public RecordLink ExchangeHeartbeatRequest(DetailedRecord2 request)
    {
        return GetDriver().ExchangeHeartbeatRequest(request);
    }
    public InfoResponse SendRequestCode3(IndexedRecord2 request)
    {
        return GetDriver().SendRequestCode3(request);
    }
    public HierarchyTable SendRequestCode4(BinaryPacket request)
    {
        return GetDriver().SendRequestCode4(request);
    }
    public ScalarRecord SendRequestCode5(CountRecord2 request)
    {
        return GetDriver().SendRequestCode5(request);
    }
    public KeyedTextEntry SendRequestCode6(CountRecord2 request)
    {
        return GetDriver().SendRequestCode6(request);
    }
    public ResultValue SendRequestCode7(SerializableEntry request)
    {
        return GetDriver().SendRequestCode7(request);
    }
    public GroupResponse SendRequestCode8(OutgoingRequest8 request)
    {
        return GetDriver().SendRequestCode8(request);
    }
    public ReferenceEntry SendRequestCode9(SequencedMessage2 request)
    {
        return GetDriver().SendRequestCode9(request);
    }
    public TableDefinition2 SendRequestCode10(EntryListRequest request)
    {
        return GetDriver().SendRequestCode10(request);
    }
    public TemplateRecord2 ExchangeCommand11(DeleteRequest2 request)
    {
        return GetDriver().ExchangeCommand11(request);
    }
    public KeyedTextEntry ExchangeCommand12(DeleteRequest2 request)
    {
        return GetDriver().ExchangeCommand12(request);
    }
    public ItemValue ExchangeCommand13(ExtendedRecord3 request)
    {
        return GetDriver().ExchangeCommand13(request);
    }
    public TypedValueField ExchangeCommand14(ContactRecord request)
    {
        return GetDriver().ExchangeCommand14(request);
    }
    public LabeledSourceRecord ExchangeCommand15(CountedRecord2 request)
    {
        return GetDriver().ExchangeCommand15(request);
    }
    /// <summary>
    /// Links a flat array of tree items through parent and child references and returns the items
    /// that have no parent, in input order. It makes three passes. The first indexes every item by
    /// identifier and collects children per parent identifier. The second gives each item its
    /// parent node and child array. The third picks the roots. Example: A(id 1, no parent), B(2,
    /// parent 1), C(3, parent 1) and D(4, parent 2) give roots [A], A's children [B, C], B's parent
    /// A and children [D], and empty child arrays for C and D. A null array throws on items.Length;
    /// an empty one returns an empty array.
    /// </summary>
    private static HierarchyObject[] BuildHierarchy<HierarchyObject>(HierarchyObject[] items) where HierarchyObject : TreeItem
    {
        System.Collections.Generic.List<HierarchyObject> roots = new System.Collections.Generic.List<HierarchyObject>();
        // Maps identifier to item so the second pass can resolve parent ids. With duplicate
        // identifiers the indexer keeps the last item, so children then point to that item as
        // their parent.
        System.Collections.Generic.Dictionary<int, HierarchyObject> byId = new System.Collections.Generic.Dictionary<int, HierarchyObject>();
        // Children are gathered per parent identifier before any links are set, so an item may
        // appear in the array before or after its parent.
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<HierarchyObject>> childrenByParent = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<HierarchyObject>>();
        for (int i = 0; i < items.Length; i = i + 1)
        {
            HierarchyObject item = items[i];
            // Every item is indexed, roots included, so any item can serve as a parent.
            byId[item.GetIdentifier()] = item;
            System.Collections.Generic.List<HierarchyObject> siblings = null;
            // Only items with a parent id are listed as children. The list for a parent is created
            // on first use and keeps children in input order.
            if (item.GetParentId() != null)
            {
                if (!childrenByParent.TryGetValue(item.GetParentId().Value, out siblings))
                {
                    siblings = new System.Collections.Generic.List<HierarchyObject>();
                    childrenByParent[item.GetParentId().Value] = siblings;
                }
                siblings.Add(item);
            }
        }
        for (int i = 0; i < items.Length; i = i + 1)
        {
            HierarchyObject item = items[i];
            if (item.GetParentId() != null)
                item.SetParentNode(byId[item.GetParentId().Value]);
            HierarchyObject[] children = null;
            System.Collections.Generic.List<HierarchyObject> childList = null;
            // Every item gets a child array, and it is empty rather than null when no item names
            // it as parent, so callers can iterate children without a null check.
            childrenByParent.TryGetValue(item.GetIdentifier(), out childList);
            if (childList != null)
                children = childList.ToArray();
            else
                children = new HierarchyObject[0];
            // The cast through object lets the generic array be stored as a TreeItem array. It
            // relies on array covariance, so the stored array keeps its real element type, and
            // writing a different TreeItem type into it later would throw
            // ArrayTypeMismatchException.
            item.SetChildren((TreeItem[])(object)children);
        }
        // Roots are taken in a separate pass after all links exist. Items caught in a parent
        // cycle, including the self-parented case, never reach this list.
        for (int i = 0; i < items.Length; i = i + 1)
        {
            HierarchyObject item = items[i];
            if (item.GetParentId() == null)
                roots.Add(item);
        }
        // A new array is returned on each call. An input in which every item has a parent id, such
        // as one forming a single cycle, yields an empty roots array.
        return roots.ToArray();
    }
    /// <summary>
    /// Builds the group tree for a QueryGroups reply. Groups become a hierarchy through
    /// BuildHierarchy. Each object whose GetMaxRows has a value is attached as a column of the
    /// group with that identifier and gets that group as its source. Objects without such a value
    /// are returned as ungrouped. Example: groups G1(id 10, no parent) and G2(id 11, parent 10),
    /// with objects O1(10), O2(none), O3(11) and O4(99), yield Groups [G1] with G2 as its child, G1
    /// columns [O1], G2 columns [O3] and Objects [O2]. O4 matches no group and ends up in neither
    /// list.
    /// </summary>
    private static NetworkFacade.GroupResult<GroupType, ObjectType> BuildGroupTree<GroupType, ObjectType>(GroupType[] groups, ObjectType[] objects) where GroupType : ColumnSetBase where ObjectType : StatefulRecordBase
    {
        // GroupResult is a struct held in a local variable, so the Set calls below change this
        // variable in place. The filled copy is what the method returns.
        NetworkFacade.GroupResult<GroupType, ObjectType> tree = default(NetworkFacade.GroupResult<GroupType, ObjectType>);
        // Only root groups are stored here; nested groups stay reachable through each root's
        // children. BuildHierarchy also throws if a group names a parent that is not in the array.
        tree.SetGroups(BuildHierarchy<GroupType>(groups));
        System.Collections.Generic.List<ObjectType> ungrouped = new System.Collections.Generic.List<ObjectType>();
        // Keyed by the value of GetMaxRows, which this method treats as the identifier of the
        // owning group. Lists are created on first use and keep input order.
        System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<ObjectType>> membersByGroup = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<ObjectType>>();
        for (int i = 0; i < objects.Length; i = i + 1)
        {
            ObjectType item = objects[i];
            // An object belongs to a group only when GetMaxRows has a value. Otherwise it is kept
            // as ungrouped, in input order.
            if (item.GetMaxRows() != null)
            {
                System.Collections.Generic.List<ObjectType> members = null;
                if (!membersByGroup.TryGetValue(item.GetMaxRows().Value, out members))
                {
                    members = new System.Collections.Generic.List<ObjectType>();
                    membersByGroup[item.GetMaxRows().Value] = members;
                }
                members.Add(item);
            }
            else
                ungrouped.Add(item);
        }
        // Loops over every group, nested ones included and not only the roots, so each one gets a
        // column array. A group with no matching object gets an empty array, never null.
        for (int i = 0; i < groups.Length; i = i + 1)
        {
            GroupType group = groups[i];
            System.Collections.Generic.List<ObjectType> members = null;
            if (membersByGroup.TryGetValue(group.GetIdentifier(), out members))
            {
                group.SetColumns((StatefulRecordBase[])(object)members.ToArray());
                // Reads the columns back after storing them and sets each one's source to this
                // group, which gives members a link back to their owner.
                StatefulRecordBase[] columns = group.GetColumns();
                for (int j = 0; j < columns.Length; j = j + 1)
                {
                    StatefulRecordBase column = columns[j];
                    column.SetSource(group);
                }
            }
            else
                group.SetColumns((StatefulRecordBase[])(object)new ObjectType[0]);
        }
        // Only ungrouped objects go into the Objects list; grouped ones are reached through their
        // group's columns.
        tree.SetObjects(ungrouped.ToArray());
        return tree;
    }
    /// <summary>
    /// Returns the field as it is, with no lazy creation, so it yields null until Connect or
    /// Initialize has run.
    /// </summary>
    private IQueryGateway GetDriver()
    {
        return theDriver;
    }
    /// <summary>
    /// Replaces the gateway with a new ProtocolClient and then connects it. Calling this twice
    /// leaves the first client unreferenced by this class and routes requests through the second.
    /// If the client's Connect throws, the field already holds the new, unconnected client.
    /// </summary>
    public void Connect(System.Net.IPAddress address, ushort port)
    {
        theDriver = new ProtocolClient();
        GetDriver().Connect(address, port);
    }
    /// <summary>
    /// Hands both arrays to the gateway's SetKeys. It reads the field directly, so Connect or
    /// Initialize must have run first. A gateway created later by Connect or Initialize is not
    /// given these arrays by this class.
    /// </summary>
    public void SendBytes(byte[] first, byte[] second)
    {
        theDriver.SetKeys(first, second);
    }
    /// <summary>
    /// Turns the gateway's encryption setting on or off. Like SendBytes, it applies only to the
    /// current gateway and must follow Connect or Initialize.
    /// </summary>
    public void SetFlag(bool enabled)
    {
        theDriver.SetEncryptionEnabled(enabled);
    }
    /// <summary>
    /// Swaps in the gateway from ServiceFacade.Create instead of a ProtocolClient, and passes the
    /// helper, count and timeout to it through ApplyOptions. Whichever of this method and Connect
    /// ran last decides which gateway the forwarders use.
    /// </summary>
    public void Initialize(DbHelper helper, int count, System.TimeSpan timeout)
    {
        theDriver = ServiceFacade.Create();
        GetDriver().ApplyOptions(helper, count, timeout);
    }
    public ByteTripleItem SendRequestCode0(BlobRecord request)
    {
        return GetDriver().SendRequestCode0(request);
    }
    public KeyedTextEntry ExchangeCommand16(StatusRequest request)
    {
        return GetDriver().ExchangeCommand16(request);
    }
    public KeyedTextEntry ExchangeCommand17(IndexedRecord4 request)
    {
        return GetDriver().ExchangeCommand17(request);
    }
    public KeyedTextEntry ExchangeCommand18(CounterRecord request)
    {
        return GetDriver().ExchangeCommand18(request);
    }
    public KeyedTextEntry ExchangeCommand19(PrioritizedRecord2 request)
    {
        return GetDriver().ExchangeCommand19(request);
    }
    public KeyedTextEntry ExchangeCommand20(VersionedMessage request)
    {
        return GetDriver().ExchangeCommand20(request);
    }
    public PricedLineItemsMessage ExchangeCommand21(TaggedBlock request)
    {
        return GetDriver().ExchangeCommand21(request);
    }
    public ScheduleState SendRequest22(RawDataRecord request)
    {
        return GetDriver().SendRequest22(request);
    }
    /// <summary>
    /// Takes the same PayloadRecord5 as ExchangeCode111 but calls the gateway's SendRequest23 and
    /// gets a SerializedModel back.
    /// </summary>
    public SerializedModel SendRequest23(PayloadRecord5 request)
    {
        return GetDriver().SendRequest23(request);
    }
    public DataModel SendRequest24(IndexedRecord4 request)
    {
        return GetDriver().SendRequest24(request);
    }
    public FlaggedTextRecord SendRequest25(SchemaDefinition3 request)
    {
        return GetDriver().SendRequest25(request);
    }
    public DataModel SendRequest26(PrioritizedRecord request)
    {
        return GetDriver().SendRequest26(request);
    }
    public TableCell SendRequest27(ConfigRequest4 request)
    {
        return GetDriver().SendRequest27(request);
    }
    /// <summary>
    /// SendRequest28 and SendRequest55 share this exact signature, and SendRequest27 takes the same
    /// ConfigRequest4 for a TableCell. Each of the three calls a different gateway method.
    /// </summary>
    public TableResult4 SendRequest28(ConfigRequest4 request)
    {
        return GetDriver().SendRequest28(request);
    }
    public DataModel SendRequest29(ScheduleRecord request)
    {
        return GetDriver().SendRequest29(request);
    }
    public ErrorResult SendRequest30(RecordRequest request)
    {
        return GetDriver().SendRequest30(request);
    }
    public EntryListResponse SendRequest31(RangeRecord3 request)
    {
        return GetDriver().SendRequest31(request);
    }
    public GroupNode2 SendRequest32(VersionedMessage request)
    {
        return GetDriver().SendRequest32(request);
    }
    public ReferenceNode SendRequest33(DatedRecord request)
    {
        return GetDriver().SendRequest33(request);
    }
    public TicketResult SendRequest34(DocumentRecord request)
    {
        return GetDriver().SendRequest34(request);
    }
    public LoginResponse SendRequest35(DeleteRequest request)
    {
        return GetDriver().SendRequest35(request);
    }
    public RecordSnapshot SendRequest36(PrioritizedRecord2 request)
    {
        return GetDriver().SendRequest36(request);
    }
    public ScalarEntry SendRequest37(TableSnapshotRecord request)
    {
        return GetDriver().SendRequest37(request);
    }
    public DataModel SendRequest38(PrioritizedRecord request)
    {
        return GetDriver().SendRequest38(request);
    }
    public RecordSnapshot SendRequest39(FlaggedPayload request)
    {
        return GetDriver().SendRequest39(request);
    }
    /// <summary>
    /// Like the other members here it only forwards: whatever the gateway returns for a
    /// ConnectionCheckRequest is returned, and nothing is constructed in this class.
    /// </summary>
    public ExtendedResult CreateNotSupportedForConnectionCheckRequest(ConnectionCheckRequest request)
    {
        return GetDriver().CreateNotSupportedForConnectionCheckRequest(request);
    }
    public ListResponse SendRequest40(PlainDataRecord request)
    {
        return GetDriver().SendRequest40(request);
    }
    public CheckOutResult SendRequest41(CounterRecord request)
    {
        return GetDriver().SendRequest41(request);
    }
    public TaggedPayload SendRequest42(CatalogItemData request)
    {
        return GetDriver().SendRequest42(request);
    }
    public LinkRecord SendRequest43(PageDocument request)
    {
        return GetDriver().SendRequest43(request);
    }
    public DeleteResult SendRequest44(CodePacket request)
    {
        return GetDriver().SendRequest44(request);
    }
    public SingleItemRecord SendRequest45(NamedRecord2 request)
    {
        return GetDriver().SendRequest45(request);
    }
    public ScalarResult SendRequest46(ConfigRequest3 request)
    {
        return GetDriver().SendRequest46(request);
    }
    public BinaryPayloadEntry SendRequest47(BlobRecord4 request)
    {
        return GetDriver().SendRequest47(request);
    }
    /// <summary>
    /// As with the connection-check method, the gateway produces the result, both here and in the
    /// SerializedBlob variant below.
    /// </summary>
    public DefaultProvider CreateNotSupportedForNotSupportedRequest(NotSupportedRequest request)
    {
        return GetDriver().CreateNotSupportedForNotSupportedRequest(request);
    }
    public FallbackValueProvider CreateNotSupportedForSerializedBlob(SerializedBlob request)
    {
        return GetDriver().CreateNotSupportedForSerializedBlob(request);
    }
    public SaveResponse SendRequest49(StatusRecord2 request)
    {
        return GetDriver().SendRequest49(request);
    }
    public EntryCollection SendRequest50(OffsetRecord2 request)
    {
        return GetDriver().SendRequest50(request);
    }
    public DataModel SendRequest51(DateRecord request)
    {
        return GetDriver().SendRequest51(request);
    }
    public KeyedTextEntry SendRequest52(PositionedPayload request)
    {
        return GetDriver().SendRequest52(request);
    }
    public ResourceState SendRequest53(CodedRecord request)
    {
        return GetDriver().SendRequest53(request);
    }
    public DataModel SendRequest54(IndexedRecord request)
    {
        return GetDriver().SendRequest54(request);
    }
    public TableResult4 SendRequest55(ConfigRequest4 request)
    {
        return GetDriver().SendRequest55(request);
    }
    public DataModel SendRequest56(BatchAltRequest request)
    {
        return GetDriver().SendRequest56(request);
    }
    public DataModel SendRequest57(ExtendedDataRecord request)
    {
        return GetDriver().SendRequest57(request);
    }
    public DetailTable SendRequest58(LookupRequest request)
    {
        return GetDriver().SendRequest58(request);
    }
    public ScalarEntry SendRequest59(DocumentPayload request)
    {
        return GetDriver().SendRequest59(request);
    }
    public RecordSnapshot SendRequest60(FlagRecord2 request)
    {
        return GetDriver().SendRequest60(request);
    }
    public FileSegment SendRequest61(FileRequest2 request)
    {
        return GetDriver().SendRequest61(request);
    }
    public ReportPackage SendAccessCheckRequest(AccessCheckRequest request)
    {
        return GetDriver().SendAccessCheckRequest(request);
    }
    public ScalarNode SendReportLayoutRequest(ReportLayoutRecord request)
    {
        return GetDriver().SendReportLayoutRequest(request);
    }
    public ReportSegmentation SendSegmentationRequest(ListRequest3 request)
    {
        return GetDriver().SendSegmentationRequest(request);
    }
    public ExchangeReply68 SendPeriodSnapshotRequest(PeriodSnapshot request)
    {
        return GetDriver().SendPeriodSnapshotRequest(request);
    }
    public ReportRecord ExchangeCommand66(CommandRequest66 request)
    {
        return GetDriver().ExchangeCommand66(request);
    }
    /// <summary>
    /// Has the same FlaggedRecord2-to-TableDefinition signature as SendItemRequest but forwards to
    /// ExchangeCommand67, so the two can differ in what the gateway does.
    /// </summary>
    public TableDefinition ExchangeCommand67(FlaggedRecord2 request)
    {
        return GetDriver().ExchangeCommand67(request);
    }
    /// <summary>
    /// ExchangeProfileRequest takes the same ReportSnapshot and returns the same reply type, and
    /// SendPeriodSnapshotRequest returns this type for a PeriodSnapshot. Each goes to its own
    /// gateway method.
    /// </summary>
    public ExchangeReply68 ExchangeCommand68(ReportSnapshot request)
    {
        return GetDriver().ExchangeCommand68(request);
    }
    public ValueDeclaration ExchangeCommand69(RawChunkBlob request)
    {
        return GetDriver().ExchangeCommand69(request);
    }
    public KeyedTextEntry ExchangeCommand70(RawChunkBlob request)
    {
        return GetDriver().ExchangeCommand70(request);
    }
    public FieldDescriptor ExchangeCommand71(SaveRecord request)
    {
        return GetDriver().ExchangeCommand71(request);
    }
    public ParameterTable ExchangeCommand72(PayloadEnvelope request)
    {
        return GetDriver().ExchangeCommand72(request);
    }
    public TaggedValue ExchangeCommand73(LayoutPacket request)
    {
        return GetDriver().ExchangeCommand73(request);
    }
    public OptionsPacket ExchangeCommand74(BlobRecord3 request)
    {
        return GetDriver().ExchangeCommand74(request);
    }
    public ValueRecord2 ExchangeCommand75(BatchPayload request)
    {
        return GetDriver().ExchangeCommand75(request);
    }
    public SavedState ExchangeCommand76(ItemListRecord request)
    {
        return GetDriver().ExchangeCommand76(request);
    }
    /// <summary>
    /// ExchangeOpcode77 and ExchangeOpcode78 both take a LockRequest and return a CallResult; they
    /// differ only in the gateway method they reach.
    /// </summary>
    public CallResult ExchangeOpcode77(LockRequest request)
    {
        return GetDriver().ExchangeOpcode77(request);
    }
    public CallResult ExchangeOpcode78(LockRequest request)
    {
        return GetDriver().ExchangeOpcode78(request);
    }
    /// <summary>
    /// Fetches through ExchangeOpcode79 and, on success, rebuilds the reply so that its groups form
    /// a tree and its columns hang from their groups. The root nodes serve as groups and the
    /// columns as members. QueryGroupsB to QueryGroupsF follow the same steps with other gateway
    /// methods and arrays.
    /// </summary>
    public SchemaDefinition QueryGroupsA(PayloadRecord4 request)
    {
        SchemaDefinition result = GetDriver().ExchangeOpcode79(request);
        // A reply whose mode is not Success is returned exactly as received, without grouping, so
        // failed replies keep whatever arrays the gateway gave them.
        if (result.GetMode() != ResultCode.Success)
        {
            return result;
        }
        // Both arrays must be non-null here, since BuildHierarchy and BuildGroupTree read their
        // lengths. The group links are set on the elements of this reply.
        NetworkFacade.GroupResult<TreeNode4, TitledDescribedMessage> tree = BuildGroupTree<TreeNode4, TitledDescribedMessage>(result.GetRootNodes(), result.GetColumns());
        // The new reply keeps the mode and description but holds only the ungrouped columns and
        // the root groups. Code reading it must walk group children and columns to see everything.
        // Members whose group id matches no group are no longer reachable from it.
        return new SchemaDefinition(result.GetMode(), result.GetDescription(), tree.Objects(), tree.Groups());
    }
    /// <summary>
    /// Same steps as QueryGroupsA, using ExchangeOpcode80 with table definitions as the groups and
    /// column definitions as the members.
    /// </summary>
    public DatabaseSchema QueryGroupsB(PayloadRecord4 request)
    {
        DatabaseSchema result = GetDriver().ExchangeOpcode80(request);
        if (result.GetMode() != ResultCode.Success)
        {
            return result;
        }
        NetworkFacade.GroupResult<TreeNode4, LabeledPageRecord> tree = BuildGroupTree<TreeNode4, LabeledPageRecord>(result.GetTableDefinitions(), result.GetColumnDefinitions());
        return new DatabaseSchema(result.GetMode(), result.GetDescription(), tree.Objects(), tree.Groups());
    }
    /// <summary>
    /// Same steps using ExchangeOpcode81, with sections as groups and columns as members.
    /// </summary>
    public SchemaDefinition2 QueryGroupsC(PayloadRecord4 request)
    {
        SchemaDefinition2 result = GetDriver().ExchangeOpcode81(request);
        if (result.GetMode() != ResultCode.Success)
        {
            return result;
        }
        NetworkFacade.GroupResult<TreeNode4, SearchCriteria> tree = BuildGroupTree<TreeNode4, SearchCriteria>(result.GetSections(), result.GetColumns());
        return new SchemaDefinition2(result.GetMode(), result.GetDescription(), tree.Objects(), tree.Groups());
    }
    /// <summary>
    /// Same steps using ExchangeOpcode82; TypedRelations supplies the groups and TypedColumns the
    /// members.
    /// </summary>
    public TableDescriptor2 QueryGroupsD(PayloadRecord4 request)
    {
        TableDescriptor2 result = GetDriver().ExchangeOpcode82(request);
        if (result.GetMode() != ResultCode.Success)
        {
            return result;
        }
        NetworkFacade.GroupResult<TreeNode4, ColumnDefinition3> tree = BuildGroupTree<TreeNode4, ColumnDefinition3>(result.TypedRelations(), result.TypedColumns());
        return new TableDescriptor2(result.GetMode(), result.GetDescription(), tree.Objects(), tree.Groups());
    }
    /// <summary>
    /// Same steps using ExchangeOpcode83, treating totals as groups and items as members.
    /// </summary>
    public ItemResult3 QueryGroupsE(PayloadRecord4 request)
    {
        ItemResult3 result = GetDriver().ExchangeOpcode83(request);
        if (result.GetMode() != ResultCode.Success)
        {
            return result;
        }
        NetworkFacade.GroupResult<TreeNode4, RangeRecord> tree = BuildGroupTree<TreeNode4, RangeRecord>(result.GetTotals(), result.GetItems());
        return new ItemResult3(result.GetMode(), result.GetDescription(), tree.Objects(), tree.Groups());
    }
    public ColumnTable ExchangeOpcode84(DatedBlob request)
    {
        return GetDriver().ExchangeOpcode84(request);
    }
    public RecordWithItems ExchangeOpcode85(ListPacket request)
    {
        return GetDriver().ExchangeOpcode85(request);
    }
    public TableDescriptor ExchangeOpcode86(FlagPayload request)
    {
        return GetDriver().ExchangeOpcode86(request);
    }
    public IntArrayRecord ExchangeOpcode87(DataRequest request)
    {
        return GetDriver().ExchangeOpcode87(request);
    }
    public EntryList ExchangeHandshake(KindRecord request)
    {
        return GetDriver().ExchangeHandshake(request);
    }
    /// <summary>
    /// Third ExchangeStatus overload; unlike the other two, it returns a NameNode rather than a
    /// KeyedTextEntry.
    /// </summary>
    public NameNode ExchangeStatus(ItemRecord3 request)
    {
        return GetDriver().ExchangeStatus(request);
    }
    public TypedValue2 ExchangeList(ListRequest4 request)
    {
        return GetDriver().ExchangeList(request);
    }
    /// <summary>
    /// ExchangeList and ExchangeItem both take a ListRequest4; ExchangeItem returns the
    /// KeyedTextEntry form.
    /// </summary>
    public KeyedTextEntry ExchangeItem(ListRequest4 request)
    {
        return GetDriver().ExchangeItem(request);
    }
    /// <summary>
    /// Same steps through the gateway's ExchangeToken, with rules as groups and triggers as members
    /// of a RuleSet reply.
    /// </summary>
    public RuleSet QueryGroupsF(PayloadRecord4 request)
    {
        RuleSet result = GetDriver().ExchangeToken(request);
        if (result.GetMode() != ResultCode.Success)
        {
            return result;
        }
        NetworkFacade.GroupResult<TreeNode4, CaptionedRecord> tree = BuildGroupTree<TreeNode4, CaptionedRecord>(result.GetRules(), result.GetTriggers());
        return new RuleSet(result.GetMode(), result.GetDescription(), tree.Objects(), tree.Groups());
    }
    public TableTypeDefinition ExchangeClose(FlaggedBlobEntry request)
    {
        return GetDriver().ExchangeClose(request);
    }
    public KeyedTextEntry ExchangeReset(FlaggedRecord request)
    {
        return GetDriver().ExchangeReset(request);
    }
    public ValueRecord ExchangeSync(FlaggedItemsRecord request)
    {
        return GetDriver().ExchangeSync(request);
    }
    public ScalarCell ExchangePing(FlaggedRecord3 request)
    {
        return GetDriver().ExchangePing(request);
    }
    public EntryListResponse ExchangeQuery(SizedMessage request)
    {
        return GetDriver().ExchangeQuery(request);
    }
    public FlaggedEntry ExchangeUpdate(PayloadRecord6 request)
    {
        return GetDriver().ExchangeUpdate(request);
    }
    public ExtendedRecord ExchangeOutgoingRequest(VersionedRecord request)
    {
        return GetDriver().ExchangeOutgoingRequest(request);
    }
    public DetailRecord4 ExchangeControlRequest(BalanceRequest request)
    {
        return GetDriver().ExchangeControlRequest(request);
    }
    public ExchangeReply68 ExchangeProfileRequest(ReportSnapshot request)
    {
        return GetDriver().ExchangeProfileRequest(request);
    }
    public KeyedTextEntry ExchangeSyncRequest(SelectionRequest request)
    {
        return GetDriver().ExchangeSyncRequest(request);
    }
    public TableDocument ExchangeCatalogRequest(CatalogRequest2 request)
    {
        return GetDriver().ExchangeCatalogRequest(request);
    }
    public KeyedTextValue ExchangeConfigRequest(SelectionRequestRecord request)
    {
        return GetDriver().ExchangeConfigRequest(request);
    }
    public ResourceBundle SendRequestCode1(ClientVersionRequest request)
    {
        return GetDriver().SendRequestCode1(request);
    }
    public DataResponse SendRequestCode2(FileChunkRequest request)
    {
        return GetDriver().SendRequestCode2(request);
    }
    public BinaryPayloadResponse ExchangeLogRequest(KeyedBlobMessage request)
    {
        return GetDriver().ExchangeLogRequest(request);
    }
    public VersionedBlob ExchangeAuthRequest(AuthRequest request)
    {
        return GetDriver().ExchangeAuthRequest(request);
    }
    public TypedValue ExchangeStatusRequest(PayloadRecord2 request)
    {
        return GetDriver().ExchangeStatusRequest(request);
    }
    public GenericReply ExchangeCode110(SegmentedPayload request)
    {
        return GetDriver().ExchangeCode110(request);
    }
    /// <summary>
    /// Carries BuildGroupTree's two outputs, the root groups and the ungrouped objects, as plain
    /// arrays. Its default value has both arrays null until the setters run, and as a struct it is
    /// copied whenever it is assigned or returned.
    /// </summary>
    private struct GroupResult<TGroup, TObject> where TGroup : ColumnSetBase where TObject : StatefulRecordBase
    {
        private TGroup[] groups;
        private TObject[] objects;
        public TGroup[] Groups()
        {
            return groups;
        }
        public void SetGroups(TGroup[] value)
        {
            groups = value;
        }
        public TObject[] Objects()
        {
            return objects;
        }
        public void SetObjects(TObject[] value)
        {
            objects = value;
        }
    }
}
