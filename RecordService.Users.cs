/*
 * Handles check-out, check-in, editing, creation, deletion and listing of records for connected
 * sessions, with every data access going through the store returned by GetStore(). The public
 * methods follow one pattern. When the caller passes no ConnectionScope, the method finds the
 * caller's session with FindAuthorizedSession, checks account rights, may take a per-record lock
 * with AddOrGetSession under a MessageSizeLimit key, and opens its own connection. When a scope is
 * passed, those checks are skipped and that scope is used. Each store call returns an object with
 * HasError, and the first failure is turned by BuildErrorResult into the returned code and
 * message. Finally blocks release locks taken in the call, roll back uncommitted writes and close
 * only connections the method opened itself.
 */
using System;

internal sealed partial class RecordService
{
    /// <summary>
    /// Loads a record together with its child arrays and six id lists. When no scope is passed, a
    /// successful call leaves the record locked to the calling session, so SaveRecordChanges later
    /// finds the lock through ContainsSession.
    /// </summary>
    public CheckOutResult CheckOutRecord( CounterRecord e, ConnectionScope transaction )
    {
        // Despite its name, this flag is false exactly when this method opened the connection
        // itself, and the finally block closes the connection only then; a caller-supplied scope
        // is left open.
        bool createdTransaction = true;
        UserSession lockingRecord = null;
        // The lock key is built from e.GetCount(), the same value every store query below uses, so
        // the lock and the loaded data refer to the same record.
        MessageSizeLimit key = new MessageSizeLimit( e.GetCount() );
        // True only while this call holds a lock it must give back if anything fails; it stays
        // false when a scope is passed, because no lock is taken on that path.
        bool lockUpdate = false;

        // With a caller-supplied scope there is no session lookup, rights check or lock here, and
        // lockingRecord stays null.
        if( transaction == null )
        {
            createdTransaction = false;

            // A null result means the request's GetRevision and GetPayload values matched no
            // session, and the call ends with UserNotConnected before anything is locked or
            // opened.
            lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
            if( lockingRecord == null )
                return new CheckOutResult( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null );

            // Administrators pass whatever their mode; any other account needs ViewMode.Edit,
            // otherwise the call returns NoRightsForOperation.
            if( lockingRecord.GetAccount().IsAdministrator() == false && lockingRecord.GetAccount().GetCondition() != ViewMode.Edit )
                return new CheckOutResult( ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null );

            // A non-null result is the session that already blocks the record, and its login fills
            // the RecordBlocked message. A null result lets the call continue as the lock holder.
            UserSession blockedBy = AddOrGetSession( key, lockingRecord );
            if( blockedBy != null )
                return new CheckOutResult( ResultCode.RecordBlocked, string.Format( LocalizedStrings.LocalizedString132(), blockedBy.GetAccount().GetLogin() ), null );

            // Set only after the lock is taken, so that every early return from the try block
            // releases the lock in the finally block.
            lockUpdate = true;

            // The connection is opened with false, as on the other read-only paths here. On
            // failure the lock is removed by hand, because the try/finally has not been entered
            // yet.
            PayloadFault transactionResult = GetStore().OpenConnection( false );
            if( transactionResult.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( transactionResult );
                RemoveSessionMapping( key, lockingRecord );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            transaction = transactionResult.GetPayload();
        }

        try
        {
            // Every query runs on the same scope. The first one that reports HasError ends the
            // call, and since lockUpdate is still true, the finally block removes the lock.
            InternalFailure2 ret = GetStore().GetRecord( e, transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            // Items from ReadRecordArray and parts from ReadFlags are both keyed by e.GetCount().
            // They are attached to the record only after both reads succeed.
            RecordArrayException luser = GetStore().ReadRecordArray( new ValueHolder( e.GetCount() ), transaction );
            if( luser.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( luser );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            ItemArrayFault lgroup = GetStore().ReadFlags( new SlotKey( e.GetCount() ), transaction );
            if( lgroup.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( lgroup );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            ret.GetRecord().SetItems( luser.GetRecords() );
            ret.GetRecord().SetParts( lgroup.GetItems() );

            // All six id lists are fetched before any of them is attached, so the setters below
            // run only when every query has succeeded.
            IdListFailure r = GetStore().FindIdsByName( e.GetCount(), transaction );
            if( r.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            IdListFailure r2 = GetStore().FindIdsByCode( e.GetCount(), transaction );
            if( r2.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r2 );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            IdListFailure r3 = GetStore().FindIdsByTitle( e.GetCount(), transaction );
            if( r3.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r3 );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            IdListFailure r4 = GetStore().FindIdsByOwner( e.GetCount(), transaction );
            if( r4.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r4 );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            IdListFailure r5 = GetStore().FindIdsByType( e.GetCount(), transaction );
            if( r5.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r5 );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            IdListFailure r6 = GetStore().FindIdsByGroup( e.GetCount(), transaction );
            if( r6.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r6 );
                return new CheckOutResult( joe.GetCode(), joe.GetMessage(), null );
            }

            // Pairing of query to setter: name to SetIndexes, code to SetOffsets, title to
            // SetLengths, owner to SetWeights, type to SetRanks, group to SetKeys.
            ret.GetRecord().SetIndexes( r.GetIds() );
            ret.GetRecord().SetOffsets( r2.GetIds() );
            ret.GetRecord().SetLengths( r3.GetIds() );
            ret.GetRecord().SetWeights( r4.GetIds() );
            ret.GetRecord().SetRanks( r5.GetIds() );
            ret.GetRecord().SetKeys( r6.GetIds() );

            // Clearing the flag keeps the lock after a successful check-out. Among these methods,
            // only UndoCheckOut gives it up explicitly.
            lockUpdate = false;

            return new CheckOutResult( ResultCode.Success, null, ret.GetRecord() );
        }
        finally
        {
            // This runs on every early return inside the try and on exceptions from the store, so
            // a failed check-out does not leave the record locked.
            if( lockUpdate == true )
                RemoveSessionMapping( key, lockingRecord );

            // The connection is closed only when it was opened above; a scope passed in by the
            // caller stays open.
            if( !createdTransaction )
            {
                GetStore().CloseConnection( transaction );
            }
        }
    }

    /// <summary>
    /// Releases a check-out lock without any store access. The caller is looked up as in
    /// CheckOutRecord, then the mapping for e.GetCount() is removed for that session. The call
    /// returns Success whenever the session is found, whether or not a lock existed, because the
    /// result of RemoveSessionMapping is not checked.
    /// </summary>
    public KeyedTextEntry UndoCheckOut( CounterRecord e )
    {
        UserSession lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
        if( lockingRecord == null )
            return new KeyedTextEntry( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167() );

        RemoveSessionMapping( new MessageSizeLimit( e.GetCount() ), lockingRecord );
        return new KeyedTextEntry( ResultCode.Success, null );
    }

    /// <summary>
    /// Reads one record's detail on a connection of its own, with no session check and no child
    /// lists. The result carries both the record and the payload from GetRecordDetail.
    /// </summary>
    private SingleItemRecord DownloadRecord( NamedRecord2 e )
    {
        PayloadFault transactionResult = GetStore().OpenConnection( false );
        if( transactionResult.HasError() )
        {
            ErrorInfo joe = BuildErrorResult( transactionResult );
            return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
        }

        ConnectionScope transaction = transactionResult.GetPayload();

        try
        {
            // On error the finally block still closes the connection, because it was opened before
            // the try.
            NoDataException lhist = GetStore().GetRecordDetail( e, transaction );
            if( lhist.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( lhist );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            return new SingleItemRecord( ResultCode.Success, null, lhist.GetRecord(), lhist.GetPayload() );
        }
        finally
        {
            GetStore().CloseConnection( transaction );
        }
    }

    /// <summary>
    /// Works like DownloadRecord but also fills the record's child arrays and six id lists, the
    /// same set CheckOutRecord loads. There are no session, rights or lock checks, and the method
    /// always opens and closes its own connection.
    /// </summary>
    public SingleItemRecord QueryUserInfo( NamedRecord2 e )
    {
        PayloadFault transactionResult = GetStore().OpenConnection( false );
        if( transactionResult.HasError() )
        {
            ErrorInfo joe = BuildErrorResult( transactionResult );
            return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
        }

        ConnectionScope transaction = transactionResult.GetPayload();
        NoDataException lhist = null;

        try
        {
            // The detail read must succeed first, because every later query is keyed by a value
            // taken from the record it returns.
            lhist = GetStore().GetRecordDetail( e, transaction );
            if( lhist.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( lhist );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            // From here on, the loaded record's GetLimit() is the key for every query, not a field
            // of the request.
            RecordArrayException luser = GetStore().ReadRecordArray( new ValueHolder( lhist.GetRecord().GetLimit() ), transaction );
            if( luser.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( luser );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            ItemArrayFault lgroup = GetStore().ReadFlags( new SlotKey( lhist.GetRecord().GetLimit() ), transaction );
            if( lgroup.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( lgroup );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            lhist.GetRecord().SetItems( luser.GetRecords() );
            lhist.GetRecord().SetParts( lgroup.GetItems() );

            // These are the same six queries and setter pairs as in CheckOutRecord. Any failure
            // returns before the record gets its lists, and the finally block closes the
            // connection.
            IdListFailure r = GetStore().FindIdsByName( lhist.GetRecord().GetLimit(), transaction );
            if( r.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            IdListFailure r2 = GetStore().FindIdsByCode( lhist.GetRecord().GetLimit(), transaction );
            if( r2.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r2 );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            IdListFailure r3 = GetStore().FindIdsByTitle( lhist.GetRecord().GetLimit(), transaction );
            if( r3.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r3 );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            IdListFailure r4 = GetStore().FindIdsByOwner( lhist.GetRecord().GetLimit(), transaction );
            if( r4.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r4 );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            IdListFailure r5 = GetStore().FindIdsByType( lhist.GetRecord().GetLimit(), transaction );
            if( r5.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r5 );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            IdListFailure r6 = GetStore().FindIdsByGroup( lhist.GetRecord().GetLimit(), transaction );
            if( r6.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r6 );
                return new SingleItemRecord( joe.GetCode(), joe.GetMessage(), null, null );
            }

            lhist.GetRecord().SetIndexes( r.GetIds() );
            lhist.GetRecord().SetOffsets( r2.GetIds() );
            lhist.GetRecord().SetLengths( r3.GetIds() );
            lhist.GetRecord().SetWeights( r4.GetIds() );
            lhist.GetRecord().SetRanks( r5.GetIds() );
            lhist.GetRecord().SetKeys( r6.GetIds() );

            return new SingleItemRecord( ResultCode.Success, null, lhist.GetRecord(), lhist.GetPayload() );
        }
        finally
        {
            // The connection is closed on every path, including early error returns, because this
            // method always opens it.
            GetStore().CloseConnection( transaction );
        }
    }

    /// <summary>
    /// Stores a record's binary data through UpdateBlobRecord, then disconnects any session found
    /// under e.GetVersion() and broadcasts an update. A lock is taken here only when the caller
    /// holds none and is allowed to lock on the spot, and only such a lock is released at the end.
    /// </summary>
    public BinaryPayloadEntry CheckInRecord( BlobRecord4 e, ConnectionScope transaction )
    {
        UserSession lockingRecord = null;
        MessageSizeLimit key = null;
        bool createdTransaction = true;
        // True only when this call took the lock itself. In that case the finally block releases
        // it, so a check-in by a session that already held the lock leaves that lock in place.
        bool lockFilter = false;

        // A null first blob is rejected with InvalidRequest before any lookup, lock or connection.
        if( e.GetFirstBlob() == null )
            return new BinaryPayloadEntry( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        key = new MessageSizeLimit( e.GetVersion() );
        // Split runs before the session checks and outside the try block; its two parts replace
        // the first and second blobs just before the update.
        LockRelease adate = RecordLocks.Split( e.GetFirstBlob() );

        if( transaction == null )
        {
            createdTransaction = false;

            lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
            if( lockingRecord == null )
                return new BinaryPayloadEntry( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null );

            // Besides administrators and ViewMode.Edit accounts, an account whose GetLimit()
            // equals e.GetVersion() may also check in. For example, a non-edit account with limit
            // 7 can check in version 7 but gets NoRightsForOperation for version 8.
            if( !lockingRecord.GetAccount().IsAdministrator() && lockingRecord.GetAccount().GetCondition() != ViewMode.Edit && lockingRecord.GetAccount().GetLimit() != e.GetVersion() )
                return new BinaryPayloadEntry( ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null );

            // If this session holds no lock on the record, only the account whose GetLimit()
            // matches e.GetVersion() may lock it on the spot. Any other caller gets NoLockError;
            // for example, an edit-mode account with limit 3 checking in version 7 without a lock.
            if( ContainsSession( key, lockingRecord ) == false )
            {
                if( lockingRecord.GetAccount().GetLimit() == e.GetVersion() )
                {
                    UserSession blockedBy = AddOrGetSession( key, lockingRecord );
                    if( blockedBy != null )
                        return new BinaryPayloadEntry( ResultCode.RecordBlocked, string.Format( LocalizedStrings.LocalizedString132(), blockedBy.GetAccount().GetLogin() ), null );

                    lockFilter = true;
                }
                else
                    return new BinaryPayloadEntry( ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null );
            }

            // If opening fails, a lock taken just above is removed here, because the finally block
            // is not reached on this path.
            PayloadFault transactionResult = GetStore().OpenConnection( false );
            if( transactionResult.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( transactionResult );
                if( lockFilter )
                    RemoveSessionMapping( key, lockingRecord );
                return new BinaryPayloadEntry( joe.GetCode(), joe.GetMessage(), null );
            }

            transaction = transactionResult.GetPayload();
        }

        try
        {
            // The split parts are written into e itself, so the caller's object is changed before
            // the store update, even if that update then fails.
            e.SetFirstBlob( adate.GetFirstPart() );
            e.SetSecondBlob( adate.GetSecondPart() );

            // Any error from UpdateBlobRecord returns through the finally block, which closes an
            // opened connection and releases a lock taken by this call.
            KeyedErrorResult aph = GetStore().UpdateBlobRecord( e, transaction );
            if( aph.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( aph );
                return new BinaryPayloadEntry( joe.GetCode(), joe.GetMessage(), null );
            }

            // A session stored under the record's version is disconnected while its object is
            // locked, which serializes this step with other code that locks the same session
            // object.
            UserSession record = FindSession( e.GetVersion() );
            if( record != null )
            {
                lock( record )
                {
                    Disconnect( e.GetVersion() );
                }
            }

            // Other sessions get an EndFilterUpd event with ActionKind2.Update for the record's
            // version, and the request's revision is passed along with it.
            BroadcastToSessions( new AuditEntry2( EventKind.EndFilterUpd, ActionKind2.Update, false, e.GetVersion() ), e.GetRevision() );

            return new BinaryPayloadEntry( ResultCode.Success, null, aph.GetItem() );
        }
        finally
        {
            // The connection is closed before the lock is released, the reverse of the order in
            // CheckOutRecord's finally block.
            if( !createdTransaction )
                GetStore().CloseConnection( transaction );

            if( lockFilter )
                RemoveSessionMapping( key, lockingRecord );
        }
    }

    /// <summary>
    /// Replaces a record's full data and all its related lists within one transaction. Validation
    /// comes first and needs no connection. With no scope passed, the caller must already hold the
    /// record's lock, which this method neither takes nor releases. After the commit, the live
    /// session stored under e.GetVersion() is rebuilt from the saved data.
    /// </summary>
    public TaggedPayload SaveRecordChanges( CatalogItemData e, ConnectionScope transaction )
    {
        UserSession lockingRecord = null;
        bool createdTransaction = true;
        // Set only after CommitTransaction succeeds. Until then the finally block rolls back,
        // which covers every early return inside the try and any exception.
        bool completed = false;

        // Every validation failure returns InvalidRequest with the same message, so the result
        // does not say which field was wrong. Scope and mode go through IsValidLayout; type,
        // status, category and kind go through IsValidMode; rules and items only need to be
        // non-null.
        if( string.IsNullOrEmpty( e.GetTitle() ) )
            return new TaggedPayload( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( ExportOptions.IsValidLayout(e.GetScope()) == false )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if (ExportOptions.IsValidLayout(e.GetMode()) == false)
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if( ExportOptions.IsValidMode(e.GetType())== false )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if( e.GetRules() == null )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if(e.GetItems() == null )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if( ExportOptions.IsValidMode(e.GetStatus())== false )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if( ExportOptions.IsValidMode(e.GetCategory()) == false )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        if( ExportOptions.IsValidMode(e.GetKind())== false )
            return new TaggedPayload(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null);

        // On this path a lock must already exist: ContainsSession has to find this session under
        // the record's key, otherwise the call returns NoLockError. The lock is left in place
        // after saving.
        if( transaction == null )
        {
            createdTransaction = false;
            MessageSizeLimit key = new MessageSizeLimit( e.GetVersion() );

            lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
            if( lockingRecord == null )
                return new TaggedPayload( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null );

            if( !lockingRecord.GetAccount().IsAdministrator() && lockingRecord.GetAccount().GetCondition() != ViewMode.Edit )
                return new TaggedPayload( ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null );

            if( !ContainsSession( key, lockingRecord ) )
                return new TaggedPayload( ResultCode.NoLockError, LocalizedStrings.LocalizedString089(), null );

            // The connection is opened with true, the mode used where this method later commits or
            // rolls back. When the caller passes a scope, this method still commits or rolls back
            // that scope itself.
            PayloadFault transactionResult = GetStore().OpenConnection( true );
            if( transactionResult.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( transactionResult );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }

            transaction = transactionResult.GetPayload();
        }

        try
        {
            // On DuplicateUniqueKey the result also carries the conflicting item and its display
            // name from the store; other errors carry neither.
            KeyedErrorResult id = GetStore().UpdateFullRecord( e, transaction );
            if( id.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( id );
                if( joe.GetCode() == ResultCode.DuplicateUniqueKey )
                    return new TaggedPayload( joe.GetCode(), joe.GetMessage(), id.GetItem(), id.GetDisplayName() );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }

            if( e.GetItems() == null )
                return new TaggedPayload( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

            if( e.GetRules() == null )
                return new TaggedPayload( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

            // Items and then flags are saved one by one under e.GetVersion(). An empty collection
            // saves nothing, and the first failure ends the loop, after which the rollback in
            // finally undoes the earlier saves.
            foreach( SlotRange verb in e.GetItems() )
            {
                InternalErrorResponse verbRes = GetStore().SaveItem( e.GetVersion(), verb, transaction );
                if( verbRes.HasError() )
                {
                    ErrorInfo joe = BuildErrorResult( verbRes );
                    return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                }
            }

            foreach( FlagRecord keyword in e.GetRules() )
            {
                EmptyResult keyRes = GetStore().SaveFlag( e.GetVersion(), keyword, transaction );
                if( keyRes.HasError() )
                {
                    ErrorInfo joe = BuildErrorResult( keyRes );
                    return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                }
            }

            // All six lists are cleared before any is refilled, so each list ends up equal to the
            // request's array, and a null array leaves that list empty. For example, stored codes
            // {1, 4} with OrderA = {4, 9} end as {4, 9}.
            ChangeResult ret = GetStore().RemoveByName( e.GetVersion(), transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }
            ret = GetStore().RemoveByCode( e.GetVersion(), transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }
            ret = GetStore().RemoveByTitle( e.GetVersion(), transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }
            ret = GetStore().RemoveByOwner( e.GetVersion(), transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }
            ret = GetStore().RemoveByType( e.GetVersion(), transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }
            ret = GetStore().RemoveByGroup( e.GetVersion(), transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }

            // Refill order and pairing: OrderA to code, OrderC to title, OrderB to owner, OrderD
            // to type, OrderF to group, OrderE to name. A null array skips its list.
            if( e.GetOrderA() != null )
            {
                foreach( int period in e.GetOrderA() )
                {
                    ret = GetStore().AddByCode( e.GetVersion(), period, transaction );
                    if( ret.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( ret );
                        return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetOrderC() != null )
            {
                foreach( int drill in e.GetOrderC() )
                {
                    ret = GetStore().AddByTitle( e.GetVersion(), drill, transaction );
                    if( ret.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( ret );
                        return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetOrderB() != null )
            {
                foreach( int options in e.GetOrderB() )
                {
                    ret = GetStore().AddByOwner( e.GetVersion(), options, transaction );
                    if( ret.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( ret );
                        return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetOrderD() != null )
            {
                foreach( int scope in e.GetOrderD() )
                {
                    ret = GetStore().AddByType( e.GetVersion(), scope, transaction );
                    if( ret.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( ret );
                        return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetOrderF() != null )
            {
                foreach( int verbs in e.GetOrderF() )
                {
                    ret = GetStore().AddByGroup( e.GetVersion(), verbs, transaction );
                    if( ret.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( ret );
                        return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetOrderE() != null )
            {
                foreach( int verbKeywords in e.GetOrderE() )
                {
                    ret = GetStore().AddByName( e.GetVersion(), verbKeywords, transaction );
                    if( ret.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( ret );
                        return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            // If the commit fails, the error is returned and, because completed is still false,
            // the finally block also calls RollbackTransaction.
            TableException splitRef = GetStore().CommitTransaction( transaction );
            if( splitRef.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( splitRef );
                return new TaggedPayload( joe.GetCode(), joe.GetMessage(), null );
            }

            // From here on the finally block no longer rolls back, so an exception during the
            // session swap leaves the committed data in place.
            completed = true;

            // The live session for this record is replaced rather than changed in place. A new
            // Account is built from the saved fields, keeping only the owner id from the old
            // account, and the connection data is copied into a new UserSession.
            UserSession dirty = FindSession( e.GetVersion() );
            if( dirty != null )
            {
                // Locking the old session object serializes the swap with other code that locks
                // it. ReplaceSessions runs inside the lock, after sessionsById already points at
                // the new session.
                lock( dirty )
                {
                    Account meas = new Account( false, null,
                        e.GetVersion(),
                        e.GetTitle(),
                        e.GetDescription(),
                        e.GetIsActive(),
                        e.GetIsVisible(),
                        e.GetIsLocked(),
                        e.GetIsRequired(),
                        e.GetIsMultiline(),
                        e.GetIsSearchable(),
                        e.GetKind(),
                        e.GetIsHidden(),
                        e.GetCategory(),
                        e.GetIsSealed(),
                        e.GetMode(),
                        e.GetStatus(),
                        e.GetScope(),
                        e.GetIsReadOnly(),
                        e.GetIsEnabled(),
                        e.GetIsShared(),
                        dirty.GetAccount().GetOwnerId(),
                        e.GetType(),
                        e.GetOption01(),
                        e.GetIsExported(),
                        e.GetOption02(),
                        e.GetOption03(),
                        e.GetOption04(),
                        e.GetOption05(),
                        e.GetOption06(),
                        e.GetOption07(),
                        e.GetOption08(),
                        e.GetOption09(),
                        e.GetOption10(),
                        e.GetOption11(),
                        e.GetOption12(),
                        e.GetOption13(),
                        e.GetOption14(),
                        e.GetOption15(),
                        e.GetOption16(),
                        e.GetOption17(),
                        e.GetOption18(),
                        e.GetOption19(),
                        e.GetOption20(),
                        e.GetOption21()
                        );
                    meas.SetItems( e.GetItems() );
                    meas.SetParts( e.GetRules() );
                    // Null order arrays become empty arrays, so the new account never holds a null
                    // list. Pairing: A to indexes, B to offsets, C to lengths, D to weights, E to
                    // ranks, F to keys.
                    meas.SetIndexes(e.GetOrderA() == null ? new int[0] : e.GetOrderA() );
                    meas.SetOffsets(e.GetOrderB() == null ? new int[0] : e.GetOrderB() );
                    meas.SetLengths(e.GetOrderC() == null ? new int[0] : e.GetOrderC() );
                    meas.SetWeights(e.GetOrderD() == null ? new int[0] : e.GetOrderD() );
                    meas.SetRanks(e.GetOrderE() == null ? new int[0] : e.GetOrderE() );
                    meas.SetKeys(e.GetOrderF() == null ? new int[0] : e.GetOrderF() );
                    UserSession newDirty = new UserSession( meas );
                    // Buffers, key pair, state, authentication flag and sequence come from the old
                    // session, so the connection carries on unchanged; only the creation time is
                    // set anew to the local current time.
                    newDirty.SetSendBuffer( dirty.GetSendBuffer() );
                    newDirty.SetReceiveBuffer( dirty.GetReceiveBuffer() );
                    newDirty.SetCreatedAt( DateTime.Now );
                    newDirty.SetKeyPair( dirty.GetKeyPair() );
                    newDirty.SetState( dirty.GetState() );
                    newDirty.SetAuthenticated( dirty.IsAuthenticated() );
                    newDirty.SetSequence( dirty.ReadSequence() );

                    sessionsById[e.GetVersion()] = newDirty;

                    ReplaceSessions( e.GetVersion() );
                }
            }

            // The broadcast is sent only after the commit and is not reached on any failure path.
            BroadcastToSessions( new AuditEntry2( EventKind.EndFilterUpd, ActionKind2.Update, false, e.GetVersion() ), e.GetRevision() );
            return new TaggedPayload( ResultCode.Success, null, id.GetItem() );
        }
        finally
        {
            if( !completed )
                GetStore().RollbackTransaction( transaction );

            if( !createdTransaction )
                GetStore().CloseConnection( transaction );
        }
    }

    /// <summary>
    /// Inserts a new record with its sections, blocks and six id lists in one transaction, with no
    /// lock taken or checked. Every child write and the broadcast use ret.GetRecord().GetLevel()
    /// from the insert result.
    /// </summary>
    public LinkRecord CreateRecord( PageDocument e, ConnectionScope transaction )
    {
        bool createdTransaction = true;
        bool completed = false;

        if( string.IsNullOrEmpty( e.GetTitle() ) )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        // These checks mirror those in SaveRecordChanges: each failure returns InvalidRequest with
        // the same message before any session lookup or connection.
        if( ExportOptions.IsValidLayout( e.GetTarget() ) == false )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( ExportOptions.IsValidLayout( e.GetMode() ) == false )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( ExportOptions.IsValidMode( e.GetKind() ) == false )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( e.GetBlocks() == null )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( e.GetSections() == null )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( ExportOptions.IsValidMode( e.GetLayout() ) == false )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( ExportOptions.IsValidMode( e.GetPriority() ) == false )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        if( ExportOptions.IsValidMode( e.GetStatus() ) == false )
            return new LinkRecord( ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), null );

        // Split of the thumbnail runs before the session checks; its two parts replace the
        // thumbnail and payload once inside the try.
        LockRelease adate = RecordLocks.Split( e.GetThumbnail() );

        if( transaction == null )
        {
            createdTransaction = false;

            UserSession lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
            if( lockingRecord == null )
                return new LinkRecord( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null );

            if( !lockingRecord.GetAccount().IsAdministrator() && lockingRecord.GetAccount().GetCondition() != ViewMode.Edit )
                return new LinkRecord( ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null );

            // The connection is opened with true because the method commits. The commit and
            // rollback below also apply to a scope passed in by the caller.
            PayloadFault transactionResult = GetStore().OpenConnection( true );
            if( transactionResult.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( transactionResult );
                return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
            }

            transaction = transactionResult.GetPayload();
        }

        try
        {
            e.SetThumbnail( adate.GetFirstPart() );
            e.SetPayload( adate.GetSecondPart() );

            // On DuplicateUniqueKey the returned LinkRecord also carries the existing record and
            // display name from the store result.
            DuplicateKeyError ret = GetStore().InsertItem( e, transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                if( joe.GetCode() == ResultCode.DuplicateUniqueKey )
                    return new LinkRecord( joe.GetCode(), joe.GetMessage(), ret.GetRecord(), ret.GetDisplayName() );
                return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
            }

            InternalErrorResponse verbRes;
            if( e.GetSections() != null )
            {
                foreach( SlotRange verb in e.GetSections() )
                {
                    // Each child write is keyed by the level of the inserted record that
                    // InsertItem returned, not by a field of e.
                    verbRes = GetStore().SaveItem( ret.GetRecord().GetLevel(), verb, transaction );
                    if( verbRes.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( verbRes );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            EmptyResult keyRes;
            if( e.GetBlocks() != null )
            {
                foreach( FlagRecord keyword in e.GetBlocks() )
                {
                    keyRes = GetStore().SaveFlag( ret.GetRecord().GetLevel(), keyword, transaction );
                    if( keyRes.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( keyRes );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            // Unlike SaveRecordChanges, nothing is removed first, and a null array just skips its
            // list. Pairing: weights to code, widths to title, offsets to owner, heights to type,
            // rows to group, columns to name.
            ChangeResult res = null;
            if( e.GetWeights() != null )
            {
                foreach( int period in e.GetWeights() )
                {
                    res = GetStore().AddByCode( ret.GetRecord().GetLevel(), period, transaction );
                    if( res.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( res );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetWidths() != null )
            {
                foreach( int drill in e.GetWidths() )
                {
                    res = GetStore().AddByTitle( ret.GetRecord().GetLevel(), drill, transaction );
                    if( res.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( res );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetOffsets() != null )
            {
                foreach( int options in e.GetOffsets() )
                {
                    res = GetStore().AddByOwner( ret.GetRecord().GetLevel(), options, transaction );
                    if( res.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( res );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetHeights() != null )
            {
                foreach( int scope in e.GetHeights() )
                {
                    res = GetStore().AddByType( ret.GetRecord().GetLevel(), scope, transaction );
                    if( res.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( res );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetRows() != null )
            {
                foreach( int verbs in e.GetRows() )
                {
                    res = GetStore().AddByGroup( ret.GetRecord().GetLevel(), verbs, transaction );
                    if( res.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( res );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            if( e.GetColumns() != null )
            {
                foreach( int verbKeywords in e.GetColumns() )
                {
                    res = GetStore().AddByName( ret.GetRecord().GetLevel(), verbKeywords, transaction );
                    if( res.HasError() )
                    {
                        ErrorInfo joe = BuildErrorResult( res );
                        return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
                    }
                }
            }

            // If the commit fails, completed stays false and the finally block also calls
            // RollbackTransaction.
            TableException splitRes = GetStore().CommitTransaction( transaction );
            if( splitRes.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( splitRes );
                return new LinkRecord( joe.GetCode(), joe.GetMessage(), null );
            }

            completed = true;

            // Other sessions get an Insert event with the new level, sent only after a successful
            // commit.
            BroadcastToSessions( new AuditEntry2( EventKind.EndFilterUpd, ActionKind2.Insert, false, ret.GetRecord().GetLevel() ), e.GetRevision() );

            return new LinkRecord( ResultCode.Success, null, ret.GetRecord() );
        }
        finally
        {
            // Rolls back on every return before the commit and on any exception, undoing the
            // insert and any child writes already made.
            if( !completed )
                GetStore().RollbackTransaction( transaction );

            if( !createdTransaction )
                GetStore().CloseConnection( transaction );
        }
    }

    /// <summary>
    /// Deletes a record by e.GetCode() under a lock held only for the duration of this call. A live
    /// session found under the same code is then disconnected, and other sessions get a Delete
    /// event.
    /// </summary>
    public DeleteResult DeleteRecord( CodePacket e, ConnectionScope transaction )
    {
        bool createdTransaction = true;
        UserSession lockingRecord = null;
        MessageSizeLimit key = new MessageSizeLimit( e.GetCode() );

        if( transaction == null )
        {
            createdTransaction = false;

            lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
            if( lockingRecord == null )
                return new DeleteResult( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null );

            if( lockingRecord.GetAccount().IsAdministrator() == false && lockingRecord.GetAccount().GetCondition() != ViewMode.Edit )
                return new DeleteResult( ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), null );

            // The lock is taken here and released on every outcome, so no lock is left for a
            // record that no longer exists.
            UserSession blockedBy = AddOrGetSession( key, lockingRecord );
            if( blockedBy != null )
                return new DeleteResult( ResultCode.RecordBlocked, string.Format( LocalizedStrings.LocalizedString132(), blockedBy.GetAccount().GetLogin() ), null );

            // If opening fails, the lock is removed by hand, because the try/finally has not been
            // entered yet.
            PayloadFault transactionResult = GetStore().OpenConnection( false );
            if( transactionResult.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( transactionResult );
                RemoveSessionMapping( key, lockingRecord );
                return new DeleteResult( joe.GetCode(), joe.GetMessage(), null );
            }

            transaction = transactionResult.GetPayload();
        }

        try
        {
            // A failure here returns through the finally block, which removes the lock and closes
            // an opened connection.
            DeletedRecordError ret = GetStore().DeleteItemByCode( e, transaction );
            if( ret.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( ret );
                return new DeleteResult( joe.GetCode(), joe.GetMessage(), null );
            }

            // Unlike CheckInRecord, Disconnect is called here without locking the session object.
            UserSession dirty = FindSession( e.GetCode() );
            if( dirty != null )
            {
                Disconnect( e.GetCode() );
            }

            BroadcastToSessions( new AuditEntry2( EventKind.EndFilterUpd, ActionKind2.Delete, false, e.GetCode() ), e.GetRevision() );
            return new DeleteResult( ResultCode.Success, null, ret.GetRecord() );
        }
        finally
        {
            // The key mapping is removed on every outcome, including success. With a
            // caller-supplied scope, lockingRecord is null at this point.
            RemoveSessionMapping( key, lockingRecord );

            if( !createdTransaction )
            {
                GetStore().CloseConnection( transaction );
            }
        }
    }

    /// <summary>
    /// Lists items through FetchItemList and arranges them with BuildTree. When no scope is passed,
    /// a non-administrator whose GetIsGrouped() is false gets Success with an empty array, without
    /// any store access.
    /// </summary>
    public TableRecord ListAttachments( PayloadRecord5 e, ConnectionScope transaction )
    {
        bool createdTransaction = true;
        UserSession lockingRecord = null;

        if( transaction == null )
        {
            createdTransaction = false;

            lockingRecord = FindAuthorizedSession( e.GetRevision(), e.GetPayload() );
            if( lockingRecord == null )
                return new TableRecord( ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null );

            // This path returns Success rather than a rights error, so such a caller sees an empty
            // list instead of a failure.
            if( lockingRecord.GetAccount().IsAdministrator() == false && lockingRecord.GetAccount().GetIsGrouped() == false )
                return new TableRecord( ResultCode.Success, null, new GroupNode[] { } );

            PayloadFault transactionResult = GetStore().OpenConnection( false );
            if( transactionResult.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( transactionResult );
                return new TableRecord( joe.GetCode(), joe.GetMessage(), null );
            }

            transaction = transactionResult.GetPayload();
        }

        try
        {
            ItemsResult2 r = GetStore().FetchItemList( e, transaction );
            if( r.HasError() )
            {
                ErrorInfo joe = BuildErrorResult( r );
                return new TableRecord( joe.GetCode(), joe.GetMessage(), null );
            }

            // BuildTree takes the flat array from the store, and its result, not the flat array,
            // is what the caller receives.
            GroupNode[] arr = r.GetItems();
            arr = BuildTree( arr );

            return new TableRecord( ResultCode.Success, null, arr );
        }
        finally
        {
            // The connection is closed only when it was opened above, on success and on error
            // alike.
            if( !createdTransaction )
            {
                GetStore().CloseConnection( transaction );
            }
        }
    }
}
