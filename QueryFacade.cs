/*
 * Defines a result wrapper for AccountChoice arrays, a facade that forwards typed requests to one
 * shared RecordService, and several record classes with hand-written binary layouts. QueryFacade
 * creates its RecordService the first time any method needs it and reuses it afterwards, so every
 * call through one facade instance reaches the same service object. Each facade method passes its
 * request to exactly one service method and returns that method's result unchanged. The
 * serializable records each pair a WriteTo with a static ReadFrom that reads the same fields in
 * the same order, with a flag byte before nullable values and an Int32 length before arrays. Any
 * change to a WriteTo must be matched in its ReadFields, or later fields are read from the wrong
 * bytes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing.Imaging;
using System.IO;
using VENetStream;
using System.Data.SqlServerCe;
using System.CodeDom.Compiler;
using Microsoft.VisualBasic;


/// <summary>
/// Carries an AccountChoice array together with the error code and exception handed to ResultBase.
/// The overrides expose that array as both data and parameters and report fixed view, operation and
/// scope values whatever the array holds.
/// </summary>
sealed class ItemsResult6 : ResultBase
{
	/// <summary>
	/// Null after the error-only constructor; otherwise the exact array reference the caller
	/// passed, so later changes to the caller's array are visible through GetItems and GetData.
	/// </summary>
	AccountChoice[] items;

	/// <summary>
	/// Error-only result: items stays null, so GetItems, GetData and GetParameters all return null
	/// here and callers must not index them without checking the error.
	/// </summary>
	public ItemsResult6(DatabaseErrorCode errorCode, Exception exception) : 
		base(errorCode, exception)
	{
		items = null;
	}

	/// <summary>
	/// Success result: the error code is fixed to DatabaseErrorCode.NoError and the exception to
	/// null, so callers only supply the items.
	/// </summary>
	public ItemsResult6(AccountChoice[] items) : 
		base(DatabaseErrorCode.NoError, null)
	{
		this.items = items;
	}

	/// <summary>
	/// Lets an array travel together with a non-success code, so having items doesn't by itself
	/// mean the call succeeded.
	/// </summary>
	public ItemsResult6(AccountChoice[] items, DatabaseErrorCode errorCode, Exception exception) : 
		base(errorCode, exception)
	{
		this.items = items;
	}

	public AccountChoice[] GetItems()
	{
		return this.items;
	}

	/// <summary>
	/// GetData and GetParameters hand out the same array instance; nothing is copied, so a caller
	/// that edits one sees the change in the other.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override object GetData()
	{
		return items;
	}
	/// <summary>
	/// An AccountChoice[] is returned as object[] through array covariance, so storing an object of
	/// another type into the returned array throws ArrayTypeMismatchException at run time.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override object[] GetParameters()
	{
		return items;
	}
	/// <summary>
	/// Always Table, even when items is null or empty.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override ViewMode2 GetViewMode()
	{
		return ViewMode2.Table;
	}
	/// <summary>
	/// Operation and change scope are constants and don't depend on the items or on whether the
	/// result holds an error.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override AccessPermission GetOperation()
	{
		return AccessPermission.ContractorView;
	}
	[System.Runtime.CompilerServices.SpecialName]
	public override PermissionTarget GetChangeScope()
	{
		return PermissionTarget.ContractorView;
	}
}


/// <summary>
/// Thin facade in which every public method obtains the shared RecordService through GetService and
/// forwards its single argument. Method names mostly follow the request type rather than the
/// operation, and many different request types reach service methods with the same name through
/// overloads.
/// </summary>
sealed class QueryFacade
{
	/// <summary>
	/// Null until the first GetService call; afterwards it holds the one RecordService that all
	/// methods of this facade use, so any state the service keeps between calls is shared by them,
	/// while a second facade instance gets a separate service.
	/// </summary>
	RecordService service;

	/// <summary>
	/// Creates nothing; the service is built lazily on first use, so constructing a facade costs
	/// nothing.
	/// </summary>
	public QueryFacade()
	{
	}


	/// <summary>
	/// Resolve methods pass the request plus null as the second argument; the meaning of that
	/// argument belongs to RecordService. No exception is caught here, so service failures
	/// propagate straight to the caller.
	/// </summary>
	public TableRecord ResolvePayloadRecord5(PayloadRecord5 request)
	{
		return this.GetService().ListAttachments(request, null);
	}


	/// <summary>
	/// Takes the same AmountRecord3 type as PrepareKs below, but the two reach different service
	/// methods, SaveEntry here and UnlockEntry there.
	/// </summary>
	public StructRecord ResolveAmountRecord3(AmountRecord3 request)
	{
		return this.GetService().SaveEntry(request, null);
	}


	/// <summary>
	/// Most Prepare methods in this block take the same request type as the Resolve method just
	/// before them, pass only the request with no second argument, and return a KeyedTextEntry.
	/// </summary>
	public KeyedTextEntry PrepareKs(AmountRecord3 request)
	{
		return this.GetService().UnlockEntry(request);
	}


	/// <summary>
	/// ResolveModifyRequest further down also returns ModifyResult but goes through
	/// UpdateAttachment with a different request type.
	/// </summary>
	public ModifyResult ResolveRecordEntry3(RecordEntry3 request)
	{
		return this.GetService().UpdateEntry(request, null);
	}

	public ConfigReply ResolveFileRequest(FileRequest request)
	{
		return this.GetService().RemoveEntry(request, null);
	}


	public ObjectNode ResolveBinaryRecord(BinaryRecord request)
	{
		return this.GetService().DeleteEntry(request, null);
	}

	/// <summary>
	/// One of the few forwards that passes false as a third argument, together with QueryItems,
	/// FetchRecordGraph, LoadDependencyGraph, ListRelations and QueryRecords; changing that
	/// argument changes which service overload or behaviour is used.
	/// </summary>
	public TableDefinition4 ResolveByteArrayRecord(ByteArrayRecord request)
	{
		return this.GetService().LoadEntries(request, null, false);
	}

	public FetchResult ResolveBlobRecord2(BlobRecord2 request)
	{
		return this.GetService().ImportEntry(request, null);
	}

	public KeyedTextEntry PrepareAlo(BlobRecord2 request)
	{
		return this.GetService().UnlockImport(request);
	}

	public ObjectResponse ResolveExtendedRecordPacket(ExtendedRecordPacket request)
	{
		return this.GetService().InsertItem(request, null);
	}

	public ReferenceResponse ResolveExtendedBlobRecord(ExtendedBlobRecord request)
	{
		return this.GetService().DropItem(request, null);
	}

	public ChoiceEntry ResolveFlaggedPayload2(FlaggedPayload2 request)
	{
		return this.GetService().ChangeItem(request, null);
	}

	public QueryTable ResolveBinaryBlob(BinaryBlob request)
	{
		return this.GetService().FetchItems(request, null);
	}

	public DetailedRecord ResolveEntryQuery(EntryQuery request)
	{
		return this.GetService().StoreBatch(request, null);
	}

	public KeyedTextEntry PrepareDt(EntryQuery request)
	{
		return this.GetService().ReleaseBatch(request);
	}

	public GroupItem ResolveDetailedBlob(DetailedBlob request)
	{
		return this.GetService().UpdateBatch(request, null);
	}

	public ReferenceRecord2 ResolveInsertEntryRequest(InsertEntryRequest request)
	{
		return this.GetService().RemoveBatch(request, null);
	}

	/// <summary>
	/// Forwards to SetOwner; the facade adds no checks, so a null request reaches the service as
	/// is.
	/// </summary>
	public DescriptorRecord ResolveIndexedBlob3(IndexedBlob3 request)
	{
		return this.GetService().SetOwner(request, null);
	}

	public TableRecord2 ResolveBlobRecord5(BlobRecord5 request)
	{
		return this.GetService().QueryItems(request, null, false);
	}

	public TemplateRecord ResolveIndexedBlobRecord(IndexedBlobRecord request)
	{
		return this.GetService().RegisterTag(request, null);
	}

	public KeyedTextEntry PrepareAvi(IndexedBlobRecord request)
	{
		return this.GetService().ReleaseTag(request);
	}

	public StatusResponse ResolveSerializedRecord(SerializedRecord request)
	{
		return this.GetService().UnregisterTag(request, null);
	}

	/// <summary>
	/// AddRecord is also reached from ResolveIndexedChunkBlob, ResolveIndexedBlob2 and
	/// ResolveDocumentRecord with other request types. The C# compiler binds each call to the
	/// overload matching the argument's declared type, and the return types differ:
	/// SerializedValue, ExtendedRecord4, OwnerRecord and TicketResult.
	/// </summary>
	public SerializedValue ResolveCatalogRequest(CatalogRequest request)
	{
		return this.GetService().AddRecord(request, null);
	}

	public ParameterEntry ResolveTaggedBlob2(TaggedBlob2 request)
	{
		return this.GetService().DeleteRecord(request, null);
	}

	public RecordSetTable ResolveDataBlockRecord(DataBlockRecord request)
	{
		return this.GetService().ListRecords(request, null);
	}

	/// <summary>
	/// LockRecord is called again from ResolveOrdinalMessage with OrdinalMessage, which returns
	/// StreamResult instead of DetailResponse; the request's static type decides which one runs.
	/// </summary>
	public DetailResponse ResolveChunk(Chunk request)
	{
		return this.GetService().LockRecord(request, null);
	}

	/// <summary>
	/// ReleaseRecordLock is shared by PrepareBaz, PrepareCi, PrepareAce and PrepareZz, each with
	/// its own request type and therefore its own overload.
	/// </summary>
	public KeyedTextEntry PrepareBaz(Chunk request)
	{
		return this.GetService().ReleaseRecordLock(request);
	}

	public KeyEntry ResolveProfileRequest(ProfileRequest request)
	{
		return this.GetService().ReadRecordTree(request, null);
	}

	public ObjectReferenceItem ResolveAddRequest(AddRequest request)
	{
		return this.GetService().GetRecord(request, null);
	}

	/// <summary>
	/// RemoveRecord has many overloads in use here, both with two arguments and, from PrepareFq,
	/// with one; changing a request's declared type can route the call to a different one without
	/// any compile error.
	/// </summary>
	public ItemRecord ResolveChannelRequest2(ChannelRequest2 request)
	{
		return this.GetService().RemoveRecord(request, null);
	}

	public NestedGraphRecord ResolveChunkBlob(ChunkBlob request)
	{
		return this.GetService().FetchRecordGraph(request, null, false);
	}

	public FieldSetResult ResolveNumberedRecord(NumberedRecord request)
	{
		return this.GetService().UpdateRecord(request, null);
	}

	public KeyedTextEntry PrepareAcw(NumberedRecord request)
	{
		return this.GetService().ReleaseRecordLockForUpdate(request);
	}

	public NamedRecord ResolveExportRecord(ExportRecord request)
	{
		return this.GetService().SaveRecord(request, null);
	}

	public StatusQueryResponse ResolveFileRecord(FileRecord request)
	{
		return this.GetService().StoreRecord(request, null);
	}

	public ConfigResponse ResolveSerializedChunk(SerializedChunk request)
	{
		return this.GetService().DeleteEntity(request, null);
	}

	public RecordTable ResolvePayloadRecord3(PayloadRecord3 request)
	{
		return this.GetService().ListEntities(request, null);
	}

	public ReferenceRecord4 ResolveBinaryBlobItem(BinaryBlobItem request)
	{
		return this.GetService().ListChildren(request, null);
	}

	public KeyedTextEntry PrepareOu(BinaryBlobItem request)
	{
		return this.GetService().ReleaseChildrenLock(request);
	}

	public SingleItemEntry ResolveReadRequest(ReadRequest request)
	{
		return this.GetService().ReplaceChildren(request, null);
	}

	public WriteResponse ResolveIdentityInsertRequest(IdentityInsertRequest request)
	{
		return this.GetService().FetchDetail(request, null);
	}

	public ValueEntry ResolveListRequest(ListRequest request)
	{
		return this.GetService().RemoveDetail(request, null);
	}

	public ViewSchema ResolveByteBlobRecord(ByteBlobRecord request)
	{
		return this.GetService().LoadDependencyGraph(request, null, false);
	}

	/// <summary>
	/// Uses the same IndexedChunkBlob type as PrepareFq below. This method calls AddRecord with two
	/// arguments, and PrepareFq calls RemoveRecord with one.
	/// </summary>
	public ExtendedRecord4 ResolveIndexedChunkBlob(IndexedChunkBlob request)
	{
		return this.GetService().AddRecord(request, null);
	}

	public KeyedTextEntry PrepareFq(IndexedChunkBlob request)
	{
		return this.GetService().RemoveRecord(request);
	}

	public PayloadRecord ResolveLogRequest(LogRequest request)
	{
		return this.GetService().ChangeRecord(request, null);
	}

	public AmountRecord2 ResolveExtendedRecord5(ExtendedRecord5 request)
	{
		return this.GetService().ReadRecord(request, null);
	}

	public CalibrationResponse ResolveIndexedPayload2(IndexedPayload2 request)
	{
		return this.GetService().DeleteRecord(request, null);
	}

	public DataResponse2 ResolveBinaryBlob2(BinaryBlob2 request)
	{
		return this.GetService().ListRecords(request, null);
	}

	public AltValueRecord ResolveControlRequest(ControlRequest request)
	{
		return this.GetService().AddRelation(request, null);
	}

	public KeyedTextEntry PrepareJv(ControlRequest request)
	{
		return this.GetService().RemoveRelation(request);
	}

	public TemplateResponse ResolveTimedRecord(TimedRecord request)
	{
		return this.GetService().CreateDependency(request, null);
	}

	public ObjectRecord2 ResolveInsertRequest(InsertRequest request)
	{
		return this.GetService().ReadRelation(request, null);
	}

	public AttachmentLink ResolveSavedRecord(SavedRecord request)
	{
		return this.GetService().DeleteRelation(request, null);
	}

	public ItemSource ResolveRecordListRequest(RecordListRequest request)
	{
		return this.GetService().ListRelations(request, null, false);
	}

	public SingleResult ResolveRecordIdRequest(RecordIdRequest request)
	{
		return this.GetService().AddAttachment(request, null);
	}

	public KeyedTextEntry PrepareAhc(RecordIdRequest request)
	{
		return this.GetService().RemoveAttachment(request);
	}

	public ModifyResult ResolveModifyRequest(ModifyRequest request)
	{
		return this.GetService().UpdateAttachment(request, null);
	}

	public ReferenceEntry2 ResolveAddRequest2(AddRequest2 request)
	{
		return this.GetService().ReadAttachment(request, null);
	}

	public AttachmentDeleteResult ResolveRemoveRequest(RemoveRequest request)
	{
		return this.GetService().DeleteAttachment(request, null);
	}

	public TreeNode5 ResolveRangeMessage(RangeMessage request)
	{
		return this.GetService().ListDependencies(request, null);
	}

	/// <summary>
	/// Opens the pair with PrepareAna on the same VersionedBlobRecord type; the facade doesn't
	/// enforce any order between the two calls.
	/// </summary>
	public ContractorInfoResult ResolveVersionedBlobRecord(VersionedBlobRecord request)
	{
		return this.GetService().StartEdit(request, null);
	}

	public KeyedTextEntry PrepareAna(VersionedBlobRecord request)
	{
		return this.GetService().CloseEdit(request);
	}

	public EditApplyResult ResolveNullableLabelRecord(NullableLabelRecord request)
	{
		return this.GetService().ApplyEdit(request, null);
	}

	/// <summary>
	/// CheckOutRecord is also reached from ResolveIndexedBlob, ResolveDeleteRequest2 and
	/// ResolveCounterRecord. This one and ResolveCounterRecord both return CheckOutResult, while
	/// the other two return ParameterItem and TemplateRecord2.
	/// </summary>
	public CheckOutResult ResolveCreateRequest2(CreateRequest2 request)
	{
		return this.GetService().CheckOutRecord(request, null);
	}

	public AttachmentRecord ResolveDestroyRequest(DestroyRequest request)
	{
		return this.GetService().RemoveRecord(request, null);
	}

	public TableSchema2 ResolveFlaggedAmountRecord(FlaggedAmountRecord request)
	{
		return this.GetService().FetchRecord(request, null);
	}

	public ConfigResponse2 ResolveChannelRequest(ChannelRequest request)
	{
		return this.GetService().ChangeRecord(request, null);
	}

	public KeyedTextEntry PrepareWl(ChannelRequest request)
	{
		return this.GetService().ReleaseLock(request);
	}

	public ReferenceDefinition ResolveAlertData(AlertData request)
	{
		return this.GetService().UpdateLockedRecord(request, null);
	}

	public RecordPacket ResolveScheduledRecordPacket(ScheduledRecordPacket request)
	{
		return this.GetService().LoadRecord(request, null);
	}

	public OwnerRecord ResolveIndexedBlob2(IndexedBlob2 request)
	{
		return this.GetService().AddRecord(request, null);
	}

	public DiagnosticReply ResolvePriorityMessage(PriorityMessage request)
	{
		return this.GetService().ListRecords(request, null);
	}

	public ValueRecord3 ResolveBinaryRecord2(BinaryRecord2 request)
	{
		return this.GetService().SaveRecord(request, null);
	}

	public KeyedTextEntry PrepareCi(BinaryRecord2 request)
	{
		return this.GetService().ReleaseRecordLock(request);
	}

	public BindingEntry ResolveOptionalRecord(OptionalRecord request)
	{
		return this.GetService().LockAndDeleteRecord(request, null);
	}

	public ReferenceRecord3 ResolvePackedRecord(PackedRecord request)
	{
		return this.GetService().GetRecordTotal(request, null);
	}

	public SourceNode ResolveVersionedBlobRecord2(VersionedBlobRecord2 request)
	{
		return this.GetService().ArchiveRecord(request, null);
	}

	public TableDefinition5 ResolveLimitedRecord(LimitedRecord request)
	{
		return this.GetService().ExportRecords(request, null);
	}

	public SessionResult ResolveIndexedPayload(IndexedPayload request)
	{
		return this.GetService().ApproveRecord(request, null);
	}

	public KeyedTextEntry PrepareGh(IndexedPayload request)
	{
		return this.GetService().ReleaseApproval(request);
	}

	public ObjectRecord ResolveBatchKey(BatchKey request)
	{
		return this.GetService().SaveDocument(request, null);
	}

	public UpdateResult2 ResolveDetailedRecord4(DetailedRecord4 request)
	{
		return this.GetService().ReadRecord(request, null);
	}

	public ValueTextRecord ResolveVersionedChunk(VersionedChunk request)
	{
		return this.GetService().DeleteDocument(request, null);
	}

	public LoadResult ResolveSelectableRecord(SelectableRecord request)
	{
		return this.GetService().LoadDependencies(request, null);
	}

	public StreamResult ResolveOrdinalMessage(OrdinalMessage request)
	{
		return this.GetService().LockRecord(request, null);
	}

	public KeyedTextEntry PrepareAak(OrdinalMessage request)
	{
		return this.GetService().UnlockRecord(request);
	}

	public ValueReference ResolveModelPacket(ModelPacket request)
	{
		return this.GetService().SetRelation(request, null);
	}

	public QueryReply ResolveNamedBlobEntry(NamedBlobEntry request)
	{
		return this.GetService().ConfirmRecord(request, null);
	}

	public ItemResponse ResolveListRequest2(ListRequest2 request)
	{
		return this.GetService().RemoveRecord(request, null);
	}

	/// <summary>
	/// Takes the same FlaggedRecord2 and returns the same TableDefinition as
	/// ResolveFlaggedRecord2ToTableDefinitionAlt, but calls LoadAttachments instead of
	/// FetchRecords.
	/// </summary>
	public TableDefinition ResolveFlaggedRecord2ToTableDefinition(FlaggedRecord2 request)
	{
		return this.GetService().LoadAttachments(request, null);
	}

	public ComplexResult ResolveSequencedRecord(SequencedRecord request)
	{
		return this.GetService().ClaimRecord(request, null);
	}

	public KeyedTextEntry PrepareAgd(SequencedRecord request)
	{
		return this.GetService().ReleaseRecord(request);
	}

	public StatusResult ResolveTransferRequest3(TransferRequest3 request)
	{
		return this.GetService().SubmitRequest(request, null);
	}

	public TargetedMessage ResolveConfigRequest2(ConfigRequest2 request)
	{
		return this.GetService().PublishReport(request, null);
	}

	public TargetNode ResolveChunkRecord(ChunkRecord request)
	{
		return this.GetService().ArchiveRecord(request, null);
	}

	public ControlReply ResolveBaseMessage(BaseMessage request)
	{
		return this.GetService().FetchRecordList(request, null);
	}

	public DetailedEntry ResolveConfigRequest(ConfigRequest request)
	{
		return this.GetService().ReadRecordBlock(request, null);
	}

	public KeyedTextEntry PrepareAce(ConfigRequest request)
	{
		return this.GetService().ReleaseRecordLock(request);
	}

	public ContractorResult ResolveConditionalUpdateRequest(ConditionalUpdateRequest request)
	{
		return this.GetService().UpdateRecord(request, null);
	}

	public InfoResult ResolveInsertKeyRequest(InsertKeyRequest request)
	{
		return this.GetService().CreateRecord(request, null);
	}

	public MemoLink ResolveOffsetRecord(OffsetRecord request)
	{
		return this.GetService().DeleteRecord(request, null);
	}

	public SchemaTable ResolveBytePayload(BytePayload request)
	{
		return this.GetService().QueryRecords(request, null, false);
	}

	public ConfigNode ResolveSequencedMessage(SequencedMessage request)
	{
		return this.GetService().GetRecordSet(request, null);
	}

	public KeyedTextEntry PrepareAaf(SequencedMessage request)
	{
		return this.GetService().ReleaseRecordSet(request);
	}

	public ProfileResult ResolveStoredRecord(StoredRecord request)
	{
		return this.GetService().PublishRecord(request, null);
	}

	public EventResult ResolveLabelledRecord(LabelledRecord request)
	{
		return this.GetService().FinalizeRecord(request, null);
	}

	public ContentNode ResolveSizedChunkBlob(SizedChunkBlob request)
	{
		return this.GetService().RemoveRecord(request, null);
	}

	public PageNode ResolveValueBlob(ValueBlob request)
	{
		return this.GetService().GetAccessRules(request, null);
	}

	public ParameterItem ResolveIndexedBlob(IndexedBlob request)
	{
		return this.GetService().CheckOutRecord(request, null);
	}

	public KeyedTextEntry PrepareApc(IndexedBlob request)
	{
		return this.GetService().ReleaseCheckOut(request);
	}

	public ObjectRefRecord ResolveCountedNamedMessage(CountedNamedMessage request)
	{
		return this.GetService().ApplyRecordChange(request, null);
	}

	public ReferenceRecord ResolveNamedAmountRecord(NamedAmountRecord request)
	{
		return this.GetService().GetRecordDetail(request, null);
	}

	public SensorReport ResolveTaggedBlob(TaggedBlob request)
	{
		return this.GetService().DiscardRecord(request, null);
	}

	public TableSchema ResolveBinaryPayloadPacket(BinaryPayloadPacket request)
	{
		return this.GetService().ListAccessEntries(request, null);
	}

	public ExtendedRecord ResolveVersionedRecordToExtendedRecord(VersionedRecord request)
	{
		return this.GetService().FetchRecordItem(request, null);
	}

	public KeyedTextEntry PrepareAgq(VersionedRecord request)
	{
		return this.GetService().ReleaseRecordItem(request);
	}

	public HolderNode ResolveExtendedPayload(ExtendedPayload request)
	{
		return this.GetService().SaveRecord(request, null);
	}

	public RefItem ResolveDetailedRecord3(DetailedRecord3 request)
	{
		return this.GetService().CreateRecord(request, null);
	}

	public TextRefRecord ResolveDiagnosticsCommand(DiagnosticsCommand request)
	{
		return this.GetService().DeleteRecord(request, null);
	}

	public TableResult ResolveOutboundRequest(OutboundRequest request)
	{
		return this.GetService().ListRecordItems(request, null);
	}

	public RecordEntry ResolveBinaryPayload(BinaryPayload request)
	{
		return this.GetService().FetchRecord(request, null);
	}

	public KeyedTextEntry PrepareAuh(BinaryPayload request)
	{
		return this.GetService().ReleaseAssignedLock(request);
	}

	public SerializedDetailRecord ResolveIndexedRecord5(IndexedRecord5 request)
	{
		return this.GetService().UpdateRecord(request, null);
	}

	public GroupRefNode ResolveTransferRequest2(TransferRequest2 request)
	{
		return this.GetService().LoadRecordDetails(request, null);
	}

	public OwnedLabelMessage ResolveCountedRecord(CountedRecord request)
	{
		return this.GetService().RemoveRecord(request, null);
	}

	public CompositeTypeDefinition ResolveLedgerRequest(LedgerRequest request)
	{
		return this.GetService().LoadRecordWithItems(request, null);
	}

	public DetailRecord4 ResolveBalanceRequestToDetailRecord4(BalanceRequest request)
	{
		return this.GetService().FetchRecordSummary(request, null);
	}

	public KeyedTextEntry PrepareYt(BalanceRequest request)
	{
		return this.GetService().ReleaseLock(request);
	}

	public SegmentItem ResolveTransferRequest(TransferRequest request)
	{
		return this.GetService().UpdateRecordField(request, null);
	}

	public RecordLink ResolveDetailedRecord2(DetailedRecord2 request)
	{
		return this.GetService().SetRecordAttribute(request, null);
	}

	public InfoResponse ResolveIndexedRecord2(IndexedRecord2 request)
	{
		return this.GetService().DeleteRecordItem(request, null);
	}

	public HierarchyTable ResolveBinaryPacket(BinaryPacket request)
	{
		return this.GetService().ListLinkedRecords(request, null);
	}

	public ScalarRecord ResolveCountRecord2(CountRecord2 request)
	{
		return this.GetService().AppendRecordEntry(request, null);
	}

	public KeyedTextEntry PrepareNe(CountRecord2 request)
	{
		return this.GetService().ReleaseEntryLock(request);
	}

	public ResultValue ResolveSerializableEntry(SerializableEntry request)
	{
		return this.GetService().SaveDocument(request, null);
	}

	public GroupResponse ResolveOutgoingRequest8(OutgoingRequest8 request)
	{
		return this.GetService().GetRecord(request, null);
	}

	public ReferenceEntry ResolveSequencedMessage2(SequencedMessage2 request)
	{
		return this.GetService().DeleteDocument(request, null);
	}

	public TableDefinition2 ResolveEntryListRequest(EntryListRequest request)
	{
		return this.GetService().GetEntryPairs(request, null);
	}

	public TemplateRecord2 ResolveDeleteRequest2(DeleteRequest2 request)
	{
		return this.GetService().CheckOutRecord(request, null);
	}

	public KeyedTextEntry PrepareAhp(DeleteRequest2 request)
	{
		return this.GetService().CancelCheckOut(request);
	}

	public ItemValue ResolveExtendedRecord3(ExtendedRecord3 request)
	{
		return this.GetService().ApplyUpdate(request, null);
	}

	public TypedValueField ResolveContactRecord(ContactRecord request)
	{
		return this.GetService().GetDetails(request, null);
	}

	public LabeledSourceRecord ResolveCountedRecord2(CountedRecord2 request)
	{
		return this.GetService().PurgeDocument(request, null);
	}

	/// <summary>
	/// Creates the RecordService on the first call and returns the same instance afterwards. Every
	/// public method goes through here, so none of them reads the field directly and none can see
	/// it as null.
	/// </summary>
	RecordService GetService()
	{
		if ( this.service == null)
		{
			this.service = new RecordService();
		}
		return this.service;
	}

	/// <summary>
	/// ResolveByIndex, ResolveNextByIndex and ReleaseIndex forward a plain int to GetSessionInfo,
	/// SetSessionActive and ReleaseSession. The facade doesn't validate the index, and its range is
	/// whatever the service accepts.
	/// </summary>
	public SessionInfo ResolveByIndex(int index)
	{
		return this.GetService().GetSessionInfo(index);
	}

	public SessionInfo ResolveNextByIndex(int index)
	{
		return this.GetService().SetSessionActive(index);
	}

	public void ReleaseIndex(int index)
	{
		this.GetService().ReleaseSession(index);
	}

	/// <summary>
	/// Only calls CheckIdleSessions on the service. It doesn't clear the facade's service field, so
	/// the same RecordService stays in use afterwards.
	/// </summary>
	public void ResetState()
	{
		this.GetService().CheckIdleSessions();
	}

	/// <summary>
	/// Passes all ten arguments to Configure in the same positions. Because five of them are bare
	/// booleans, swapping two of them still compiles and silently changes the configuration; the
	/// nullable date is passed through unchanged, null included.
	/// </summary>
	public void ApplyOptions(DbHelper helper, int limit, TimeSpan timeout, bool firstOption, string name, bool secondOption, bool thirdOption, bool fourthOption, bool fifthOption, DateTime? date )
	{
		this.GetService().Configure(helper, limit, timeout, firstOption, name, secondOption, thirdOption, fourthOption, fifthOption, date);
	}

	/// <summary>
	/// These Prepare methods don't follow a matching Resolve. PrepareEl, PrepareGx, PrepareAjh and
	/// PrepareZz take the request types also used by ResolveIndexedRecord4, ResolveCounterRecord,
	/// ResolvePrioritizedRecord2 and ResolveVersionedMessage further down.
	/// </summary>
	public KeyedTextEntry PrepareAkc(StatusRequest request)
	{
		return this.GetService().Unlock(request);
	}

	public KeyedTextEntry PrepareEl(IndexedRecord4 request)
	{
		return this.GetService().UnlockDocument(request);
	}

	public KeyedTextEntry PrepareGx( CounterRecord request)
	{
		return this.GetService().UndoCheckOut(request);
	}

	public KeyedTextEntry PrepareAjh(PrioritizedRecord2 request)
	{
		return this.GetService().ReleaseLock(request);
	}

	public KeyedTextEntry PrepareZz(VersionedMessage request)
	{
		return this.GetService().ReleaseRecordLock(request);
	}


	public PricedLineItemsMessage ResolveTaggedBlock(TaggedBlock request)
	{
		return this.GetService().GetBalanceReport(request, null);
	}

	public ScheduleState ResolveRawDataRecord( RawDataRecord request)
	{
		return this.GetService().GetUserData(request);
	}

	/// <summary>
	/// Takes the same PayloadRecord5 as ResolvePayloadRecord5 at the top, but calls
	/// GetDependencyTree and returns SerializedModel instead of going through ListAttachments.
	/// </summary>
	public SerializedModel ResolveQkLookup(PayloadRecord5 request)
	{
		return this.GetService().GetDependencyTree(request, null);
	}

	public DataModel ResolveIndexedRecord4(IndexedRecord4 request)
	{
		return this.GetService().OpenDocument(request, null);
	}

	public FlaggedTextRecord ResolveSchemaDefinition3( SchemaDefinition3 request)
	{
		return this.GetService().UpdatePayment(request, null);
	}

	/// <summary>
	/// PrioritizedRecord is served twice, here through GetItemDetails and in ResolveAgjBranch
	/// through GetItemList; both return DataModel, so only the method name tells the caller which
	/// one ran.
	/// </summary>
	public DataModel ResolvePrioritizedRecord(PrioritizedRecord request)
	{
		return this.GetService().GetItemDetails(request, null);
	}

	/// <summary>
	/// ConfigRequest4 has three entry points: GetPreviewItems here, GetUsage in ResolveJtOp and
	/// GetUsageSummary in ResolveConfigRequest4ToTableResult4; the last two share the TableResult4
	/// return type.
	/// </summary>
	public TableCell ResolveConfigRequest4ToTableCell(ConfigRequest4 request)
	{
		return this.GetService().GetPreviewItems(request, null);
	}

	public TableResult4 ResolveJtOp(ConfigRequest4 request)
	{
		return this.GetService().GetUsage(request, null);
	}

	public DataModel ResolveScheduleRecord( ScheduleRecord request)
	{
		return this.GetService().SavePayment(request, null);
	}

	public ErrorResult ResolveRecordRequest(RecordRequest request)
	{
		return this.GetService().SaveEntries(request, null);
	}

	public EntryListResponse ResolveRangeRecord3(RangeRecord3 request)
	{
		return this.GetService().ValidateAndSubmit(request, null);
	}

	public GroupNode2 ResolveVersionedMessage(VersionedMessage request)
	{
		return this.GetService().LoadPayment(request, null);
	}

	public ReferenceNode ResolveDatedRecord(DatedRecord request)
	{
		return this.GetService().CreateRecord(request, null);
	}

	public TicketResult ResolveDocumentRecord(DocumentRecord request)
	{
		return this.GetService().AddRecord(request, null);
	}

	public LoginResponse ResolveDeleteRequest(DeleteRequest request)
	{
		return this.GetService().DeleteRecord(request, null);
	}

	public RecordSnapshot ResolvePrioritizedRecord2(PrioritizedRecord2 request)
	{
		return this.GetService().SavePeriodDocument(request, null);
	}

	public ScalarEntry ResolveTableSnapshotRecord(TableSnapshotRecord request)
	{
		return this.GetService().SavePayment(request, null);
	}

	public DataModel ResolveAgjBranch(PrioritizedRecord request)
	{
		return this.GetService().GetItemList(request, null);
	}

	public RecordSnapshot ResolveFlaggedPayload(FlaggedPayload request)
	{
		return this.GetService().DenyRequest(request, null);
	}

	/// <summary>
	/// From here on several Prepare methods return types other than KeyedTextEntry; each simply
	/// returns whatever type its service method declares.
	/// </summary>
	public ExtendedResult PrepareJp(ConnectionCheckRequest request)
	{
		return this.GetService().GetStatus(request);
	}

	public ListResponse ResolvePlainDataRecord(PlainDataRecord request)
	{
		return this.GetService().GetDataSet(request, null);
	}

	public CheckOutResult ResolveCounterRecord( CounterRecord request)
	{
		return this.GetService().CheckOutRecord(request, null);
	}

	public TaggedPayload ResolveCatalogItemData(CatalogItemData request)
	{
		return this.GetService().SaveRecordChanges(request, null);
	}

	public LinkRecord ResolvePageDocument(PageDocument request)
	{
		return this.GetService().CreateRecord(request, null);
	}

	public DeleteResult ResolveCodePacket(CodePacket request)
	{
		return this.GetService().DeleteRecord(request, null);
	}

	public SingleItemRecord PrepareNk(NamedRecord2 request)
	{
		return this.GetService().QueryUserInfo(request);
	}

	public ScalarResult PrepareAtr(ConfigRequest3 request)
	{
		return this.GetService().Logout(request);
	}

	public BinaryPayloadEntry ResolveBlobRecord4(BlobRecord4 request)
	{
		return this.GetService().CheckInRecord(request, null);
	}

	public FallbackValueProvider PrepareB( SerializedBlob request)
	{
		return this.GetService().ChangePassword(request);
	}

	/// <summary>
	/// CheckConnection is used in two forms: here with one NotSupportedRequest argument, and in
	/// ResolvePayloadRecord2 with a PayloadRecord2 and null.
	/// </summary>
	public DefaultProvider PrepareAzx(NotSupportedRequest request)
	{
		return this.GetService().CheckConnection(request);
	}

	public ByteTripleItem PrepareAje( BlobRecord request)
	{
		return this.GetService().ReadClientPackage(request);
	}

	public SaveResponse ResolveStatusRecord2(StatusRecord2 request)
	{
		return this.GetService().UpdateRecord(request, null);
	}

	public EntryCollection ResolveOffsetRecord2(OffsetRecord2 request)
	{
		return this.GetService().GetFilteredItems(request, null);
	}

	public DataModel ResolveDateRecord(DateRecord request)
	{
		return this.GetService().GetPeriodSummary(request, null);
	}

	public KeyedTextEntry PrepareZv(PositionedPayload request)
	{
		return this.GetService().ReleasePeriodLock(request);
	}

	public ResourceState ResolveCodedRecord(CodedRecord request)
	{
		return this.GetService().ProcessBatch(request, null);
	}

	public DataModel ResolveIndexedRecord(IndexedRecord request)
	{
		return this.GetService().ReadPayment(request, null);
	}

	public TableResult4 ResolveConfigRequest4ToTableResult4(ConfigRequest4 request)
	{
		return this.GetService().GetUsageSummary(request, null);
	}

	public DataModel ResolveBatchAltRequest(BatchAltRequest request)
	{
		return this.GetService().ListChildren(request, null);
	}

	public DataModel ResolveExtendedDataRecord(ExtendedDataRecord request)
	{
		return this.GetService().GetRelatedItems(request, null);
	}

	public DetailTable ResolveLookupRequest(LookupRequest request)
	{
		return this.GetService().GetDocumentInfo(request, null);
	}

	public ScalarEntry ResolveDocumentPayload(DocumentPayload request)
	{
		return this.GetService().PostDocument(request, null);
	}

	public RecordSnapshot ResolveFlagRecord2(FlagRecord2 request)
	{
		return this.GetService().SaveDocument(request, null);
	}

	public FileSegment ResolveFileRequest2(FileRequest2 request)
	{
		return this.GetService().LoadPaymentForm(request, null);
	}

	public ReportPackage ResolveAccessCheckRequest(AccessCheckRequest request)
	{
		return this.GetService().CreateRecord(request, null);
	}

	public ScalarNode ResolveReportLayoutRecord(ReportLayoutRecord request)
	{
		return this.GetService().UpdateRecords(request, null);
	}

	public ReportSegmentation ResolveListRequest3(ListRequest3 request)
	{
		return this.GetService().LoadRecordWithChildren(request, null);
	}

	public ExchangeReply68 ResolvePeriodSnapshot(PeriodSnapshot request)
	{
		return this.GetService().GenerateReportById(request, null);
	}

	public ReportRecord ResolveCommandRequest66(CommandRequest66 request)
	{
		return this.GetService().BuildMonthlyReport(request, null);
	}

	/// <summary>
	/// Same request and return types as ResolveFlaggedRecord2ToTableDefinition, but calls
	/// FetchRecords instead of LoadAttachments.
	/// </summary>
	public TableDefinition ResolveFlaggedRecord2ToTableDefinitionAlt(FlaggedRecord2 request)
	{
		return this.GetService().FetchRecords(request, null);
	}

	/// <summary>
	/// ResolveReportSnapshotToExchangeReply68Alt makes exactly the same Execute call with the same
	/// arguments, so both return whatever Execute produces for one request.
	/// </summary>
	public ExchangeReply68 ResolveReportSnapshotToExchangeReply68(ReportSnapshot request)
	{
		return this.GetService().Execute(request, null);
	}

	public ValueDeclaration ResolveRawChunkBlob(RawChunkBlob request)
	{
		return this.GetService().SaveRecord(request, null);
	}

	public KeyedTextEntry PrepareFs(RawChunkBlob request)
	{
		return this.GetService().Disconnect(request);
	}

	public FieldDescriptor ResolveSaveRecord(SaveRecord request)
	{
		return this.GetService().CommitPeriod(request, null);
	}

	public ParameterTable ResolvePayloadEnvelope(PayloadEnvelope request)
	{
		return this.GetService().ReadDocument(request, null);
	}

	public TaggedValue ResolveLayoutPacket(LayoutPacket request)
	{
		return this.GetService().ApplyChanges(request, null);
	}

	public OptionsPacket ResolveBlobRecord3(BlobRecord3 request)
	{
		return this.GetService().UpdateProfile(request, null);
	}

	public ValueRecord2 ResolveBatchPayload(BatchPayload request)
	{
		return this.GetService().QueryOperation(request, null);
	}

	public SavedState ResolveItemListRecord(ItemListRecord request)
	{
		return this.GetService().ApplyAllocations(request, null);
	}

	/// <summary>
	/// ResolveLockRequestToCallResult and its Alt twin share request and return types but differ in
	/// the service call, ListReferences here and ListHistory there.
	/// </summary>
	public CallResult ResolveLockRequestToCallResult(LockRequest request)
	{
		return this.GetService().ListReferences(request, null);
	}

	public CallResult ResolveLockRequestToCallResultAlt(LockRequest request)
	{
		return this.GetService().ListHistory(request, null);
	}

	/// <summary>
	/// PayloadRecord4 feeds six methods, this one and ResolveKuTwo to ResolveKuSix, each calling a
	/// different Read method with null. ReadSummary and ReadDetails also have one-argument
	/// overloads used by PrepareDv and PrepareKx.
	/// </summary>
	public SchemaDefinition ResolvePayloadRecord4(PayloadRecord4 request)
	{
		return this.GetService().ReadSummary(request, null);
	}

	public DatabaseSchema ResolveKuTwo(PayloadRecord4 request)
	{
		return this.GetService().ReadDetails(request, null);
	}

	public SchemaDefinition2 ResolveKuThree(PayloadRecord4 request)
	{
		return this.GetService().ReadPageResult(request, null);
	}

	public TableDescriptor2 ResolveKuFour(PayloadRecord4 request)
	{
		return this.GetService().ReadListResult(request, null);
	}

	public ItemResult3 ResolveKuFive(PayloadRecord4 request)
	{
		return this.GetService().ReadItemResult(request, null);
	}

	public ColumnTable ResolveDatedBlob(DatedBlob request)
	{
		return this.GetService().PostEntries(request, null);
	}

	public RecordWithItems ResolveListPacket(ListPacket request)
	{
		return this.GetService().SubmitBatch(request, null);
	}

	public TableDescriptor ResolveFlagPayload(FlagPayload request)
	{
		return this.GetService().ReadLedger(request, null);
	}

	public IntArrayRecord PrepareDv(DataRequest request)
	{
		return this.GetService().ReadSummary(request);
	}

	public EntryList PrepareKx(KindRecord request)
	{
		return this.GetService().ReadDetails(request);
	}

	public NameNode PrepareOa(ItemRecord3 request)
	{
		return this.GetService().ReadNotice(request);
	}

	/// <summary>
	/// CheckRights and ApplyRights both take the ListRequest4 that PrepareUr and PrepareUrPending
	/// receive; the facade doesn't chain or order the two calls.
	/// </summary>
	public TypedValue2 PrepareUr(ListRequest4 request)
	{
		return this.GetService().CheckRights(request);
	}

	public KeyedTextEntry PrepareUrPending(ListRequest4 request)
	{
		return this.GetService().ApplyRights(request);
	}

	public RuleSet ResolveKuSix(PayloadRecord4 request)
	{
		return this.GetService().ReadDocumentResult(request, null);
	}

	public TableTypeDefinition ResolveFlaggedBlobEntry(FlaggedBlobEntry request)
	{
		return this.GetService().CreateRecord(request, null);
	}

	public KeyedTextEntry PrepareAxh(FlaggedRecord request)
	{
		return this.GetService().RemoveRights(request);
	}

	public ValueRecord ResolveFlaggedItemsRecord(FlaggedItemsRecord request)
	{
		return this.GetService().DeleteRecords(request, null);
	}

	public ScalarCell ResolveFlaggedRecord3(FlaggedRecord3 request)
	{
		return this.GetService().SavePayment(request, null);
	}

	public EntryListResponse ResolveSizedMessage(SizedMessage request)
	{
		return this.GetService().GetDocuments(request, null);
	}

	public FlaggedEntry ResolvePayloadRecord6(PayloadRecord6 request)
	{
		return this.GetService().GetPayRequest(request, null);
	}

	/// <summary>
	/// Same VersionedRecord and ExtendedRecord types as ResolveVersionedRecordToExtendedRecord, but
	/// this forwards to GetPaySummary rather than FetchRecordItem.
	/// </summary>
	public ExtendedRecord ResolveVersionedRecordToExtendedRecordAlt(VersionedRecord request)
	{
		return this.GetService().GetPaySummary(request, null);
	}

	/// <summary>
	/// Same types as ResolveBalanceRequestToDetailRecord4, but this calls GetStatement instead of
	/// FetchRecordSummary.
	/// </summary>
	public DetailRecord4 ResolveBalanceRequestToDetailRecord4Alt(BalanceRequest request)
	{
		return this.GetService().GetStatement(request, null);
	}

	public ExchangeReply68 ResolveReportSnapshotToExchangeReply68Alt(ReportSnapshot request)
	{
		return this.GetService().Execute(request, null);
	}

	public KeyedTextEntry PrepareJr(SelectionRequest request)
	{
		return this.GetService().ReleaseLocks(request);
	}

	public TableDocument ResolveCatalogRequest2(CatalogRequest2 request)
	{
		return this.GetService().GetDocumentsForEdit(request, null);
	}

	public KeyedTextValue ResolveSelectionRequestRecord(SelectionRequestRecord request)
	{
		return this.GetService().TransferDocuments(request, null);
	}

	/// <summary>
	/// PrepareAkk, PrepareAxs, PrepareZy and PrepareDn each forward one request to ListFileSizes,
	/// ReadFileChunk, Login and CompleteLogin. The facade keeps no state between them, so any
	/// sequence is up to the caller and the service.
	/// </summary>
	public ResourceBundle PrepareAkk(ClientVersionRequest request)
	{
		return this.GetService().ListFileSizes(request);
	}

	public DataResponse PrepareAxs(FileChunkRequest request)
	{
		return this.GetService().ReadFileChunk(request);
	}

	public BinaryPayloadResponse PrepareZy(KeyedBlobMessage request)
	{
		return this.GetService().Login(request);
	}

	public VersionedBlob PrepareDn(AuthRequest request)
	{
		return this.GetService().CompleteLogin(request);
	}

	public TypedValue ResolvePayloadRecord2(PayloadRecord2 request)
	{
		return this.GetService().CheckConnection(request, null);
	}

	public GenericReply ResolveSegmentedPayload(SegmentedPayload request)
	{
		return this.GetService().ProcessRequest(request, null);
	}
}


/// <summary>
/// Holds five values behind public getters. The fields are internal, so code in the same assembly
/// can change them directly without going through the constructor.
/// </summary>
public sealed class CodedLabel : NodeBase
{
	internal int Code;

	internal string Label;

	internal int Count;

	internal bool Active;

	internal bool Locked;

	public CodedLabel()
	{
	}


	/// <summary>
	/// Stores the arguments without validation, so label may be null and count may be negative. The
	/// assignments run in a different order from the parameters, which makes no difference because
	/// the fields are independent.
	/// </summary>
	public CodedLabel(int code, string label, int count, bool active, bool locked)
	{
		Code = code;
		Label = label;
		Active = active;
		Count = count;
		Locked = locked;
	}

	public int GetCode()
	{
		return Code;
	}

	public string GetLabel()
	{
		return Label;
	}

	public int GetCount()
	{
		return Count;
	}

	public bool IsActive()
	{
		return Active;
	}

	public bool IsLocked()
	{
		return Locked;
	}
}

/// <summary>
/// Adds no members; everything it does comes from CatalogMessages.
/// </summary>
sealed class DefaultRequest : CatalogMessages
{
	public DefaultRequest()
	{
	}
}


/// <summary>
/// Pairs an int array with the result code and description kept in ItemBase, and writes them with a
/// hand-rolled binary layout that ReadFrom reverses.
/// </summary>
sealed class IntArrayRecord : ItemBase
{
	/// <summary>
	/// Null and empty are kept apart on the wire: null is written as length -1 and an empty array
	/// as length 0, and reading restores the same state.
	/// </summary>
	internal int[] Values;

	public IntArrayRecord()
	{
	}

	public IntArrayRecord(ResultCode code, string description, int[] values) : 
		base(code, description)
	{
		Values = values;
	}

	public int[] GetValues()
	{
		return Values;
	}

	/// <summary>
	/// Reports Single even when Values holds many ints. Content hands back the array itself, not a
	/// copy.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override ViewMode2 Cardinality
	{ get {
		return ViewMode2.Single;
	} }
	[System.Runtime.CompilerServices.SpecialName]
	public override object Content
	{ get {
		return Values;
	} }
	/// <summary>
	/// Returns null rather than an empty array, so code walking Children has to check for null.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public override NodeBase[] Children
	{ get {
		return null;
	} }

	/// <summary>
	/// Layout: Int32 count, or -1 for null; then that many Int32 values; Int32 result code; a flag
	/// byte; the description string only when the flag is 1. For example, Values {5, 7} with a null
	/// description takes 4 + 8 + 4 + 1 = 17 bytes.
	/// </summary>
	public  void WriteTo(BinaryWriter writer)
	{
		if (this.Values == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Values.Length);
			for (int index = 0; index < this.Values.Length; index++)
			{
				writer.Write(this.Values[index]);
			}
		}

		// The ResultCode is written as its underlying int, so renumbering enum members changes
		// what older data means when it is read back.
		writer.Write((int)this.Mode2);
		if (this.Description == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		// BinaryWriter.Write(string) adds its own length prefix, which ReadString in ReadFields
		// relies on.
		writer.Write(this.Description);
	}


	/// <summary>
	/// Builds an empty instance and fills it in exactly the order WriteTo used; the static method
	/// is the only way to get a deserialized instance because ReadFields is private.
	/// </summary>
	public static IntArrayRecord ReadFrom(BinaryReader reader)
	{
		IntArrayRecord result = new IntArrayRecord();
		result.ReadFields(reader);
		return result;
	}

	void ReadFields(BinaryReader reader)
	{
		// A negative count, as written for a null array, gives null; a corrupt large count keeps
		// calling ReadInt32 until the stream ends, which throws EndOfStreamException.
		int length = reader.ReadInt32();
		if (length < 0)
		{
			this.Values = null;
		}
		else
		{
			List<int> values = new List<int>();
			for (int index = 0; index < length; index++)
			{
				values.Add(reader.ReadInt32());
			}
			this.Values = values.ToArray();
		}

		this.Mode2 = (ResultCode)reader.ReadInt32();
		// Any non-zero flag byte counts as present, not only 1, so the reader is more lenient than
		// the writer.
		if (reader.ReadByte() == 0)
		{
			this.Description = null;
			return;
		}
		this.Description = reader.ReadString();
	}
}

/// <summary>
/// Declares no members of its own; all behaviour comes from NodeBase.
/// </summary>
sealed class EmptyRecord4 : NodeBase
{
	public EmptyRecord4()
	{
	}


}

/// <summary>
/// Serializes only the revision and byte payload kept in BinaryPayload2: Int32 revision, Int32
/// length or -1 for null, then the raw bytes.
/// </summary>
sealed class BytePayload : BinaryPayload2
{
	public BytePayload()
	{
	}

	/// <summary>
	/// Hands both values to BinaryPayload2 unchanged; WriteTo then reads them back from the base
	/// fields revision and payload.
	/// </summary>
	public BytePayload(int payloadId, byte[] data) : 
		base(payloadId, data)
	{
	}

	/// <summary>
	/// Write(byte[], int, int) writes the raw bytes with no prefix, so the Int32 written before
	/// them is the only record of their length. A 3-byte payload therefore takes 4 + 4 + 3 = 11
	/// bytes.
	/// </summary>
	public  void WriteTo(BinaryWriter writer)
	{
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}

		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}


	public static BytePayload ReadFrom(BinaryReader reader)
	{
		BytePayload result = new BytePayload();
		result.ReadFields(reader);
		return result;
	}

	void ReadFields(BinaryReader reader)
	{
		// Revision comes before the length, matching WriteTo; reading them the other way round
		// would turn the revision into a byte count.
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
		{
			payload = null;
			return;
		}

		payload = ReadPayload(reader, length);
	}

	/// <summary>
	/// Copies length bytes through a buffer of at most 81920 bytes. For length 200000 the reads are
	/// 81920, 81920 and 36160. For length 0 the loop is skipped and an empty array is returned,
	/// which stays distinct from null.
	/// </summary>
	static byte[] ReadPayload(BinaryReader reader, int length)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			byte[] chunk = new byte[Math.Min(length, 81920)];
			int remaining = length;
			while (remaining > 0)
			{
				int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
				// Read returns 0 once the stream has no more data; the loop then stops and returns
				// the bytes collected so far, so the array can be shorter than the stored length.
				if (read == 0)
				{
					break;
				}
				buffer.Write(chunk, 0, read);
				remaining -= read;
			}
			return buffer.ToArray();
		}
	}
}


/// <summary>
/// Adds an EmptyNode and an optional tag to the code and description in ItemBase. Its binary form
/// records only whether a payload exists, not what it contains.
/// </summary>
sealed class TaggedPayload : ItemBase
{
	internal EmptyNode Payload;

	internal string Tag;

	public TaggedPayload()
	{
	}

	public TaggedPayload(ResultCode code, string description, EmptyNode payload) : 
		base(code, description)
	{
		Payload = payload;
	}

	public TaggedPayload(ResultCode code, string description, EmptyNode payload, string tag) : 
		base(code, description)
	{
		Payload = payload;
		Tag = tag;
	}

	public string GetTag()
	{
		return Tag;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public override ViewMode2 Cardinality
	{ get {
		return ViewMode2.Single;
	} }
	[System.Runtime.CompilerServices.SpecialName]
	public override object Content
	{ get {
		return Payload;
	} }

	public EmptyNode GetPayload()
	{
		return Payload;
	}

	/// <summary>
	/// Layout: a presence byte for Payload, a flag byte plus string for Tag, the Int32 result code,
	/// then a flag byte plus string for Description. Nothing inside Payload is written.
	/// </summary>
	public  void WriteTo(BinaryWriter writer)
	{
		writer.Write((byte)(Payload == null ? 0 : 1));
		if (Tag == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Tag);
		}
		writer.Write((int)Mode2);
		if (Description == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		writer.Write(Description);
	}

	public static TaggedPayload ReadFrom(BinaryReader reader)
	{
		TaggedPayload result = new TaggedPayload();
		result.ReadFields(reader);
		return result;
	}

	void ReadFields(BinaryReader reader)
	{
		// A non-zero byte produces a new EmptyNode rather than the instance that was written, so a
		// round trip keeps only whether a payload existed.
		Payload = ((reader.ReadByte() == 0) ? null : new EmptyNode());
		if (reader.ReadByte() == 0)
		{
			Tag = null;
		}
		else
		{
			Tag = reader.ReadString();
		}
		// The result code comes after the tag here, whereas IntArrayRecord writes it after its
		// array; each class has its own order that its reader must follow.
		Mode2 = (ResultCode)reader.ReadInt32();
		if (reader.ReadByte() == 0)
		{
			Description = null;
			return;
		}
		Description = reader.ReadString();
	}
}

/// <summary>
/// Uses the same layout as BytePayload but puts an Int32 Index in front, so the two formats can't
/// be read with each other's ReadFrom.
/// </summary>
sealed class IndexedPayload2 : BinaryPayload2
{
	internal int Index;

	public IndexedPayload2()
	{
	}

	public IndexedPayload2(int payloadId, byte[] data, int index) : 
		base(payloadId, data)
	{
		Index = index;
	}

	public int GetIndex()
	{
		return Index;
	}

	public  void WriteTo(BinaryWriter writer)
	{
		// Index goes first, ahead of the base revision, and ReadFields reads it first as well.
		writer.Write(Index);
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}

		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}

	public static IndexedPayload2 ReadFrom(BinaryReader reader)
	{
		IndexedPayload2 result = new IndexedPayload2();
		result.ReadFields(reader);
		return result;
	}

	void ReadFields(BinaryReader reader)
	{
		Index = reader.ReadInt32();
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
		{
			payload = null;
			return;
		}

		payload = ReadPayload(reader, length);
	}

	/// <summary>
	/// The same chunked copy as BytePayload.ReadPayload, including the early stop when the stream
	/// ends. Each payload class has its own private copy, so editing one leaves the others
	/// unchanged.
	/// </summary>
	static byte[] ReadPayload(BinaryReader reader, int length)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			byte[] chunk = new byte[Math.Min(length, 81920)];
			int remaining = length;
			while (remaining > 0)
			{
				int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
				if (read == 0)
				{
					break;
				}
				buffer.Write(chunk, 0, read);
				remaining -= read;
			}
			return buffer.ToArray();
		}
	}
}

/// <summary>
/// Adds a row and column position to the base revision and payload, written before them in WriteTo.
/// </summary>
sealed class PositionedPayload : BinaryPayload2
{
	/// <summary>
	/// The -1 defaults apply only to instances made with the parameterless constructor and not yet
	/// filled; ReadFields overwrites them with whatever was written.
	/// </summary>
	internal int Row = -1;

	internal int Column = -1;

	public PositionedPayload()
	{
	}

	public PositionedPayload(int payloadId, byte[] data, int row, int column) : 
		base(payloadId, data)
	{
		Row = row;
		Column = column;
	}

	public int GetRow()
	{
		return Row;
	}

	public int GetColumn()
	{
		return Column;
	}

	/// <summary>
	/// Layout: Int32 Row, Int32 Column, Int32 revision, Int32 length or -1, raw bytes. Row 2,
	/// column 4 and a 5-byte payload take 4 × 4 + 5 = 21 bytes.
	/// </summary>
	public  void WriteTo(BinaryWriter writer)
	{
		writer.Write(Row);
		writer.Write(Column);
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}

		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}

	public static PositionedPayload ReadFrom(BinaryReader reader)
	{
		PositionedPayload result = new PositionedPayload();
		result.ReadFields(reader);
		return result;
	}

	void ReadFields(BinaryReader reader)
	{
		Row = reader.ReadInt32();
		Column = reader.ReadInt32();
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
		{
			payload = null;
			return;
		}

		payload = ReadPayload(reader, length);
	}

	/// <summary>
	/// Another private copy of the chunked reader; a short stream yields fewer bytes than the
	/// stored length, without an error.
	/// </summary>
	static byte[] ReadPayload(BinaryReader reader, int length)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			byte[] chunk = new byte[Math.Min(length, 81920)];
			int remaining = length;
			while (remaining > 0)
			{
				int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
				if (read == 0)
				{
					break;
				}
				buffer.Write(chunk, 0, read);
				remaining -= read;
			}
			return buffer.ToArray();
		}
	}
}

/// <summary>
/// Holds many identifying, text and integer fields plus the base revision and payload. It writes
/// them in one fixed order that ReadFields repeats field by field.
/// </summary>
sealed class ExtendedPayload : BinaryPayload2
{
	internal int Id;

	internal string Name;

	/// <summary>
	/// Written as a flag byte and, only when HasValue is true, an Int32, so a missing parent costs
	/// one byte and a present one five.
	/// </summary>
	internal int? ParentId;

	internal string Title;

	internal int Level;

	internal string Description;

	internal string Summary;

	internal string Note;

	internal string Comment;

	/// <summary>
	/// Travels as its underlying int, so the numeric values of CodePage members are part of the
	/// format.
	/// </summary>
	internal CodePage Mode;

	internal int Width;

	internal int Height;

	internal int Left;

	internal int Top;

	internal int Right;

	internal int Bottom;

	internal int Depth;

	internal int Priority;

	internal int Retries;

	internal int Attempts;

	internal int Offset;

	internal int Rank;

	internal bool Enabled;

	internal string Reference;

	public ExtendedPayload()
	{
	}

	/// <summary>
	/// The parameter order differs from the wire order: reference comes before rank and enabled
	/// here, but WriteTo writes Rank, Enabled and then Reference. With so many adjacent int
	/// parameters, a swapped argument still compiles.
	/// </summary>
	public ExtendedPayload(int payloadId, byte[] data, int id, string name, int? parentId, string title, int level, string description, string summary, string note, string comment, CodePage mode, int width, int height, int left, int top, int right, int bottom, int depth, int priority, int retries, int attempts, int offset, string reference, int rank, bool enabled) : 
		base(payloadId, data)
	{
		Id = id;
		Name = name;
		ParentId = parentId;
		Title = title;
		Level = level;
		Description = description;
		Summary = summary;
		Note = note;
		Comment = comment;
		Mode = mode;
		Width = width;
		Height = height;
		Left = left;
		Top = top;
		Right = right;
		Bottom = bottom;
		Depth = depth;
		Priority = priority;
		Retries = retries;
		Attempts = attempts;
		Offset = offset;
		Reference = reference;
		Rank = rank;
		Enabled = enabled;
	}

	public int GetRank()
	{
		return Rank;
	}

	public bool IsEnabled()
	{
		return Enabled;
	}

	public int GetId()
	{
		return Id;
	}

	public string GetName()
	{
		return Name;
	}

	public int? GetParentId()
	{
		return ParentId;
	}

	public string GetTitle()
	{
		return Title;
	}

	public int GetLevel()
	{
		return Level;
	}

	public string GetDescription()
	{
		return Description;
	}

	public string GetSummary()
	{
		return Summary;
	}

	public string GetNote()
	{
		return Note;
	}

	public string GetComment()
	{
		return Comment;
	}

	public CodePage GetMode()
	{
		return Mode;
	}

	public int GetWidth()
	{
		return Width;
	}

	public int GetHeight()
	{
		return Height;
	}

	public int GetLeft()
	{
		return Left;
	}

	public int GetTop()
	{
		return Top;
	}

	public int GetRight()
	{
		return Right;
	}

	public int GetBottom()
	{
		return Bottom;
	}

	public int GetDepth()
	{
		return Depth;
	}

	public int GetPriority()
	{
		return Priority;
	}

	public int GetRetries()
	{
		return Retries;
	}

	public int GetAttempts()
	{
		return Attempts;
	}

	public int GetOffset()
	{
		return Offset;
	}

	public string GetReference()
	{
		return Reference;
	}

	/// <summary>
	/// Each string goes out as a flag byte, plus the length-prefixed string when it is not null.
	/// Ints take four bytes each, Enabled takes one byte through Write(bool), and the base revision
	/// and payload come last.
	/// </summary>
	public void WriteTo(System.IO.BinaryWriter writer)
	{
		writer.Write(Id);
		if (Name == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Name);
		}

		// Unlike the string fields, this branch tests for presence first, but the bytes match: 1
		// followed by the value, or a single 0.
		if (ParentId.HasValue)
		{
			writer.Write((byte)1);
			writer.Write(ParentId.Value);
		}
		else
		{
			writer.Write((byte)0);
		}

		if (Title == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Title);
		}

		writer.Write(Level);
		if (Description == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Description);
		}

		if (Summary == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Summary);
		}

		if (Note == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Note);
		}

		if (Comment == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Comment);
		}

		// Mode and the twelve ints after it form a fixed 52-byte block, 13 × 4, with no flags, so
		// adding or removing one of them shifts every later field for an existing reader.
		writer.Write((int)Mode);
		writer.Write(Width);
		writer.Write(Height);
		writer.Write(Left);
		writer.Write(Top);
		writer.Write(Right);
		writer.Write(Bottom);
		writer.Write(Depth);
		writer.Write(Priority);
		writer.Write(Retries);
		writer.Write(Attempts);
		writer.Write(Offset);
		writer.Write(Rank);
		// Write(bool) emits a single byte, which ReadBoolean in ReadFields reads back.
		writer.Write(Enabled);
		if (Reference == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Reference);
		}

		// As in the other payload classes, the base revision and the length-prefixed bytes come
		// after all of this class's own fields.
		writer.Write(revision);
		if (payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}


	public static ExtendedPayload ReadFrom(System.IO.BinaryReader reader)
	{
		ExtendedPayload result = new ExtendedPayload();
		result.ReadFields(reader);
		return result;
	}

	/// <summary>
	/// Must read in exactly the order WriteTo writes: the strings, ParentId, Level, the flagged
	/// texts, the fixed int block, Enabled, Reference, then the base payload.
	/// </summary>
	private  void ReadFields(BinaryReader reader)
	{
		Id = reader.ReadInt32();
		if (reader.ReadByte() == 0)
		{
			Name = null;
		}
		else
		{
			Name = reader.ReadString();
		}

		if (reader.ReadByte() == 0)
		{
			// default(int?) is null, so a 0 flag restores a missing ParentId rather than zero.
			ParentId = default(int?);
		}
		else
		{
			ParentId = reader.ReadInt32();
		}

		if (reader.ReadByte() == 0)
		{
			Title = null;
		}
		else
		{
			Title = reader.ReadString();
		}

		Level = reader.ReadInt32();
		if (reader.ReadByte() == 0)
		{
			Description = null;
		}
		else
		{
			Description = reader.ReadString();
		}

		if (reader.ReadByte() == 0)
		{
			Summary = null;
		}
		else
		{
			Summary = reader.ReadString();
		}

		if (reader.ReadByte() == 0)
		{
			Note = null;
		}
		else
		{
			Note = reader.ReadString();
		}

		if (reader.ReadByte() == 0)
		{
			Comment = null;
		}
		else
		{
			Comment = reader.ReadString();
		}

		// The int is cast to CodePage without a range check, so an unknown number becomes an
		// undefined enum value rather than an error.
		Mode = (CodePage)reader.ReadInt32();
		Width = reader.ReadInt32();
		Height = reader.ReadInt32();
		Left = reader.ReadInt32();
		Top = reader.ReadInt32();
		Right = reader.ReadInt32();
		Bottom = reader.ReadInt32();
		Depth = reader.ReadInt32();
		Priority = reader.ReadInt32();
		Retries = reader.ReadInt32();
		Attempts = reader.ReadInt32();
		Offset = reader.ReadInt32();
		Rank = reader.ReadInt32();
		// ReadBoolean treats any non-zero byte as true.
		Enabled = reader.ReadBoolean();
		if (reader.ReadByte() == 0)
		{
			Reference = null;
		}
		else
		{
			Reference = reader.ReadString();
		}

		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if (length < 0)
		{
			payload = null;
			return;
		}

		payload = ReadPayload(reader, length);
	}

	/// <summary>
	/// The same chunked copy as in the other payload classes; length 0 gives an empty array, and a
	/// negative length never gets here because ReadFields has already set payload to null.
	/// </summary>
	static byte[] ReadPayload(BinaryReader reader, int length)
	{
		using (MemoryStream buffer = new MemoryStream())
		{
			byte[] chunk = new byte[Math.Min(length, 81920)];
			int remaining = length;
			while (remaining > 0)
			{
				int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
				if (read == 0)
				{
					break;
				}
				buffer.Write(chunk, 0, read);
				remaining -= read;
			}
			return buffer.ToArray();
		}
	}
}

/// <summary>
/// Declares only an empty constructor; its behaviour comes from NodeBase.
/// </summary>
sealed class PlainRecord : NodeBase
{
	public PlainRecord()
	{
	}
}
