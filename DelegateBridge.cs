/*
 * Routes typed requests to one shared NetworkFacade. Nearly every public method wraps a single
 * facade member in a Projection delegate, hands that delegate and the caller's request to
 * BusyForm.CallWithWaitDialog, and returns what that call yields. The facade is created once in
 * the static constructor and never replaced, so every wrapper, GetConverter and the four Set
 * methods act on the same object. SetAddressPort, SetDelay, SetKeyBytes and SetFlag forward to the
 * facade's Connect, Initialize, SendBytes and SetFlag, and each later request runs against the
 * facade as those calls left it. Many request types have two to six wrappers, each binding a
 * different facade member, so the method chosen decides which facade member runs;
 * ConvertRawDataRecordToScheduleState calls its member directly.
 */
using System;
using System.Net;

    /// <summary>
    /// A static front for the shared NetworkFacade. Each Convert method sends one request and
    /// returns the server's reply. The method name gives the request type and the reply type, and
    /// the facade member passed in decides which server call actually runs. All but
    /// ConvertRawDataRecordToScheduleState show the wait dialog while the call is in progress.
    /// </summary>
    internal static class DelegateBridge
    {
        /// <summary>
        /// This is the only facade the class holds, and it is shared by every caller of every
        /// method. State set through the Set* methods is process-wide, so changing it affects
        /// requests made from anywhere in the program.
        /// </summary>
        private static NetworkFacade facade;

        /// <summary>
        /// The static constructor runs once per AppDomain, before the first use of any member of
        /// this class. Every method below therefore sees the same facade instance. The address,
        /// port, key bytes, startup settings and flag are applied to that single instance, not to a
        /// fresh one per call.
        /// </summary>
        static DelegateBridge()
        {
            // Creating the facade only builds the object. Nothing here connects it.
            // SetAddressPort, SetDelay, SetKeyBytes and SetFlag must be called separately, and any
            // request sent before them runs against a facade that has not been configured.
            DelegateBridge.facade = new NetworkFacade();
        }

        /// <summary>
        /// Every wrapped method follows one pattern. The facade member is bound into a Projection
        /// delegate, and BusyForm.CallWithWaitDialog runs that delegate with the request while the
        /// wait dialog is shown. Whatever the facade returns, or throws, comes back through that
        /// call.
        /// </summary>
        public static TableRecord ConvertPayloadRecord5ToTableRecord(PayloadRecord5 request)
        {
            // The generic arguments must match the facade member's parameter and return types
            // exactly, or this line will not compile. Changing a request or reply type in the
            // facade means changing it here as well.
            return BusyForm.CallWithWaitDialog<PayloadRecord5, TableRecord>(new Projection<PayloadRecord5, TableRecord>(DelegateBridge.facade.ExchangeCode111), request);
        }

        /// <summary>
        /// AmountRecord3 has two wrappers: this one binds ExchangeCode112 and returns StructRecord,
        /// while ConvertAmountRecord3ToKeyedTextEntry binds ExchangeCode113 for the same input.
        /// </summary>
        public static StructRecord ConvertAmountRecord3ToStructRecord(AmountRecord3 request)
        {
            // A fresh Projection delegate is allocated on each call and bound to the facade held
            // at that moment; since the field is assigned only in the static constructor, that is
            // always the same instance.
            return BusyForm.CallWithWaitDialog<AmountRecord3, StructRecord>(new Projection<AmountRecord3, StructRecord>(DelegateBridge.facade.ExchangeCode112), request);
        }

        /// <summary>
        /// Many request types have a second method that returns KeyedTextEntry through a different
        /// facade member. The two share an input type but run different server calls, so the method
        /// name is the only thing that chooses between them.
        /// </summary>
        public static KeyedTextEntry ConvertAmountRecord3ToKeyedTextEntry(AmountRecord3 request)
        {
            // Binds ExchangeCode113. KeyedTextEntry is the reply of dozens of wrappers, so a call
            // to the wrong one still compiles whenever its input type matches; check the bound
            // member, not the return type.
            return BusyForm.CallWithWaitDialog<AmountRecord3, KeyedTextEntry>(new Projection<AmountRecord3, KeyedTextEntry>(DelegateBridge.facade.ExchangeCode113), request);
        }

        /// <summary>
        /// ModifyResult is also returned by ConvertModifyRequestToResult, which takes a
        /// ModifyRequest and binds Exchange168, so code handling ModifyResult may receive it from
        /// either facade member.
        /// </summary>
        public static ModifyResult ConvertRecordEntry3ToModifyResult(RecordEntry3 request)
        {
            // The request is passed straight through; nothing in this class checks it for null, so
            // a null request is handed to CallWithWaitDialog as it is.
            return BusyForm.CallWithWaitDialog<RecordEntry3, ModifyResult>(new Projection<RecordEntry3, ModifyResult>(DelegateBridge.facade.ExchangeCode114), request);
        }

        /// <summary>
        /// FileRequest and FileRequest2 are separate types: this wrapper binds ExchangeCode115,
        /// while ConvertFileRequest2ToFileSegment binds SendRequest61.
        /// </summary>
        public static ConfigReply ConvertFileRequestToConfigReply(FileRequest request)
        {
            return BusyForm.CallWithWaitDialog<FileRequest, ConfigReply>(new Projection<FileRequest, ConfigReply>(DelegateBridge.facade.ExchangeCode115), request);
        }

        /// <summary>
        /// BinaryRecord is distinct from BinaryRecord2, whose two wrappers bind ExchangeConfig184
        /// and ExchangeConfigReply185.
        /// </summary>
        public static ObjectNode ConvertBinaryRecordToObjectNode(BinaryRecord request)
        {
            return BusyForm.CallWithWaitDialog<BinaryRecord, ObjectNode>(new Projection<BinaryRecord, ObjectNode>(DelegateBridge.facade.ExchangeCode116), request);
        }

        /// <summary>
        /// TableDefinition4 is a separate type name from TableDefinition, TableDefinition2 and
        /// TableDefinition5, which come from SendItemRequest or ExchangeCommand67,
        /// SendRequestCode10 and ExchangeCommand189.
        /// </summary>
        public static TableDefinition4 ConvertByteArrayRecordToTableDefinition4(ByteArrayRecord request)
        {
            return BusyForm.CallWithWaitDialog<ByteArrayRecord, TableDefinition4>(new Projection<ByteArrayRecord, TableDefinition4>(DelegateBridge.facade.ExchangeCode117), request);
        }

        /// <summary>
        /// Pairs with ConvertBlobRecord2ToKeyedTextEntry: this one binds ExchangeCode118 and the
        /// other binds ExchangeCode119, with the same BlobRecord2 accepted by either.
        /// </summary>
        public static FetchResult ConvertBlobRecord2ToFetchResult(BlobRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<BlobRecord2, FetchResult>(new Projection<BlobRecord2, FetchResult>(DelegateBridge.facade.ExchangeCode118), request);
        }

        /// <summary>
        /// This one takes the same BlobRecord2 as ConvertBlobRecord2ToFetchResult but binds rbz instead of rby.
        /// Picking the wrong method sends a different request while the code still compiles.
        /// </summary>
        public static KeyedTextEntry ConvertBlobRecord2ToKeyedTextEntry(BlobRecord2 request)
        {
            // The member bound here is ExchangeCode119, one number above the ExchangeCode118 used
            // by the FetchResult wrapper.
            return BusyForm.CallWithWaitDialog<BlobRecord2, KeyedTextEntry>(new Projection<BlobRecord2, KeyedTextEntry>(DelegateBridge.facade.ExchangeCode119), request);
        }

        /// <summary>
        /// The ExchangeCode members run consecutively from ExchangeCode111 at the top of the class
        /// to ExchangeCode120 here; ExchangeCode110 is bound by the last wrapper in the class.
        /// </summary>
        public static ObjectResponse ConvertExtendedRecordPacketToObjectResponse(ExtendedRecordPacket request)
        {
            return BusyForm.CallWithWaitDialog<ExtendedRecordPacket, ObjectResponse>(new Projection<ExtendedRecordPacket, ObjectResponse>(DelegateBridge.facade.ExchangeCode120), request);
        }

        /// <summary>
        /// Binds ExchangePing121, not the unnumbered ExchangePing used by
        /// ConvertFlaggedRecord3ToScalarCell; the numeric suffix is part of the member name.
        /// </summary>
        public static ReferenceResponse ConvertExtendedBlobRecordToReferenceResponse(ExtendedBlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<ExtendedBlobRecord, ReferenceResponse>(new Projection<ExtendedBlobRecord, ReferenceResponse>(DelegateBridge.facade.ExchangePing121), request);
        }

        /// <summary>
        /// FlaggedPayload2 is a different type from FlaggedPayload, whose wrapper returns
        /// RecordSnapshot through SendRequest39.
        /// </summary>
        public static ChoiceEntry ConvertFlaggedPayload2ToChoiceEntry(FlaggedPayload2 request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedPayload2, ChoiceEntry>(new Projection<FlaggedPayload2, ChoiceEntry>(DelegateBridge.facade.ExchangeStatus122), request);
        }

        /// <summary>
        /// ExchangeConfig123 is one of several similarly named members; ExchangeConfig,
        /// ExchangeConfig146, ExchangeConfig179 and ExchangeConfig184 are each bound by other
        /// wrappers.
        /// </summary>
        public static QueryTable ConvertBinaryBlobToQueryTable(BinaryBlob request)
        {
            return BusyForm.CallWithWaitDialog<BinaryBlob, QueryTable>(new Projection<BinaryBlob, QueryTable>(DelegateBridge.facade.ExchangeConfig123), request);
        }

        /// <summary>
        /// EntryQuery feeds two wrappers: ExchangeQuery124 here for DetailedRecord and
        /// ExchangeFetch125 in the next method for KeyedTextEntry.
        /// </summary>
        public static DetailedRecord ConvertEntryQueryToDetailedRecord(EntryQuery request)
        {
            return BusyForm.CallWithWaitDialog<EntryQuery, DetailedRecord>(new Projection<EntryQuery, DetailedRecord>(DelegateBridge.facade.ExchangeQuery124), request);
        }

        /// <summary>
        /// Binds ExchangeFetch125, a separate member from ExchangeFetchAlt131, which the
        /// IndexedBlobRecord wrapper uses for the same reply type.
        /// </summary>
        public static KeyedTextEntry ConvertEntryQueryToKeyedTextEntry(EntryQuery request)
        {
            return BusyForm.CallWithWaitDialog<EntryQuery, KeyedTextEntry>(new Projection<EntryQuery, KeyedTextEntry>(DelegateBridge.facade.ExchangeFetch125), request);
        }

        /// <summary>
        /// ExchangeUpdate126 is not the unnumbered ExchangeUpdate that
        /// ConvertPayloadRecord6ToFlaggedEntry binds.
        /// </summary>
        public static GroupItem ConvertDetailedBlobToGroupItem(DetailedBlob request)
        {
            return BusyForm.CallWithWaitDialog<DetailedBlob, GroupItem>(new Projection<DetailedBlob, GroupItem>(DelegateBridge.facade.ExchangeUpdate126), request);
        }

        /// <summary>
        /// InsertEntryRequest, InsertRequest, InsertKeyRequest and IdentityInsertRequest are four
        /// separate inputs, bound to ExchangeList127, ExchangeTransfer, SendRequest211 and
        /// ExchangeWrite151 respectively.
        /// </summary>
        public static ReferenceRecord2 ConvertInsertEntryRequestToReferenceRecord2(InsertEntryRequest request)
        {
            return BusyForm.CallWithWaitDialog<InsertEntryRequest, ReferenceRecord2>(new Projection<InsertEntryRequest, ReferenceRecord2>(DelegateBridge.facade.ExchangeList127), request);
        }

        /// <summary>
        /// IndexedBlob3, IndexedBlob2 and IndexedBlob are three separate types whose wrappers bind
        /// ExchangeDelete128, ExchangeNetwork182, and ExchangeOpcode220 or ExchangeOpcode221.
        /// </summary>
        public static DescriptorRecord ConvertIndexedBlob3ToDescriptorRecord(IndexedBlob3 request)
        {
            return BusyForm.CallWithWaitDialog<IndexedBlob3, DescriptorRecord>(new Projection<IndexedBlob3, DescriptorRecord>(DelegateBridge.facade.ExchangeDelete128), request);
        }

        /// <summary>
        /// ExchangeSync129 differs from the unnumbered ExchangeSync bound by
        /// ConvertFlaggedItemsRecordToValueRecord.
        /// </summary>
        public static TableRecord2 ConvertBlobRecord5ToTableRecord2(BlobRecord5 request)
        {
            return BusyForm.CallWithWaitDialog<BlobRecord5, TableRecord2>(new Projection<BlobRecord5, TableRecord2>(DelegateBridge.facade.ExchangeSync129), request);
        }

        /// <summary>
        /// IndexedBlobRecord has a TemplateRecord wrapper here through ExchangeCount130 and a
        /// KeyedTextEntry wrapper through ExchangeFetchAlt131.
        /// </summary>
        public static TemplateRecord ConvertIndexedBlobRecordToTemplateRecord(IndexedBlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<IndexedBlobRecord, TemplateRecord>(new Projection<IndexedBlobRecord, TemplateRecord>(DelegateBridge.facade.ExchangeCount130), request);
        }

        public static KeyedTextEntry ConvertIndexedBlobRecordToKeyedTextEntry(IndexedBlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<IndexedBlobRecord, KeyedTextEntry>(new Projection<IndexedBlobRecord, KeyedTextEntry>(DelegateBridge.facade.ExchangeFetchAlt131), request);
        }

        /// <summary>
        /// From here to ExchangeFrame142 the bound members carry no numeric suffix;
        /// ExchangeConfigure is a different member from ExchangeConfig and ExchangeConfigRequest.
        /// </summary>
        public static StatusResponse ConvertSerializedRecordToStatusResponse(SerializedRecord request)
        {
            return BusyForm.CallWithWaitDialog<SerializedRecord, StatusResponse>(new Projection<SerializedRecord, StatusResponse>(DelegateBridge.facade.ExchangeConfigure), request);
        }

        /// <summary>
        /// CatalogRequest and CatalogRequest2 are separate; the latter goes to
        /// ExchangeCatalogRequest and returns a TableDocument.
        /// </summary>
        public static SerializedValue ConvertCatalogRequestToSerializedValue(CatalogRequest request)
        {
            return BusyForm.CallWithWaitDialog<CatalogRequest, SerializedValue>(new Projection<CatalogRequest, SerializedValue>(DelegateBridge.facade.ExchangeCatalog), request);
        }

        /// <summary>
        /// TaggedBlob2 and TaggedBlob are distinct types; TaggedBlob's wrapper binds
        /// ExchangeOpcode224 and returns SensorReport.
        /// </summary>
        public static ParameterEntry ConvertTaggedBlob2ToParameterEntry(TaggedBlob2 request)
        {
            return BusyForm.CallWithWaitDialog<TaggedBlob2, ParameterEntry>(new Projection<TaggedBlob2, ParameterEntry>(DelegateBridge.facade.ExchangeSession), request);
        }

        public static RecordSetTable ConvertDataBlockRecordToRecordSetTable(DataBlockRecord request)
        {
            return BusyForm.CallWithWaitDialog<DataBlockRecord, RecordSetTable>(new Projection<DataBlockRecord, RecordSetTable>(DelegateBridge.facade.ExchangeDeviceInfo), request);
        }

        /// <summary>
        /// ExchangeConfig is bound again by ConvertIndexedChunkBlobToExtendedRecord4 with other
        /// types; the Projection type arguments decide which ExchangeConfig the compiler binds, so
        /// changing them can pick a different one if its signature matches.
        /// </summary>
        public static DetailResponse ConvertChunkToDetailResponse(Chunk request)
        {
            return BusyForm.CallWithWaitDialog<Chunk, DetailResponse>(new Projection<Chunk, DetailResponse>(DelegateBridge.facade.ExchangeConfig), request);
        }

        /// <summary>
        /// The unnumbered ExchangeStatus is bound by three wrappers, for Chunk, IndexedChunkBlob
        /// and ItemRecord3, each resolved against its own delegate types; ExchangeStatus122, 145
        /// and 176 are separate members.
        /// </summary>
        public static KeyedTextEntry ConvertChunkToKeyedTextEntry(Chunk request)
        {
            return BusyForm.CallWithWaitDialog<Chunk, KeyedTextEntry>(new Projection<Chunk, KeyedTextEntry>(DelegateBridge.facade.ExchangeStatus), request);
        }

        /// <summary>
        /// ExchangeProfile is distinct from ExchangeProfileRequest, which
        /// ConvertReportSnapshotToExchangeReply68Alt binds.
        /// </summary>
        public static KeyEntry ConvertProfileRequestToKeyEntry(ProfileRequest request)
        {
            return BusyForm.CallWithWaitDialog<ProfileRequest, KeyEntry>(new Projection<ProfileRequest, KeyEntry>(DelegateBridge.facade.ExchangeProfile), request);
        }

        /// <summary>
        /// AddRequest and AddRequest2 are separate; AddRequest2 goes to Exchange169 and returns
        /// ReferenceEntry2.
        /// </summary>
        public static ObjectReferenceItem ConvertAddRequestToObjectReferenceItem(AddRequest request)
        {
            return BusyForm.CallWithWaitDialog<AddRequest, ObjectReferenceItem>(new Projection<AddRequest, ObjectReferenceItem>(DelegateBridge.facade.ExchangeTelemetry), request);
        }

        /// <summary>
        /// ChannelRequest2 has one wrapper; ChannelRequest has two, binding ExchangeChannel178 and
        /// ExchangeConfig179.
        /// </summary>
        public static ItemRecord ConvertChannelRequest2ToItemRecord(ChannelRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<ChannelRequest2, ItemRecord>(new Projection<ChannelRequest2, ItemRecord>(DelegateBridge.facade.ExchangeChannel), request);
        }

        /// <summary>
        /// ExchangeFirmware is also bound for ExtendedRecord5 returning AmountRecord2; the two uses
        /// differ in both parameter and reply type.
        /// </summary>
        public static NestedGraphRecord ConvertChunkBlobToNestedGraphRecord(ChunkBlob request)
        {
            return BusyForm.CallWithWaitDialog<ChunkBlob, NestedGraphRecord>(new Projection<ChunkBlob, NestedGraphRecord>(DelegateBridge.facade.ExchangeFirmware), request);
        }

        /// <summary>
        /// NumberedRecord goes to ExchangeFrame142 here and to ExchangeFrame143 in the
        /// KeyedTextEntry wrapper that follows.
        /// </summary>
        public static FieldSetResult ConvertNumberedRecordToFieldSetResult(NumberedRecord request)
        {
            return BusyForm.CallWithWaitDialog<NumberedRecord, FieldSetResult>(new Projection<NumberedRecord, FieldSetResult>(DelegateBridge.facade.ExchangeFrame142), request);
        }

        public static KeyedTextEntry ConvertNumberedRecordToKeyedTextEntry(NumberedRecord request)
        {
            return BusyForm.CallWithWaitDialog<NumberedRecord, KeyedTextEntry>(new Projection<NumberedRecord, KeyedTextEntry>(DelegateBridge.facade.ExchangeFrame143), request);
        }

        /// <summary>
        /// NamedRecord is the reply here; NamedRecord2 is a separate type used only as the input of
        /// ConvertNamedRecord2ToSingleItemRecord.
        /// </summary>
        public static NamedRecord ConvertExportRecordToNamedRecord(ExportRecord request)
        {
            return BusyForm.CallWithWaitDialog<ExportRecord, NamedRecord>(new Projection<ExportRecord, NamedRecord>(DelegateBridge.facade.ExchangeExport144), request);
        }

        /// <summary>
        /// Binds ExchangeStatus145, not the unnumbered ExchangeStatus shared by three other
        /// wrappers.
        /// </summary>
        public static StatusQueryResponse ConvertFileRecordToStatusQueryResponse(FileRecord request)
        {
            return BusyForm.CallWithWaitDialog<FileRecord, StatusQueryResponse>(new Projection<FileRecord, StatusQueryResponse>(DelegateBridge.facade.ExchangeStatus145), request);
        }

        /// <summary>
        /// ConfigResponse and ConfigResponse2 are separate replies; ConfigResponse2 comes from
        /// ExchangeChannel178 for ChannelRequest.
        /// </summary>
        public static ConfigResponse ConvertSerializedChunkToConfigResponse(SerializedChunk request)
        {
            return BusyForm.CallWithWaitDialog<SerializedChunk, ConfigResponse>(new Projection<SerializedChunk, ConfigResponse>(DelegateBridge.facade.ExchangeConfig146), request);
        }

        /// <summary>
        /// PayloadRecord2 through PayloadRecord6 are separate input types; only PayloadRecord4,
        /// with six wrappers, and PayloadRecord5, with two, have more than one.
        /// </summary>
        public static RecordTable ConvertPayloadRecord3ToRecordTable(PayloadRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord3, RecordTable>(new Projection<PayloadRecord3, RecordTable>(DelegateBridge.facade.ExchangeProbe147), request);
        }

        /// <summary>
        /// BinaryBlobItem pairs ExchangeScan148 for ReferenceRecord4 with ExchangeScan149 for
        /// KeyedTextEntry; the unnumbered ExchangeScan is a third member, used for TimedRecord.
        /// </summary>
        public static ReferenceRecord4 ConvertBinaryBlobItemToReferenceRecord4(BinaryBlobItem request)
        {
            return BusyForm.CallWithWaitDialog<BinaryBlobItem, ReferenceRecord4>(new Projection<BinaryBlobItem, ReferenceRecord4>(DelegateBridge.facade.ExchangeScan148), request);
        }

        public static KeyedTextEntry ConvertBinaryBlobItemToKeyedTextEntry(BinaryBlobItem request)
        {
            return BusyForm.CallWithWaitDialog<BinaryBlobItem, KeyedTextEntry>(new Projection<BinaryBlobItem, KeyedTextEntry>(DelegateBridge.facade.ExchangeScan149), request);
        }

        /// <summary>
        /// SingleItemEntry here differs from SingleItemRecord, which SendRequest45 returns for
        /// NamedRecord2.
        /// </summary>
        public static SingleItemEntry ConvertReadRequestToSingleItemEntry(ReadRequest request)
        {
            return BusyForm.CallWithWaitDialog<ReadRequest, SingleItemEntry>(new Projection<ReadRequest, SingleItemEntry>(DelegateBridge.facade.ExchangeRead150), request);
        }

        /// <summary>
        /// Binds ExchangeWrite151; IdentityInsertRequest has no other wrapper in this class.
        /// </summary>
        public static WriteResponse ConvertIdentityInsertRequestToWriteResponse(IdentityInsertRequest request)
        {
            return BusyForm.CallWithWaitDialog<IdentityInsertRequest, WriteResponse>(new Projection<IdentityInsertRequest, WriteResponse>(DelegateBridge.facade.ExchangeWrite151), request);
        }

        /// <summary>
        /// ListRequest, ListRequest2, ListRequest3 and ListRequest4 are four separate types, bound
        /// to ExchangeList152, SendListRequest, SendSegmentationRequest, and ExchangeList or
        /// ExchangeItem.
        /// </summary>
        public static ValueEntry ConvertListRequestToValueEntry(ListRequest request)
        {
            return BusyForm.CallWithWaitDialog<ListRequest, ValueEntry>(new Projection<ListRequest, ValueEntry>(DelegateBridge.facade.ExchangeList152), request);
        }

        /// <summary>
        /// ExchangeReset153 is separate from the unnumbered ExchangeReset used by the SavedRecord
        /// and FlaggedRecord wrappers.
        /// </summary>
        public static ViewSchema ConvertByteBlobRecordToViewSchema(ByteBlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<ByteBlobRecord, ViewSchema>(new Projection<ByteBlobRecord, ViewSchema>(DelegateBridge.facade.ExchangeReset153), request);
        }

        /// <summary>
        /// ExchangeConfig is resolved here against IndexedChunkBlob and ExtendedRecord4, not the
        /// Chunk and DetailResponse used by ConvertChunkToDetailResponse.
        /// </summary>
        public static ExtendedRecord4 ConvertIndexedChunkBlobToExtendedRecord4(IndexedChunkBlob request)
        {
            return BusyForm.CallWithWaitDialog<IndexedChunkBlob, ExtendedRecord4>(new Projection<IndexedChunkBlob, ExtendedRecord4>(DelegateBridge.facade.ExchangeConfig), request);
        }

        /// <summary>
        /// Mirrors the Chunk pair: the same two member names, ExchangeConfig and ExchangeStatus,
        /// resolved here for IndexedChunkBlob.
        /// </summary>
        public static KeyedTextEntry ConvertIndexedChunkBlobToKeyedTextEntry(IndexedChunkBlob request)
        {
            return BusyForm.CallWithWaitDialog<IndexedChunkBlob, KeyedTextEntry>(new Projection<IndexedChunkBlob, KeyedTextEntry>(DelegateBridge.facade.ExchangeStatus), request);
        }

        /// <summary>
        /// The reply type PayloadRecord is not an input anywhere in this class; ExchangeLog is a
        /// different member from ExchangeLogRequest.
        /// </summary>
        public static PayloadRecord ConvertLogRequestToPayloadRecord(LogRequest request)
        {
            return BusyForm.CallWithWaitDialog<LogRequest, PayloadRecord>(new Projection<LogRequest, PayloadRecord>(DelegateBridge.facade.ExchangeLog), request);
        }

        /// <summary>
        /// Second binding of ExchangeFirmware; ConvertChunkBlobToNestedGraphRecord holds the other.
        /// </summary>
        public static AmountRecord2 ConvertExtendedRecord5ToAmountRecord2(ExtendedRecord5 request)
        {
            return BusyForm.CallWithWaitDialog<ExtendedRecord5, AmountRecord2>(new Projection<ExtendedRecord5, AmountRecord2>(DelegateBridge.facade.ExchangeFirmware), request);
        }

        /// <summary>
        /// IndexedPayload2 has only this wrapper, while IndexedPayload has two on
        /// ExchangeCommand190 and ExchangeCommand191.
        /// </summary>
        public static CalibrationResponse ConvertIndexedPayload2ToCalibrationResponse(IndexedPayload2 request)
        {
            return BusyForm.CallWithWaitDialog<IndexedPayload2, CalibrationResponse>(new Projection<IndexedPayload2, CalibrationResponse>(DelegateBridge.facade.ExchangeCalibration), request);
        }

        /// <summary>
        /// DataResponse2 is separate from DataResponse, which ConvertFileChunkRequestToDataResponse
        /// gets from SendRequestCode2.
        /// </summary>
        public static DataResponse2 ConvertBinaryBlob2ToDataResponse2(BinaryBlob2 request)
        {
            return BusyForm.CallWithWaitDialog<BinaryBlob2, DataResponse2>(new Projection<BinaryBlob2, DataResponse2>(DelegateBridge.facade.ExchangeBinaryBlob), request);
        }

        /// <summary>
        /// ControlRequest feeds ExchangeControl here and ExchangeControlStatus below;
        /// ExchangeControlRequest is another member, bound for BalanceRequest.
        /// </summary>
        public static AltValueRecord ConvertControlRequestToAltValueRecord(ControlRequest request)
        {
            return BusyForm.CallWithWaitDialog<ControlRequest, AltValueRecord>(new Projection<ControlRequest, AltValueRecord>(DelegateBridge.facade.ExchangeControl), request);
        }

        public static KeyedTextEntry ConvertControlRequestToKeyedTextEntry(ControlRequest request)
        {
            return BusyForm.CallWithWaitDialog<ControlRequest, KeyedTextEntry>(new Projection<ControlRequest, KeyedTextEntry>(DelegateBridge.facade.ExchangeControlStatus), request);
        }

        /// <summary>
        /// The unnumbered ExchangeScan bound here is not ExchangeScan148 or ExchangeScan149.
        /// </summary>
        public static TemplateResponse ConvertTimedRecordToTemplateResponse(TimedRecord request)
        {
            return BusyForm.CallWithWaitDialog<TimedRecord, TemplateResponse>(new Projection<TimedRecord, TemplateResponse>(DelegateBridge.facade.ExchangeScan), request);
        }

        /// <summary>
        /// ExchangeTransfer, ExchangeTransferGroup, ExchangeTransferRequest and SendTransferRequest
        /// are four separate members, bound for InsertRequest, TransferRequest2, TransferRequest
        /// and TransferRequest3.
        /// </summary>
        public static ObjectRecord2 ConvertInsertRequestToObjectRecord2(InsertRequest request)
        {
            return BusyForm.CallWithWaitDialog<InsertRequest, ObjectRecord2>(new Projection<InsertRequest, ObjectRecord2>(DelegateBridge.facade.ExchangeTransfer), request);
        }

        /// <summary>
        /// ExchangeReset is bound again for FlaggedRecord returning KeyedTextEntry; each binding
        /// resolves by its own delegate types.
        /// </summary>
        public static AttachmentLink ConvertSavedRecordToAttachmentLink(SavedRecord request)
        {
            return BusyForm.CallWithWaitDialog<SavedRecord, AttachmentLink>(new Projection<SavedRecord, AttachmentLink>(DelegateBridge.facade.ExchangeReset), request);
        }

        /// <summary>
        /// From Exchange165 to Exchange175 the facade members carry only a number, so the
        /// Projection type arguments here are the only place in this class showing what each takes
        /// and returns.
        /// </summary>
        public static ItemSource ConvertRecordListRequestToItemSource(RecordListRequest request)
        {
            return BusyForm.CallWithWaitDialog<RecordListRequest, ItemSource>(new Projection<RecordListRequest, ItemSource>(DelegateBridge.facade.Exchange165), request);
        }

        /// <summary>
        /// RecordIdRequest goes to Exchange166 here and Exchange167 in the KeyedTextEntry wrapper
        /// that follows.
        /// </summary>
        public static SingleResult ConvertRecordIdRequestToSingleResult(RecordIdRequest request)
        {
            return BusyForm.CallWithWaitDialog<RecordIdRequest, SingleResult>(new Projection<RecordIdRequest, SingleResult>(DelegateBridge.facade.Exchange166), request);
        }

        public static KeyedTextEntry ConvertRecordIdRequestToKeyedTextEntry(RecordIdRequest request)
        {
            return BusyForm.CallWithWaitDialog<RecordIdRequest, KeyedTextEntry>(new Projection<RecordIdRequest, KeyedTextEntry>(DelegateBridge.facade.Exchange167), request);
        }

        /// <summary>
        /// This reply type is used under its short name exactly as the facade declares it. The type
        /// parameter here must match that declaration.
        /// </summary>
        public static ModifyResult ConvertModifyRequestToResult(ModifyRequest request)
        {
            // ModifyResult also comes back from ConvertRecordEntry3ToModifyResult through
            // ExchangeCode114.
            return BusyForm.CallWithWaitDialog<ModifyRequest, ModifyResult>(new Projection<ModifyRequest, ModifyResult>(DelegateBridge.facade.Exchange168), request);
        }

        /// <summary>
        /// Binds Exchange169; ReferenceEntry2 differs from ReferenceEntry, which SendRequestCode9
        /// returns.
        /// </summary>
        public static ReferenceEntry2 ConvertAddRequest2ToReferenceEntry2(AddRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<AddRequest2, ReferenceEntry2>(new Projection<AddRequest2, ReferenceEntry2>(DelegateBridge.facade.Exchange169), request);
        }

        /// <summary>
        /// This reply type is used under its short name exactly as the facade declares it.
        /// </summary>
        public static AttachmentDeleteResult ConvertRemoveRequestToResult(RemoveRequest request)
        {
            // AttachmentDeleteResult is separate from DeleteResult, which SendRequest44 returns
            // for CodePacket.
            return BusyForm.CallWithWaitDialog<RemoveRequest, AttachmentDeleteResult>(new Projection<RemoveRequest, AttachmentDeleteResult>(DelegateBridge.facade.Exchange170), request);
        }

        /// <summary>
        /// Binds Exchange171; RangeMessage has no other wrapper here.
        /// </summary>
        public static TreeNode5 ConvertRangeMessageToTreeNode5(RangeMessage request)
        {
            return BusyForm.CallWithWaitDialog<RangeMessage, TreeNode5>(new Projection<RangeMessage, TreeNode5>(DelegateBridge.facade.Exchange171), request);
        }

        /// <summary>
        /// VersionedBlobRecord and VersionedBlobRecord2 are distinct; VersionedBlobRecord2 goes to
        /// ExchangeCommand188 for a SourceNode.
        /// </summary>
        public static ContractorInfoResult ConvertVersionedBlobRecordToContractorInfoResult(VersionedBlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<VersionedBlobRecord, ContractorInfoResult>(new Projection<VersionedBlobRecord, ContractorInfoResult>(DelegateBridge.facade.Exchange172), request);
        }

        public static KeyedTextEntry ConvertVersionedBlobRecordToKeyedTextEntry(VersionedBlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<VersionedBlobRecord, KeyedTextEntry>(new Projection<VersionedBlobRecord, KeyedTextEntry>(DelegateBridge.facade.Exchange173), request);
        }

        /// <summary>
        /// This reply type is used under its short name exactly as the facade declares it.
        /// </summary>
        public static EditApplyResult ConvertNullableLabelRecordToResult(NullableLabelRecord request)
        {
            // Binds Exchange174; NullableLabelRecord has no other wrapper in this class.
            return BusyForm.CallWithWaitDialog<NullableLabelRecord, EditApplyResult>(new Projection<NullableLabelRecord, EditApplyResult>(DelegateBridge.facade.Exchange174), request);
        }

        /// <summary>
        /// This reply type is used under its short name exactly as the facade declares it.
        /// </summary>
        public static CheckOutResult ConvertCreateRequest2ToResult(CreateRequest2 request)
        {
            // CheckOutResult is also produced by ConvertCounterRecordToCheckOutResult through
            // SendRequest41.
            return BusyForm.CallWithWaitDialog<CreateRequest2, CheckOutResult>(new Projection<CreateRequest2, CheckOutResult>(DelegateBridge.facade.Exchange175), request);
        }

        /// <summary>
        /// Binds ExchangeStatus176, distinct from the unnumbered ExchangeStatus and from
        /// ExchangeStatus122 and ExchangeStatus145.
        /// </summary>
        public static AttachmentRecord ConvertDestroyRequestToAttachmentRecord(DestroyRequest request)
        {
            return BusyForm.CallWithWaitDialog<DestroyRequest, AttachmentRecord>(new Projection<DestroyRequest, AttachmentRecord>(DelegateBridge.facade.ExchangeStatus176), request);
        }

        /// <summary>
        /// TableSchema2 and TableSchema are separate replies; TableSchema comes from
        /// ExchangeOpcode225 for BinaryPayloadPacket.
        /// </summary>
        public static TableSchema2 ConvertFlaggedAmountRecordToTableSchema2(FlaggedAmountRecord request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedAmountRecord, TableSchema2>(new Projection<FlaggedAmountRecord, TableSchema2>(DelegateBridge.facade.ExchangeDevice177), request);
        }

        /// <summary>
        /// ChannelRequest goes to ExchangeChannel178 here and to ExchangeConfig179 in the
        /// KeyedTextEntry wrapper below.
        /// </summary>
        public static ConfigResponse2 ConvertChannelRequestToConfigResponse2(ChannelRequest request)
        {
            return BusyForm.CallWithWaitDialog<ChannelRequest, ConfigResponse2>(new Projection<ChannelRequest, ConfigResponse2>(DelegateBridge.facade.ExchangeChannel178), request);
        }

        public static KeyedTextEntry ConvertChannelRequestToKeyedTextEntry(ChannelRequest request)
        {
            return BusyForm.CallWithWaitDialog<ChannelRequest, KeyedTextEntry>(new Projection<ChannelRequest, KeyedTextEntry>(DelegateBridge.facade.ExchangeConfig179), request);
        }

        /// <summary>
        /// Binds ExchangeAlert180; AlertData has no other wrapper here.
        /// </summary>
        public static ReferenceDefinition ConvertAlertDataToReferenceDefinition(AlertData request)
        {
            return BusyForm.CallWithWaitDialog<AlertData, ReferenceDefinition>(new Projection<AlertData, ReferenceDefinition>(DelegateBridge.facade.ExchangeAlert180), request);
        }

        /// <summary>
        /// ScheduledRecordPacket and ExtendedRecordPacket are distinct inputs, bound to
        /// ExchangePower181 and ExchangeCode120.
        /// </summary>
        public static RecordPacket ConvertScheduledRecordPacketToRecordPacket(ScheduledRecordPacket request)
        {
            return BusyForm.CallWithWaitDialog<ScheduledRecordPacket, RecordPacket>(new Projection<ScheduledRecordPacket, RecordPacket>(DelegateBridge.facade.ExchangePower181), request);
        }

        /// <summary>
        /// Binds ExchangeNetwork182 for IndexedBlob2; OwnerRecord is returned by no other wrapper.
        /// </summary>
        public static OwnerRecord ConvertIndexedBlob2ToOwnerRecord(IndexedBlob2 request)
        {
            return BusyForm.CallWithWaitDialog<IndexedBlob2, OwnerRecord>(new Projection<IndexedBlob2, OwnerRecord>(DelegateBridge.facade.ExchangeNetwork182), request);
        }

        /// <summary>
        /// Binds ExchangeDiagnostic183; DiagnosticReply is separate from DiagnosticsCommand, an
        /// input elsewhere.
        /// </summary>
        public static DiagnosticReply ConvertPriorityMessageToDiagnosticReply(PriorityMessage request)
        {
            return BusyForm.CallWithWaitDialog<PriorityMessage, DiagnosticReply>(new Projection<PriorityMessage, DiagnosticReply>(DelegateBridge.facade.ExchangeDiagnostic183), request);
        }

        /// <summary>
        /// BinaryRecord2 goes to ExchangeConfig184 here and to ExchangeConfigReply185 in the
        /// KeyedTextEntry wrapper below.
        /// </summary>
        public static ValueRecord3 ConvertBinaryRecord2ToValueRecord3(BinaryRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<BinaryRecord2, ValueRecord3>(new Projection<BinaryRecord2, ValueRecord3>(DelegateBridge.facade.ExchangeConfig184), request);
        }

        public static KeyedTextEntry ConvertBinaryRecord2ToKeyedTextEntry(BinaryRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<BinaryRecord2, KeyedTextEntry>(new Projection<BinaryRecord2, KeyedTextEntry>(DelegateBridge.facade.ExchangeConfigReply185), request);
        }

        /// <summary>
        /// Binds ExchangeBinding186; BindingEntry is returned by no other wrapper.
        /// </summary>
        public static BindingEntry ConvertOptionalRecordToBindingEntry(OptionalRecord request)
        {
            return BusyForm.CallWithWaitDialog<OptionalRecord, BindingEntry>(new Projection<OptionalRecord, BindingEntry>(DelegateBridge.facade.ExchangeBinding186), request);
        }

        /// <summary>
        /// This wrapper and the ten after it each bind one of ExchangeCommand187 through
        /// ExchangeCommand197, in order.
        /// </summary>
        public static ReferenceRecord3 ConvertPackedRecordToReferenceRecord3(PackedRecord request)
        {
            return BusyForm.CallWithWaitDialog<PackedRecord, ReferenceRecord3>(new Projection<PackedRecord, ReferenceRecord3>(DelegateBridge.facade.ExchangeCommand187), request);
        }

        /// <summary>
        /// Binds ExchangeCommand188 for VersionedBlobRecord2.
        /// </summary>
        public static SourceNode ConvertVersionedBlobRecord2ToSourceNode(VersionedBlobRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<VersionedBlobRecord2, SourceNode>(new Projection<VersionedBlobRecord2, SourceNode>(DelegateBridge.facade.ExchangeCommand188), request);
        }

        /// <summary>
        /// TableDefinition5 comes from ExchangeCommand189; the other TableDefinition types come
        /// from different members.
        /// </summary>
        public static TableDefinition5 ConvertLimitedRecordToTableDefinition5(LimitedRecord request)
        {
            return BusyForm.CallWithWaitDialog<LimitedRecord, TableDefinition5>(new Projection<LimitedRecord, TableDefinition5>(DelegateBridge.facade.ExchangeCommand189), request);
        }

        /// <summary>
        /// IndexedPayload goes to ExchangeCommand190 here and ExchangeCommand191 for KeyedTextEntry
        /// below.
        /// </summary>
        public static SessionResult ConvertIndexedPayloadToSessionResult(IndexedPayload request)
        {
            return BusyForm.CallWithWaitDialog<IndexedPayload, SessionResult>(new Projection<IndexedPayload, SessionResult>(DelegateBridge.facade.ExchangeCommand190), request);
        }

        public static KeyedTextEntry ConvertIndexedPayloadToKeyedTextEntry(IndexedPayload request)
        {
            return BusyForm.CallWithWaitDialog<IndexedPayload, KeyedTextEntry>(new Projection<IndexedPayload, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand191), request);
        }

        /// <summary>
        /// ObjectRecord and ObjectRecord2 are separate replies; ObjectRecord2 comes from
        /// ExchangeTransfer.
        /// </summary>
        public static ObjectRecord ConvertBatchKeyToObjectRecord(BatchKey request)
        {
            return BusyForm.CallWithWaitDialog<BatchKey, ObjectRecord>(new Projection<BatchKey, ObjectRecord>(DelegateBridge.facade.ExchangeCommand192), request);
        }

        /// <summary>
        /// DetailedRecord4 is an input here, while DetailedRecord is a reply of ExchangeQuery124;
        /// DetailedRecord2 and DetailedRecord3 are inputs with one wrapper each.
        /// </summary>
        public static UpdateResult2 ConvertDetailedRecord4ToUpdateResult2(DetailedRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<DetailedRecord4, UpdateResult2>(new Projection<DetailedRecord4, UpdateResult2>(DelegateBridge.facade.ExchangeCommand193), request);
        }

        /// <summary>
        /// Binds ExchangeCommand194 for VersionedChunk.
        /// </summary>
        public static ValueTextRecord ConvertVersionedChunkToValueTextRecord(VersionedChunk request)
        {
            return BusyForm.CallWithWaitDialog<VersionedChunk, ValueTextRecord>(new Projection<VersionedChunk, ValueTextRecord>(DelegateBridge.facade.ExchangeCommand194), request);
        }

        /// <summary>
        /// Binds ExchangeCommand195 for SelectableRecord.
        /// </summary>
        public static LoadResult ConvertSelectableRecordToLoadResult(SelectableRecord request)
        {
            return BusyForm.CallWithWaitDialog<SelectableRecord, LoadResult>(new Projection<SelectableRecord, LoadResult>(DelegateBridge.facade.ExchangeCommand195), request);
        }

        /// <summary>
        /// OrdinalMessage goes to ExchangeCommand196 here and ExchangeCommand197 for KeyedTextEntry
        /// below.
        /// </summary>
        public static StreamResult ConvertOrdinalMessageToStreamResult(OrdinalMessage request)
        {
            return BusyForm.CallWithWaitDialog<OrdinalMessage, StreamResult>(new Projection<OrdinalMessage, StreamResult>(DelegateBridge.facade.ExchangeCommand196), request);
        }

        public static KeyedTextEntry ConvertOrdinalMessageToKeyedTextEntry(OrdinalMessage request)
        {
            return BusyForm.CallWithWaitDialog<OrdinalMessage, KeyedTextEntry>(new Projection<OrdinalMessage, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand197), request);
        }

        /// <summary>
        /// Here the bound members switch to a Send prefix, SendAckRequest through SendStateRequest,
        /// then SendRequest209 to SendRequest219.
        /// </summary>
        public static ValueReference ConvertModelPacketToValueReference(ModelPacket request)
        {
            return BusyForm.CallWithWaitDialog<ModelPacket, ValueReference>(new Projection<ModelPacket, ValueReference>(DelegateBridge.facade.SendAckRequest), request);
        }

        /// <summary>
        /// Binds SendQueryRequest, not ExchangeQuery or ExchangeQuery124.
        /// </summary>
        public static QueryReply ConvertNamedBlobEntryToQueryReply(NamedBlobEntry request)
        {
            return BusyForm.CallWithWaitDialog<NamedBlobEntry, QueryReply>(new Projection<NamedBlobEntry, QueryReply>(DelegateBridge.facade.SendQueryRequest), request);
        }

        /// <summary>
        /// Binds SendListRequest for ListRequest2.
        /// </summary>
        public static ItemResponse ConvertListRequest2ToItemResponse(ListRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<ListRequest2, ItemResponse>(new Projection<ListRequest2, ItemResponse>(DelegateBridge.facade.SendListRequest), request);
        }

        /// <summary>
        /// FlaggedRecord2 has a second wrapper with identical types,
        /// ConvertFlaggedRecord2ToTableDefinitionAlt, which binds ExchangeCommand67; only the
        /// method name tells them apart.
        /// </summary>
        public static TableDefinition ConvertFlaggedRecord2ToTableDefinition(FlaggedRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedRecord2, TableDefinition>(new Projection<FlaggedRecord2, TableDefinition>(DelegateBridge.facade.SendItemRequest), request);
        }

        /// <summary>
        /// SequencedRecord goes to SendRecordRequest here and SendRecordSummaryRequest for
        /// KeyedTextEntry below.
        /// </summary>
        public static ComplexResult ConvertSequencedRecordToComplexResult(SequencedRecord request)
        {
            return BusyForm.CallWithWaitDialog<SequencedRecord, ComplexResult>(new Projection<SequencedRecord, ComplexResult>(DelegateBridge.facade.SendRecordRequest), request);
        }

        public static KeyedTextEntry ConvertSequencedRecordToKeyedTextEntry(SequencedRecord request)
        {
            return BusyForm.CallWithWaitDialog<SequencedRecord, KeyedTextEntry>(new Projection<SequencedRecord, KeyedTextEntry>(DelegateBridge.facade.SendRecordSummaryRequest), request);
        }

        /// <summary>
        /// Binds SendTransferRequest for TransferRequest3.
        /// </summary>
        public static StatusResult ConvertTransferRequest3ToStatusResult(TransferRequest3 request)
        {
            return BusyForm.CallWithWaitDialog<TransferRequest3, StatusResult>(new Projection<TransferRequest3, StatusResult>(DelegateBridge.facade.SendTransferRequest), request);
        }

        /// <summary>
        /// ConfigRequest, ConfigRequest2, ConfigRequest3 and ConfigRequest4 are four separate
        /// inputs; ConfigRequest4 alone has three wrappers.
        /// </summary>
        public static TargetedMessage ConvertConfigRequest2ToTargetedMessage(ConfigRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<ConfigRequest2, TargetedMessage>(new Projection<ConfigRequest2, TargetedMessage>(DelegateBridge.facade.SendConfigRequest), request);
        }

        /// <summary>
        /// Binds SendSyncRequest, distinct from ExchangeSync, ExchangeSync129 and
        /// ExchangeSyncRequest.
        /// </summary>
        public static TargetNode ConvertChunkRecordToTargetNode(ChunkRecord request)
        {
            return BusyForm.CallWithWaitDialog<ChunkRecord, TargetNode>(new Projection<ChunkRecord, TargetNode>(DelegateBridge.facade.SendSyncRequest), request);
        }

        /// <summary>
        /// SendControlRequest is distinct from ExchangeControl, ExchangeControlStatus and
        /// ExchangeControlRequest.
        /// </summary>
        public static ControlReply ConvertBaseMessageToControlReply(BaseMessage request)
        {
            return BusyForm.CallWithWaitDialog<BaseMessage, ControlReply>(new Projection<BaseMessage, ControlReply>(DelegateBridge.facade.SendControlRequest), request);
        }

        /// <summary>
        /// ConfigRequest goes to SendStateRequest here and SendRequest209 for KeyedTextEntry below.
        /// </summary>
        public static DetailedEntry ConvertConfigRequestToDetailedEntry(ConfigRequest request)
        {
            return BusyForm.CallWithWaitDialog<ConfigRequest, DetailedEntry>(new Projection<ConfigRequest, DetailedEntry>(DelegateBridge.facade.SendStateRequest), request);
        }

        public static KeyedTextEntry ConvertConfigRequestToKeyedTextEntry(ConfigRequest request)
        {
            return BusyForm.CallWithWaitDialog<ConfigRequest, KeyedTextEntry>(new Projection<ConfigRequest, KeyedTextEntry>(DelegateBridge.facade.SendRequest209), request);
        }

        /// <summary>
        /// ContractorResult here differs from ContractorInfoResult, which Exchange172 returns.
        /// </summary>
        public static ContractorResult ConvertConditionalUpdateRequestToContractorResult(ConditionalUpdateRequest request)
        {
            return BusyForm.CallWithWaitDialog<ConditionalUpdateRequest, ContractorResult>(new Projection<ConditionalUpdateRequest, ContractorResult>(DelegateBridge.facade.SendRequest210), request);
        }

        /// <summary>
        /// InfoResult differs from InfoResponse, which SendRequestCode3 returns for IndexedRecord2.
        /// </summary>
        public static InfoResult ConvertInsertKeyRequestToInfoResult(InsertKeyRequest request)
        {
            return BusyForm.CallWithWaitDialog<InsertKeyRequest, InfoResult>(new Projection<InsertKeyRequest, InfoResult>(DelegateBridge.facade.SendRequest211), request);
        }

        /// <summary>
        /// OffsetRecord and OffsetRecord2 are separate; OffsetRecord2 goes to SendRequest50 for an
        /// EntryCollection.
        /// </summary>
        public static MemoLink ConvertOffsetRecordToMemoLink(OffsetRecord request)
        {
            return BusyForm.CallWithWaitDialog<OffsetRecord, MemoLink>(new Projection<OffsetRecord, MemoLink>(DelegateBridge.facade.SendRequest212), request);
        }

        /// <summary>
        /// Binds SendRequest213; SchemaTable is returned by no other wrapper.
        /// </summary>
        public static SchemaTable ConvertBytePayloadToSchemaTable(BytePayload request)
        {
            return BusyForm.CallWithWaitDialog<BytePayload, SchemaTable>(new Projection<BytePayload, SchemaTable>(DelegateBridge.facade.SendRequest213), request);
        }

        /// <summary>
        /// SequencedMessage pairs SendRequest214 here with SendRequest215 for KeyedTextEntry;
        /// SequencedMessage2 is a separate type bound to SendRequestCode9.
        /// </summary>
        public static ConfigNode ConvertSequencedMessageToConfigNode(SequencedMessage request)
        {
            return BusyForm.CallWithWaitDialog<SequencedMessage, ConfigNode>(new Projection<SequencedMessage, ConfigNode>(DelegateBridge.facade.SendRequest214), request);
        }

        public static KeyedTextEntry ConvertSequencedMessageToKeyedTextEntry(SequencedMessage request)
        {
            return BusyForm.CallWithWaitDialog<SequencedMessage, KeyedTextEntry>(new Projection<SequencedMessage, KeyedTextEntry>(DelegateBridge.facade.SendRequest215), request);
        }

        /// <summary>
        /// Binds SendRequest216 for StoredRecord.
        /// </summary>
        public static ProfileResult ConvertStoredRecordToProfileResult(StoredRecord request)
        {
            return BusyForm.CallWithWaitDialog<StoredRecord, ProfileResult>(new Projection<StoredRecord, ProfileResult>(DelegateBridge.facade.SendRequest216), request);
        }

        /// <summary>
        /// Binds SendRequest217 for LabelledRecord.
        /// </summary>
        public static EventResult ConvertLabelledRecordToEventResult(LabelledRecord request)
        {
            return BusyForm.CallWithWaitDialog<LabelledRecord, EventResult>(new Projection<LabelledRecord, EventResult>(DelegateBridge.facade.SendRequest217), request);
        }

        /// <summary>
        /// Binds SendRequest218 for SizedChunkBlob.
        /// </summary>
        public static ContentNode ConvertSizedChunkBlobToContentNode(SizedChunkBlob request)
        {
            return BusyForm.CallWithWaitDialog<SizedChunkBlob, ContentNode>(new Projection<SizedChunkBlob, ContentNode>(DelegateBridge.facade.SendRequest218), request);
        }

        /// <summary>
        /// Binds SendRequest219, the last of the SendRequest209 to SendRequest219 run.
        /// </summary>
        public static PageNode ConvertValueBlobToPageNode(ValueBlob request)
        {
            return BusyForm.CallWithWaitDialog<ValueBlob, PageNode>(new Projection<ValueBlob, PageNode>(DelegateBridge.facade.SendRequest219), request);
        }

        /// <summary>
        /// This wrapper and the ten after it bind ExchangeOpcode220 through ExchangeOpcode230 in
        /// order.
        /// </summary>
        public static ParameterItem ConvertIndexedBlobToParameterItem(IndexedBlob request)
        {
            return BusyForm.CallWithWaitDialog<IndexedBlob, ParameterItem>(new Projection<IndexedBlob, ParameterItem>(DelegateBridge.facade.ExchangeOpcode220), request);
        }

        public static KeyedTextEntry ConvertIndexedBlobToKeyedTextEntry(IndexedBlob request)
        {
            return BusyForm.CallWithWaitDialog<IndexedBlob, KeyedTextEntry>(new Projection<IndexedBlob, KeyedTextEntry>(DelegateBridge.facade.ExchangeOpcode221), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode222 for CountedNamedMessage.
        /// </summary>
        public static ObjectRefRecord ConvertCountedNamedMessageToObjectRefRecord(CountedNamedMessage request)
        {
            return BusyForm.CallWithWaitDialog<CountedNamedMessage, ObjectRefRecord>(new Projection<CountedNamedMessage, ObjectRefRecord>(DelegateBridge.facade.ExchangeOpcode222), request);
        }

        /// <summary>
        /// ReferenceRecord, ReferenceRecord2, ReferenceRecord3 and ReferenceRecord4 are four
        /// separate replies, from ExchangeOpcode223, ExchangeList127, ExchangeCommand187 and
        /// ExchangeScan148.
        /// </summary>
        public static ReferenceRecord ConvertNamedAmountRecordToReferenceRecord(NamedAmountRecord request)
        {
            return BusyForm.CallWithWaitDialog<NamedAmountRecord, ReferenceRecord>(new Projection<NamedAmountRecord, ReferenceRecord>(DelegateBridge.facade.ExchangeOpcode223), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode224 for TaggedBlob.
        /// </summary>
        public static SensorReport ConvertTaggedBlobToSensorReport(TaggedBlob request)
        {
            return BusyForm.CallWithWaitDialog<TaggedBlob, SensorReport>(new Projection<TaggedBlob, SensorReport>(DelegateBridge.facade.ExchangeOpcode224), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode225 for BinaryPayloadPacket.
        /// </summary>
        public static TableSchema ConvertBinaryPayloadPacketToTableSchema(BinaryPayloadPacket request)
        {
            return BusyForm.CallWithWaitDialog<BinaryPayloadPacket, TableSchema>(new Projection<BinaryPayloadPacket, TableSchema>(DelegateBridge.facade.ExchangeOpcode225), request);
        }

        /// <summary>
        /// VersionedRecord has three wrappers: ExchangeOpcode226 here and ExchangeOutgoingRequest
        /// both return ExtendedRecord, and ExchangeOpcode227 returns KeyedTextEntry.
        /// </summary>
        public static ExtendedRecord ConvertVersionedRecordToExtendedRecord(VersionedRecord request)
        {
            return BusyForm.CallWithWaitDialog<VersionedRecord, ExtendedRecord>(new Projection<VersionedRecord, ExtendedRecord>(DelegateBridge.facade.ExchangeOpcode226), request);
        }

        public static KeyedTextEntry ConvertVersionedRecordToKeyedTextEntry(VersionedRecord request)
        {
            return BusyForm.CallWithWaitDialog<VersionedRecord, KeyedTextEntry>(new Projection<VersionedRecord, KeyedTextEntry>(DelegateBridge.facade.ExchangeOpcode227), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode228 for ExtendedPayload.
        /// </summary>
        public static HolderNode ConvertExtendedPayloadToHolderNode(ExtendedPayload request)
        {
            return BusyForm.CallWithWaitDialog<ExtendedPayload, HolderNode>(new Projection<ExtendedPayload, HolderNode>(DelegateBridge.facade.ExchangeOpcode228), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode229 for DetailedRecord3.
        /// </summary>
        public static RefItem ConvertDetailedRecord3ToRefItem(DetailedRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<DetailedRecord3, RefItem>(new Projection<DetailedRecord3, RefItem>(DelegateBridge.facade.ExchangeOpcode229), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode230, the last of that run.
        /// </summary>
        public static TextRefRecord ConvertDiagnosticsCommandToTextRefRecord(DiagnosticsCommand request)
        {
            return BusyForm.CallWithWaitDialog<DiagnosticsCommand, TextRefRecord>(new Projection<DiagnosticsCommand, TextRefRecord>(DelegateBridge.facade.ExchangeOpcode230), request);
        }

        /// <summary>
        /// Several facade members from here are named after their input and reply types; the
        /// Projection type arguments must still agree with what the facade declares, whatever the
        /// member name says.
        /// </summary>
        public static TableResult ConvertOutboundRequestToTableResult(OutboundRequest request)
        {
            return BusyForm.CallWithWaitDialog<OutboundRequest, TableResult>(new Projection<OutboundRequest, TableResult>(DelegateBridge.facade.ExchangeOutboundRequestToTableResult), request);
        }

        /// <summary>
        /// BinaryPayload goes to ExchangeBinaryPayloadToRecordEntry here and
        /// ExchangeBinaryPayloadToKeyedTextEntry below.
        /// </summary>
        public static RecordEntry ConvertBinaryPayloadToRecordEntry(BinaryPayload request)
        {
            return BusyForm.CallWithWaitDialog<BinaryPayload, RecordEntry>(new Projection<BinaryPayload, RecordEntry>(DelegateBridge.facade.ExchangeBinaryPayloadToRecordEntry), request);
        }

        public static KeyedTextEntry ConvertBinaryPayloadToKeyedTextEntry(BinaryPayload request)
        {
            return BusyForm.CallWithWaitDialog<BinaryPayload, KeyedTextEntry>(new Projection<BinaryPayload, KeyedTextEntry>(DelegateBridge.facade.ExchangeBinaryPayloadToKeyedTextEntry), request);
        }

        /// <summary>
        /// IndexedRecord, IndexedRecord2, IndexedRecord4 and IndexedRecord5 each appear as inputs;
        /// only IndexedRecord4 has two wrappers.
        /// </summary>
        public static SerializedDetailRecord ConvertIndexedRecord5ToSerializedDetailRecord(IndexedRecord5 request)
        {
            return BusyForm.CallWithWaitDialog<IndexedRecord5, SerializedDetailRecord>(new Projection<IndexedRecord5, SerializedDetailRecord>(DelegateBridge.facade.ExchangeIndexedRecord5ToSerializedDetailRecord), request);
        }

        /// <summary>
        /// Binds ExchangeTransferGroup for TransferRequest2.
        /// </summary>
        public static GroupRefNode ConvertTransferRequest2ToGroupRefNode(TransferRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<TransferRequest2, GroupRefNode>(new Projection<TransferRequest2, GroupRefNode>(DelegateBridge.facade.ExchangeTransferGroup), request);
        }

        /// <summary>
        /// CountedRecord and CountedRecord2 are distinct; CountedRecord2 goes to ExchangeCommand15.
        /// </summary>
        public static OwnedLabelMessage ConvertCountedRecordToOwnedLabelMessage(CountedRecord request)
        {
            return BusyForm.CallWithWaitDialog<CountedRecord, OwnedLabelMessage>(new Projection<CountedRecord, OwnedLabelMessage>(DelegateBridge.facade.ExchangeCountedRecordToOwnedLabelMessage), request);
        }

        /// <summary>
        /// Binds ExchangeLedgerRequestToCompositeTypeDefinition; LedgerRequest has no other
        /// wrapper.
        /// </summary>
        public static CompositeTypeDefinition ConvertLedgerRequestToCompositeTypeDefinition(LedgerRequest request)
        {
            return BusyForm.CallWithWaitDialog<LedgerRequest, CompositeTypeDefinition>(new Projection<LedgerRequest, CompositeTypeDefinition>(DelegateBridge.facade.ExchangeLedgerRequestToCompositeTypeDefinition), request);
        }

        /// <summary>
        /// BalanceRequest has three wrappers; this one and ConvertBalanceRequestToDetailRecord4Alt
        /// share types but bind ExchangeBalanceRequestToDetailRecord4 and ExchangeControlRequest.
        /// </summary>
        public static DetailRecord4 ConvertBalanceRequestToDetailRecord4(BalanceRequest request)
        {
            return BusyForm.CallWithWaitDialog<BalanceRequest, DetailRecord4>(new Projection<BalanceRequest, DetailRecord4>(DelegateBridge.facade.ExchangeBalanceRequestToDetailRecord4), request);
        }

        /// <summary>
        /// SendRequest48 is bound here, apart from the SendRequest23 to SendRequest61 run further
        /// down, where it would fall between SendRequest47 and SendRequest49.
        /// </summary>
        public static KeyedTextEntry ConvertBalanceRequestToKeyedTextEntry(BalanceRequest request)
        {
            return BusyForm.CallWithWaitDialog<BalanceRequest, KeyedTextEntry>(new Projection<BalanceRequest, KeyedTextEntry>(DelegateBridge.facade.SendRequest48), request);
        }

        /// <summary>
        /// Binds ExchangeTransferRequest for TransferRequest.
        /// </summary>
        public static SegmentItem ConvertTransferRequestToSegmentItem(TransferRequest request)
        {
            return BusyForm.CallWithWaitDialog<TransferRequest, SegmentItem>(new Projection<TransferRequest, SegmentItem>(DelegateBridge.facade.ExchangeTransferRequest), request);
        }

        /// <summary>
        /// Binds ExchangeHeartbeatRequest for DetailedRecord2.
        /// </summary>
        public static RecordLink ConvertDetailedRecord2ToRecordLink(DetailedRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<DetailedRecord2, RecordLink>(new Projection<DetailedRecord2, RecordLink>(DelegateBridge.facade.ExchangeHeartbeatRequest), request);
        }

        /// <summary>
        /// This wrapper and the next seven bind SendRequestCode3 through SendRequestCode10 in
        /// order; SendRequestCode0, 1 and 2 are bound later in the class.
        /// </summary>
        public static InfoResponse ConvertIndexedRecord2ToInfoResponse(IndexedRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<IndexedRecord2, InfoResponse>(new Projection<IndexedRecord2, InfoResponse>(DelegateBridge.facade.SendRequestCode3), request);
        }

        /// <summary>
        /// Binds SendRequestCode4 for BinaryPacket.
        /// </summary>
        public static HierarchyTable ConvertBinaryPacketToHierarchyTable(BinaryPacket request)
        {
            return BusyForm.CallWithWaitDialog<BinaryPacket, HierarchyTable>(new Projection<BinaryPacket, HierarchyTable>(DelegateBridge.facade.SendRequestCode4), request);
        }

        /// <summary>
        /// CountRecord2 pairs SendRequestCode5 here with SendRequestCode6 for KeyedTextEntry below.
        /// </summary>
        public static ScalarRecord ConvertCountRecord2ToScalarRecord(CountRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<CountRecord2, ScalarRecord>(new Projection<CountRecord2, ScalarRecord>(DelegateBridge.facade.SendRequestCode5), request);
        }

        public static KeyedTextEntry ConvertCountRecord2ToKeyedTextEntry(CountRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<CountRecord2, KeyedTextEntry>(new Projection<CountRecord2, KeyedTextEntry>(DelegateBridge.facade.SendRequestCode6), request);
        }

        /// <summary>
        /// Binds SendRequestCode7 for SerializableEntry.
        /// </summary>
        public static ResultValue ConvertSerializableEntryToResultValue(SerializableEntry request)
        {
            return BusyForm.CallWithWaitDialog<SerializableEntry, ResultValue>(new Projection<SerializableEntry, ResultValue>(DelegateBridge.facade.SendRequestCode7), request);
        }

        /// <summary>
        /// Binds SendRequestCode8 for OutgoingRequest8.
        /// </summary>
        public static GroupResponse ConvertOutgoingRequest8ToGroupResponse(OutgoingRequest8 request)
        {
            return BusyForm.CallWithWaitDialog<OutgoingRequest8, GroupResponse>(new Projection<OutgoingRequest8, GroupResponse>(DelegateBridge.facade.SendRequestCode8), request);
        }

        /// <summary>
        /// Binds SendRequestCode9 for SequencedMessage2.
        /// </summary>
        public static ReferenceEntry ConvertSequencedMessage2ToReferenceEntry(SequencedMessage2 request)
        {
            return BusyForm.CallWithWaitDialog<SequencedMessage2, ReferenceEntry>(new Projection<SequencedMessage2, ReferenceEntry>(DelegateBridge.facade.SendRequestCode9), request);
        }

        /// <summary>
        /// Binds SendRequestCode10; TableDefinition2 is returned by no other wrapper.
        /// </summary>
        public static TableDefinition2 ConvertEntryListRequestToTableDefinition2(EntryListRequest request)
        {
            return BusyForm.CallWithWaitDialog<EntryListRequest, TableDefinition2>(new Projection<EntryListRequest, TableDefinition2>(DelegateBridge.facade.SendRequestCode10), request);
        }

        /// <summary>
        /// ExchangeCommand11 to ExchangeCommand21 are bound in order from here, with GetConverter,
        /// the four Set methods and the SendRequestCode0 wrapper coming between ExchangeCommand15
        /// and ExchangeCommand16.
        /// </summary>
        public static TemplateRecord2 ConvertDeleteRequest2ToTemplateRecord2(DeleteRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<DeleteRequest2, TemplateRecord2>(new Projection<DeleteRequest2, TemplateRecord2>(DelegateBridge.facade.ExchangeCommand11), request);
        }

        public static KeyedTextEntry ConvertDeleteRequest2ToKeyedTextEntry(DeleteRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<DeleteRequest2, KeyedTextEntry>(new Projection<DeleteRequest2, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand12), request);
        }

        /// <summary>
        /// Binds ExchangeCommand13 for ExtendedRecord3.
        /// </summary>
        public static ItemValue ConvertExtendedRecord3ToItemValue(ExtendedRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<ExtendedRecord3, ItemValue>(new Projection<ExtendedRecord3, ItemValue>(DelegateBridge.facade.ExchangeCommand13), request);
        }

        /// <summary>
        /// Binds ExchangeCommand14 for ContactRecord.
        /// </summary>
        public static TypedValueField ConvertContactRecordToTypedValueField(ContactRecord request)
        {
            return BusyForm.CallWithWaitDialog<ContactRecord, TypedValueField>(new Projection<ContactRecord, TypedValueField>(DelegateBridge.facade.ExchangeCommand14), request);
        }

        /// <summary>
        /// Binds ExchangeCommand15 for CountedRecord2.
        /// </summary>
        public static LabeledSourceRecord ConvertCountedRecord2ToLabeledSourceRecord(CountedRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<CountedRecord2, LabeledSourceRecord>(new Projection<CountedRecord2, LabeledSourceRecord>(DelegateBridge.facade.ExchangeCommand15), request);
        }

        /// <summary>
        /// Returns the shared instance itself, not a copy. Anything a caller changes on it is seen
        /// by all later calls through this class.
        /// </summary>
        public static NetworkFacade GetConverter()
        {
            // The field is private and assigned only in the static constructor, so every caller
            // gets the same object; members called on it directly do not pass through
            // CallWithWaitDialog.
            return DelegateBridge.facade;
        }

        /// <summary>
        /// Forwards the address and port to the shared facade's Connect. Since the facade is
        /// shared, calling this again redirects every later request made through this class,
        /// including requests from other forms.
        /// </summary>
        public static void SetAddressPort(IPAddress address, ushort port)
        {
            // A ushort port already limits the value to 0 through 65535, so no range check is
            // needed here. The address is passed on as given; what happens when it is null depends
            // on Connect.
            DelegateBridge.facade.Connect(address, port);
        }

        /// <summary>
        /// Forwards the helper, the limit and the interval to the facade's Initialize. These
        /// settings apply to the single shared facade, so they should be in place before the first
        /// request is sent.
        /// </summary>
        public static void SetDelay(DbHelper helper, int limit, TimeSpan interval)
        {
            // The values pass straight through with no checks here. A zero or negative limit, or a
            // zero interval, reaches Initialize unchanged.
            DelegateBridge.facade.Initialize(helper, limit, interval);
        }

        /// <summary>
        /// Hands the two byte arrays to the shared facade in the order given. Swapping the
        /// arguments changes which array the facade treats as first. The arrays are passed by
        /// reference, so a caller that changes them afterwards may affect the facade.
        /// </summary>
        public static void SetKeyBytes(byte[] first, byte[] second)
        {
            // Nothing here copies or checks the arrays; null or empty arrays reach SendBytes as
            // given.
            DelegateBridge.facade.SendBytes(first, second);
        }

        /// <summary>
        /// Sets the option switch on the shared facade. It affects every later request from every
        /// caller, not only the next one.
        /// </summary>
        public static void SetFlag(bool value)
        {
            // DelegateBridge keeps no copy of the value, so the facade is the only holder of this
            // setting.
            DelegateBridge.facade.SetFlag(value);
        }

        /// <summary>
        /// BlobRecord is separate from BlobRecord2 to BlobRecord5, each of which has its own
        /// wrappers.
        /// </summary>
        public static ByteTripleItem ConvertBlobRecordToByteTripleItem(BlobRecord request)
        {
            return BusyForm.CallWithWaitDialog<BlobRecord, ByteTripleItem>(new Projection<BlobRecord, ByteTripleItem>(DelegateBridge.facade.SendRequestCode0), request);
        }

        /// <summary>
        /// Four of the five KeyedTextEntry wrappers from here to
        /// ConvertVersionedMessageToKeyedTextEntry have a partner further down taking the same
        /// input; StatusRequest has only this one.
        /// </summary>
        public static KeyedTextEntry ConvertStatusRequestToKeyedTextEntry(StatusRequest request)
        {
            return BusyForm.CallWithWaitDialog<StatusRequest, KeyedTextEntry>(new Projection<StatusRequest, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand16), request);
        }

        /// <summary>
        /// Partner wrapper is ConvertIndexedRecord4ToDataModel, which binds SendRequest24.
        /// </summary>
        public static KeyedTextEntry ConvertIndexedRecord4ToKeyedTextEntry(IndexedRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<IndexedRecord4, KeyedTextEntry>(new Projection<IndexedRecord4, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand17), request);
        }

        /// <summary>
        /// Partner wrapper is ConvertCounterRecordToCheckOutResult, which binds SendRequest41.
        /// </summary>
        public static KeyedTextEntry ConvertCounterRecordToKeyedTextEntry(CounterRecord request)
        {
            return BusyForm.CallWithWaitDialog<CounterRecord, KeyedTextEntry>(new Projection<CounterRecord, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand18), request);
        }

        /// <summary>
        /// Partner wrapper is ConvertPrioritizedRecord2ToRecordSnapshot, which binds SendRequest36.
        /// </summary>
        public static KeyedTextEntry ConvertPrioritizedRecord2ToKeyedTextEntry(PrioritizedRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<PrioritizedRecord2, KeyedTextEntry>(new Projection<PrioritizedRecord2, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand19), request);
        }

        /// <summary>
        /// Partner wrapper is ConvertVersionedMessageToGroupNode2, which binds SendRequest32.
        /// </summary>
        public static KeyedTextEntry ConvertVersionedMessageToKeyedTextEntry(VersionedMessage request)
        {
            return BusyForm.CallWithWaitDialog<VersionedMessage, KeyedTextEntry>(new Projection<VersionedMessage, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand20), request);
        }

        /// <summary>
        /// TaggedBlock is separate from TaggedBlob and TaggedBlob2; ExchangeCommand21 ends that
        /// run.
        /// </summary>
        public static PricedLineItemsMessage ConvertTaggedBlockToPricedLineItemsMessage(TaggedBlock request)
        {
            return BusyForm.CallWithWaitDialog<TaggedBlock, PricedLineItemsMessage>(new Projection<TaggedBlock, PricedLineItemsMessage>(DelegateBridge.facade.ExchangeCommand21), request);
        }

        /// <summary>
        /// Unlike every other method here, this one calls the facade directly and does not go
        /// through BusyForm.CallWithWaitDialog, so no wait dialog appears while it runs. Callers
        /// must not assume the UI is blocked or that progress is shown during this call. If you
        /// switch it to the wrapped form, its timing and threading may change for every caller.
        /// </summary>
        public static ScheduleState ConvertRawDataRecordToScheduleState(RawDataRecord request)
        {
            // The call is made directly on the caller's thread. Any exception from the facade
            // reaches the caller unchanged, with no dialog in between.
            return DelegateBridge.facade.SendRequest22(request);
        }

        /// <summary>
        /// PayloadRecord5 is also the input to ConvertPayloadRecord5ToTableRecord, which binds rbr. This method binds
        /// rhv and returns a different reply type.
        /// </summary>
        public static SerializedModel ConvertPayloadRecord5ToSerializedModel(PayloadRecord5 request)
        {
            // Binds SendRequest23, one after the SendRequest22 that
            // ConvertRawDataRecordToScheduleState calls directly; the other PayloadRecord5 wrapper
            // binds ExchangeCode111.
            return BusyForm.CallWithWaitDialog<PayloadRecord5, SerializedModel>(new Projection<PayloadRecord5, SerializedModel>(DelegateBridge.facade.SendRequest23), request);
        }

        /// <summary>
        /// IndexedRecord4 also feeds ConvertIndexedRecord4ToKeyedTextEntry, which binds rhp. This
        /// method binds rhw instead.
        /// </summary>
        public static DataModel ConvertIndexedRecord4ToDataModel(IndexedRecord4 request)
        {
            // DataModel is the reply of eight wrappers here, each with its own input or member;
            // this one binds SendRequest24, while ConvertIndexedRecord4ToKeyedTextEntry binds
            // ExchangeCommand17.
            return BusyForm.CallWithWaitDialog<IndexedRecord4, DataModel>(new Projection<IndexedRecord4, DataModel>(DelegateBridge.facade.SendRequest24), request);
        }

        /// <summary>
        /// SchemaDefinition3 is an input here, while SchemaDefinition and SchemaDefinition2 are
        /// replies of the PayloadRecord4 wrappers.
        /// </summary>
        public static FlaggedTextRecord ConvertSchemaDefinition3ToFlaggedTextRecord(SchemaDefinition3 request)
        {
            return BusyForm.CallWithWaitDialog<SchemaDefinition3, FlaggedTextRecord>(new Projection<SchemaDefinition3, FlaggedTextRecord>(DelegateBridge.facade.SendRequest25), request);
        }

        /// <summary>
        /// ConvertPrioritizedRecordToDataModelAlt has exactly these types but binds SendRequest38
        /// instead of SendRequest26.
        /// </summary>
        public static DataModel ConvertPrioritizedRecordToDataModel(PrioritizedRecord request)
        {
            return BusyForm.CallWithWaitDialog<PrioritizedRecord, DataModel>(new Projection<PrioritizedRecord, DataModel>(DelegateBridge.facade.SendRequest26), request);
        }

        /// <summary>
        /// Binds SendRequest27; the other two ConfigRequest4 wrappers return TableResult4 through
        /// SendRequest28 and SendRequest55.
        /// </summary>
        public static TableCell ConvertConfigRequest4ToTableCell(ConfigRequest4 request)
        {
            return BusyForm.CallWithWaitDialog<ConfigRequest4, TableCell>(new Projection<ConfigRequest4, TableCell>(DelegateBridge.facade.SendRequest27), request);
        }

        /// <summary>
        /// Three methods take a ConfigRequest4. This one and ConvertConfigRequest4ToTableResult4Alt
        /// both return TableResult4, but they bind ria and rjd respectively, so they run different
        /// facade calls.
        /// </summary>
        public static TableResult4 ConvertConfigRequest4ToTableResult4(ConfigRequest4 request)
        {
            // Binds SendRequest28; the Alt wrapper with identical types binds SendRequest55.
            return BusyForm.CallWithWaitDialog<ConfigRequest4, TableResult4>(new Projection<ConfigRequest4, TableResult4>(DelegateBridge.facade.SendRequest28), request);
        }

        /// <summary>
        /// Binds SendRequest29 for ScheduleRecord, another DataModel source.
        /// </summary>
        public static DataModel ConvertScheduleRecordToDataModel(ScheduleRecord request)
        {
            return BusyForm.CallWithWaitDialog<ScheduleRecord, DataModel>(new Projection<ScheduleRecord, DataModel>(DelegateBridge.facade.SendRequest29), request);
        }

        /// <summary>
        /// Binds SendRequest30; ErrorResult is returned by no other wrapper.
        /// </summary>
        public static ErrorResult ConvertRecordRequestToErrorResult(RecordRequest request)
        {
            return BusyForm.CallWithWaitDialog<RecordRequest, ErrorResult>(new Projection<RecordRequest, ErrorResult>(DelegateBridge.facade.SendRequest30), request);
        }

        /// <summary>
        /// EntryListResponse also comes from ConvertSizedMessageToEntryListResponse through
        /// ExchangeQuery.
        /// </summary>
        public static EntryListResponse ConvertRangeRecord3ToEntryListResponse(RangeRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<RangeRecord3, EntryListResponse>(new Projection<RangeRecord3, EntryListResponse>(DelegateBridge.facade.SendRequest31), request);
        }

        /// <summary>
        /// VersionedMessage also feeds ConvertVersionedMessageToKeyedTextEntry, which binds rhs.
        /// This method binds rie.
        /// </summary>
        public static GroupNode2 ConvertVersionedMessageToGroupNode2(VersionedMessage request)
        {
            // SendRequest32 is bound here; the KeyedTextEntry wrapper for VersionedMessage binds
            // ExchangeCommand20.
            return BusyForm.CallWithWaitDialog<VersionedMessage, GroupNode2>(new Projection<VersionedMessage, GroupNode2>(DelegateBridge.facade.SendRequest32), request);
        }

        /// <summary>
        /// DatedRecord differs from DatedBlob, which goes to ExchangeOpcode84.
        /// </summary>
        public static ReferenceNode ConvertDatedRecordToReferenceNode(DatedRecord request)
        {
            return BusyForm.CallWithWaitDialog<DatedRecord, ReferenceNode>(new Projection<DatedRecord, ReferenceNode>(DelegateBridge.facade.SendRequest33), request);
        }

        /// <summary>
        /// DocumentRecord and DocumentPayload are separate inputs, bound to SendRequest34 and
        /// SendRequest59.
        /// </summary>
        public static TicketResult ConvertDocumentRecordToTicketResult(DocumentRecord request)
        {
            return BusyForm.CallWithWaitDialog<DocumentRecord, TicketResult>(new Projection<DocumentRecord, TicketResult>(DelegateBridge.facade.SendRequest34), request);
        }

        /// <summary>
        /// DeleteRequest and DeleteRequest2 are distinct; DeleteRequest2 has two wrappers on
        /// ExchangeCommand11 and ExchangeCommand12.
        /// </summary>
        public static LoginResponse ConvertDeleteRequestToLoginResponse(DeleteRequest request)
        {
            return BusyForm.CallWithWaitDialog<DeleteRequest, LoginResponse>(new Projection<DeleteRequest, LoginResponse>(DelegateBridge.facade.SendRequest35), request);
        }

        /// <summary>
        /// PrioritizedRecord2 also feeds ConvertPrioritizedRecord2ToKeyedTextEntry, which binds
        /// rhr. This method binds rii.
        /// </summary>
        public static RecordSnapshot ConvertPrioritizedRecord2ToRecordSnapshot(PrioritizedRecord2 request)
        {
            // SendRequest36 is bound here; RecordSnapshot also comes from the FlaggedPayload and
            // FlagRecord2 wrappers through SendRequest39 and SendRequest60.
            return BusyForm.CallWithWaitDialog<PrioritizedRecord2, RecordSnapshot>(new Projection<PrioritizedRecord2, RecordSnapshot>(DelegateBridge.facade.SendRequest36), request);
        }

        /// <summary>
        /// ScalarEntry is shared with ConvertDocumentPayloadToScalarEntry, which binds
        /// SendRequest59.
        /// </summary>
        public static ScalarEntry ConvertTableSnapshotRecordToScalarEntry(TableSnapshotRecord request)
        {
            return BusyForm.CallWithWaitDialog<TableSnapshotRecord, ScalarEntry>(new Projection<TableSnapshotRecord, ScalarEntry>(DelegateBridge.facade.SendRequest37), request);
        }

        /// <summary>
        /// This method has the same signature as ConvertPrioritizedRecordToDataModel but binds rik
        /// rather than rhy. Callers choose the server call by the method name alone.
        /// </summary>
        public static DataModel ConvertPrioritizedRecordToDataModelAlt(PrioritizedRecord request)
        {
            // Binds SendRequest38; ConvertPrioritizedRecordToDataModel binds SendRequest26 for the
            // same types.
            return BusyForm.CallWithWaitDialog<PrioritizedRecord, DataModel>(new Projection<PrioritizedRecord, DataModel>(DelegateBridge.facade.SendRequest38), request);
        }

        /// <summary>
        /// Binds SendRequest39 for FlaggedPayload, the second RecordSnapshot source.
        /// </summary>
        public static RecordSnapshot ConvertFlaggedPayloadToRecordSnapshot(FlaggedPayload request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedPayload, RecordSnapshot>(new Projection<FlaggedPayload, RecordSnapshot>(DelegateBridge.facade.SendRequest39), request);
        }

        /// <summary>
        /// The bound member is CreateNotSupportedForConnectionCheckRequest rather than a Send or
        /// Exchange member, yet it is wrapped and passed to CallWithWaitDialog the same way.
        /// </summary>
        public static ExtendedResult ConvertConnectionCheckRequestToExtendedResult(ConnectionCheckRequest request)
        {
            return BusyForm.CallWithWaitDialog<ConnectionCheckRequest, ExtendedResult>(new Projection<ConnectionCheckRequest, ExtendedResult>(DelegateBridge.facade.CreateNotSupportedForConnectionCheckRequest), request);
        }

        /// <summary>
        /// Binds SendRequest40 for PlainDataRecord.
        /// </summary>
        public static ListResponse ConvertPlainDataRecordToListResponse(PlainDataRecord request)
        {
            return BusyForm.CallWithWaitDialog<PlainDataRecord, ListResponse>(new Projection<PlainDataRecord, ListResponse>(DelegateBridge.facade.SendRequest40), request);
        }

        /// <summary>
        /// CounterRecord also feeds ConvertCounterRecordToKeyedTextEntry, which binds rhq. This
        /// method binds rio.
        /// </summary>
        public static CheckOutResult ConvertCounterRecordToCheckOutResult(CounterRecord request)
        {
            // Binds SendRequest41; the KeyedTextEntry wrapper for CounterRecord binds
            // ExchangeCommand18.
            return BusyForm.CallWithWaitDialog<CounterRecord, CheckOutResult>(new Projection<CounterRecord, CheckOutResult>(DelegateBridge.facade.SendRequest41), request);
        }

        /// <summary>
        /// TaggedPayload here is separate from TaggedValue, which ExchangeCommand73 returns.
        /// </summary>
        public static TaggedPayload ConvertCatalogItemDataToTaggedPayload(CatalogItemData request)
        {
            return BusyForm.CallWithWaitDialog<CatalogItemData, TaggedPayload>(new Projection<CatalogItemData, TaggedPayload>(DelegateBridge.facade.SendRequest42), request);
        }

        /// <summary>
        /// Binds SendRequest43 for PageDocument.
        /// </summary>
        public static LinkRecord ConvertPageDocumentToLinkRecord(PageDocument request)
        {
            return BusyForm.CallWithWaitDialog<PageDocument, LinkRecord>(new Projection<PageDocument, LinkRecord>(DelegateBridge.facade.SendRequest43), request);
        }

        /// <summary>
        /// DeleteResult is separate from AttachmentDeleteResult, which ConvertRemoveRequestToResult
        /// returns.
        /// </summary>
        public static DeleteResult ConvertCodePacketToDeleteResult(CodePacket request)
        {
            return BusyForm.CallWithWaitDialog<CodePacket, DeleteResult>(new Projection<CodePacket, DeleteResult>(DelegateBridge.facade.SendRequest44), request);
        }

        /// <summary>
        /// SingleItemRecord differs from SingleItemEntry, the reply of ExchangeRead150.
        /// </summary>
        public static SingleItemRecord ConvertNamedRecord2ToSingleItemRecord(NamedRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<NamedRecord2, SingleItemRecord>(new Projection<NamedRecord2, SingleItemRecord>(DelegateBridge.facade.SendRequest45), request);
        }

        /// <summary>
        /// ScalarResult, ScalarRecord, ScalarEntry, ScalarNode and ScalarCell are five distinct
        /// reply types, each from its own wrapper or wrappers.
        /// </summary>
        public static ScalarResult ConvertConfigRequest3ToScalarResult(ConfigRequest3 request)
        {
            return BusyForm.CallWithWaitDialog<ConfigRequest3, ScalarResult>(new Projection<ConfigRequest3, ScalarResult>(DelegateBridge.facade.SendRequest46), request);
        }

        /// <summary>
        /// Binds SendRequest47 for BlobRecord4.
        /// </summary>
        public static BinaryPayloadEntry ConvertBlobRecord4ToBinaryPayloadEntry(BlobRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<BlobRecord4, BinaryPayloadEntry>(new Projection<BlobRecord4, BinaryPayloadEntry>(DelegateBridge.facade.SendRequest47), request);
        }

        /// <summary>
        /// Second of three CreateNotSupportedFor members bound in this class, wrapped the same way
        /// as the Send and Exchange members.
        /// </summary>
        public static FallbackValueProvider ConvertSerializedBlobToFallbackValueProvider(SerializedBlob request)
        {
            return BusyForm.CallWithWaitDialog<SerializedBlob, FallbackValueProvider>(new Projection<SerializedBlob, FallbackValueProvider>(DelegateBridge.facade.CreateNotSupportedForSerializedBlob), request);
        }

        /// <summary>
        /// The Projection here binds riv, while the method just above binds riw. The names do not
        /// follow the otherwise alphabetical order of the facade members, so check the bound member
        /// itself rather than inferring it from position.
        /// </summary>
        public static DefaultProvider ConvertNotSupportedRequestAzxToDefaultProvider(NotSupportedRequest request)
        {
            // Binds CreateNotSupportedForNotSupportedRequest, while the wrapper just above binds
            // CreateNotSupportedForSerializedBlob.
            return BusyForm.CallWithWaitDialog<NotSupportedRequest, DefaultProvider>(new Projection<NotSupportedRequest, DefaultProvider>(DelegateBridge.facade.CreateNotSupportedForNotSupportedRequest), request);
        }

        /// <summary>
        /// Binds SendRequest49 for StatusRecord2.
        /// </summary>
        public static SaveResponse ConvertStatusRecord2ToSaveResponse(StatusRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<StatusRecord2, SaveResponse>(new Projection<StatusRecord2, SaveResponse>(DelegateBridge.facade.SendRequest49), request);
        }

        /// <summary>
        /// Binds SendRequest50; EntryCollection is returned by no other wrapper.
        /// </summary>
        public static EntryCollection ConvertOffsetRecord2ToEntryCollection(OffsetRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<OffsetRecord2, EntryCollection>(new Projection<OffsetRecord2, EntryCollection>(DelegateBridge.facade.SendRequest50), request);
        }

        /// <summary>
        /// Binds SendRequest51 for DateRecord, another DataModel source.
        /// </summary>
        public static DataModel ConvertDateRecordToDataModel(DateRecord request)
        {
            return BusyForm.CallWithWaitDialog<DateRecord, DataModel>(new Projection<DateRecord, DataModel>(DelegateBridge.facade.SendRequest51), request);
        }

        /// <summary>
        /// Binds SendRequest52; PositionedPayload has no partner wrapper for another reply type.
        /// </summary>
        public static KeyedTextEntry ConvertPositionedPayloadToKeyedTextEntry(PositionedPayload request)
        {
            return BusyForm.CallWithWaitDialog<PositionedPayload, KeyedTextEntry>(new Projection<PositionedPayload, KeyedTextEntry>(DelegateBridge.facade.SendRequest52), request);
        }

        /// <summary>
        /// Binds SendRequest53 for CodedRecord.
        /// </summary>
        public static ResourceState ConvertCodedRecordToResourceState(CodedRecord request)
        {
            return BusyForm.CallWithWaitDialog<CodedRecord, ResourceState>(new Projection<CodedRecord, ResourceState>(DelegateBridge.facade.SendRequest53), request);
        }

        /// <summary>
        /// Binds SendRequest54 for IndexedRecord, another DataModel source.
        /// </summary>
        public static DataModel ConvertIndexedRecordToDataModel(IndexedRecord request)
        {
            return BusyForm.CallWithWaitDialog<IndexedRecord, DataModel>(new Projection<IndexedRecord, DataModel>(DelegateBridge.facade.SendRequest54), request);
        }

        /// <summary>
        /// This method has the same types as ConvertConfigRequest4ToTableResult4 but binds rjd, not
        /// ria.
        /// </summary>
        public static TableResult4 ConvertConfigRequest4ToTableResult4Alt(ConfigRequest4 request)
        {
            // SendRequest55 is bound here, against SendRequest28 in the non-Alt wrapper.
            return BusyForm.CallWithWaitDialog<ConfigRequest4, TableResult4>(new Projection<ConfigRequest4, TableResult4>(DelegateBridge.facade.SendRequest55), request);
        }

        /// <summary>
        /// BatchAltRequest is separate from BatchKey and BatchPayload, whose wrappers bind
        /// ExchangeCommand192 and ExchangeCommand75.
        /// </summary>
        public static DataModel ConvertBatchAltRequestToDataModel(BatchAltRequest request)
        {
            return BusyForm.CallWithWaitDialog<BatchAltRequest, DataModel>(new Projection<BatchAltRequest, DataModel>(DelegateBridge.facade.SendRequest56), request);
        }

        /// <summary>
        /// Binds SendRequest57 for ExtendedDataRecord, the last of the eight DataModel wrappers.
        /// </summary>
        public static DataModel ConvertExtendedDataRecordToDataModel(ExtendedDataRecord request)
        {
            return BusyForm.CallWithWaitDialog<ExtendedDataRecord, DataModel>(new Projection<ExtendedDataRecord, DataModel>(DelegateBridge.facade.SendRequest57), request);
        }

        /// <summary>
        /// Binds SendRequest58; DetailTable is returned by no other wrapper.
        /// </summary>
        public static DetailTable ConvertLookupRequestToDetailTable(LookupRequest request)
        {
            return BusyForm.CallWithWaitDialog<LookupRequest, DetailTable>(new Projection<LookupRequest, DetailTable>(DelegateBridge.facade.SendRequest58), request);
        }

        /// <summary>
        /// Binds SendRequest59, the second ScalarEntry source after SendRequest37.
        /// </summary>
        public static ScalarEntry ConvertDocumentPayloadToScalarEntry(DocumentPayload request)
        {
            return BusyForm.CallWithWaitDialog<DocumentPayload, ScalarEntry>(new Projection<DocumentPayload, ScalarEntry>(DelegateBridge.facade.SendRequest59), request);
        }

        /// <summary>
        /// FlagRecord2 differs from FlaggedRecord2; this is the third RecordSnapshot wrapper.
        /// </summary>
        public static RecordSnapshot ConvertFlagRecord2ToRecordSnapshot(FlagRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<FlagRecord2, RecordSnapshot>(new Projection<FlagRecord2, RecordSnapshot>(DelegateBridge.facade.SendRequest60), request);
        }

        /// <summary>
        /// SendRequest61 closes the SendRequest23 to SendRequest61 run; SendRequest48 from that
        /// range is bound earlier, in ConvertBalanceRequestToKeyedTextEntry.
        /// </summary>
        public static FileSegment ConvertFileRequest2ToFileSegment(FileRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<FileRequest2, FileSegment>(new Projection<FileRequest2, FileSegment>(DelegateBridge.facade.SendRequest61), request);
        }

        /// <summary>
        /// Binds SendAccessCheckRequest; ReportPackage is returned by no other wrapper.
        /// </summary>
        public static ReportPackage ConvertAccessCheckRequestToReportPackage(AccessCheckRequest request)
        {
            return BusyForm.CallWithWaitDialog<AccessCheckRequest, ReportPackage>(new Projection<AccessCheckRequest, ReportPackage>(DelegateBridge.facade.SendAccessCheckRequest), request);
        }

        /// <summary>
        /// Binds SendReportLayoutRequest for ReportLayoutRecord.
        /// </summary>
        public static ScalarNode ConvertReportLayoutRecordToScalarNode(ReportLayoutRecord request)
        {
            return BusyForm.CallWithWaitDialog<ReportLayoutRecord, ScalarNode>(new Projection<ReportLayoutRecord, ScalarNode>(DelegateBridge.facade.SendReportLayoutRequest), request);
        }

        /// <summary>
        /// Binds SendSegmentationRequest for ListRequest3.
        /// </summary>
        public static ReportSegmentation ConvertListRequest3ToReportSegmentation(ListRequest3 request)
        {
            return BusyForm.CallWithWaitDialog<ListRequest3, ReportSegmentation>(new Projection<ListRequest3, ReportSegmentation>(DelegateBridge.facade.SendSegmentationRequest), request);
        }

        /// <summary>
        /// ExchangeReply68 is returned from three methods, each with its own input or facade
        /// member: rjn, rjq and rkx.
        /// </summary>
        public static ExchangeReply68 ConvertPeriodSnapshotToExchangeReply68(PeriodSnapshot request)
        {
            // The three ExchangeReply68 wrappers bind SendPeriodSnapshotRequest here,
            // ExchangeCommand68 and ExchangeProfileRequest; the last two both take ReportSnapshot.
            return BusyForm.CallWithWaitDialog<PeriodSnapshot, ExchangeReply68>(new Projection<PeriodSnapshot, ExchangeReply68>(DelegateBridge.facade.SendPeriodSnapshotRequest), request);
        }

        /// <summary>
        /// This wrapper and the ten after it bind ExchangeCommand66 through ExchangeCommand76 in
        /// order.
        /// </summary>
        public static ReportRecord ConvertCommandRequest66ToReportRecord(CommandRequest66 request)
        {
            return BusyForm.CallWithWaitDialog<CommandRequest66, ReportRecord>(new Projection<CommandRequest66, ReportRecord>(DelegateBridge.facade.ExchangeCommand66), request);
        }

        /// <summary>
        /// This method has the same types as ConvertFlaggedRecord2ToTableDefinition but binds rjp,
        /// not rfe.
        /// </summary>
        public static TableDefinition ConvertFlaggedRecord2ToTableDefinitionAlt(FlaggedRecord2 request)
        {
            // ExchangeCommand67 here; the non-Alt FlaggedRecord2 wrapper binds SendItemRequest.
            return BusyForm.CallWithWaitDialog<FlaggedRecord2, TableDefinition>(new Projection<FlaggedRecord2, TableDefinition>(DelegateBridge.facade.ExchangeCommand67), request);
        }

        /// <summary>
        /// ExchangeCommand68 here; the Alt wrapper with the same types binds
        /// ExchangeProfileRequest.
        /// </summary>
        public static ExchangeReply68 ConvertReportSnapshotToExchangeReply68(ReportSnapshot request)
        {
            return BusyForm.CallWithWaitDialog<ReportSnapshot, ExchangeReply68>(new Projection<ReportSnapshot, ExchangeReply68>(DelegateBridge.facade.ExchangeCommand68), request);
        }

        /// <summary>
        /// RawChunkBlob pairs ExchangeCommand69 here with ExchangeCommand70 for KeyedTextEntry
        /// below.
        /// </summary>
        public static ValueDeclaration ConvertRawChunkBlobToValueDeclaration(RawChunkBlob request)
        {
            return BusyForm.CallWithWaitDialog<RawChunkBlob, ValueDeclaration>(new Projection<RawChunkBlob, ValueDeclaration>(DelegateBridge.facade.ExchangeCommand69), request);
        }

        public static KeyedTextEntry ConvertRawChunkBlobToKeyedTextEntry(RawChunkBlob request)
        {
            return BusyForm.CallWithWaitDialog<RawChunkBlob, KeyedTextEntry>(new Projection<RawChunkBlob, KeyedTextEntry>(DelegateBridge.facade.ExchangeCommand70), request);
        }

        /// <summary>
        /// Binds ExchangeCommand71 for SaveRecord; FieldDescriptor is returned by no other wrapper.
        /// </summary>
        public static FieldDescriptor ConvertSaveRecordToFieldDescriptor(SaveRecord request)
        {
            return BusyForm.CallWithWaitDialog<SaveRecord, FieldDescriptor>(new Projection<SaveRecord, FieldDescriptor>(DelegateBridge.facade.ExchangeCommand71), request);
        }

        /// <summary>
        /// ParameterTable, ParameterEntry and ParameterItem are separate replies from
        /// ExchangeCommand72, ExchangeSession and ExchangeOpcode220.
        /// </summary>
        public static ParameterTable ConvertPayloadEnvelopeToParameterTable(PayloadEnvelope request)
        {
            return BusyForm.CallWithWaitDialog<PayloadEnvelope, ParameterTable>(new Projection<PayloadEnvelope, ParameterTable>(DelegateBridge.facade.ExchangeCommand72), request);
        }

        /// <summary>
        /// TaggedValue is separate from TaggedPayload, which SendRequest42 returns.
        /// </summary>
        public static TaggedValue ConvertLayoutPacketToTaggedValue(LayoutPacket request)
        {
            return BusyForm.CallWithWaitDialog<LayoutPacket, TaggedValue>(new Projection<LayoutPacket, TaggedValue>(DelegateBridge.facade.ExchangeCommand73), request);
        }

        /// <summary>
        /// Binds ExchangeCommand74 for BlobRecord3.
        /// </summary>
        public static OptionsPacket ConvertBlobRecord3ToOptionsPacket(BlobRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<BlobRecord3, OptionsPacket>(new Projection<BlobRecord3, OptionsPacket>(DelegateBridge.facade.ExchangeCommand74), request);
        }

        /// <summary>
        /// ValueRecord, ValueRecord2 and ValueRecord3 come from ExchangeSync, ExchangeCommand75 and
        /// ExchangeConfig184.
        /// </summary>
        public static ValueRecord2 ConvertBatchPayloadToValueRecord2(BatchPayload request)
        {
            return BusyForm.CallWithWaitDialog<BatchPayload, ValueRecord2>(new Projection<BatchPayload, ValueRecord2>(DelegateBridge.facade.ExchangeCommand75), request);
        }

        /// <summary>
        /// Binds ExchangeCommand76, the last of that run.
        /// </summary>
        public static SavedState ConvertItemListRecordToSavedState(ItemListRecord request)
        {
            return BusyForm.CallWithWaitDialog<ItemListRecord, SavedState>(new Projection<ItemListRecord, SavedState>(DelegateBridge.facade.ExchangeCommand76), request);
        }

        /// <summary>
        /// First of the two LockRequest wrappers with identical types; this one binds
        /// ExchangeOpcode77 and the Alt binds ExchangeOpcode78.
        /// </summary>
        public static CallResult ConvertLockRequestToCallResult(LockRequest request)
        {
            return BusyForm.CallWithWaitDialog<LockRequest, CallResult>(new Projection<LockRequest, CallResult>(DelegateBridge.facade.ExchangeOpcode77), request);
        }

        /// <summary>
        /// Both LockRequest methods return CallResult. This one binds rka and the other binds rjz,
        /// so each sends its own request.
        /// </summary>
        public static CallResult ConvertLockRequestToCallResultAlt(LockRequest request)
        {
            // ExchangeOpcode78 is bound here; the five QueryGroups wrappers come between this and
            // ExchangeOpcode84.
            return BusyForm.CallWithWaitDialog<LockRequest, CallResult>(new Projection<LockRequest, CallResult>(DelegateBridge.facade.ExchangeOpcode78), request);
        }

        /// <summary>
        /// QueryGroupsA through QueryGroupsE are bound by this wrapper and the four directly below;
        /// QueryGroupsF is bound further down by ConvertPayloadRecord4ToRuleSet.
        /// </summary>
        public static SchemaDefinition ConvertPayloadRecord4ToSchemaDefinition(PayloadRecord4 request)
        {
            // Six methods take a PayloadRecord4, and each binds a different QueryGroups member of
            // the facade. The reply type and the bound member must stay paired as shown.
            return BusyForm.CallWithWaitDialog<PayloadRecord4, SchemaDefinition>(new Projection<PayloadRecord4, SchemaDefinition>(DelegateBridge.facade.QueryGroupsA), request);
        }

        public static DatabaseSchema ConvertPayloadRecord4ToDatabaseSchema(PayloadRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord4, DatabaseSchema>(new Projection<PayloadRecord4, DatabaseSchema>(DelegateBridge.facade.QueryGroupsB), request);
        }

        /// <summary>
        /// SchemaDefinition2 from QueryGroupsC and SchemaDefinition from QueryGroupsA are separate
        /// reply types.
        /// </summary>
        public static SchemaDefinition2 ConvertPayloadRecord4ToSchemaDefinition2(PayloadRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord4, SchemaDefinition2>(new Projection<PayloadRecord4, SchemaDefinition2>(DelegateBridge.facade.QueryGroupsC), request);
        }

        /// <summary>
        /// TableDescriptor2 here is separate from TableDescriptor, which
        /// ConvertFlagPayloadToTableDescriptor gets from ExchangeOpcode86.
        /// </summary>
        public static TableDescriptor2 ConvertPayloadRecord4ToTableDescriptor2(PayloadRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord4, TableDescriptor2>(new Projection<PayloadRecord4, TableDescriptor2>(DelegateBridge.facade.QueryGroupsD), request);
        }

        /// <summary>
        /// Binds QueryGroupsE; ItemResult3 is returned by no other wrapper.
        /// </summary>
        public static ItemResult3 ConvertPayloadRecord4ToItemResult3(PayloadRecord4 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord4, ItemResult3>(new Projection<PayloadRecord4, ItemResult3>(DelegateBridge.facade.QueryGroupsE), request);
        }

        /// <summary>
        /// This wrapper and the next three bind ExchangeOpcode84 through ExchangeOpcode87 in order.
        /// </summary>
        public static ColumnTable ConvertDatedBlobToColumnTable(DatedBlob request)
        {
            return BusyForm.CallWithWaitDialog<DatedBlob, ColumnTable>(new Projection<DatedBlob, ColumnTable>(DelegateBridge.facade.ExchangeOpcode84), request);
        }

        public static RecordWithItems ConvertListPacketToRecordWithItems(ListPacket request)
        {
            return BusyForm.CallWithWaitDialog<ListPacket, RecordWithItems>(new Projection<ListPacket, RecordWithItems>(DelegateBridge.facade.ExchangeOpcode85), request);
        }

        public static TableDescriptor ConvertFlagPayloadToTableDescriptor(FlagPayload request)
        {
            return BusyForm.CallWithWaitDialog<FlagPayload, TableDescriptor>(new Projection<FlagPayload, TableDescriptor>(DelegateBridge.facade.ExchangeOpcode86), request);
        }

        /// <summary>
        /// Binds ExchangeOpcode87 for DataRequest.
        /// </summary>
        public static IntArrayRecord ConvertDataRequestToIntArrayRecord(DataRequest request)
        {
            return BusyForm.CallWithWaitDialog<DataRequest, IntArrayRecord>(new Projection<DataRequest, IntArrayRecord>(DelegateBridge.facade.ExchangeOpcode87), request);
        }

        /// <summary>
        /// EntryList differs from EntryListResponse and EntryListRequest; here it is the reply of
        /// ExchangeHandshake.
        /// </summary>
        public static EntryList ConvertKindRecordToEntryList(KindRecord request)
        {
            return BusyForm.CallWithWaitDialog<KindRecord, EntryList>(new Projection<KindRecord, EntryList>(DelegateBridge.facade.ExchangeHandshake), request);
        }

        /// <summary>
        /// Third binding of the unnumbered ExchangeStatus, now resolved for ItemRecord3 and
        /// NameNode.
        /// </summary>
        public static NameNode ConvertItemRecord3ToNameNode(ItemRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<ItemRecord3, NameNode>(new Projection<ItemRecord3, NameNode>(DelegateBridge.facade.ExchangeStatus), request);
        }

        /// <summary>
        /// The unnumbered ExchangeList is distinct from ExchangeList127 and ExchangeList152;
        /// ListRequest4 goes to ExchangeItem for KeyedTextEntry below.
        /// </summary>
        public static TypedValue2 ConvertListRequest4ToTypedValue2(ListRequest4 request)
        {
            return BusyForm.CallWithWaitDialog<ListRequest4, TypedValue2>(new Projection<ListRequest4, TypedValue2>(DelegateBridge.facade.ExchangeList), request);
        }

        public static KeyedTextEntry ConvertListRequest4ToKeyedTextEntry(ListRequest4 request)
        {
            return BusyForm.CallWithWaitDialog<ListRequest4, KeyedTextEntry>(new Projection<ListRequest4, KeyedTextEntry>(DelegateBridge.facade.ExchangeItem), request);
        }

        public static RuleSet ConvertPayloadRecord4ToRuleSet(PayloadRecord4 request)
        {
            // This is the sixth PayloadRecord4 method; it binds QueryGroupsF and returns a
            // RuleSet.
            return BusyForm.CallWithWaitDialog<PayloadRecord4, RuleSet>(new Projection<PayloadRecord4, RuleSet>(DelegateBridge.facade.QueryGroupsF), request);
        }

        /// <summary>
        /// From here six wrappers bind unnumbered Exchange members in turn, ExchangeClose,
        /// ExchangeReset, ExchangeSync, ExchangePing, ExchangeQuery and ExchangeUpdate.
        /// </summary>
        public static TableTypeDefinition ConvertFlaggedBlobEntryToTableTypeDefinition(FlaggedBlobEntry request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedBlobEntry, TableTypeDefinition>(new Projection<FlaggedBlobEntry, TableTypeDefinition>(DelegateBridge.facade.ExchangeClose), request);
        }

        /// <summary>
        /// Second binding of ExchangeReset; the first, for SavedRecord, returns AttachmentLink.
        /// </summary>
        public static KeyedTextEntry ConvertFlaggedRecordToKeyedTextEntry(FlaggedRecord request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedRecord, KeyedTextEntry>(new Projection<FlaggedRecord, KeyedTextEntry>(DelegateBridge.facade.ExchangeReset), request);
        }

        /// <summary>
        /// The unnumbered ExchangeSync is bound here, apart from ExchangeSync129 and
        /// ExchangeSyncRequest.
        /// </summary>
        public static ValueRecord ConvertFlaggedItemsRecordToValueRecord(FlaggedItemsRecord request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedItemsRecord, ValueRecord>(new Projection<FlaggedItemsRecord, ValueRecord>(DelegateBridge.facade.ExchangeSync), request);
        }

        /// <summary>
        /// The unnumbered ExchangePing is bound here, apart from ExchangePing121.
        /// </summary>
        public static ScalarCell ConvertFlaggedRecord3ToScalarCell(FlaggedRecord3 request)
        {
            return BusyForm.CallWithWaitDialog<FlaggedRecord3, ScalarCell>(new Projection<FlaggedRecord3, ScalarCell>(DelegateBridge.facade.ExchangePing), request);
        }

        /// <summary>
        /// ExchangeQuery here is the second EntryListResponse source, after SendRequest31.
        /// </summary>
        public static EntryListResponse ConvertSizedMessageToEntryListResponse(SizedMessage request)
        {
            return BusyForm.CallWithWaitDialog<SizedMessage, EntryListResponse>(new Projection<SizedMessage, EntryListResponse>(DelegateBridge.facade.ExchangeQuery), request);
        }

        /// <summary>
        /// The unnumbered ExchangeUpdate is bound here, apart from ExchangeUpdate126.
        /// </summary>
        public static FlaggedEntry ConvertPayloadRecord6ToFlaggedEntry(PayloadRecord6 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord6, FlaggedEntry>(new Projection<PayloadRecord6, FlaggedEntry>(DelegateBridge.facade.ExchangeUpdate), request);
        }

        /// <summary>
        /// This method has the same types as ConvertVersionedRecordToExtendedRecord but binds rkv,
        /// not rgd.
        /// </summary>
        public static ExtendedRecord ConvertVersionedRecordToExtendedRecordAlt(VersionedRecord request)
        {
            // ExchangeOutgoingRequest is bound here; the non-Alt VersionedRecord wrapper binds
            // ExchangeOpcode226.
            return BusyForm.CallWithWaitDialog<VersionedRecord, ExtendedRecord>(new Projection<VersionedRecord, ExtendedRecord>(DelegateBridge.facade.ExchangeOutgoingRequest), request);
        }

        /// <summary>
        /// This method has the same types as ConvertBalanceRequestToDetailRecord4 but binds rkw,
        /// not rgp.
        /// </summary>
        public static DetailRecord4 ConvertBalanceRequestToDetailRecord4Alt(BalanceRequest request)
        {
            // ExchangeControlRequest is bound here; the non-Alt wrapper binds
            // ExchangeBalanceRequestToDetailRecord4.
            return BusyForm.CallWithWaitDialog<BalanceRequest, DetailRecord4>(new Projection<BalanceRequest, DetailRecord4>(DelegateBridge.facade.ExchangeControlRequest), request);
        }

        /// <summary>
        /// This method has the same types as ConvertReportSnapshotToExchangeReply68 but binds rkx,
        /// not rjq.
        /// </summary>
        public static ExchangeReply68 ConvertReportSnapshotToExchangeReply68Alt(ReportSnapshot request)
        {
            // ExchangeProfileRequest is bound here; the non-Alt ReportSnapshot wrapper binds
            // ExchangeCommand68.
            return BusyForm.CallWithWaitDialog<ReportSnapshot, ExchangeReply68>(new Projection<ReportSnapshot, ExchangeReply68>(DelegateBridge.facade.ExchangeProfileRequest), request);
        }

        /// <summary>
        /// SelectionRequest and SelectionRequestRecord are separate inputs; the latter goes to
        /// ExchangeConfigRequest for a KeyedTextValue, not a KeyedTextEntry.
        /// </summary>
        public static KeyedTextEntry ConvertSelectionRequestToKeyedTextEntry(SelectionRequest request)
        {
            return BusyForm.CallWithWaitDialog<SelectionRequest, KeyedTextEntry>(new Projection<SelectionRequest, KeyedTextEntry>(DelegateBridge.facade.ExchangeSyncRequest), request);
        }

        /// <summary>
        /// Binds ExchangeCatalogRequest, a different member from ExchangeCatalog used for
        /// CatalogRequest.
        /// </summary>
        public static TableDocument ConvertCatalogRequest2ToTableDocument(CatalogRequest2 request)
        {
            return BusyForm.CallWithWaitDialog<CatalogRequest2, TableDocument>(new Projection<CatalogRequest2, TableDocument>(DelegateBridge.facade.ExchangeCatalogRequest), request);
        }

        /// <summary>
        /// KeyedTextValue is a different reply type from KeyedTextEntry; this is its only wrapper.
        /// </summary>
        public static KeyedTextValue ConvertSelectionRequestRecordToKeyedTextValue(SelectionRequestRecord request)
        {
            return BusyForm.CallWithWaitDialog<SelectionRequestRecord, KeyedTextValue>(new Projection<SelectionRequestRecord, KeyedTextValue>(DelegateBridge.facade.ExchangeConfigRequest), request);
        }

        /// <summary>
        /// Binds SendRequestCode1; SendRequestCode0 is bound by the BlobRecord wrapper and
        /// SendRequestCode2 by the next method.
        /// </summary>
        public static ResourceBundle ConvertClientVersionRequestToResourceBundle(ClientVersionRequest request)
        {
            return BusyForm.CallWithWaitDialog<ClientVersionRequest, ResourceBundle>(new Projection<ClientVersionRequest, ResourceBundle>(DelegateBridge.facade.SendRequestCode1), request);
        }

        /// <summary>
        /// DataResponse here is separate from DataResponse2, which ExchangeBinaryBlob returns.
        /// </summary>
        public static DataResponse ConvertFileChunkRequestToDataResponse(FileChunkRequest request)
        {
            return BusyForm.CallWithWaitDialog<FileChunkRequest, DataResponse>(new Projection<FileChunkRequest, DataResponse>(DelegateBridge.facade.SendRequestCode2), request);
        }

        /// <summary>
        /// Binds ExchangeLogRequest, a different member from ExchangeLog used for LogRequest.
        /// </summary>
        public static BinaryPayloadResponse ConvertKeyedBlobMessageToBinaryPayloadResponse(KeyedBlobMessage request)
        {
            return BusyForm.CallWithWaitDialog<KeyedBlobMessage, BinaryPayloadResponse>(new Projection<KeyedBlobMessage, BinaryPayloadResponse>(DelegateBridge.facade.ExchangeLogRequest), request);
        }

        /// <summary>
        /// This request also goes through the shared facade and the wait dialog, so it uses
        /// whatever address, key bytes and flag are currently set on that facade.
        /// </summary>
        public static VersionedBlob ConvertAuthRequestToVersionedBlob(AuthRequest request)
        {
            // ExchangeAuthRequest is bound like any other member; this class adds no handling
            // specific to this request.
            return BusyForm.CallWithWaitDialog<AuthRequest, VersionedBlob>(new Projection<AuthRequest, VersionedBlob>(DelegateBridge.facade.ExchangeAuthRequest), request);
        }

        /// <summary>
        /// TypedValue and TypedValue2 are separate replies; ExchangeStatusRequest differs from
        /// ExchangeStatus and its numbered variants.
        /// </summary>
        public static TypedValue ConvertPayloadRecord2ToTypedValue(PayloadRecord2 request)
        {
            return BusyForm.CallWithWaitDialog<PayloadRecord2, TypedValue>(new Projection<PayloadRecord2, TypedValue>(DelegateBridge.facade.ExchangeStatusRequest), request);
        }

        /// <summary>
        /// ExchangeCode110 is bound last, although ExchangeCode111 to ExchangeCode120 open the
        /// class; the order of wrappers here does not follow the facade's numbering.
        /// </summary>
        public static GenericReply ConvertSegmentedPayloadToGenericReply(SegmentedPayload request)
        {
            return BusyForm.CallWithWaitDialog<SegmentedPayload, GenericReply>(new Projection<SegmentedPayload, GenericReply>(DelegateBridge.facade.ExchangeCode110), request);
        }
    }
