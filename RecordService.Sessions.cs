using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Security.Cryptography;

internal sealed partial class RecordService
{
    /// <summary>
    /// Length of each of the two session keys (encryption key, then signing key) that the client
    /// sends RSA-encrypted in CompleteLogin.
    /// </summary>
    private const int SessionKeyLength = 32;

    /// <summary>
    /// Returns the logged-in session of the account when the token matches the one handed out by
    /// CompleteLogin, else null.
    /// </summary>
    public UserSession FindAuthorizedSession(int userId, byte[] token)
    {
        UserSession session = FindSession(userId);
        if (session == null || session.GetState() != SessionState.In)
        {
            return null;
        }
        if (!BytesEqual2(session.GetReceiveBuffer(), token))
        {
            return null;
        }
        return session;
    }

    /// <summary>
    /// Returns the session of the account, logged in or not, or null.
    /// </summary>
    public UserSession FindSession(int accountId)
    {
        UserSession session;
        if (sessionsById.TryGetValue(accountId, out session))
        {
            return session;
        }
        return null;
    }

    /// <summary>
    /// Takes the lock for the session. Returns null when the lock is now held by the session,
    /// otherwise the session that already holds it (which may be the caller itself).
    /// </summary>
    public UserSession AddOrGetSession(EmptyHolder key, UserSession session)
    {
        lock (keyedCache)
        {
            UserSession holder;
            if (keyedCache.TryGetValue(key, out holder))
            {
                return holder;
            }
            keyedCache.Add(key, session);
            return null;
        }
    }

    /// <summary>
    /// True when the session holds the lock.
    /// </summary>
    public bool ContainsSession(EmptyHolder key, UserSession session)
    {
        lock (keyedCache)
        {
            UserSession holder;
            return keyedCache.TryGetValue(key, out holder) && ReferenceEquals(holder, session);
        }
    }

    /// <summary>
    /// Drops the lock if the session holds it; a lock of another session stays.
    /// </summary>
    public void RemoveSessionMapping(EmptyHolder key, UserSession session)
    {
        lock (keyedCache)
        {
            UserSession holder;
            if (keyedCache.TryGetValue(key, out holder) && ReferenceEquals(holder, session))
            {
                keyedCache.Remove(key);
            }
        }
    }

    /// <summary>
    /// True while any session holds any lock.
    /// </summary>
    public bool HasSessions()
    {
        lock (keyedCache)
        {
            return keyedCache.Count > 0;
        }
    }

    /// <summary>
    /// Queues the message for every logged-in session except the sender's; each session collects
    /// its queue through GetUserData.
    /// </summary>
    public void BroadcastToSessions(FlagRecordBase message, int senderUserId)
    {
        foreach (KeyValuePair<int, UserSession> pair in sessionsById)
        {
            if (pair.Key == senderUserId || pair.Value.GetState() != SessionState.In)
            {
                continue;
            }
            lock (pair.Value)
            {
                pair.Value.EnqueuePendingMessage(message);
            }
        }
    }

    /// <summary>
    /// Ends the session of the account and releases every lock it holds.
    /// </summary>
    public void Disconnect(int accountId)
    {
        UserSession session;
        if (sessionsById.TryRemove(accountId, out session))
        {
            ReleaseLocks(session);
        }
    }

    /// <summary>
    /// Hands the locks held by an earlier session object of the account to the session now
    /// registered for it (after the account was rebuilt).
    /// </summary>
    public void ReplaceSessions(int accountId)
    {
        UserSession current = FindSession(accountId);
        if (current == null)
        {
            return;
        }
        lock (keyedCache)
        {
            foreach (EmptyHolder key in keyedCache.Keys.ToList())
            {
                UserSession holder = keyedCache[key];
                if (!ReferenceEquals(holder, current) && holder.GetAccount().GetLimit() == accountId)
                {
                    keyedCache[key] = current;
                }
            }
        }
    }

    private void ReleaseLocks(UserSession session)
    {
        lock (keyedCache)
        {
            foreach (EmptyHolder key in keyedCache.Keys.ToList())
            {
                if (ReferenceEquals(keyedCache[key], session))
                {
                    keyedCache.Remove(key);
                }
            }
        }
    }

