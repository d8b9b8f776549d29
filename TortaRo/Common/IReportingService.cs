using System;
using System.Windows.Forms;
using ExporterLib;
using System.Security.Cryptography;
using System.Data.SqlServerCe;
using Microsoft.VisualBasic;

/// <summary>
/// Callback that receives a single ValidationRule. It returns nothing, so a handler cannot report
/// its result back through the delegate.
/// </summary>
internal delegate void ResultHandler(ValidationRule rule);
internal delegate void StateChangedHandler(TimedIdListRecord record);
/// <summary>
/// Data-service contract used by the client. Each operation returns a typed result object rather
/// than void, and several of those types are named as exceptions or faults. Callers therefore read
/// the outcome from the return value. Nearly every method also takes the ConnectionScope to run in.
/// </summary>
internal interface IReportingService
{
	ItemsResult2 FetchItemList(PayloadRecord5 request, ConnectionScope scope);
	GroupEditException FetchItem(AmountRecord3 request, ConnectionScope scope);
	/// <summary>
	/// Overloaded: UpdateItem also exists for SerializedRecord and OptionalRecord, and InsertItem
	/// has four request types. Because these overloads differ only by request class, a call with a
	/// bare null argument will not compile as ambiguous. Cast the null to the intended request
	/// type.
	/// </summary>
	ModifyOutcome UpdateItem(RecordEntry3 request, ConnectionScope scope);
	DuplicateKeyException4 ProcessFileRequest(FileRequest request, ConnectionScope scope);
	DeleteResult3 DeleteBinaryRecord(BinaryRecord request, ConnectionScope scope);
	ItemsResult3 FetchByteItems(ByteArrayRecord request, ConnectionScope scope);
	DetailResult FetchBlobDetail(BlobRecord2 request, ConnectionScope scope);
	DuplicateKeyException2 UpdateDetail(ExtendedRecordPacket request, ConnectionScope scope);
	DuplicateKeyException InsertDetail(ExtendedBlobRecord request, ConnectionScope scope);
	DeletedReferenceException DeleteDetail(FlaggedPayload2 request, ConnectionScope scope);
	GroupViewException FetchOptionList(BinaryBlob request, ConnectionScope scope);
	BudgetGroupResponse FetchBudgetGroup(EntryQuery request, ConnectionScope scope);
	BatchUpdate UpdateOption(DetailedBlob request, ConnectionScope scope);
	ErrorResult5 InsertOption(InsertEntryRequest request, ConnectionScope scope);
	ReferencedDeleteException DeleteOption(IndexedBlob3 request, ConnectionScope scope);
	BudgetViewFault FetchSummaryList(BlobRecord5 request, ConnectionScope scope);
	BudgetResponse GetItem(IndexedBlobRecord request, ConnectionScope scope);
	ErrorResult4 UpdateItem(SerializedRecord request, ConnectionScope scope);
	BudgetResult InsertItem(CatalogRequest request, ConnectionScope scope);
	DeleteResult4 DeleteItem(TaggedBlob2 request, ConnectionScope scope);
	ListResult ListItems(PlainBlobRecord request, ConnectionScope scope);
	ValidationFailedException GetSummary(IndexedRecord3 request, ConnectionScope scope);
	/// <summary>
	/// UpdateRecord, InsertRecord, DeleteRecord, CreateRecord, RemoveRecord and SearchRecords each
	/// have several overloads that are told apart only by parameter types. Changing a request
	/// class's type can silently rebind existing calls to a different overload.
	/// </summary>
	PayDirectionResult UpdateRecord(TaggedNamedBlob request, ConnectionScope scope);
	PayDirectionResult2 CreateRecord(CreateRequest request, ConnectionScope scope);
	DeletedRecordException RemoveRecord(CountRecord request, ConnectionScope scope);
	FmaGroupResponse SearchRecords(DataBlockRecord request, ConnectionScope scope);
	FmaGroupFault GetDetail(Chunk request, ConnectionScope scope);
	FmaGroupSaveError SaveItem(ProfileRequest request, ConnectionScope scope);
	FmaGroupAddFailure AddItem(AddRequest request, ConnectionScope scope);
	FmaGroupResult ClearItems(ChannelRequest2 request, ConnectionScope scope);
	ProductsException FetchProducts(ChunkBlob request, ConnectionScope scope);
	TableFailure GetItemDetail(NumberedRecord request, ConnectionScope scope);
	DuplicateKeyException3 ModifyItem(ExportRecord request, ConnectionScope scope);
	UniqueKeyViolationException InsertFileRecord(FileRecord request, ConnectionScope scope);
	DeleteFailure DeleteEntity(SerializedChunk request, ConnectionScope scope);
	ContractorGroupResponse SelectEntityList(PayloadRecord3 request, ConnectionScope scope);
	ContractorGroupFault SelectEntity(BinaryBlobItem request, ConnectionScope scope);
	UpdateResult3 UpdateEntity(ReadRequest request, ConnectionScope scope);
	ContractorGroupException InsertEntityWithIdentity(IdentityInsertRequest request, ConnectionScope scope);
	ContractorGroupDeleteResult RemoveEntity(ListRequest request, ConnectionScope scope);
	ItemsResult6 SelectEntityRows(ByteBlobRecord request, ConnectionScope scope);
	ContractorEditFault SelectEntityDetail(IndexedChunkBlob request, ConnectionScope scope);
	ContractorFault UpdateEntityDetail(LogRequest request, ConnectionScope scope);
	ContractorAddException InsertEntityDetail(ExtendedRecord5 request, ConnectionScope scope);
	ContractorDeleteException RemoveEntityDetail(IndexedPayload2 request, ConnectionScope scope);
	GroupListException SelectEntryList(BinaryBlob2 request, ConnectionScope scope);
	RequestFault SelectEntry(ControlRequest request, ConnectionScope scope);
	ProjectGroupError UpdateProjectGroup(TimedRecord request, ConnectionScope scope);
	GroupErrorResult InsertRecord(InsertRequest request, ConnectionScope scope);
	ProjectGroupException DeleteRecord(SavedRecord request, ConnectionScope scope);
	RecordListResult SelectRecordList(RecordListRequest request, ConnectionScope scope);
	ProjectRequestException SelectRecord(RecordIdRequest request, ConnectionScope scope);
	ProjectSaveError ModifyRecord(ModifyRequest request, ConnectionScope scope);
	ProjectInsertException AddRecord(AddRequest2 request, ConnectionScope scope);
	DeleteRecordResult RemoveRecord(RemoveRequest request, ConnectionScope scope);
	TemplateGroupException SearchRecords(RangeMessage request, ConnectionScope scope);
	BudgetTemplateGroupEditException EditBudgetTemplateGroup(VersionedBlobRecord request, ConnectionScope scope);
	BudgetTemplateGroupResponse ChangeRecord(NullableLabelRecord request, ConnectionScope scope);
	CreateResult2 CreateRecord(CreateRequest2 request, ConnectionScope scope);
	DestroyResult DestroyRecord(DestroyRequest request, ConnectionScope scope);
	TableViewResult ListRecords(FlaggedAmountRecord request, ConnectionScope scope);
	GetResult GetRecord(ChannelRequest request, ConnectionScope scope);
	TemplateException UpdateAlert(AlertData request, ConnectionScope scope);
	PayloadException InsertOrder(ScheduledRecordPacket request, ConnectionScope scope);
	DeleteBlockedResult DeleteRecord(IndexedBlob2 request, ConnectionScope scope);
	TemplateGroupViewException ReadPagedList(PriorityMessage request, ConnectionScope scope);
	TemplateGroupEditException EditTemplateGroup(BinaryRecord2 request, ConnectionScope scope);
	TemplateGroupSaveError UpdateItem(OptionalRecord request, ConnectionScope scope);
	FailureResult2 InsertItem(PackedRecord request, ConnectionScope scope);
	DeletedRecordException3 DeleteWithLog(VersionedBlobRecord2 request, ConnectionScope scope);
	ItemsServiceException ReadFiltered(LimitedRecord request, ConnectionScope scope);
	PaymentRegisterTemplateFault ReadDetail(IndexedPayload request, ConnectionScope scope);
	ErrorResult3 UpdateLink(BatchKey request, ConnectionScope scope);
	ResponseError InsertLink(DetailedRecord4 request, ConnectionScope scope);
	TemplateDeleteError DeleteLink(VersionedChunk request, ConnectionScope scope);
	ListResult2 ReadList(SelectableRecord request, ConnectionScope scope);
	DetailResult2 ReadDetailRow(OrdinalMessage request, ConnectionScope scope);
	TagUpdateResult2 UpdateTag(ModelPacket request, ConnectionScope scope);
	ExecutionResult InsertTag(NamedBlobEntry request, ConnectionScope scope);
	DeleteReferenceException DeleteTag(ListRequest2 request, ConnectionScope scope);
	TableReportResult SelectAll(FlaggedRecord2 request, ConnectionScope scope);
	ReportEditFailure EditReport(SequencedRecord request, ConnectionScope scope);
	ReportError UpdateRecord(TransferRequest3 request, ConnectionScope scope);
	ReportInsertError InsertRecord(ConfigRequest2 request, ConnectionScope scope);
	DeleteResult2 DeleteRecord(ChunkRecord request, ConnectionScope scope);
	/// <summary>
	/// Same request and result types as InsertTag. Only the method name distinguishes the two
	/// operations.
	/// </summary>
	ExecutionResult InsertTagChecked(NamedBlobEntry request, ConnectionScope scope);
	/// <summary>
	/// Twelve UpdatePageValue methods share one signature (scope, pageNumber, value). Unlike the
	/// other methods, the scope comes first here, so positional arguments must not be copied over
	/// from the other methods.
	/// </summary>
	ErrorResult2 UpdatePageValue01(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue02(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue03(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue04(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue05(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue06(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue07(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue08(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue09(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue10(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue11(ConnectionScope scope, int pageNumber, string value);
	ErrorResult2 UpdatePageValue12(ConnectionScope scope, int pageNumber, string value);
	NextNumberResult GetNextNumber(ConnectionScope scope);
	/// <summary>
	/// Same signature as GetNextNumber. Choosing between the two is entirely up to the caller.
	/// </summary>
	NextNumberResult GetNextNumberAgain(ConnectionScope scope);
	/// <summary>
	/// The two bools and the id are positional. Swapping the flags still compiles, so pass them in
	/// declaration order.
	/// </summary>
	EntryResult2 SearchEntries(bool firstFlag, bool secondFlag, int id, ConnectionScope scope);
	CategoryResult FetchCategory(BaseMessage request, ConnectionScope scope);
	ItemResult SelectSingle(ConfigRequest request, ConnectionScope scope);
	AccountGroupFailure UpdateConditional(ConditionalUpdateRequest request, ConnectionScope scope);
	AccountGroupAddFault InsertItem(InsertKeyRequest request, ConnectionScope scope);
	AccountGroupDeleteResult DeleteChecked(OffsetRecord request, ConnectionScope scope);
	AccountListException SelectDetailedList(BytePayload request, ConnectionScope scope);
	AccountEditFault SelectDetailed(SequencedMessage request, ConnectionScope scope);
	AccountSaveException SaveAccount(StoredRecord request, ConnectionScope scope);
	ServiceError InsertDetailed(LabelledRecord request, ConnectionScope scope);
	DeleteWithReferencesResult DeleteWithReferences(SizedChunkBlob request, ConnectionScope scope);
	NodeListResult ReadRecordList(ValueBlob request, ConnectionScope scope);
	PayGroupResponse ReadRecord(IndexedBlob request, ConnectionScope scope);
	ImportGroupException ImportGroup(CountedNamedMessage request, ConnectionScope scope);
	InsertIdResult InsertEntryWithId(NamedAmountRecord request, ConnectionScope scope);
	RecordResult DeleteEntry(TaggedBlob request, ConnectionScope scope);
	PayRecordsResponse ReadEntryList(BinaryPayloadPacket request, ConnectionScope scope);
	PaysCsvImportFault ReadDetailedEntry(VersionedRecord request, ConnectionScope scope);
	DetailUpdateResult UpdateDetailedEntry(ExtendedPayload request, ConnectionScope scope);
	ResultError InsertDetailedEntry(DetailedRecord3 request, ConnectionScope scope);
	PaysCsvImportDeleteResult DeleteRecord(DiagnosticsCommand request, ConnectionScope scope);
	CsvGroupViewResult ReadSummaryList(OutboundRequest request, ConnectionScope scope);
	ErrorResponse ReadSummary(BinaryPayload request, ConnectionScope scope);
	SummaryUpdateResult UpdateSummary(IndexedRecord5 request, ConnectionScope scope);
	CsvImportFault InsertLinkedEntry(TransferRequest2 request, ConnectionScope scope);
	RecordReferenceResult DeleteLinkedEntry(CountedRecord request, ConnectionScope scope);
	CsvImportDataViewException ReadLinkedList(LedgerRequest request, ConnectionScope scope);
	CsvImportResponse ReadCsvImport(BalanceRequest request, ConnectionScope scope);
	UpdateResult UpdateCsvImport(TransferRequest request, ConnectionScope scope);
	CsvImportException InsertCsvImport(DetailedRecord2 request, ConnectionScope scope);
	RecordErrorResult DeleteCsvImport(IndexedRecord2 request, ConnectionScope scope);
	GroupViewError ReadCompanyGroupList(BinaryPacket request, ConnectionScope scope);
	OperationFailure ReadCompanyGroup(CountRecord2 request, ConnectionScope scope);
	CompanyGroupSaveException SaveCompanyGroup(SerializableEntry request, ConnectionScope scope);
	CompanyGroupException InsertCompanyGroup(OutgoingRequest8 request, ConnectionScope scope);
	CompanyGroupDeleteFault DeleteCompanyGroup(SequencedMessage2 request, ConnectionScope scope);
	TableResult5 ReadCompanyList(EntryListRequest request, ConnectionScope scope);
	EditException ReadCompany(DeleteRequest2 request, ConnectionScope scope);
	EntityErrorResult SaveCompany(ExtendedRecord3 request, ConnectionScope scope);
	CreateResult InsertCompany(ContactRecord request, ConnectionScope scope);
	DeleteBlockedException DeleteCompany(CountedRecord2 request, ConnectionScope scope);
	/// <summary>
	/// One of the few reads that needs no request object, only the scope.
	/// </summary>
	ItemsResult ReadAllItems(ConnectionScope scope);
	/// <summary>
	/// This is the only connection method that takes no ConnectionScope. Its result is a
	/// PayloadFault, not a scope.
	/// </summary>
	PayloadFault OpenConnection(bool flag);
	CloseResult CloseConnection(ConnectionScope scope);
	/// <summary>
	/// Commit and rollback take the same ConnectionScope that the data calls received. Use the
	/// scope the work was done in.
	/// </summary>
	TableException CommitTransaction(ConnectionScope scope);
	FailureResult RollbackTransaction(ConnectionScope scope);
	ErrorResultWithErrors ReadIdPairs(PayloadRecord5 request, ConnectionScope scope);
	FmaViewFault LoadEntriesInRange(IndexedRecord4 request, ConnectionScope scope);
	FmaSaveException InsertRecord(AddedRecord request, ConnectionScope scope);
	FmaSaveException UpdateRecord(PaymentEntry request, ConnectionScope scope);
	FmaSaveException DeleteRecord(RowCursor request, ConnectionScope scope);
	ProductsException ListByRange(RangedBlock request, ConnectionScope scope);
	FmaViewFault LoadEntries(PrioritizedRecord request, ConnectionScope scope);
	FlagResult2 CheckEntriesInRange(IndexedRecord4 request, ConnectionScope scope);
	ActionResult SaveOrUpdate(PaymentLockRequest request, ConnectionScope scope);
	ErrorWithCodesException FindCodes(ConfigRequest4 request, ConnectionScope scope);
	CreateResult3 FindIdPairs(ConfigRequest4 request, ConnectionScope scope);
	ErrorWithCodesException FindIds(ConfigRequest4 request, ConnectionScope scope);
	FmaViewFault LoadEntriesByDirectory(ScheduleRecord request, ConnectionScope scope);
	FmaViewFault LoadEntriesByLink(IndexedRecord request, ConnectionScope scope);
	ProductsException LoadItemsByParent(ScheduleRecord request, ConnectionScope scope);
	ProductsException LoadItemsByLink(IndexedRecord request, ConnectionScope scope);
	ExistsResult HasRecord(PrioritizedRecord request, ConnectionScope scope);
	FilterResult FindRecords(ConfigRequest4 request, ConnectionScope scope);
	ViewFault SaveValue(int id, int value, bool firstFlag, bool secondFlag, ConnectionScope scope);
	CollectionFailure SearchPaged(RangeRecord3 request, ConnectionScope scope);
	RecordResult3 ReadVersioned(VersionedMessage request, ConnectionScope scope);
	ItemResult2 UpdateRecord(DatedRecord request, ConnectionScope scope);
	DuplicateKeyFault InsertRecord(DocumentRecord request, ConnectionScope scope);
	DeletedRecordException2 DeleteRecord(DeleteRequest request, ConnectionScope scope);
	/// <summary>
	/// Overloads the request-based SearchRecords with plain ints. The start and count arguments are
	/// both int, so swapping them still compiles.
	/// </summary>
	ListResult3 SearchRecords(int id, int start, int count, bool flag, ConnectionScope scope);
	StatusFailure InsertRecord(LineItem request, ConnectionScope scope);
	InternalFailure UpdateRecord(PaymentDetails request, ConnectionScope scope);
	InternalFailure DeleteRecord(DeleteRequest3 request, ConnectionScope scope);
	/// <summary>
	/// Both range bounds are nullable ints, so either bound can be passed as null.
	/// </summary>
	ListResult3 SearchByDateRange(int id, int count, bool flag, int? from, int? to, ConnectionScope scope);
	ItemResult2 SetActiveFlag(TableSnapshotRecord request, ConnectionScope scope);
	/// <summary>
	/// CheckConnection and CheckSource take no ConnectionScope. They can be called before any scope
	/// exists.
	/// </summary>
	SourceException CheckConnection(ConnectionCheckRequest request);
	SourceException CheckSource(SerializedBlob request);
	TableResult3 ReadTable(PlainDataRecord request, ConnectionScope scope);
	InternalFailure2 GetRecord(CounterRecord request, ConnectionScope scope);
	KeyedErrorResult UpdateFullRecord(CatalogItemData request, ConnectionScope scope);
	DuplicateKeyError InsertItem(PageDocument request, ConnectionScope scope);
	DeletedRecordError DeleteItemByCode(CodePacket request, ConnectionScope scope);
	RecordArrayException ReadRecordArray(ValueHolder request, ConnectionScope scope);
	InternalErrorResponse SaveItem(int id, SlotRange range, ConnectionScope scope);
	NoDataException GetRecordDetail(NamedRecord2 request, ConnectionScope scope);
	KeyedErrorResult UpdateBlobRecord(BlobRecord4 request, ConnectionScope scope);
	/// <summary>
	/// Takes no arguments at all, not even a scope.
	/// </summary>
	InternalError InitializeDatabase();
	FmaViewFault LoadMonthlyEntries(DateRecord request, ConnectionScope scope);
	FmaViewFault LoadYearlyEntries(DateRecord request, ConnectionScope scope);
	ItemResult2 UpdateNote(RangeRecord2 request, ConnectionScope scope);
	ErrorCodeResponse LoadRangeBounds(int id, ConnectionScope scope);
	CodeError LoadIdsForPair(int id, int linkedId, ConnectionScope scope);
	LineRecordResult LoadNullableRange(int id, ConnectionScope scope);
	RowPositionFault LoadFlagRecord(int id, ConnectionScope scope);
	RowPositionFault LoadFlagRecordById(int id, ConnectionScope scope);
	RetryableException LoadFlagsByKey(int id, ConnectionScope scope);
	TableException2 LoadNullableValue(int id, ConnectionScope scope);
	PayDirectionResult3 LoadCountAndLimit(int id, ConnectionScope scope);
	ListResult3 ListEntries(int id, ConnectionScope scope);
	ItemArrayFault ReadFlags(SlotKey request, ConnectionScope scope);
	EmptyResult SaveFlag(int id, FlagRecord flag, ConnectionScope scope);
	GeneralFault DeleteNoteById(int id, ConnectionScope scope);
	GeneralFault DeleteTagById(int id, ConnectionScope scope);
	GeneralFault DeleteLinkById(int id, ConnectionScope scope);
	GeneralFault DeleteFileById(int id, ConnectionScope scope);
	GeneralFault DeleteChunkById(int id, ConnectionScope scope);
	GeneralFault DeleteBlobById(int id, ConnectionScope scope);
	GeneralFault DeleteVoteById(int id, ConnectionScope scope);
	GeneralFault DeleteBadgeById(int id, ConnectionScope scope);
	GeneralFault DeleteRuleById(int id, ConnectionScope scope);
	GeneralFault DeleteQuotaById(int id, ConnectionScope scope);
	GeneralFault DeleteTokenById(int id, ConnectionScope scope);
	GeneralFault DeleteGroupById(int id, ConnectionScope scope);
	GeneralFault DeleteSlotById(int id, ConnectionScope scope);
	GeneralFault DeleteTopicById(int id, ConnectionScope scope);
	GeneralFault DeleteStampById(int id, ConnectionScope scope);
	ReportError UpdateReport(ReportDefinition request, ConnectionScope scope);
	ErrorCodeException InsertPairAndGetId(string name, int firstId, int secondId, ConnectionScope scope);
	/// <summary>
	/// The segmentation type is fully qualified because this interface sits in the global
	/// namespace. TortaRo.Common is not imported in this file. The two bool flags sit next to each
	/// other, so their order matters.
	/// </summary>
	ErrorCodeException InsertReportColumnAndGetId(string name, int firstId, int secondId, bool firstFlag, bool secondFlag, TortaRo.Common.ReportColumnSegmentationType segmentation, ConnectionScope scope);
	ReportAddFailure LinkUnit(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkSection(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkBlock(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkRegion(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkAccount(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkSource(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkMetric(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkFilter(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkCompany(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkContractor(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkPeriod(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkProject(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkTarget(int id, int linkedId, ConnectionScope scope);
	ReportAddFailure LinkOwner(int id, int linkedId, ConnectionScope scope);
	ReportEditRequest ReadReport(int id, ConnectionScope scope);
	TableQueryFailure GetItemList(int id, ConnectionScope scope);
	ChildRecords GetSegmentList(int id, ConnectionScope scope);
	IdListResult GetIdList(int id, ConnectionScope scope);
	/// <summary>
	/// Thirteen ReadIntList methods share the signature (id, scope) and all return IdListResult.
	/// The numeric suffix is the only thing telling them apart.
	/// </summary>
	IdListResult ReadIntList01(int id, ConnectionScope scope);
	IdListResult ReadIntList02(int id, ConnectionScope scope);
	IdListResult ReadIntList03(int id, ConnectionScope scope);
	IdListResult ReadIntList04(int id, ConnectionScope scope);
	IdListResult ReadIntList05(int id, ConnectionScope scope);
	IdListResult ReadIntList06(int id, ConnectionScope scope);
	IdListResult ReadIntList07(int id, ConnectionScope scope);
	IdListResult ReadIntList08(int id, ConnectionScope scope);
	IdListResult ReadIntList09(int id, ConnectionScope scope);
	IdListResult ReadIntList10(int id, ConnectionScope scope);
	IdListResult ReadIntList11(int id, ConnectionScope scope);
	IdListResult ReadIntList12(int id, ConnectionScope scope);
	IdListResult ReadIntList13(int id, ConnectionScope scope);
	/// <summary>
	/// Identical to QueryRecords except for the leading bool. The six int arrays are all positional
	/// and of the same type, so misordering them is not caught by the compiler. SelectionMode2 is
	/// used for two of the parameters and SelectionMode for the third.
	/// </summary>
	TableResult2 QueryFilteredRecords(bool flag, DateRange2[] periods, int[] firstIds, int[] secondIds, int[] thirdIds, int[] fourthIds, int[] fifthIds, int[] sixthIds, SelectionMode2 firstMode, SelectionMode2 secondMode, SelectionMode mode, ConnectionScope scope);
	TableResult2 QueryRecords(DateRange2[] periods, int[] firstIds, int[] secondIds, int[] thirdIds, int[] fourthIds, int[] fifthIds, int[] sixthIds, SelectionMode2 firstMode, SelectionMode2 secondMode, SelectionMode mode, ConnectionScope scope);
	ItemsErrorException LoadPaymentsByPeriod(DateRecord request, ConnectionScope scope);
	ItemsErrorException LoadPaymentSummaries(DateRecord request, ConnectionScope scope);
	ItemsErrorException LoadPaymentTotals(DateRecord request, ConnectionScope scope);
	ReportInsertError InsertDetailed(ReportDefinition request, ConnectionScope scope);
	TableReportResult ReadRecords(FlaggedRecord2 request, ConnectionScope scope);
	ItemsErrorException LoadPaymentsByYear(DateRecord request, ConnectionScope scope);
	ItemsErrorException LoadPaymentSummariesByYear(DateRecord request, ConnectionScope scope);
	ListResult3 ListSummaries(int id, ConnectionScope scope);
	RecordResult2 LoadRecord(RawChunkBlob request, ConnectionScope scope);
	UnknownException ExecuteUpdate(SaveRecord request, ConnectionScope scope);
	ItemSaveFailure LoadRecord(BlobRecord3 request, ConnectionScope scope);
	/// <summary>
	/// A pure formatting call that takes no ConnectionScope.
	/// </summary>
	string FormatError(System.Exception error);
	ItemsResult5 ListDetails(int id, ConnectionScope scope);
	ErrorResult2 UpdatePageNumber(ConnectionScope scope, int pageNumber);
	StatusFailure InsertRecordWithExtras(EntryRecord request, ConnectionScope scope);
	ListFailure LoadPages(int id, ConnectionScope scope);
	EmptyFault DeletePage(int id, ConnectionScope scope);
	BudgetTemplateFault ReadBudgetTemplate(ReportOptions2 request, ConnectionScope scope);
	AccountSaveException2 RemoveEntry(int id, ConnectionScope scope);
	CodeErrorResult LoadSettings(ConnectionScope scope);
	BalanceResult SumAmounts(PrioritizedRecord request, ConnectionScope scope);
	/// <summary>
	/// Both ids and both flags are same-typed neighbours. The amount is decimal, while value is
	/// int.
	/// </summary>
	RowResult UpdateAmount(int firstId, int secondId, bool firstFlag, bool secondFlag, int value, decimal amount, ConnectionScope scope);
	ItemsResult4 FetchItemsByAccount(FlaggedBlobEntry request, ConnectionScope scope);
	InternalErrorException DeleteByKey(bool flag, ConnectionScope scope);
	GenericFailure InsertRecord(StatusRecord request, bool flag, ConnectionScope scope);
	RowsResult ListRecordsByFlag(int id, bool flag, ConnectionScope scope);
	InternalFault2 SaveOrUpdate(int firstId, int secondId, bool flag, ConnectionScope scope);
	FlagResult Exists(int id, bool flag, ConnectionScope scope);
	BoolResult AnyEnabled(int id, bool flag, ConnectionScope scope);
	InternalFault2 ClearCounter(int id, ConnectionScope scope);
	ItemsResult4 FetchItemsByCode(FlaggedBlobEntry request, ConnectionScope scope);
	CollectionFailure SearchPages(bool flag, int start, int count, int? id, ConnectionScope scope);
	FlagResult HasRecord(int id, ConnectionScope scope);
	/// <summary>
	/// Daily and monthly totals take the same DateTime pair, so the method name alone selects the
	/// aggregation.
	/// </summary>
	EntryListResult FetchDailyTotals(System.DateTime from, System.DateTime to, ConnectionScope scope);
	EntryListResult FetchMonthlyTotals(System.DateTime from, System.DateTime to, ConnectionScope scope);
	IdListFailure FindIdsByName(int id, ConnectionScope scope);
	ChangeResult RemoveByName(int id, ConnectionScope scope);
	/// <summary>
	/// Add/Remove/FindIds come in six parallel families (ByName, ByCode, ByTitle, ByOwner, ByType,
	/// ByGroup), all with identical signatures. A mistyped family name still compiles.
	/// </summary>
	ChangeResult AddByName(int id, int linkedId, ConnectionScope scope);
	IdListFailure FindIdsByCode(int id, ConnectionScope scope);
	ChangeResult RemoveByCode(int id, ConnectionScope scope);
	ChangeResult AddByCode(int id, int linkedId, ConnectionScope scope);
	IdListFailure FindIdsByTitle(int id, ConnectionScope scope);
	ChangeResult RemoveByTitle(int id, ConnectionScope scope);
	ChangeResult AddByTitle(int id, int linkedId, ConnectionScope scope);
	IdListFailure FindIdsByOwner(int id, ConnectionScope scope);
	ChangeResult RemoveByOwner(int id, ConnectionScope scope);
	ChangeResult AddByOwner(int id, int linkedId, ConnectionScope scope);
	IdListFailure FindIdsByType(int id, ConnectionScope scope);
	ChangeResult RemoveByType(int id, ConnectionScope scope);
	ChangeResult AddByType(int id, int linkedId, ConnectionScope scope);
	IdListFailure FindIdsByGroup(int id, ConnectionScope scope);
	ChangeResult RemoveByGroup(int id, ConnectionScope scope);
	ChangeResult AddByGroup(int id, int linkedId, ConnectionScope scope);
	CollectionFailure GetPaymentRecords(CatalogRequest2 request, ConnectionScope scope);
	InternalFailure UpdateRecordStatus(int id, int status, ConnectionScope scope);
	ReleaseResult CreateSchema(ConnectionScope scope);
	ResultException DeleteRecord(SegmentedPayload request, ConnectionScope scope);
}
/// <summary>
/// The second argument is an int?, so a handler must accept a null value.
/// </summary>
internal delegate void RowSelectedHandler(int id, int? value);

namespace TortaRo.Common
{
	/// <summary>
	/// Both values are fixed explicitly. If a numeric form of a member is stored or compared
	/// elsewhere, renumbering would change its meaning.
	/// </summary>
	public enum FMAPayDirection : int
	{
		Receipts = 0,
		Expenditure = 1,
	}
	/// <summary>
	/// The Date, Month and Year values (0–2) are single points. DateRange and MonthRange (3–4) are
	/// their range forms. Year has no range variant.
	/// </summary>
	public enum PeriodType : int
	{
		Date = 0,
		Month = 1,
		Year = 2,
		DateRange = 3,
		MonthRange = 4,
	}
	/// <summary>
	/// Each WithTotalColumn member pairs with a plain one two steps earlier: ByDays 1 → 3 and
	/// ByMonths 2 → 4. NoSegmentation (0) has no total-column variant. This type is passed to
	/// InsertReportColumnAndGetId.
	/// </summary>
	public enum ReportColumnSegmentationType : int
	{
		NoSegmentation = 0,
		ByDays = 1,
		ByMonths = 2,
		ByDaysWithTotalColumn = 3,
		ByMonthsWithTotalColumn = 4,
	}
	/// <summary>
	/// Plan and prediction each come in Year and Month forms. Fact (2) sits between them and has no
	/// year or month split.
	/// </summary>
	public enum ReportColumnType : int
	{
		YearPlan = 0,
		MonthPlan = 1,
		Fact = 2,
		YearPrediction = 3,
		MonthPrediction = 4,
	}
}

/// <summary>
/// Описывает поддерживаемые приложением права
/// </summary>
internal enum AccessPermission : int
{
	/// <summary>
	/// Внутреннее, недоступно из интерфейса.
	/// </summary>
	Iternal = 0,
	
	/// <summary>
	/// Возможен просмотр данных груп ФРС
	/// </summary>
	FRCGroupView = 1,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы ФРС
	/// </summary>
	FRCGroupRequestEdit = 2,
	
	/// <summary>
	/// Возможно сохранение данных группы ФРС
	/// </summary>
	FRCGroupSave = 3,
	
	/// <summary>
	/// Возможно запросить создание новой группы ФРС
	/// </summary>
	FRCGroupRequestInsert = 4,
	
	/// <summary>
	/// Возможно удалить группу ФРС
	/// </summary>
	FRCGroupDelete = 5,
	
	/// <summary>
	/// Возможен просмотр данных ФРС
	/// </summary>
	FRCView = 6,
	
	/// <summary>
	/// Возможно запросить редактирование данных ФРС
	/// </summary>
	FRCRequestEdit = 7,
	
	/// <summary>
	/// Возможно сохранение данных ФРС
	/// </summary>
	FRCSave = 8,
	
	/// <summary>
	/// Возможно запросить создание новой ФРС
	/// </summary>
	FRCRequestInsert = 9,
	
	/// <summary>
	/// Возможно удалить ФРС
	/// </summary>
	FRCDelete = 10,
	
	/// <summary>
	/// Возможен просмотр данных груп статей бюджета
	/// </summary>
	BudgetGroupView = 11,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы статей бюджета
	/// </summary>
	BudgetGroupRequestEdit = 12,
	
	/// <summary>
	/// Возможно сохранение данных группы статей бюджета
	/// </summary>
	BudgetGroupSave = 13,
	
	/// <summary>
	/// Возможно запросить создание новой группы статей бюджета
	/// </summary>
	BudgetGroupRequestInsert = 14,
	
	/// <summary>
	/// Возможно удалить группу статей бюджета
	/// </summary>
	BudgetGroupDelete = 15,
	
	/// <summary>
	/// Возможен просмотр данных статей бюджета
	/// </summary>
	BudgetView = 16,
	
	/// <summary>
	/// Возможно запросить редактирование данных статьи бюджета
	/// </summary>
	BudgetRequestEdit = 17,
	
	/// <summary>
	/// Возможно сохранение данных статьи бюджета
	/// </summary>
	BudgetSave = 18,
	
	/// <summary>
	/// Возможно запросить создание новой статьи бюджета
	/// </summary>
	BudgetRequestInsert = 19,
	
	/// <summary>
	/// Возможно удалить статью бюджета
	/// </summary>
	BudgetDelete = 20,
	
	/// <summary>
	/// Возможен просмотр групп статей ФМА по направлению платежа
	/// </summary>
	FMAPayDirectionView = 21,
	
	/// <summary>
	/// Возможно запросить редактирование группы статей ФМА по направлению платежа
	/// </summary>
	FMAPayDirectionRequestEdit = 22,
	
	/// <summary>
	/// Возможно сохранение группы статей ФМА по направлению платежа
	/// </summary>
	FMAPayDirectionSave = 23,
	
	/// <summary>
	/// Возможно запросить создание новой группы статей ФМА по направлению платежа
	/// </summary>
	FMAPayDirectionRequestInsert = 24,
	
	/// <summary>
	/// Возможно удалить группу статей ФМА по направлению платежа
	/// </summary>
	FMAPayDirectionDelete = 25,
	
	/// <summary>
	/// Возможен просмотр данных груп статей ФМА
	/// </summary>
	FMAGroupView = 26,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы статей ФМА
	/// </summary>
	FMAGroupRequestEdit = 27,
	
	/// <summary>
	/// Возможно сохранение данных группы статей ФМА
	/// </summary>
	FMAGroupSave = 28,
	
	/// <summary>
	/// Возможно запросить создание новой группы статей ФМА
	/// </summary>
	FMAGroupRequestInsert = 29,
	
	/// <summary>
	/// Возможно удалить группу статей ФМА
	/// </summary>
	FMAGroupDelete = 30,
	
	/// <summary>
	/// Возможен просмотр данных статей ФМА
	/// </summary>
	FMAView = 31,
	
	/// <summary>
	/// Возможно запросить редактирование данных статьи ФМА
	/// </summary>
	FMARequestEdit = 32,
	
	/// <summary>
	/// Возможно сохранение данных статьи ФМА
	/// </summary>
	FMASave = 33,
	
	/// <summary>
	/// Возможно запросить создание новой статьи ФМА
	/// </summary>
	FMARequestInsert = 34,
	
	/// <summary>
	/// Возможно удалить статью ФМА
	/// </summary>
	FMADelete = 35,
	
	/// <summary>
	/// Возможен просмотр данных групп контрагентов
	/// </summary>
	ContractorGroupView = 36,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы контрагентов
	/// </summary>
	ContractorGroupRequestEdit = 37,
	
	/// <summary>
	/// Возможно сохранение данных группы контрагентов
	/// </summary>
	ContractorGroupSave = 38,
	
	/// <summary>
	/// Возможно запросить создание новой группы контрагентов
	/// </summary>
	ContractorGroupRequestInsert = 39,
	
	/// <summary>
	/// Возможно удалить группу контрагентов
	/// </summary>
	ContractorGroupDelete = 40,
	
	/// <summary>
	/// Возможен просмотр данных контрагентов
	/// </summary>
	ContractorView = 41,
	
	/// <summary>
	/// Возможно запросить редактирование данных контрагентов
	/// </summary>
	ContractorRequestEdit = 42,
	
	/// <summary>
	/// Возможно сохранение данных контрагентов
	/// </summary>
	ContractorSave = 43,
	
	/// <summary>
	/// Возможно запросить создание новой контрагента
	/// </summary>
	ContractorRequestInsert = 44,
	
	/// <summary>
	/// Возможно удалить контрагента
	/// </summary>
	ContractorDelete = 45,
	
	/// <summary>
	/// Возможен просмотр данных групп проектов
	/// </summary>
	ProjectGroupView = 46,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы проектов
	/// </summary>
	ProjectGroupRequestEdit = 47,
	
	/// <summary>
	/// Возможно сохранение данных группы проектов
	/// </summary>
	ProjectGroupSave = 48,
	
	/// <summary>
	/// Возможно запросить создание новой группы проектов
	/// </summary>
	ProjectGroupRequestInsert = 49,
	
	/// <summary>
	/// Возможно удалить группу проектов
	/// </summary>
	ProjectGroupDelete = 50,
	
	/// <summary>
	/// Возможен просмотр данных проектов
	/// </summary>
	ProjectView = 51,
	
	/// <summary>
	/// Возможно запросить редактирование данных проектов
	/// </summary>
	ProjectRequestEdit = 52,
	
	/// <summary>
	/// Возможно сохранение данных проектов
	/// </summary>
	ProjectSave = 53,
	
	/// <summary>
	/// Возможно запросить создание новой проекта
	/// </summary>
	ProjectRequestInsert = 54,
	
	/// <summary>
	/// Возможно удалить проект
	/// </summary>
	ProjectDelete = 55,
	
	/// <summary>
	/// Возможен просмотр данных групп шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateGroupView = 56,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateGroupRequestEdit = 57,
	
	/// <summary>
	/// Возможно сохранение данных группы шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateGroupSave = 58,
	
	/// <summary>
	/// Возможно запросить создание новой группы шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateGroupRequestInsert = 59,
	
	/// <summary>
	/// Возможно удалить группу шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateGroupDelete = 60,
	
	/// <summary>
	/// Возможен просмотр данных шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateView = 61,
	
	/// <summary>
	/// Возможно запросить редактирование данных шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateRequestEdit = 62,
	
	/// <summary>
	/// Возможно сохранение данных шаблонов данных плановой выписки.
	/// </summary>
	BudgetTemplateSave = 63,
	
	/// <summary>
	/// Возможно запросить создание нового шаблона данных плановой выписки.
	/// </summary>
	BudgetTemplateRequestInsert = 64,
	
	/// <summary>
	/// Возможно удалить шаблон данных плановой выписки.
	/// </summary>
	BudgetTemplateDelete = 65,
	
	/// <summary>
	/// Возможен просмотр групп шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateGroupView = 66,
	
	/// <summary>
	/// Возможно запросить редактирование данных групп шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateGroupRequestEdit = 67,
	
	/// <summary>
	/// Возможно сохранение данных групп шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateGroupSave = 68,
	
	/// <summary>
	/// Возможно запросить создание новой группы шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateGroupRequestInsert = 69,
	
	/// <summary>
	/// Возможно удалить группу шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateGroupDelete = 70,
	
	/// <summary>
	/// Возможен просмотр шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateView = 71,
	
	/// <summary>
	/// Возможно запросить редактирование данных шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateRequestEdit = 72,
	
	/// <summary>
	/// Возможно сохранение данных шаблонов платежек
	/// </summary>
	PaymentRegisterTemplateSave = 73,
	
	/// <summary>
	/// Возможно запросить создание нового шаблона платежки
	/// </summary>
	PaymentRegisterTemplateRequestInsert = 74,
	
	/// <summary>
	/// Возможно удалить шаблон платежки
	/// </summary>
	PaymentRegisterTemplateDelete = 75,
	
	/// <summary>
	/// Возможен просмотр данных групп отчетов
	/// </summary>
	ReportGroupView = 76,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы отчетов
	/// </summary>
	ReportGroupRequestEdit = 77,
	
	/// <summary>
	/// Возможно сохранение данных группы отчетов
	/// </summary>
	ReportGroupSave = 78,
	
	/// <summary>
	/// Возможно запросить создание новой группы отчетов
	/// </summary>
	ReportGroupRequestInsert = 79,
	
	/// <summary>
	/// Возможно удалить группу отчетов
	/// </summary>
	ReportGroupDelete = 80,
	
	/// <summary>
	/// Возможен просмотр данных отчетов
	/// </summary>
	ReportView = 81,
	
	/// <summary>
	/// Возможно запросить редактирование данных отчетов
	/// </summary>
	ReportRequestEdit = 82,
	
	/// <summary>
	/// Возможно сохранение данных отчетов
	/// </summary>
	ReportSave = 83,
	
	/// <summary>
	/// Возможно запросить создание нового отчета
	/// </summary>
	ReportRequestInsert = 84,
	
	/// <summary>
	/// Возможно удалить отчет
	/// </summary>
	ReportDelete = 85,
	
	/// <summary>
	/// Выполнение выгрузки для 1С
	/// </summary>
	OneCExport = 86,
	
	/// <summary>
	/// Возможен просмотр данных групп счетов
	/// </summary>
	AccountGroupView = 87,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы счетов
	/// </summary>
	AccountGroupRequestEdit = 88,
	
	/// <summary>
	/// Возможно сохранение данных группы счетов
	/// </summary>
	AccountGroupSave = 89,
	
	/// <summary>
	/// Возможно запросить создание новой группы счетов
	/// </summary>
	AccountGroupRequestInsert = 90,
	
	/// <summary>
	/// Возможно удалить группу счетов
	/// </summary>
	AccountGroupDelete = 91,
	
	/// <summary>
	/// Возможен просмотр данных счетов
	/// </summary>
	AccountView = 92,
	
	/// <summary>
	/// Возможно запросить редактирование данных счетов
	/// </summary>
	AccountRequestEdit = 93,
	
	/// <summary>
	/// Возможно сохранение данных счетов
	/// </summary>
	AccountSave = 94,
	
	/// <summary>
	/// Возможно запросить создание нового счета
	/// </summary>
	AccountRequestInsert = 95,
	
	/// <summary>
	/// Возможно удалить счет
	/// </summary>
	AccountDelete = 96,
	
	/// <summary>
	/// Возможен просмотр данных групп плановых платежей
	/// </summary>
	PaysCSVImportDataGroupView = 97,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы плановых платежей
	/// </summary>
	PaysCSVImportDataGroupRequestEdit = 98,
	
	/// <summary>
	/// Возможно сохранение данных группы плановых платежей
	/// </summary>
	PaysCSVImportDataGroupSave = 99,
	
	/// <summary>
	/// Возможно запросить создание новой группы плановых платежей
	/// </summary>
	PaysCSVImportDataGroupRequestInsert = 100,
	
	/// <summary>
	/// Возможно удалить группу плановых платежей
	/// </summary>
	PaysCSVImportDataGroupDelete = 101,
	
	/// <summary>
	/// Возможен просмотр данных плановых платежей
	/// </summary>
	PaysCSVImportDataView = 102,
	
	/// <summary>
	/// Возможно запросить редактирование данных плановых платежей
	/// </summary>
	PaysCSVImportDataRequestEdit = 103,
	
	/// <summary>
	/// Возможно сохранение данных плановых платежей
	/// </summary>
	PaysCSVImportDataSave = 104,
	
	/// <summary>
	/// Возможно запросить создание нового плановогго платежа
	/// </summary>
	PaysCSVImportDataRequestInsert = 105,
	
	/// <summary>
	/// Возможно удалить плановый платеж
	/// </summary>
	PaysCSVImportDataDelete = 106,
	
	/// <summary>
	/// Возможен просмотр данных групп платежей
	/// </summary>
	CSVImportDataGroupView = 107,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы платежей
	/// </summary>
	CSVImportDataGroupRequestEdit = 108,
	
	/// <summary>
	/// Возможно сохранение данных группы платежей
	/// </summary>
	CSVImportDataGroupSave = 109,
	
	/// <summary>
	/// Возможно запросить создание новой группы платежей
	/// </summary>
	CSVImportDataGroupRequestInsert = 110,
	
	/// <summary>
	/// Возможно удалить группу платежей
	/// </summary>
	CSVImportDataGroupDelete = 111,
	
	/// <summary>
	/// Возможен просмотр данных платежей
	/// </summary>
	CSVImportDataView = 112,
	
	/// <summary>
	/// Возможно запросить редактирование данных платежей
	/// </summary>
	CSVImportDataRequestEdit = 113,
	
	/// <summary>
	/// Возможно сохранение данных платежей
	/// </summary>
	CSVImportDataSave = 114,
	
	/// <summary>
	/// Возможно запросить создание нового платежа
	/// </summary>
	CSVImportDataRequestInsert = 115,
	
	/// <summary>
	/// Возможно удалить платеж
	/// </summary>
	CSVImportDataDelete = 116,
	
	/// <summary>
	/// Возможен просмотр данных групп компаний
	/// </summary>
	CompanyGroupView = 117,
	
	/// <summary>
	/// Возможно запросить редактирование данных группы компаний
	/// </summary>
	CompanyGroupRequestEdit = 118,
	
	/// <summary>
	/// Возможно сохранение данных группы компаний
	/// </summary>
	CompanyGroupSave = 119,
	
	/// <summary>
	/// Возможно запросить создание новой группы компаний
	/// </summary>
	CompanyGroupRequestInsert = 120,
	
	/// <summary>
	/// Возможно удалить группу компаний
	/// </summary>
	CompanyGroupDelete = 121,
	
	/// <summary>
	/// Возможен просмотр данных компаний
	/// </summary>
	CompanyView = 122,
	
	/// <summary>
	/// Возможно запросить редактирование данных компаний
	/// </summary>
	CompanyRequestEdit = 123,
	
	/// <summary>
	/// Возможно сохранение данных компаний
	/// </summary>
	CompanySave = 124,
	
	/// <summary>
	/// Возможно запросить создание новой компании
	/// </summary>
	CompanyRequestInsert = 125,
	
	/// <summary>
	/// Возможно удалить компанию
	/// </summary>
	CompanyDelete = 126,
}
/// <summary>
/// Callback that takes a single FlagItem and returns nothing.
/// </summary>
internal delegate void MessageHandler(FlagItem item);
/// <summary>
/// Exposes only the hidden state, through a method rather than a property.
/// </summary>
internal interface IValidatable
{
	bool GetIsHidden();
}
/// <summary>
/// Определяет тип запрошенных прав на таблицу.
/// </summary>
public enum ViewMode : int
{
	/// <summary>
	/// Информация о правах.
	/// </summary>
	Node = 0,
	
	/// <summary>
	/// Возможен просмотр.
	/// </summary>
	View = 1,
	
	/// <summary>
	/// Возможно редактирование.
	/// </summary>
	Edit = 2,
}
/// <summary>
/// Follows the (sender, args) event pattern, with ForwardingWrapper as the argument type instead of
/// an EventArgs subclass.
/// </summary>
internal delegate void ValueChangedHandler(object sender, ForwardingWrapper args);
