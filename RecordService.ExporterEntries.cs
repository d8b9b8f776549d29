/*
 * Implements server-side operations that check a caller's session and account rights, then read
 * from the store or pass work to ExporterBridge. Each operation returns its own result type, which
 * carries a ResultCode and an optional localized message. Most methods take an optional
 * ConnectionScope. When it is null, the method authenticates through FindAuthorizedSession, checks
 * rights, opens its own connection and closes it in a finally block. When a scope is supplied, the
 * session and rights checks are skipped and the caller keeps the connection.
 * CheckRights/ApplyRights and CreateRecord/RemoveRights take and release per-session keys, and
 * SubmitBatch and DeleteRecords require such a key when they open their own connection.
 */
using System.Collections.Generic;
using TortaRo.Common;

internal sealed partial class RecordService
{
    /// <summary>
    /// Reads columns and sections through ExporterBridge.ExecuteReadTask for the stored record
    /// named by the request's revision and payload. Non-administrators need CanEditTemplates. The
    /// record's connection settings must report a live connection and schema support. If either
    /// check fails, the method returns OneCConnectionError with a message specific to that check.
    /// </summary>
    public SchemaDefinition2 ReadPageResult( PayloadRecord4 request, ConnectionScope scope )
    {
        // Starts true and becomes false only when this call opens its own connection. The finally
        // reads it to decide whether to close the scope, so a scope passed in by the caller is not
        // closed here.
        var externalScope = true;
        UserSession session = null;
        PayloadFault connection;

        // A null scope means this call owns the whole lifetime: it authenticates, authorizes,
        // opens the connection and later closes it. With a caller's scope all of this is skipped,
        // including the rights check, and session stays null.
        if( scope == null )
        {
            externalScope = false;

            // Resolves the session from the request's revision and payload. A null result is
            // reported as UserNotConnected before any store access.
            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new SchemaDefinition2( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            // An administrator passes whatever its other rights are. Any other account needs the
            // template-editing right.
            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditTemplates() )
            {
                return new SchemaDefinition2( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166() );
            }

            // Opened before the try block. A failure here returns without reaching the finally,
            // which is correct because nothing is open yet to close.
            connection = GetStore().OpenConnection( false );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new SchemaDefinition2( error.GetCode(),
                    error.GetMessage() );
            }

            // From here on, scope is non-null on both paths. The finally closes it only when it
            // came from this call.
            scope = connection.GetPayload();
        }

