using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;

internal sealed partial class RecordService
{
    public ResultValue SaveDocument(SerializableEntry request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new ResultValue(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (BasicRecord)null);
            }
            if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
            {
                return new ResultValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (BasicRecord)null);
            }
            if (!ContainsSession(new EntryLockKey(request.GetRevision9()), userSession))
            {
                return new ResultValue(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (BasicRecord)null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new ResultValue(error.GetCode(), error.GetMessage(), (BasicRecord)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            CompanyGroupSaveException saveResult;
            lock (syncLock3)
            {
                HierarchyTable linkedRecords = ListLinkedRecords(new BinaryPacket(request.GetRevision(), request.GetPayload()), scope);
                if (linkedRecords.GetMode() != ResultCode.Success)
                {
                    return new ResultValue(linkedRecords.GetMode(), linkedRecords.GetDescription(), (BasicRecord)null);
                }
                if (!IsAllowedParent(linkedRecords.GetRows(), request.GetOptionalCode(), request.GetRevision9()))
                {
                    return new ResultValue(ResultCode.RecursiveDependencyFound, LocalizedStrings.LocalizedString134(), (BasicRecord)null);
                }

                saveResult = GetStore().SaveCompanyGroup(request, scope);
                if (saveResult.HasError())
                {
                    ErrorInfo error = BuildErrorResult(saveResult);
                    return new ResultValue(error.GetCode(), error.GetMessage(), (BasicRecord)null);
                }
            }

            BroadcastToSessions(new AuditEntry2(EventKind.DataRecord, ActionKind2.Update, true, request.GetRevision9()), request.GetRevision());
            return new ResultValue(ResultCode.Success, (string)null, saveResult.GetPayload());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public GroupResponse GetRecord(OutgoingRequest8 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new GroupResponse(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (CompanyGroup)null);
            }
            if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
            {
                return new GroupResponse(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (CompanyGroup)null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new GroupResponse(error.GetCode(), error.GetMessage(), (CompanyGroup)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            CompanyGroupException readResult = GetStore().InsertCompanyGroup(request, scope);
            if (readResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(readResult);
                return new GroupResponse(error.GetCode(), error.GetMessage(), (CompanyGroup)null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.DataRecord, ActionKind2.Read, true, readResult.GetCompanyGroup().GetValue()), request.GetRevision());
            return new GroupResponse(ResultCode.Success, (string)null, readResult.GetCompanyGroup());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public ReferenceEntry DeleteDocument(SequencedMessage2 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;
        EntryLockKey lockKey = new EntryLockKey(request.GetSequence());

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new ReferenceEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (BaseMarker)null);
            }
            if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
            {
                return new ReferenceEntry(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (BaseMarker)null);
            }
            if (HasSessions())
            {
                return new ReferenceEntry(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (BaseMarker)null);
            }

            UserSession lockOwner = AddOrGetSession(lockKey, userSession);
            if (lockOwner != null)
            {
                return new ReferenceEntry(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()), (BaseMarker)null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                RemoveSessionMapping(lockKey, userSession);
                return new ReferenceEntry(error.GetCode(), error.GetMessage(), (BaseMarker)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            CompanyGroupDeleteFault deleteResult = GetStore().DeleteCompanyGroup(request, scope);
            if (deleteResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(deleteResult);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new ReferenceEntry(error.GetCode(), error.GetMessage(), deleteResult.GetRecord(), deleteResult.GetReason());
                }
                return new ReferenceEntry(error.GetCode(), error.GetMessage(), (BaseMarker)null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.DataRecord, ActionKind2.Delete, true, request.GetSequence()), request.GetRevision());
            return new ReferenceEntry(ResultCode.Success, (string)null, deleteResult.GetRecord());
        }
        finally
        {
            if (!externalScope)
            {
                RemoveSessionMapping(lockKey, userSession);
                GetStore().CloseConnection(scope);
            }
        }
    }

    public TableDefinition2 GetEntryPairs(EntryListRequest request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new TableDefinition2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ColumnDefinition[])null, (Folder[])null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new TableDefinition2(error.GetCode(), error.GetMessage(), (ColumnDefinition[])null, (Folder[])null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            TableResult5 entries = GetStore().ReadCompanyList(request, scope);
            if (entries.HasError())
            {
                ErrorInfo error = BuildErrorResult(entries);
                return new TableDefinition2(error.GetCode(), error.GetMessage(), (ColumnDefinition[])null, (Folder[])null);
            }

            GroupViewError groups = GetStore().ReadCompanyGroupList(new BinaryPacket(request.GetRevision(), request.GetPayload()), scope);
            if (groups.HasError())
            {
                ErrorInfo error = BuildErrorResult(groups);
                return new TableDefinition2(error.GetCode(), error.GetMessage(), (ColumnDefinition[])null, (Folder[])null);
            }

            PagedResult<Folder, ColumnDefinition> builtGroups = BuildGroups<Folder, ColumnDefinition>(groups.GetGroups(), entries.GetItems(), null, null, null);
            return new TableDefinition2(ResultCode.Success, (string)null, builtGroups.GetSecondArray(), builtGroups.GetFirstArray());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public TemplateRecord2 CheckOutRecord(DeleteRequest2 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;
        SizeLimitedBuffer lockKey = new SizeLimitedBuffer(request.GetRecordId());
        bool lockTaken = false;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new TemplateRecord2(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (EntryData)null);
            }

            if (!request.GetIsReadOnly())
            {
                if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
                {
                    return new TemplateRecord2(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (EntryData)null);
                }

                UserSession lockOwner = AddOrGetSession(lockKey, userSession);
                if (lockOwner != null)
                {
                    return new TemplateRecord2(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()), (EntryData)null);
                }
                lockTaken = true;
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                if (lockTaken)
                {
                    RemoveSessionMapping(lockKey, userSession);
                }
                return new TemplateRecord2(error.GetCode(), error.GetMessage(), (EntryData)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            EditException checkOutResult = GetStore().ReadCompany(request, scope);
            if (checkOutResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(checkOutResult);
                return new TemplateRecord2(error.GetCode(), error.GetMessage(), (EntryData)null);
            }

            lockTaken = false;
            return new TemplateRecord2(ResultCode.Success, (string)null, checkOutResult.GetPayload());
        }
        finally
        {
            if (!externalScope)
            {
                if (lockTaken && !request.GetIsReadOnly())
                {
                    RemoveSessionMapping(lockKey, userSession);
                }
                GetStore().CloseConnection(scope);
            }
        }
    }

    public KeyedTextEntry CancelCheckOut(DeleteRequest2 request)
    {
        UserSession userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (userSession == null)
        {
            return new KeyedTextEntry(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }

        RemoveSessionMapping(new SizeLimitedBuffer(request.GetRecordId()), userSession);
        return new KeyedTextEntry(ResultCode.Success, (string)null);
    }

    public ItemValue ApplyUpdate(ExtendedRecord3 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new ItemValue(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (ItemTarget)null);
            }
            if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
            {
                return new ItemValue(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (ItemTarget)null);
            }
            if (!ContainsSession(new SizeLimitedBuffer(request.GetCode()), userSession))
            {
                return new ItemValue(ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), (ItemTarget)null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new ItemValue(error.GetCode(), error.GetMessage(), (ItemTarget)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            EntityErrorResult updateResult = GetStore().SaveCompany(request, scope);
            if (updateResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(updateResult);
                return new ItemValue(error.GetCode(), error.GetMessage(), (ItemTarget)null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.DataRecord, ActionKind2.Update, false, request.GetCode()), request.GetRevision());
            return new ItemValue(ResultCode.Success, (string)null, updateResult.GetEntity());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public TypedValueField GetDetails(ContactRecord request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new TypedValueField(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (CreatedReport)null);
            }
            if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
            {
                return new TypedValueField(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (CreatedReport)null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new TypedValueField(error.GetCode(), error.GetMessage(), (CreatedReport)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            CreateResult detailsResult = GetStore().InsertCompany(request, scope);
            if (detailsResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(detailsResult);
                return new TypedValueField(error.GetCode(), error.GetMessage(), (CreatedReport)null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.DataRecord, ActionKind2.Read, false, detailsResult.GetContact().GetId()), request.GetRevision());
            return new TypedValueField(ResultCode.Success, (string)null, detailsResult.GetContact());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public LabeledSourceRecord PurgeDocument(CountedRecord2 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;
        SizeLimitedBuffer lockKey = new SizeLimitedBuffer(request.GetCount());

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new LabeledSourceRecord(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (BasicRecord2)null);
            }
            if (!userSession.GetAccount().IsAdministrator() && !userSession.GetAccount().GetHasEditRights())
            {
                return new LabeledSourceRecord(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), (BasicRecord2)null);
            }
            if (HasSessions())
            {
                return new LabeledSourceRecord(ResultCode.RecordCanBeBusy, LocalizedStrings.LocalizedString133(), (BasicRecord2)null);
            }

            UserSession lockOwner = AddOrGetSession(lockKey, userSession);
            if (lockOwner != null)
            {
                return new LabeledSourceRecord(ResultCode.RecordBlocked, string.Format(LocalizedStrings.LocalizedString132(), lockOwner.GetAccount().GetLogin()), (BasicRecord2)null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                RemoveSessionMapping(lockKey, userSession);
                return new LabeledSourceRecord(error.GetCode(), error.GetMessage(), (BasicRecord2)null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            DeleteBlockedException purgeResult = GetStore().DeleteCompany(request, scope);
            if (purgeResult.HasError())
            {
                ErrorInfo error = BuildErrorResult(purgeResult);
                if (error.GetCode() == ResultCode.DeletedRecordHaveReferenced)
                {
                    return new LabeledSourceRecord(error.GetCode(), error.GetMessage(), purgeResult.GetRecord(), purgeResult.GetReason());
                }
                return new LabeledSourceRecord(error.GetCode(), error.GetMessage(), (BasicRecord2)null);
            }

            BroadcastToSessions(new AuditEntry2(EventKind.DataRecord, ActionKind2.Delete, false, request.GetCount()), request.GetRevision());
            return new LabeledSourceRecord(ResultCode.Success, (string)null, purgeResult.GetRecord());
        }
        finally
        {
            if (!externalScope)
            {
                RemoveSessionMapping(lockKey, userSession);
                GetStore().CloseConnection(scope);
            }
        }
    }

    public void Configure(DbHelper database, int attempts, TimeSpan timeout, bool readOnly, string dataFile, bool createStore, bool refresh, bool rights, bool enabled, DateTime? expires)
    {
        dataFilePath = dataFile;
        session = RecordRepository.Create(database);
        settingsHolder = database;
        this.timeout = timeout;
        attemptCount = attempts;
        isReadOnly = readOnly;
        forceRefresh = refresh;
        hasRights = rights;
        isEnabled = enabled;
        expiresAt = expires;

        if (Permissions.IsExportAllowed())
        {
            NotifyConfigured(this, session, readOnly, createStore, dataFile);
        }
    }

    private static void NotifyConfigured(RecordService service, IReportingService store, bool readOnly, bool createStore, string dataFile)
    {
        ExporterBridge.Configure(service, store, readOnly, createStore, dataFile);
    }

    private IReportingService GetStore()
    {
        return session;
    }

    public ExtendedResult GetStatus(ConnectionCheckRequest request)
    {
        SourceException status = GetStore().CheckConnection(request);
        if (status.HasError())
        {
            ErrorInfo error = BuildErrorResult(status);
            return new ExtendedResult(error.GetCode(), error.GetMessage());
        }
        return new ExtendedResult(status.GetSource(), status.GetTitle(), status.GetLine(), status.GetColumn(), status.GetPath(), status.GetOffset(), status.GetLength());
    }

    public DefaultProvider CheckConnection(NotSupportedRequest request)
    {
        InternalError initResult = GetStore().InitializeDatabase();
        if (initResult.HasError())
        {
            ErrorInfo error = BuildErrorResult(initResult);
            return new DefaultProvider(error.GetCode(), error.GetMessage());
        }
        return new DefaultProvider(ResultCode.Success, null);
    }

    public FallbackValueProvider ChangePassword(SerializedBlob request)
    {
        SourceException changeResult = GetStore().CheckSource(request);
        if (changeResult.HasError())
        {
            ErrorInfo error = BuildErrorResult(changeResult);
            return new FallbackValueProvider(error.GetCode(), error.GetMessage());
        }
        return new FallbackValueProvider(ResultCode.Success, (string)null);
    }

    private bool BytesEqual2(byte[] first, byte[] second)
    {
        if (first == null)
        {
            return false;
        }
        if (second == null)
        {
            return false;
        }
        if (first.Length != second.Length)
        {
            return false;
        }
        for (int i = 0; i < first.Length; i++)
        {
            if (first[i] != second[i])
            {
                return false;
            }
        }
        return true;
    }

    public ByteTripleItem ReadClientPackage(BlobRecord request)
    {
        if (!BytesEqual2(KeyMaterial.FirstSalt, request.GetData()))
        {
            return new ByteTripleItem(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null, (byte[])null, false, 0, (byte[])null, false);
        }

        if (buffer == null)
        {
            string packagePath = AppPaths.GetClientPackagePath(dataFilePath);
            if (!File.Exists(packagePath))
            {
                buffer = null;
            }
            else
            {
                try
                {
                    buffer = File.ReadAllBytes(packagePath);
                }
                catch (ArgumentException)
                {
                    buffer = null;
                }
                catch (PathTooLongException)
                {
                    buffer = null;
                }
                catch (DirectoryNotFoundException)
                {
                    buffer = null;
                }
                catch (IOException)
                {
                    buffer = null;
                }
                catch (UnauthorizedAccessException)
                {
                    buffer = null;
                }
                catch (NotSupportedException)
                {
                    buffer = null;
                }
                catch (SecurityException)
                {
                    buffer = null;
                }
            }
        }

        return new ByteTripleItem(ResultCode.Success, (string)null, KeyMaterial.SecondSalt, buffer, forceRefresh, SystemDefaults.GetRetainHours(), (byte[])null, isEnabled);
    }

    public ResourceBundle ListFileSizes(ClientVersionRequest request)
    {
        List<LabelPosition> files = new List<LabelPosition>();
        string directory = AppPaths.GetClientFilesDirectory();

        foreach (string fileName in defaultNames)
        {
            string filePath = Path.Combine(directory, fileName);
            long fileLength = 0L;
            try
            {
                FileInfo fileInfo = new FileInfo(filePath);
                if (!fileInfo.Exists)
                {
                    return new ResourceBundle(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (LabelPosition[])null, 0, (byte[])null);
                }
                fileLength = fileInfo.Length;
            }
            catch (Exception ex)
            {
                FileHelpers.ToErrorMessage(ex);
                LogException(ex);
                return new ResourceBundle(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (LabelPosition[])null, 0, (byte[])null);
            }
            files.Add(new LabelPosition(fileName, fileLength));
        }

        return new ResourceBundle(ResultCode.Success, (string)null, files.ToArray(), SystemDefaults.GetRetainHours(), (byte[])null);
    }

    public DataResponse ReadFileChunk(FileChunkRequest request)
    {
        if (request == null)
        {
            return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
        }
        if (request.GetFileName() == null)
        {
            return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
        }
        if (request.GetOffset() < 0L)
        {
            return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
        }
        if (!defaultNames.Contains(request.GetFileName()))
        {
            return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
        }

        string filePath = AppPaths.GetClientFilesDirectory();
        filePath = Path.Combine(filePath, request.GetFileName());
        byte[] chunk = new byte[65536];
        try
        {
            FileInfo fileInfo = new FileInfo(filePath);
            if (!fileInfo.Exists)
            {
                return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
            }
            if (fileInfo.Length <= request.GetOffset())
            {
                return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
            }

            using (FileStream stream = File.OpenRead(fileInfo.FullName))
            {
                stream.Seek(request.GetOffset(), SeekOrigin.Begin);
                int bytesRead = stream.Read(chunk, 0, 65536);
                stream.Close();
                stream.Dispose();
                if (bytesRead < 65536)
                {
                    byte[] trimmed = new byte[bytesRead];
                    Array.Copy(chunk, trimmed, bytesRead);
                    chunk = trimmed;
                }
            }
        }
        catch (Exception ex)
        {
            FileHelpers.ToErrorMessage(ex);
            LogException(ex);
            return new DataResponse(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), (byte[])null);
        }

        return new DataResponse(ResultCode.Success, (string)null, chunk);
    }

    public TableCell GetPreviewItems(ConfigRequest4 request, ConnectionScope scope)
    {
        bool externalScope = true;

        if (scope == null)
        {
            externalScope = false;
            UserSession userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new TableCell(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new TableCell(error.GetCode(), error.GetMessage());
            }
            scope = connection.GetPayload();
        }

        try
        {
            CreateResult3 pairs = GetStore().FindIdPairs(request, scope);
            if (pairs.HasError())
            {
                ErrorInfo error = BuildErrorResult(pairs);
                return new TableCell(error.GetCode(), error.GetMessage(), (RangeKey[])null);
            }
            return new TableCell(pairs.GetErrors());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public TableResult4 GetUsage(ConfigRequest4 request, ConnectionScope scope)
    {
        bool externalScope = true;

        if (scope == null)
        {
            externalScope = false;
            UserSession userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new TableResult4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new TableResult4(error.GetCode(), error.GetMessage());
            }
            scope = connection.GetPayload();
        }

        try
        {
            ErrorWithCodesException ids = GetStore().FindIds(request, scope);
            if (ids.HasError())
            {
                ErrorInfo error = BuildErrorResult(ids);
                return new TableResult4(error.GetCode(), error.GetMessage(), (int[])null);
            }
            return new TableResult4(ids.GetErrorCodes());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    public TableResult4 GetUsageSummary(ConfigRequest4 request, ConnectionScope scope)
    {
        bool externalScope = true;

        if (scope == null)
        {
            externalScope = false;
            UserSession userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new TableResult4(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new TableResult4(error.GetCode(), error.GetMessage());
            }
            scope = connection.GetPayload();
        }

        try
        {
            ErrorWithCodesException ids = GetStore().FindCodes(request, scope);
            if (ids.HasError())
            {
                ErrorInfo error = BuildErrorResult(ids);
                return new TableResult4(error.GetCode(), error.GetMessage(), (int[])null);
            }
            return new TableResult4(ids.GetErrorCodes());
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    private void CollectDependencies(CategoryNode3 node, HashSet<DependencyKey> keys)
    {
        if (node.GetIsHidden())
        {
            return;
        }
        CollectDependencyKeys(node.GetChildren10(), node.GetItems(), keys);
    }

    private void CollectDependencyKeys(CategoryNode3[] nodes, TableDefinition3[] tables, HashSet<DependencyKey> keys)
    {
        if (nodes != null)
        {
            foreach (CategoryNode3 node in nodes)
            {
                if (!node.GetIsHidden())
                {
                    CollectDependencies(node, keys);
                }
            }
        }
        if (tables != null)
        {
            foreach (TableDefinition3 table in tables)
            {
                if (!table.GetIsHidden())
                {
                    keys.Add(new DependencyKey(table.GetWidth(), table.GetOrder()));
                }
            }
        }
    }

    public SerializedModel GetDependencyTree(PayloadRecord5 request, ConnectionScope scope)
    {
        bool externalScope = true;
        UserSession userSession = null;

        if (scope == null)
        {
            externalScope = false;
            userSession = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
            if (userSession == null)
            {
                return new SerializedModel(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), (PageRecord[])null, (CategoryNode[])null, (Listing[])null, (GroupNode[])null, (IndexRange[])null);
            }

            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo error = BuildErrorResult(connection);
                return new SerializedModel(error.GetCode(), error.GetMessage(), (PageRecord[])null, (CategoryNode[])null, (Listing[])null, (GroupNode[])null, (IndexRange[])null);
            }
            scope = connection.GetPayload();
        }

        try
        {
            TableDefinition4 entries = LoadEntriesCore(new ByteArrayRecord(request.GetRevision(), request.GetPayload()), scope, userSession, false);
            if (entries.GetMode() != ResultCode.Success)
            {
                return new SerializedModel(entries.GetMode(), entries.GetDescription(), (PageRecord[])null, (CategoryNode[])null, (Listing[])null, (GroupNode[])null, (IndexRange[])null);
            }

            TableRecord2 items = QueryItemsCore(new BlobRecord5(request.GetRevision(), request.GetPayload()), scope, userSession, false);
            if (items.GetMode() != ResultCode.Success)
            {
                return new SerializedModel(items.GetMode(), items.GetDescription(), (PageRecord[])null, (CategoryNode[])null, (Listing[])null, (GroupNode[])null, (IndexRange[])null);
            }

            NestedGraphRecord graph = BuildRecordGraph(new ChunkBlob(request.GetRevision(), request.GetPayload()), scope, userSession, true);
            if (graph.GetMode() != ResultCode.Success)
            {
                return new SerializedModel(graph.GetMode(), graph.GetDescription(), (PageRecord[])null, (CategoryNode[])null, (Listing[])null, (GroupNode[])null, (IndexRange[])null);
            }

            HashSet<DependencyKey> dependencyKeys = new HashSet<DependencyKey>();
            CollectDependencyKeys(graph.GetLinks(), graph.GetChildren(), dependencyKeys);

            IndexRange[] ranges = dependencyKeys.Select(ToSlotKey).ToArray();
            return new SerializedModel(ResultCode.Success, (string)null, items.GetColumns(), items.GetRows(), entries.GetColumns(), entries.GetNodes(), ranges);
        }
        finally
        {
            if (!externalScope)
                GetStore().CloseConnection(scope);
        }
    }

    private void AddNestedItems(ReportNode node, List<ItemDetails> items)
    {
        items.AddRange(node.GetItems());
        foreach (ReportNode child in node.GetChildren11())
        {
            AddNestedItems(child, items);
        }
    }

    private ExecutionResult ValidateAndResolve(int userId, byte[] sessionKey, UserSession userSession, ConnectionScope scope)
    {
        PayDirectionFilter filter = new PayDirectionFilter();
        // A caller that passed its own scope hands in no session. The result depends on the
        // user's account, so the session is then looked up here, as BuildRecordGraph does.
        filter.session = userSession ?? FindAuthorizedSession(userId, sessionKey);
        if (filter.session == null)
        {
            ExecutionResult notConnected = new ExecutionResult();
            notConnected.SetCode(-1);
            notConnected.SetReason(string.Empty);
            notConnected.SetStatus(ResultCode.UserNotConnected);
            notConnected.SetDetail(LocalizedStrings.LocalizedString167());
            return notConnected;
        }
        filter.source = GetStore().LoadSettings(scope);

        if (filter.source.HasError())
        {
            ErrorInfo error = BuildErrorResult(filter.source);
            ExecutionResult failure = new ExecutionResult();
            failure.SetCode(-1);
            failure.SetReason(string.Empty);
            failure.SetStatus(error.GetCode());
            failure.SetDetail(error.GetMessage());
            return failure;
        }

        if (filter.session.GetAccount().IsAdministrator() || filter.session.GetAccount().IsSuperUser())
        {
            ExecutionResult defaultResult = new ExecutionResult();
            defaultResult.SetCode(filter.source.GetCode());
            defaultResult.SetReason(filter.source.GetMessage());
            defaultResult.SetStatus(ResultCode.Success);
            defaultResult.SetDetail(null);
            return defaultResult;
        }

        SchemaTable schema = QueryRecords(new BytePayload(userId, sessionKey), scope, false);
        if (schema.GetMode() != ResultCode.Success)
        {
            ExecutionResult queryFailure = new ExecutionResult();
            queryFailure.SetCode(-1);
            queryFailure.SetReason(string.Empty);
            queryFailure.SetStatus(schema.GetMode());
            queryFailure.SetDetail(schema.GetDescription());
            return queryFailure;
        }

        List<ItemDetails> candidates = new List<ItemDetails>(schema.GetColumns().Where(filter.MatchesAllowed));
        foreach (ReportNode table in schema.GetTables())
        {
            AddNestedItems(table, candidates);
        }

        if (candidates.Any(filter.MatchesSource))
        {
            ExecutionResult sourceResult = new ExecutionResult();
            sourceResult.SetCode(filter.source.GetCode());
            sourceResult.SetReason(filter.source.GetMessage());
            sourceResult.SetStatus(ResultCode.Success);
            sourceResult.SetDetail(null);
            return sourceResult;
        }

        if (candidates.Count > 0)
        {
            ItemDetails firstCandidate = candidates.First();
            ExecutionResult candidateResult = new ExecutionResult();
            candidateResult.SetCode(firstCandidate.GetIdentifier());
            candidateResult.SetReason(firstCandidate.GetLabel());
            candidateResult.SetStatus(ResultCode.Success);
            candidateResult.SetDetail(null);
            return candidateResult;
        }

        ExecutionResult noCandidate = new ExecutionResult();
        noCandidate.SetCode(-1);
        noCandidate.SetReason(string.Empty);
        noCandidate.SetStatus(ResultCode.SpecialError);
        noCandidate.SetDetail(LocalizedStrings.LocalizedString165());
        return noCandidate;
    }
}