    /// <summary>
    /// First login step: checks the licence, the user name and password hash against the store and
    /// the user limit, then registers an Idle session with a fresh RSA key pair. The reply carries
    /// the public modulus and exponent and the account id to use as revision from now on.
    /// </summary>
    public BinaryPayloadResponse Login(KeyedBlobMessage request)
    {
        if (expiresAt.HasValue && DateTime.Now > expiresAt.Value)
        {
            return new BinaryPayloadResponse(ResultCode.NoLicence, null, null, null, 0, null, null);
        }
        if (string.IsNullOrEmpty(request.GetKey()) || request.GetBlob() == null)
        {
            return new BinaryPayloadResponse(ResultCode.NoUserOrPassword, null, null, null, 0, null, null);
        }

        SingleItemRecord user = QueryUserInfo(new NamedRecord2(request.GetRevision(), request.GetPayload(), request.GetKey()));
        if (user.GetMode() == ResultCode.NoDataLoaded)
        {
            return new BinaryPayloadResponse(ResultCode.NoUserOrPassword, null, null, null, 0, null, null);
        }
        if (user.GetMode() != ResultCode.Success)
        {
            return new BinaryPayloadResponse(user.GetMode(), user.GetDescription(), null, null, 0, null, null);
        }
        if (!BytesEqual2(user.GetPayload(), RecordLocks.Hash(user.GetRecord().GetOwnerId(), request.GetBlob())))
        {
            return new BinaryPayloadResponse(ResultCode.NoUserOrPassword, null, null, null, 0, null, null);
        }

        Account account = user.GetRecord();
        lock (sessionsById)
        {
            UserSession existing = FindSession(account.GetLimit());
            if (existing != null && existing.GetState() == SessionState.In)
            {
                return new BinaryPayloadResponse(ResultCode.ThisUserAlreadyLoggined, null, null, null, 0, null, null);
            }
            int loggedIn = sessionsById.Values.Count(IsAuthenticatedSession);
            if (loggedIn >= attemptCount)
            {
                return new BinaryPayloadResponse(ResultCode.CantLoginMoreThatUsers, null, null, null, 0, null, null);
            }

            UserSession session = new UserSession(account);
            session.SetKeyPair(CreateKeyPair());
            sessionsById[account.GetLimit()] = session;
            return new BinaryPayloadResponse(ResultCode.Success, null, session.GetKeyPair().GetModulusBytes(), session.GetKeyPair().GetExponentBytes(), account.GetLimit(), null, null);
        }
    }

    /// <summary>
    /// Second login step: the payload is the client's two session keys, RSA-encrypted with the
    /// public key from Login. The session keeps the keys, gets a new token and is logged in; the
    /// reply carries the token, the account and its id.
    /// </summary>
    public VersionedBlob CompleteLogin(AuthRequest request)
    {
        UserSession session = FindSession(request.GetRevision());
        if (session == null || session.GetState() != SessionState.Idle || session.GetKeyPair() == null || request.GetPayload() == null)
        {
            return new VersionedBlob(ResultCode.NoUserOrPassword, null, null, null, null);
        }

        RecordService.KeyParameters keys = session.GetKeyPair();
        BigInteger cipher = new BigInteger(ToLittleEndian(request.GetPayload()));
        byte[] plain = FromLittleEndian(BigInteger.ModPow(cipher, keys.GetPrivateExponent(), keys.GetModulus()).ToByteArray(), 2 * SessionKeyLength);
        if (plain == null)
        {
            return new VersionedBlob(ResultCode.NoUserOrPassword, null, null, null, null);
        }

        byte[] token = new byte[SessionKeyLength];
        using (RandomNumberGenerator random = RandomNumberGenerator.Create())
        {
            random.GetBytes(token);
        }
        lock (session)
        {
            session.SetSendBuffer(plain);
            session.SetReceiveBuffer(token);
            session.SetSequence(0);
            session.SetAuthenticated(true);
            session.SetState(SessionState.In);
        }
        return new VersionedBlob(ResultCode.Success, null, token, session.GetAccount(), session.GetAccount().GetLimit());
    }