        try
        {
            // Loads the stored record. Its connection settings drive the two capability checks
            // below and are passed on to the bridge.
            RecordResult2 loaded = GetStore().LoadRecord(
                new RawChunkBlob( request.GetRevision(),
                    request.GetPayload() ), scope );

            if( loaded.HasError() )
            {
                var error = BuildErrorResult( loaded );
                return new SchemaDefinition2( error.GetCode(),
                    error.GetMessage() );
            }

            ConnectionInfo info = loaded.GetConnectionInfo();

            // The connection check comes before the capability check. A disconnected bridge
            // therefore reports LocalizedString101 even when schemas are also unsupported.
            if( !info.IsConnected() )
            {
                return new SchemaDefinition2( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString101() );
            }
            if( !info.SupportsSchemas() )
            {
                return new SchemaDefinition2( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString064() );
            }

            // Built from -1 and nulls around the loaded connection settings. ReadListResult,
            // ReadItemResult and ReadDocumentResult use the same shape, while PostEntries fills
            // the last argument with pages.
            SaveRecord parameters = new SaveRecord( -1,
                null,
                loaded.GetConnectionInfo(),
                null );

            SchemaDefinition2 result = ExporterBridge.ExecuteReadTask( request,
                parameters,
                scope );

            // A bridge failure is returned unchanged, keeping the bridge's own code and message.
            if( result.GetMode() != ResultCode.Success )
            {
                return result;
            }

            // On success a new result is built with a null message, and only the columns and
            // sections are copied from the bridge result.
            return new SchemaDefinition2( ResultCode.Success,
                null,
                result.GetColumns(),
                result.GetSections() );
        }
        finally
        {
            // Runs on every return inside the try, error paths included, so an owned connection is
            // closed on all of them.
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Follows the same flow as ReadPageResult with three differences. Non-administrators need
    /// CanEditClients, and the settings must support table descriptors. The work goes to
    /// ExporterBridge.ExecuteQueryTask, and its typed columns and relations are copied into the
    /// success result.
    /// </summary>
    public TableDescriptor2 ReadListResult( PayloadRecord4 request, ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        PayloadFault connection;

        if( scope == null )
        {
            externalScope = false;

            // Session lookup happens only on the owned path. A caller's scope bypasses it along
            // with the rights check.
            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new TableDescriptor2( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            // This is the client-editing right. CheckRights requires the same right for editing
            // the Contractors catalog.
            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditClients() )
            {
                return new TableDescriptor2( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166() );
            }

            connection = GetStore().OpenConnection( false );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new TableDescriptor2( error.GetCode(),
                    error.GetMessage() );
            }

            scope = connection.GetPayload();
        }

        try
        {
            // Same load as the other read methods: the record is keyed by the request's revision
            // and payload.
            RecordResult2 loaded = GetStore().LoadRecord(
                new RawChunkBlob( request.GetRevision(),
                    request.GetPayload() ), scope );

            if( loaded.HasError() )
            {
                var error = BuildErrorResult( loaded );
                return new TableDescriptor2( error.GetCode(),
                    error.GetMessage() );
            }

            ConnectionInfo info = loaded.GetConnectionInfo();
            if( !info.IsConnected() )
            {
                return new TableDescriptor2( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString101() );
            }
            // A connection without table descriptor support reports LocalizedString028, a message
            // distinct from the disconnected case.
            if( !info.SupportsTableDescriptors() )
            {
                return new TableDescriptor2( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString028() );
            }

            SaveRecord parameters = new SaveRecord( -1,
                null,
                loaded.GetConnectionInfo(),
                null );

            TableDescriptor2 result = ExporterBridge.ExecuteQueryTask( request,
                parameters,
                scope );

            // A non-success bridge result is returned unchanged.
            if( result.GetMode() != ResultCode.Success )
            {
                return result;
            }

            // Copies typed columns and relations with a null message.
            return new TableDescriptor2( ResultCode.Success,
                null,
                result.TypedColumns(),
                result.TypedRelations() );
        }
        finally
        {
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Follows the same flow as ReadPageResult. CanEditProperties is the required right,
    /// SupportsItemResults is the capability, and ExporterBridge.ExecuteStatusTask does the work.
    /// On success, items and totals are copied into a fresh result.
    /// </summary>
    public ItemResult3 ReadItemResult( PayloadRecord4 request, ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        PayloadFault connection;

        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new ItemResult3( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            // This is the property-editing right. CheckRights also requires it when editing the
            // Pages and Fma catalogs.
            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProperties() )
            {
                return new ItemResult3( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166() );
            }

            connection = GetStore().OpenConnection( false );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new ItemResult3( error.GetCode(),
                    error.GetMessage() );
            }

            scope = connection.GetPayload();
        }

        try
        {
            // Loads the stored record by the request's revision and payload, as in the other read
            // methods.
            RecordResult2 resultFromAddin = GetStore().LoadRecord(
                new RawChunkBlob( request.GetRevision(),
                    request.GetPayload() ), scope );

            if( resultFromAddin.HasError() )
            {
                var error = BuildErrorResult( resultFromAddin );
                return new ItemResult3( error.GetCode(),
                    error.GetMessage() );
            }

            ConnectionInfo info = resultFromAddin.GetConnectionInfo();
            if( !info.IsConnected() )
            {
                return new ItemResult3( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString101() );
            }
            // A connection without item result support reports LocalizedString131.
            if( !info.SupportsItemResults() )
            {
                return new ItemResult3( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString131() );
            }

            SaveRecord parameters = new SaveRecord( -1,
                null,
                resultFromAddin.GetConnectionInfo(),
                null );

            ItemResult3 result = ExporterBridge.ExecuteStatusTask( request,
                parameters,
                scope );

            if( result.GetMode() != ResultCode.Success )
            {
                return result;
            }

            // Copies items and totals from the bridge result with a null message.
            return new ItemResult3( ResultCode.Success,
                null,
                result.GetItems(),
                result.GetTotals() );
        }
        finally
        {
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Follows the same flow as ReadPageResult. CanEditProjects is the required right,
    /// SupportsRuleSets is the capability, and ExporterBridge.ExecuteListTask does the work. On
    /// success, triggers and rules are copied into a fresh result.
    /// </summary>
    public RuleSet ReadDocumentResult( PayloadRecord4 request, ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        PayloadFault connection;

        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new RuleSet( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            // This is the project-editing right. CheckRights also requires it when editing the
            // Projects catalog.
            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditProjects() )
            {
                return new RuleSet( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166() );
            }

            connection = GetStore().OpenConnection( false );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new RuleSet( error.GetCode(),
                    error.GetMessage() );
            }

            scope = connection.GetPayload();
        }

        try
        {
            RecordResult2 loaded = GetStore().LoadRecord(
                new RawChunkBlob( request.GetRevision(),
                    request.GetPayload() ), scope );

            if( loaded.HasError() )
            {
                var error = BuildErrorResult( loaded );
                return new RuleSet( error.GetCode(),
                    error.GetMessage() );
            }

            ConnectionInfo info = loaded.GetConnectionInfo();
            if( !info.IsConnected() )
            {
                return new RuleSet( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString101() );
            }
            // A connection without rule set support reports LocalizedString002.
            if( !info.SupportsRuleSets() )
            {
                return new RuleSet( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString002() );
            }

            SaveRecord parameters = new SaveRecord( -1,
                null,
                loaded.GetConnectionInfo(),
                null );

            RuleSet result = ExporterBridge.ExecuteListTask( request,
                parameters,
                scope );

            if( result.GetMode() != ResultCode.Success )
            {
                return result;
            }

            // Copies triggers and rules from the bridge result with a null message.
            return new RuleSet( ResultCode.Success,
                null,
                result.GetTriggers(),
                result.GetRules() );
        }
        finally
        {
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Sends an export through ExporterBridge.SendExportTaskWithResult after loading the stored
    /// record and its pages. The request's enabled flag chooses which capability the connection
    /// must have. The bridge result is returned as it is, whether it succeeded or not; the read
    /// methods instead rebuild it on success.
    /// </summary>
    public ColumnTable PostEntries( DatedBlob request, ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        PayloadFault connection;

        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new ColumnTable( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            // For non-administrators, both values of GetEnabled lead to the same CanEditEntries
            // check.
            if( !session.GetAccount().IsAdministrator() )
            {
                if( request.GetEnabled() )
                {
                    if( !session.GetAccount().CanEditEntries() )
                    {
                        return new ColumnTable( ResultCode.NoRightsForOperation,
                            LocalizedStrings.LocalizedString166() );
                    }
                }
                else
                {
                    if( !session.GetAccount().CanEditEntries() )
                    {
                        return new ColumnTable( ResultCode.NoRightsForOperation,
                            LocalizedStrings.LocalizedString166() );
                    }
                }
            }

            connection = GetStore().OpenConnection( false );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new ColumnTable( error.GetCode(),
                    error.GetMessage() );
            }

            scope = connection.GetPayload();
        }

        try
        {
            // The record must load before its options key can be used to load the pages.
            RecordResult2 loaded = GetStore().LoadRecord(
                new RawChunkBlob( request.GetRevision(),
                    request.GetPayload() ), scope );

            if( loaded.HasError() )
            {
                var error = BuildErrorResult( loaded );
                return new ColumnTable( error.GetCode(),
                    error.GetMessage() );
            }

            // The pages are loaded with the options key from the stored connection settings, before
            // the connection state is checked. A load failure therefore wins over a disconnected
            // bridge.
            ListFailure pages = GetStore().LoadPages(
                loaded.GetConnectionInfo().GetOptionsKey(),
                scope );

            // A page load error is returned before the connection state is looked at.
            if( pages.HasError() )
            {
                var error = BuildErrorResult( pages );
                return new ColumnTable( error.GetCode(),
                    error.GetMessage() );
            }

            ConnectionInfo info = loaded.GetConnectionInfo();

            if( !info.IsConnected() )
            {
                return new ColumnTable( ResultCode.OneCConnectionError,
                    LocalizedStrings.LocalizedString101() );
            }
            // An enabled request needs SupportsEnabledBlobs and reports LocalizedString071
            // otherwise. A disabled request needs SupportsDisabledBlobs and reports
            // LocalizedString120 otherwise.
            if( request.GetEnabled() )
            {
                if( !info.SupportsEnabledBlobs() )
                {
                    return new ColumnTable( ResultCode.OneCConnectionError,
                        LocalizedStrings.LocalizedString071() );
                }
            }
            else
            {
                if( !info.SupportsDisabledBlobs() )
                {
                    return new ColumnTable( ResultCode.OneCConnectionError,
                        LocalizedStrings.LocalizedString120() );
                }
            }

            // Unlike in the read methods, the loaded pages go in as the last argument, so the
            // bridge receives both the connection settings and the page items.
            SaveRecord parameters = new SaveRecord( -1,
                null,
                loaded.GetConnectionInfo(),
                pages.GetItems() );

            ColumnTable result = ExporterBridge.SendExportTaskWithResult( request,
                parameters,
                scope );

            return result;
        }
        finally
        {
            // Closes only a connection this call opened. A caller's scope stays open on every
            // path.
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Inserts a batch of entries for one versioned document inside a transaction. For each entry
    /// it collects the insert status code and display names, then commits and broadcasts an
    /// AuditEntry. Validation covers the document's lock and parent, the account's rights for the
    /// document's direction, and each entry's revision and item id. Any failure after the
    /// connection opens returns early. When the connection is owned, the finally then rolls back.
    /// </summary>
    public RecordWithItems SubmitBatch( ListPacket request, ConnectionScope scope )
    {
        var externalScope = true;
        // Set only after a successful commit. While it is false, the finally rolls back an owned
        // transaction.
        var committed = false;
        UserSession session = null;
        // A null entry list is rejected before authentication or any store access, on both paths.
        if( request.GetEntries() == null )
        {
            return new RecordWithItems( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076() );
        }

        PayloadFault connection;
        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new RecordWithItems( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            // This entry-editing check comes first; the direction-specific income and expense
            // checks below come on top of it.
            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditEntries() )
            {
                return new RecordWithItems( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166() );
            }

            // The session must already hold the mapping keyed by MaxSizeLimit of GetRevision5, or
            // the result is NoLockError. This check runs only when the method opens its own
            // connection.
            if( !ContainsSession( new MaxSizeLimit( request.GetRevision5() ),
                session ) )
            {
                return new RecordWithItems( ResultCode.NoLockError,
                    LocalizedStrings.LocalizedString089() );
            }

            // Opened with true, as in DeleteRecords; both of those methods later commit or roll
            // back through the store.
            connection = GetStore().OpenConnection( true );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new RecordWithItems( error.GetCode(),
                    error.GetMessage() );
            }

            scope = connection.GetPayload();
        }

        try
        {
            // Reads the document by revision, payload and GetRevision5. GetRevision5 is also the
            // value that each entry's revision must match below.
            RecordResult3 loaded = GetStore().ReadVersioned(
                new VersionedMessage( request.GetRevision(),
                    request.GetPayload(),
                    request.GetRevision5() ),
                scope );

            if( loaded.HasError() )
            {
                var error = BuildErrorResult( loaded );
                return new RecordWithItems( error.GetCode(),
                    error.GetMessage() );
            }

            // A locked document is refused with NoRightsForOperation and LocalizedString018, for
            // administrators and with a caller's scope as well.
            if( loaded.GetDocument().IsLocked() )
            {
                return new RecordWithItems( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString018() );
            }
            int? parentId = loaded.GetDocument().GetParentId();

            // Only documents without a parent are accepted. Any parent id makes the request
            // invalid.
            if( parentId.HasValue )
            {
                return new RecordWithItems( ResultCode.InvalidRequest,
                    LocalizedStrings.LocalizedString076() );
            }

            // The converted direction is used only for the rights check. Products below are
            // matched against the raw stored direction.
            FMAPayDirection direction = PayDirectionConverter.ToPayDirection( loaded.GetDocument().GetDirection() );
            // Income and expenditure are governed by separate modes. Administrators always pass.
            // Other accounts need Edit or EditAndReady in the mode that matches the record's
            // direction. With a caller's scope session is null and these checks are skipped.
            if( direction == FMAPayDirection.Expenditure )
            {
                // Both Edit and EditAndReady count as write access. Any other expense mode refuses
                // a non-administrator.
                if( session != null && !( session.GetAccount().IsAdministrator()
                    || ( session.GetAccount().GetExpenseRights() == EditMode2.Edit )
                    || ( session.GetAccount().GetExpenseRights() == EditMode2.EditAndReady ) ) )
                {
                    return new RecordWithItems( ResultCode.NoRightsForOperation,
                        LocalizedStrings.LocalizedString166() );
                }
            }
            else
            {
                // Same rule as above, using the income mode for every direction other than
                // Expenditure.
                if( session != null && !( session.GetAccount().IsAdministrator()
                    || ( session.GetAccount().GetIncomeRights() == EditMode2.Edit )
                    || ( session.GetAccount().GetIncomeRights() == EditMode2.EditAndReady ) ) )
                {
                    return new RecordWithItems( ResultCode.NoRightsForOperation,
                        LocalizedStrings.LocalizedString166() );
                }
            }

            // Used as a set: only the keys matter and the values stay null. It is filled from
            // products and then checked for every entry.
            System.Collections.Generic.Dictionary<int, string> allowedItems = new System.Collections.Generic.Dictionary<int, string>();

            // Loads the project's products for the request's revision and payload before any entry
            // is inserted.
            ProductsException projectParameters = GetStore().FetchProducts(
                new ChunkBlob( request.GetRevision(),
                    request.GetPayload() ),
                scope );
            if( projectParameters.HasError() )
            {
                var error = BuildErrorResult( projectParameters );
                return new RecordWithItems( error.GetCode(),
                    error.GetMessage() );
            }

            // Only products the account may see are considered, and of those only the ones whose
            // level equals the record's direction become allowed item ids. With a caller's scope
            // the account is looked up here, as BuildRecordGraph does.
            UserSession submitter = session ?? FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( submitter == null )
            {
                return new RecordWithItems( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }
            TableDefinition3[] tables = FilterAllowedIds( submitter.GetAccount(),
                projectParameters.GetProducts() );

            // Example: if FilterAllowedIds returns products 3 and 8 at the document's direction
            // level and product 5 at another level, the keys are 3 and 8. An entry with item id 5
            // then fails the check below.
            foreach( TableDefinition3 table in tables )
            {
                if( loaded.GetDocument().GetDirection() == table.GetLevel() )
                {
                    allowedItems[table.GetIdentifier()] = null;
                }
            }

            // Holds one ContactRecord2 per entry, in the order of the request's entries.
            System.Collections.Generic.List<ContactRecord2> results = new System.Collections.Generic.List<ContactRecord2>();

            // This cache and the three below are per call and keyed by id. Repeated criteria,
            // config, item and connection ids in one batch reach the store once each, and the
            // caches are dropped when the call returns.
            System.Collections.Generic.Dictionary<int, FilterCriteria> criteriaCache = new System.Collections.Generic.Dictionary<int, FilterCriteria>();

            System.Collections.Generic.Dictionary<int, ConfigRecord> configCache = new System.Collections.Generic.Dictionary<int, ConfigRecord>();

            System.Collections.Generic.Dictionary<int, DetailedItemRecord> itemCache = new System.Collections.Generic.Dictionary<int, DetailedItemRecord>();

            System.Collections.Generic.Dictionary<int, ConnectionOptions> optionsCache = new System.Collections.Generic.Dictionary<int, ConnectionOptions>();
            // Entries are processed in order, and each one is inserted before its lookups run. The
            // first failure returns at once, and earlier inserts are left to the rollback when the
            // connection is owned.
            foreach( EntryRecord ent in request.GetEntries() )
            {
                int? entryRevision = ent.GetRevision();

                int revision = request.GetRevision5();
                // Checks value and presence together. With GetRevision5 of 4, an entry revision of
                // 4 passes and 3 fails. A null revision fails through the HasValue test even when
                // GetRevision5 is 0, where GetValueOrDefault alone would have matched.
                if( ( entryRevision.GetValueOrDefault() != revision )
                    || !entryRevision.HasValue )
                {
                    return new RecordWithItems( ResultCode.InvalidRequest,
                        LocalizedStrings.LocalizedString076() );
                }

                // An item id outside allowedItems rejects the whole batch. Entries already
                // inserted are then rolled back when the connection is owned.
                if( !allowedItems.ContainsKey( ent.GetItemId() ) )
                {
                    return new RecordWithItems( ResultCode.InvalidRequest,
                        LocalizedStrings.LocalizedString076() );
                }

                // The status code from this insert is what ends up in the entry's ContactRecord2.
                StatusFailure entryParameters = GetStore().InsertRecordWithExtras(
                    ent,
                    scope );

                if( entryParameters.HasError() )
                {
                    var error = BuildErrorResult( entryParameters );
                    return new RecordWithItems( error.GetCode(),
                        error.GetMessage() );
                }

                string category = null;
                var criteriaId = ent.GetCriteriaId();

                // Without a criteria id the category stays null. The same applies to the title
                // when there is no config id.
                if( criteriaId.HasValue )
                {
                    FilterCriteria criteria = null;

                    // On a miss, the criteria is loaded once and stored in the cache. Later
                    // entries with the same id reuse it without another store call.
                    if( !criteriaCache.TryGetValue( criteriaId.Value,
                        out criteria ) )
                    {
                        ContractorEditFault criteriaData = GetStore().SelectEntityDetail(
                            new IndexedChunkBlob( request.GetRevision(),
                                request.GetPayload(),
                                criteriaId.Value ),
                            scope );

                        // A lookup failure stops the batch even after this entry's insert
                        // succeeded.
                        if( criteriaData.HasError() )
                        {
                            var error = BuildErrorResult( criteriaData );
                            return new RecordWithItems( error.GetCode(),
                                error.GetMessage() );
                        }

                        criteria = criteriaData.GetPayload();
                        criteriaCache[criteriaId.Value] = criteria;
                    }

                    category = criteria.GetCategory();
                }

                string title = null;
                var configId = ent.GetConfigId();

                if( configId.HasValue )
                {
                    ConfigRecord config = null;
                    // Same cache-or-load pattern as for criteria, keyed by config id, and used for
                    // the title.
                    if( !configCache.TryGetValue( configId.Value,
                        out config ) )
                    {
                        ProjectRequestException configData = GetStore().SelectRecord(
                            new RecordIdRequest( request.GetRevision(),
                                request.GetPayload(),
                                configId.Value ),
                            scope );

                        if( configData.HasError() )
                        {
                            var error = BuildErrorResult( configData );
                            return new RecordWithItems( error.GetCode(),
                                error.GetMessage() );
                        }

                        config = configData.GetRequest();
                        configCache[configId.Value] = config;
                    }

                    title = config.GetTitle();
                }

                string userName = null;
                ConnectionOptions options = null;
                // Unlike criteria and config, the connection id is not optional and is always
                // resolved, so every entry gets options and a user name.
                if( !optionsCache.TryGetValue( ent.GetConnectionId(),
                    out options ) )
                {
                    AccountEditFault optionsData = GetStore().SelectDetailed(
                        new SequencedMessage( request.GetRevision(),
                            request.GetPayload(),
                            ent.GetConnectionId() ),
                        scope );

                    if( optionsData.HasError() )
                    {
                        var error = BuildErrorResult( optionsData );
                        return new RecordWithItems( error.GetCode(),
                            error.GetMessage() );
                    }

                    options = optionsData.GetPayload();
                    optionsCache[ent.GetConnectionId()] = options;
                }

                userName = options.GetUser();

                string itemName = null;
                DetailedItemRecord kindData = null;
                // Item details are always resolved, keyed by the item id already checked against
                // allowedItems.
                if( !itemCache.TryGetValue( ent.GetItemId(),
                    out kindData ) )
                {
                    TableFailure entryKindData = GetStore().GetItemDetail(
                        new NumberedRecord( request.GetRevision(),
                            request.GetPayload(),
                            ent.GetItemId() ),
                        scope );

                    if( entryKindData.HasError() )
                    {
                        var error = BuildErrorResult( entryKindData );
                        return new RecordWithItems( error.GetCode(),
                            error.GetMessage() );
                    }

                    kindData = entryKindData.GetTable();
                    itemCache[ent.GetItemId()] = kindData;
                }

                itemName = kindData.GetName();
                // Combines the entry key, the insert status code and the four looked-up names. Any
                // of the first two names may be null, as described above.
                results.Add( new ContactRecord2( ent.GetKey(),
                    entryParameters.GetStatusCode(),
                    category,
                    title,
                    itemName,
                    userName ) );
            }

            // The commit is also called with a caller's scope. In that case the finally does
            // nothing, neither rolling back nor closing.
            TableException commitResult = GetStore().CommitTransaction( scope );
            if( commitResult.HasError() )
            {
                var error = BuildErrorResult( commitResult );
                return new RecordWithItems( error.GetCode(),
                    error.GetMessage() );
            }

            // Set right after the commit succeeds and before the broadcast, so the finally never
            // rolls back a committed transaction.
            committed = true;
            // Broadcast only after a successful commit. A null owner id becomes 0 through
            // GetValueOrDefault, and the record id is passed in two positions.
            BroadcastToSessions( new AuditEntry( loaded.GetDocument().GetOwnerId().GetValueOrDefault(),
                loaded.GetDocument().GetRecordId(),
                false,
                false,
                false,
                loaded.GetDocument().GetRecordId() ),
                request.GetRevision() );

            return new RecordWithItems( ResultCode.Success,
                null,
                results.ToArray() );
        }
        finally
        {
            // With an owned connection, any return before the commit rolls back and then closes.
            // With a caller's scope nothing is rolled back or closed here.
            if( !externalScope )
            {
                if( !committed )
                {
                    GetStore().RollbackTransaction( scope );
                }
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Reads entries with two SearchEntries calls filtered by the request's flag. The second call
    /// starts at the offset reported by the first, and the two parts are returned concatenated with
    /// the first call's entries first. Non-administrators need CanViewPayments for either flag
    /// value.
    /// </summary>
    public TableDescriptor ReadLedger( FlagPayload request, ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        PayloadFault connection;
        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new TableDescriptor( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167(),
                    null );
            }

            // Both values of GetFlagged lead to the same CanViewPayments check for
            // non-administrators.
            if( !session.GetAccount().IsAdministrator() )
            {
                if( request.GetFlagged() )
                {
                    if( !session.GetAccount().CanViewPayments() )
                    {
                        return new TableDescriptor( ResultCode.NoRightsForOperation,
                            LocalizedStrings.LocalizedString166(),
                            null );
                    }
                }
                else
                {
                    if( !session.GetAccount().CanViewPayments() )
                    {
                        return new TableDescriptor( ResultCode.NoRightsForOperation,
                            LocalizedStrings.LocalizedString166(),
                            null );
                    }
                }
            }

            connection = GetStore().OpenConnection( false );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new TableDescriptor( error.GetCode(),
                    error.GetMessage(),
                    null );
            }

            scope = connection.GetPayload();
        }

        try
        {
            // The second boolean and the offset differ between the two calls. The first call
            // passes true with offset 0; the second passes false with firstPart.GetNextOffset().
            EntryResult2 firstPart = GetStore().SearchEntries(
                request.GetFlagged(),
                true,
                0,
                scope );

            if( firstPart.HasError() )
            {
                var error = BuildErrorResult( firstPart );
                return new TableDescriptor( error.GetCode(),
                    error.GetMessage(),
                    null );
            }

            // Depends on the first part succeeding, because its next offset is the starting point.
            EntryResult2 secondPart = GetStore().SearchEntries(
                request.GetFlagged(),
                false,
                firstPart.GetNextOffset(),
                scope );

            // An error in either part discards both parts and returns that error.
            if( secondPart.HasError() )
            {
                var error = BuildErrorResult( secondPart );
                return new TableDescriptor( error.GetCode(),
                    error.GetMessage(),
                    null );
            }

            // This sets only the initial capacity; the list grows to hold both parts.
            System.Collections.Generic.List<NamedItem> items = new System.Collections.Generic.List<NamedItem>( secondPart.GetEntries().Length
                                                                        + 1 );

            items.AddRange( firstPart.GetEntries() );
            items.AddRange( secondPart.GetEntries() );

            TableDescriptor result = new TableDescriptor( ResultCode.Success,
                null,
                items.ToArray() );

            return result;
        }
        finally
        {
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Uses no connection scope. It authenticates, requires CanManageParameters unless the account
    /// is an administrator, and returns ExporterBridge.ExecuteDataTask's result unchanged.
    /// </summary>
    public IntArrayRecord ReadSummary( DataRequest request )
    {
        UserSession session = null;

        session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
        if( session == null )
        {
            return new IntArrayRecord( ResultCode.UserNotConnected,
                LocalizedStrings.LocalizedString167(),
                null );
        }
        if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanManageParameters() )
        {
            return new IntArrayRecord( ResultCode.NoRightsForOperation,
                LocalizedStrings.LocalizedString166(),
                null );
        }

        IntArrayRecord result = ExporterBridge.ExecuteDataTask( request );
        return result;
    }

    /// <summary>
    /// Validates the kind before authenticating, so an invalid kind gives InvalidRequest even
    /// without a session. It then applies the same parameter-rights check as ReadSummary before
    /// calling ExecuteActionTask.
    /// </summary>
    public EntryList ReadDetails( KindRecord request )
    {
        UserSession session = null;
        if( !KindRecord.IsValidKind( request.GetKind() ) )
        {
            return new EntryList( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076(),
                null );
        }

        session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
        if( session == null )
        {
            return new EntryList( ResultCode.UserNotConnected,
                LocalizedStrings.LocalizedString167(),
                null );
        }
        if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanManageParameters() )
        {
            return new EntryList( ResultCode.NoRightsForOperation,
                LocalizedStrings.LocalizedString166(),
                null );
        }

        EntryList result = ExporterBridge.ExecuteActionTask( request );
        return result;
    }

    /// <summary>
    /// The order of checks differs from ReadDetails: authentication comes first, then the
    /// attachment's presence and kind, then rights. The null attachment check comes before GetKind
    /// is called on it.
    /// </summary>
    public NameNode ReadNotice( ItemRecord3 request )
    {
        UserSession session = null;

        session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
        if( session == null )
        {
            return new NameNode( ResultCode.UserNotConnected,
                LocalizedStrings.LocalizedString167(),
                null );
        }

        if( request.GetAttachment() == null )
        {
            return new NameNode( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076(),
                null );
        }
        if( !KindRecord.IsValidKind( request.GetAttachment().GetKind() ) )
        {
            return new NameNode( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076(),
                null );
        }
        if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanManageParameters() )
        {
            return new NameNode( ResultCode.NoRightsForOperation,
                LocalizedStrings.LocalizedString166(),
                null );
        }

        // The bridge result is returned unchanged, as in ReadSummary and ReadDetails.
        NameNode result = ExporterBridge.ExecuteIdentityTask( request );
        return result;
    }

    /// <summary>
    /// Checks view or edit rights for one catalog kind, then claims a per-session key for that kind
    /// and mode. ApplyRights removes the mapping built from the same kind and edit flag.
    /// </summary>
    public TypedValue2 CheckRights( ListRequest4 request )
    {
        UserSession session = null;
        // Kind validity is checked before authentication, so an unknown kind gives InvalidRequest
        // even without a session.
        if( !PayloadEnvelope.IsKindValid( request.GetCatalogKind() ) )
        {
            return new TypedValue2( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076() );
        }

        session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
        if( session == null )
        {
            return new TypedValue2( ResultCode.UserNotConnected,
                LocalizedStrings.LocalizedString167() );
        }

        // Administrators skip the per-kind rights but still go through the key claim below.
        if( !session.GetAccount().IsAdministrator() )
        {
            // Each kind sends an edit request to a CanEdit right and a view request to a CanView
            // right. Pages and Fma both use the properties rights.
            switch( request.GetCatalogKind() )
            {
                case CatalogKind.PaymentRegisterTemplate:
                    if( request.IsForEdit() )
                    {
                        if( !session.GetAccount().CanEditPayments() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    else
                    {
                        if( !session.GetAccount().CanViewPayments() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    break;

                case CatalogKind.Pages:
                    if( request.IsForEdit() )
                    {
                        if( !session.GetAccount().CanEditProperties() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    else
                    {
                        if( !session.GetAccount().CanViewProperties() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    break;

                case CatalogKind.BudgetTemplates:
                    if( request.IsForEdit() )
                    {
                        if( !session.GetAccount().CanEditTemplates() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    else
                    {
                        if( !session.GetAccount().CanViewTemplates() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    break;

                case CatalogKind.Contractors:
                    if( request.IsForEdit() )
                    {
                        if( !session.GetAccount().CanEditClients() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    else
                    {
                        if( !session.GetAccount().CanViewClients() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    break;

                case CatalogKind.Fma:
                    if( request.IsForEdit() )
                    {
                        if( !session.GetAccount().CanEditProperties() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    else
                    {
                        if( !session.GetAccount().CanViewProperties() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    break;

                case CatalogKind.Projects:
                    if( request.IsForEdit() )
                    {
                        if( !session.GetAccount().CanEditProjects() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    else
                    {
                        if( !session.GetAccount().CanViewProjects() )
                        {
                            return new TypedValue2( ResultCode.NoRightsForOperation,
                                LocalizedStrings.LocalizedString166() );
                        }
                    }
                    break;

                // A valid kind not listed here is refused for non-administrators with
                // UserNotConnected and LocalizedString167.
                default:
                    return new TypedValue2( ResultCode.UserNotConnected,
                        LocalizedStrings.LocalizedString167() );
            }
        }

        // The key is the numeric kind plus the edit flag, so viewing and editing the same kind use
        // different keys.
        SegmentKey key = new SegmentKey( (int)request.GetCatalogKind(),
            request.IsForEdit() );

        UserSession owner = AddOrGetSession( key,
            session );

        // A non-null owner is reported as RecordBlocked, with the owner's login formatted into
        // LocalizedString132.
        if( owner != null )
        {
            return new TypedValue2( ResultCode.RecordBlocked,
                string.Format( LocalizedStrings.LocalizedString132(),
                owner.GetAccount().GetLogin() ) );
        }

        return new TypedValue2( ResultCode.Success,
            null );
    }

    /// <summary>
    /// Removes the mapping that CheckRights claims. The key is rebuilt from the kind and edit flag,
    /// so both must match the earlier call. Beyond an authenticated session, no rights are checked.
    /// </summary>
    public KeyedTextEntry ApplyRights( ListRequest4 request )
    {
        if( !PayloadEnvelope.IsKindValid( request.GetCatalogKind() ) )
        {
            return new KeyedTextEntry( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076() );
        }

        UserSession session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
        if( session == null )
        {
            return new KeyedTextEntry( ResultCode.UserNotConnected,
                LocalizedStrings.LocalizedString167() );
        }

        RemoveSessionMapping( new SegmentKey( (int)request.GetCatalogKind(),
            request.IsForEdit() ),
            session );

        return new KeyedTextEntry( ResultCode.Success,
            null );
    }

    /// <summary>
    /// Claims a per-session key built from the request's flag, then fetches item statuses with
    /// FetchItemsByAccount. On success the key stays mapped to the session: DeleteRecords checks
    /// for it and RemoveRights removes it. On a failure after the claim, the key is released. With
    /// a caller's scope, no key is taken and no rights are checked.
    /// </summary>
    public TableTypeDefinition CreateRecord( FlaggedBlobEntry request,
        ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        // Built once so that claim and release use the same key value.
        var lockKey = new CodedFault( request.GetFlagAsInt() );

        // True while this call holds the key and must release it. It is cleared on success so the
        // finally leaves the key held.
        bool locked = false;
        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new TableTypeDefinition( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167(),
                    null );
            }

            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors() )
            {
                return new TableTypeDefinition( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166(),
                    null );
            }

            // A non-null result is reported as RecordBlocked. The return happens before locked is
            // set, so nothing is released for it.
            UserSession owner = AddOrGetSession( lockKey, session );
            if( owner != null )
            {
                return new TableTypeDefinition( ResultCode.RecordBlocked,
                    string.Format( LocalizedStrings.LocalizedString132(),
                    owner.GetAccount().GetLogin() ),
                    null );
            }

            locked = true;

            PayloadFault connection = GetStore().OpenConnection( false );

            // This failure happens before the try, so the finally cannot release the key. It is
            // removed here directly.
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                RemoveSessionMapping( lockKey, session );
                return new TableTypeDefinition( error.GetCode(),
                    error.GetMessage(),
                    null );
            }

            scope = connection.GetPayload();
        }

        try
        {
            ItemsResult4 items = GetStore().FetchItemsByAccount( request,
                scope );

            // An error here leaves locked true, so the finally releases the key before closing.
            if( items.HasError() )
            {
                var error = BuildErrorResult( items );
                return new TableTypeDefinition( error.GetCode(),
                    error.GetMessage(),
                    null );
            }

            // Cleared only on success, so the finally keeps the key mapped to this session.
            locked = false;

            return new TableTypeDefinition( ResultCode.Success,
                null,
                items.GetStatuses() );
        }
        finally
        {
            // locked is still true here only when an owned call failed inside the try.
            if( !externalScope )
            {
                if( locked )
                {
                    RemoveSessionMapping( lockKey,
                        session );
                }
                GetStore().CloseConnection( scope );
            }
        }
    }

    /// <summary>
    /// Releases the key that CreateRecord claims, built as a CodedFault from the request's flag
    /// code. Only an authenticated session is required.
    /// </summary>
    public KeyedTextEntry RemoveRights( FlaggedRecord request )
    {
        UserSession session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
        if( session == null )
        {
            return new KeyedTextEntry( ResultCode.UserNotConnected,
                LocalizedStrings.LocalizedString167() );
        }

        RemoveSessionMapping( new CodedFault( request.GetFlagCode() ), session );

        return new KeyedTextEntry( ResultCode.Success,
            null );
    }

    /// <summary>
    /// Replaces the stored items for the request's enabled flag. It deletes by that flag, inserts
    /// each item, commits, then broadcasts an EnabledOption. With an owned connection, the session
    /// must hold the CreateRecord key and the item codes must be unique.
    /// </summary>
    public ValueRecord DeleteRecords( FlaggedItemsRecord request,
        ConnectionScope scope )
    {
        var externalScope = true;
        UserSession session = null;
        bool committed = false;
        // A null item list is rejected before authentication, on both paths.
        if( request.GetItems() == null )
        {
            return new ValueRecord( ResultCode.InvalidRequest,
                LocalizedStrings.LocalizedString076() );
        }

        // Built only on the owned path, so duplicate codes are rejected only when this call opens
        // its own connection.
        System.Collections.Generic.Dictionary<int, string> codes;

        if( scope == null )
        {
            externalScope = false;

            session = FindAuthorizedSession( request.GetRevision(), request.GetPayload() );
            if( session == null )
            {
                return new ValueRecord( ResultCode.UserNotConnected,
                    LocalizedStrings.LocalizedString167() );
            }

            if( !session.GetAccount().IsAdministrator() && !session.GetAccount().CanEditContractors() )
            {
                return new ValueRecord( ResultCode.NoRightsForOperation,
                    LocalizedStrings.LocalizedString166() );
            }

            // The key must already be held from CreateRecord, or the result is NoLockError.
            if( !ContainsSession( new CodedFault( request.GetFlagCode() ),
                session ) )
            {
                return new ValueRecord( ResultCode.NoLockError,
                    LocalizedStrings.LocalizedString089() );
            }

            codes = new System.Collections.Generic.Dictionary<int, string>();
            // Example: for codes 5, 7, 5 the first two pass, and the second 5 fails with
            // InvalidRequest before any connection is opened.
            foreach( StatusRecord item in request.GetItems() )
            {
                if( codes.ContainsKey( item.GetCode() ) )
                {
                    return new ValueRecord( ResultCode.InvalidRequest,
                        LocalizedStrings.LocalizedString076() );
                }
                codes[item.GetCode()] = null;
            }

            PayloadFault connection = GetStore().OpenConnection( true );
            if( connection.HasError() )
            {
                var error = BuildErrorResult( connection );
                return new ValueRecord( error.GetCode(),
                    error.GetMessage() );
            }

            scope = connection.GetPayload();
        }

        try
        {
            // Deletes first, then inserts. Any later insert or commit failure reaches the finally
            // with committed still false, which calls RollbackTransaction.
            InternalErrorException deleted = GetStore().DeleteByKey( request.GetIsEnabled(),
                scope );

            if( deleted.HasError() )
            {
                var error = BuildErrorResult( deleted );
                return new ValueRecord( error.GetCode(),
                    error.GetMessage() );
            }

            // Items are inserted in request order, and the first failing insert ends the call.
            foreach( StatusRecord item in request.GetItems() )
            {
                GenericFailure inserted = GetStore().InsertRecord( item,
                    request.GetIsEnabled(),
                    scope );

                if( inserted.HasError() )
                {
                    var error = BuildErrorResult( inserted );
                    return new ValueRecord( error.GetCode(),
                        error.GetMessage() );
                }
            }

            TableException commitResult = GetStore().CommitTransaction( scope );
            if( commitResult.HasError() )
            {
                var error = BuildErrorResult( commitResult );
                return new ValueRecord( error.GetCode(),
                    error.GetMessage() );
            }

            // Set right after the commit so the finally skips the rollback.
            committed = true;

            // Broadcast only after the commit, carrying only the enabled flag.
            BroadcastToSessions( new EnabledOption( request.GetIsEnabled() ),
                request.GetRevision() );

            return new ValueRecord( ResultCode.Success,
                null );
        }
        finally
        {
            // Unlike in SubmitBatch, the rollback here does not depend on externalScope, so a
            // failure also calls RollbackTransaction on a caller's scope. Closing still happens
            // only for an owned connection.
            if( !committed )
            {
                GetStore().RollbackTransaction( scope );
            }
            if( !externalScope )
            {
                GetStore().CloseConnection( scope );
            }
        }
    }
}