    /// <summary>
    /// Ends the caller's session and releases its locks.
    /// </summary>
    public ScalarResult Logout(ConfigRequest3 request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new ScalarResult(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167());
        }
        Disconnect(request.GetRevision());
        return new ScalarResult(ResultCode.Success, null);
    }

    /// <summary>
    /// Hands the caller the messages broadcast since its last call, sorted into ScheduleData.
    /// </summary>
    public ScheduleState GetUserData(RawDataRecord request)
    {
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new ScheduleState(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null);
        }
        List<FlagRecordBase> messages;
        lock (session)
        {
            messages = session.DrainPendingMessages();
        }
        if (messages == null)
        {
            messages = new List<FlagRecordBase>();
        }
        ScheduleData data = new ScheduleData();
        data.SetSecondaryAuditEntries(messages.OfType<AuditEntry2>().ToArray());
        data.SetSortOptions(messages.OfType<SortOptions>().ToArray());
        data.SetAuditEntries(messages.OfType<AuditEntry>().ToArray());
        data.SetFlagItems(messages.OfType<FlagItem>().ToArray());
        data.SetAuditRecords(messages.OfType<AuditRecord>().ToArray());
        data.SetEnabledOptions(messages.OfType<EnabledOption>().ToArray());
        data.SetValidationRules(messages.OfType<ValidationRule>().ToArray());
        data.SetValueStamps(messages.OfType<ValueStamp>().ToArray());
        data.SetTimedIdLists(messages.OfType<TimedIdListRecord>().ToArray());
        data.SetFlagTriples(messages.OfType<FlagTriple>().ToArray());
        return new ScheduleState(ResultCode.Success, null, data);
    }

    /// <summary>
    /// Session keys and current sequence of the account's session for the server listener, or
    /// null when it has no keys yet.
    /// </summary>
    public SessionInfo GetSessionInfo(int accountId)
    {
        UserSession session = FindSession(accountId);
        if (session == null || session.GetSendBuffer() == null)
        {
            return null;
        }
        return CreateSessionInfo(accountId, session, session.ReadSequence());
    }

    /// <summary>
    /// Like GetSessionInfo, but advances the session's sequence for the next reply sent to it.
    /// </summary>
    public SessionInfo SetSessionActive(int accountId)
    {
        UserSession session = FindSession(accountId);
        if (session == null || session.GetSendBuffer() == null)
        {
            return null;
        }
        return CreateSessionInfo(accountId, session, session.NextSequence());
    }

    /// <summary>
    /// Called when the connection of the account is lost: the session ends and its locks go.
    /// </summary>
    public void ReleaseSession(int accountId)
    {
        Disconnect(accountId);
    }

    /// <summary>
    /// Drops sessions whose login was begun but not completed within the configured timeout.
    /// </summary>
    public void CheckIdleSessions()
    {
        DateTime now = DateTime.Now;
        foreach (KeyValuePair<int, UserSession> pair in sessionsById)
        {
            if (pair.Value.GetState() == SessionState.Idle && now - pair.Value.GetCreatedAt() > timeout)
            {
                Disconnect(pair.Key);
            }
        }
    }

    private static SessionInfo CreateSessionInfo(int accountId, UserSession session, long sequence)
    {
        byte[] keys = session.GetSendBuffer();
        byte[] encryptionKey = new byte[SessionKeyLength];
        byte[] signingKey = new byte[SessionKeyLength];
        Array.Copy(keys, 0, encryptionKey, 0, SessionKeyLength);
        Array.Copy(keys, SessionKeyLength, signingKey, 0, SessionKeyLength);
        return new SessionInfo(accountId, encryptionKey, signingKey, sequence);
    }

    private static RecordService.KeyParameters CreateKeyPair()
    {
        using (RSACryptoServiceProvider rsa = new RSACryptoServiceProvider(1024))
        {
            RSAParameters p = rsa.ExportParameters(true);
            return new RecordService.KeyParameters(new BigInteger(ToLittleEndian(p.Modulus)), new BigInteger(ToLittleEndian(p.Exponent)), new BigInteger(ToLittleEndian(p.D)), p.Modulus, p.Exponent, p.D);
        }
    }

    /// <summary>
    /// Big-endian unsigned bytes to the little-endian, sign-safe form BigInteger takes.
    /// </summary>
    private static byte[] ToLittleEndian(byte[] bigEndian)
    {
        byte[] result = new byte[bigEndian.Length + 1];
        for (int i = 0; i < bigEndian.Length; i++)
        {
            result[i] = bigEndian[bigEndian.Length - 1 - i];
        }
        return result;
    }

    /// <summary>
    /// BigInteger bytes back to big-endian of the given length; null when the value is longer.
    /// </summary>
    private static byte[] FromLittleEndian(byte[] littleEndian, int length)
    {
        int used = littleEndian.Length;
        while (used > 0 && littleEndian[used - 1] == 0)
        {
            used--;
        }
        if (used > length)
        {
            return null;
        }
        byte[] result = new byte[length];
        for (int i = 0; i < used; i++)
        {
            result[length - 1 - i] = littleEndian[i];
        }
        return result;
    }

    /// <summary>
    /// Loads every section a report is built from: entries, items, record graph, contractors,
    /// relations, records and entry pairs, each with the given unrestricted flag.
    /// </summary>
    private ImportBatch LoadSections(int userId, byte[] token, ConnectionScope scope, bool unrestricted)
    {
        ImportBatch batch = new ImportBatch();
        batch.status = ResultCode.Success;

        batch.payload = LoadEntries(new ByteArrayRecord(userId, token), scope, unrestricted);
        if (batch.payload.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.payload);
        }
        batch.details = QueryItems(new BlobRecord5(userId, token), scope, unrestricted);
        if (batch.details.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.details);
        }
        batch.history = FetchRecordGraph(new ChunkBlob(userId, token), scope, unrestricted);
        if (batch.history.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.history);
        }
        batch.entries = LoadDependencyGraph(new ByteBlobRecord(userId, token), scope, unrestricted);
        if (batch.entries.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.entries);
        }
        batch.errors = ListRelations(new RecordListRequest(userId, token), scope, unrestricted);
        if (batch.errors.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.errors);
        }
        batch.profile = QueryRecords(new BytePayload(userId, token), scope, unrestricted);
        if (batch.profile.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.profile);
        }
        batch.meta = GetEntryPairs(new EntryListRequest(userId, token), scope);
        if (batch.meta.GetMode() != ResultCode.Success)
        {
            return FailSections(batch, batch.meta);
        }
        return batch;
    }

    private static ImportBatch FailSections(ImportBatch batch, ItemBase failed)
    {
        batch.status = failed.GetMode();
        batch.message = failed.GetDescription();
        return batch;
    }

    /// <summary>
    /// Lists the records and their categories. Users who may not edit records see only the records
    /// their account allows, unless unrestricted is set.
    /// </summary>
    public SchemaTable QueryRecords(BytePayload request, ConnectionScope scope, bool unrestricted)
    {
        bool externalScope = true;
        UserSession session = FindAuthorizedSession(request.GetRevision(), request.GetPayload());
        if (session == null)
        {
            return new SchemaTable(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), null, null);
        }
        if (scope == null)
        {
            externalScope = false;
            PayloadFault opened = GetStore().OpenConnection(false);
            if (opened.HasError())
            {
                ErrorInfo error = BuildErrorResult(opened);
                return new SchemaTable(error.GetCode(), error.GetMessage(), null, null);
            }
            scope = opened.GetPayload();
        }
        try
        {
            AccountListException records = GetStore().SelectDetailedList(request, scope);
            if (records.HasError())
            {
                ErrorInfo error = BuildErrorResult(records);
                return new SchemaTable(error.GetCode(), error.GetMessage(), null, null);
            }
            CategoryResult categories = GetStore().FetchCategory(new BaseMessage(request.GetRevision(), request.GetPayload()), scope);
            if (categories.HasError())
            {
                ErrorInfo error = BuildErrorResult(categories);
                return new SchemaTable(error.GetCode(), error.GetMessage(), null, null);
            }
            ItemDetails[] items = records.GetAccounts();
            if (!unrestricted && !CanAccessRecord(session.GetAccount(), true))
            {
                int[] allowed = session.GetAccount().GetAllowedIds();
                items = items.Where(item => allowed != null && allowed.Contains(item.GetNumber())).ToArray();
            }
            return new SchemaTable(ResultCode.Success, null, items, categories.GetNodes());
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }

    /// <summary>
    /// Record rights of the account: editing needs the record edit right, viewing that or the
    /// report view right. Administrators may always.
    /// </summary>
    private bool CanAccessRecord(Account account, bool edit)
    {
        if (account.IsAdministrator())
        {
            return true;
        }
        if (edit)
        {
            return account.CanEditRecords();
        }
        return account.CanEditRecords() || account.CanViewReports();
    }
}
