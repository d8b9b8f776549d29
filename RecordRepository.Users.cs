/*
 * Data-access methods on RecordRepository that run SQL through the shared database helper on a
 * ConnectionScope the caller supplies, and wrap each outcome in a result object. Every method gets
 * its command text and its parameter names from ResourceStore.ResolveString by numeric key, binds
 * values with database.AddParameter, and creates its commands in using blocks. A non-critical
 * failure becomes a result carrying a DatabaseErrorCode and the exception, while a successful call
 * returns a result built from the data or a parameterless result. Two insert methods read a
 * generated key with a second command on the same conn. Two save methods first check whether a row
 * exists and then pick one of two write commands. Three read methods turn reader rows into arrays.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlServerCe;
using System.Windows.Forms;

internal sealed partial class RecordRepository : IReportingService
{
        /// <summary>
        /// Inserts one page with its title, slug, thumbnail, flags, enum values and payload, then
        /// reads back its generated key. Every error becomes a DuplicateKeyError result, unless
        /// IsCriticalException asks for the exception to be rethrown.
        /// </summary>
        public DuplicateKeyError InsertItem(PageDocument page, ConnectionScope conn)
        {
            // The command text and every parameter name below are resolved from ResourceStore by
            // key, so renaming a parameter means changing a resource entry, not this code. All the
            // page values are bound before anything runs, and no try covers the binding, so a
            // getter that throws escapes the method directly.
            string sSQL = ResourceStore.ResolveString(-415705590);

            // The command is created on conn and disposed when this using block ends. That covers
            // every return below, including the early returns from the catch blocks.
            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415707490), page.GetTitle());
                // A null slug is sent as DBNull.Value so the column gets SQL NULL. The other
                // values are passed exactly as their getters return them, with no null mapping.
                if (page.GetSlug() == null)
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415524196), DBNull.Value);
                else
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415524196), page.GetSlug());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705494), page.GetThumbnail());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708193), page.GetIsVisible());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708187), page.GetIsLocked());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708274), page.GetIsEnabled());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708269), page.GetIsHidden());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708233), page.GetIsCached());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708584), page.GetIsArchived());
                // Status, priority, mode, layout, target and kind are cast to int, so the
                // parameter carries the enum's underlying number. Renumbering one of those enums
                // changes what gets stored.
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708552), (int)page.GetStatus());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708643), page.GetIsDraft());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708610), (int)page.GetPriority());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708477), page.GetIsFeatured());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708447), (int)page.GetMode());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708542), (int)page.GetLayout());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415708503), (int)page.GetTarget());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705787), page.GetIsReadOnly());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705749), page.GetIsPinned());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705845), page.GetIsPublished());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705818), (int)page.GetKind());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705649), page.GetIsSticky());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705624), page.GetIsSearchable());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705613), page.GetIsExpanded());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705700), page.GetIsCollapsible());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705683), page.GetIsIndexed());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705670), page.GetIsCompressed());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706041), page.GetIsTranslated());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706032), page.GetIsSharable());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706015), page.GetIsExported());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706102), page.GetIsMirrored());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706093), page.GetIsPrinted());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706055), page.GetIsLinked());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705913), page.GetIsVerified());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705873), page.GetIsRetired());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705865), page.GetIsBookmarked());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705961), page.GetIsWatched());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705929), page.GetIsHighlighted());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705260), page.GetIsMuted());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705246), page.GetIsSplit());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705336), page.GetIsAnchored());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705281), page.GetIsMerged());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705124), page.GetIsRated());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415705478), page.GetPayload3());

                try
                {
                    // The affected-row count is ignored, and success is judged only by the absence
                    // of an exception.
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    // IsCriticalException decides the policy for every catch block in this class. When
                    // it returns true, the original exception propagates with its stack intact.
                    // When it returns false, the failure is turned into a result object.
                    if (database.IsCriticalException(exception))
                        throw;

                    // On a non-critical failure, an error list is built with one entry. Its title
                    // comes from ResourceStore and its description is the value of
                    // UiResources.GetCurrentUser(), and BuildErrorText can use both.
                    List<TextPair> errorList = new List<TextPair>();

                    TextPair cerror = new TextPair();
                    cerror.SetTitle(ResourceStore.ResolveString(-415705090));
                    cerror.SetDescription(UiResources.GetCurrentUser());
                    errorList.Add(cerror);

                    // When BuildErrorText returns null, the result falls back to the generic
                    // InsertError code. Callers therefore get a message when one can be built and
                    // a bare code otherwise.
                    string errMsg = BuildErrorText(exception, errorList);
                    if (errMsg != null)
                    {
                        return new DuplicateKeyError(errMsg, exception);
                    }
                    else
                    {
                        return new DuplicateKeyError(DatabaseErrorCode.InsertError, exception);
                    }
                }

                //Get Identity key
                Int32 nIdentity = 0;

                // The key is read by a second command on the same conn, nested inside the first
                // command's using block. It is reached only after the first command succeeded,
                // because a failed insert has already returned above.
                string sSQLget = ResourceStore.ResolveString(-415516168);

                using (System.Data.Common.DbCommand dbCmdget = database.CreateCommand(conn, sSQLget))
                {
                    try
                    {
                        // Convert.ToInt32 turns a null scalar into 0 and converts other numeric
                        // types, for example a decimal 42 gives nIdentity 42. A DBNull.Value
                        // scalar throws InvalidCastException, which lands in the catch below.
                        nIdentity = Convert.ToInt32(dbCmdget.ExecuteScalar());
                    }
                    catch (Exception eget)
                    {
                        if (database.IsCriticalException(eget))
                            throw;
                        // At this point the first command has already run but its key is unknown.
                        // The separate GetIdentityError code lets callers tell this case apart
                        // from a failed insert.
                        return new DuplicateKeyError(DatabaseErrorCode.GetIdentityError, eget);
                    }
                }

                // Success wraps the key in a LevelRecord. If the scalar was null, the key passed
                // here is 0.
                return new DuplicateKeyError(new LevelRecord(nIdentity));
            }
        }

        /// <summary>
        /// Binds code.GetCode() under the same parameter key that ReadRecordArray, ReadFlags and
        /// the SaveFlag lookup use for their first value, then runs one non-query.
        /// </summary>
        public DeletedRecordError DeleteItemByCode(CodePacket code, ConnectionScope conn)
        {
            string sSQL = ResourceStore.ResolveString(-415706241);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415707749), code.GetCode());

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    // Any failure that IsCriticalException does not rethrow is reported with the
                    // DeleteError code.
                    return new DeletedRecordError(DatabaseErrorCode.DeleteError, exception);
                }
                // The affected-row count is not read, so a code that matches no row still returns
                // this success result wrapping an EmptyRequest5.
                return new DeletedRecordError(new EmptyRequest5());
            }
        }

        public RecordArrayException ReadRecordArray(ValueHolder query, ConnectionScope conn)
        {
            // Turns each row returned for query.GetValue() into a SlotRange, keeping the order in
            // which the reader yields the rows.
            string sSQL = ResourceStore.ResolveString(-415706334);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415707749), query.GetValue());

                // The reader starts as null so that the finally block can tell whether
                // ExecuteReader ever produced one. Closing happens there on a normal return and on
                // an exception alike.
                DbDataReader dbReader = null;

                try
                {
                    // Only ExecuteReader is inside this inner try. An exception during Read or the
                    // casts below is not turned into a result; it leaves the method after the
                    // finally block closes the reader.
                    try
                    {
                        dbReader = dbCmd.ExecuteReader();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new RecordArrayException(DatabaseErrorCode.GetDataReaderError, exception);
                    }

                    List<SlotRange> rangeCol = new List<SlotRange>();

                    Int32 Index_Col;
                    EditMode2 Start_Col;
                    EditMode2 End_Col;

                    while (dbReader.Read() == true)
                    {
                        // Each column is unboxed with a direct cast, so a DBNull or a value of
                        // another type throws InvalidCastException. The two EditMode2 columns are
                        // unboxed as Int32 and then cast to the enum, and a number with no
                        // matching member is kept as is, for example 99 becomes (EditMode2)99.
                        Index_Col = (Int32)dbReader[ResourceStore.ResolveString(-415747177)];
                        Start_Col = (EditMode2)(Int32)dbReader[ResourceStore.ResolveString(-415536587)];
                        End_Col = (EditMode2)(Int32)dbReader[ResourceStore.ResolveString(-415706527)];

                        rangeCol.Add(new SlotRange(Index_Col, Start_Col, End_Col));
                    }

                    // The list is copied into an array sized to its count, so a query with no rows
                    // yields a zero-length array rather than null.
                    SlotRange[] ranges = new SlotRange[rangeCol.Count];
                    rangeCol.CopyTo(ranges);

                    return new RecordArrayException(ranges);
                }
                finally
                {
                    if (dbReader != null)
                    {
                        dbReader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Writes in two steps. A lookup bound to itemId and range.GetIndex() decides whether a row
        /// exists, and then one of two write commands runs with those two keys plus the start and
        /// end values.
        /// </summary>
        public InternalErrorResponse SaveItem(Int32 itemId, SlotRange range, ConnectionScope conn)
        {
            string sSQL = ResourceStore.ResolveString(-415706610);

            // inFlag records whether the lookup returned at least one row. Read is called only
            // once, so the row's contents and any further rows are never examined.
            Boolean inFlag = false;

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706484), itemId);
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415732162), range.GetIndex());

                DbDataReader dbReader = null;

                try
                {
                    try
                    {
                        dbReader = dbCmd.ExecuteReader();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new InternalErrorResponse(DatabaseErrorCode.GetDataReaderError, exception);
                    }

                    // Read returning false means the lookup found nothing, which sends control to
                    // the second write command below.
                    if (dbReader.Read() == false)
                    {
                        inFlag = false;
                    }
                    else
                    {
                        inFlag = true;
                    }
                }
                finally
                {
                    // The lookup reader is closed here, and its command is disposed by the using
                    // block, before any write command is created. This keeps a reader from staying
                    // open on conn while the write runs.
                    if (dbReader != null)
                    {
                        dbReader.Close();
                    }
                }
            }

            // A found row takes this branch, which binds itemId, the index, and the start and end
            // values cast to int.
            if (inFlag == true)
            {
                sSQL = ResourceStore.ResolveString(-415706466);

                using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
                {
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706484), itemId);
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415732162), range.GetIndex());
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415703771), (int)range.GetStart());
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415703753), (int)range.GetEnd());

                    try
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        // A write failure in either branch is reported with GetDataReaderError,
                        // the same code as a failed lookup. The code alone therefore does not tell
                        // which step failed.
                        return new InternalErrorResponse(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                }
            }
            else
            {
                // When no row was found, this command binds the same four values as the other
                // branch but runs a different command text.
                sSQL = ResourceStore.ResolveString(-415703587);

                using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
                {
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706484), itemId);
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415732162), range.GetIndex());
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415703771), (int)range.GetStart());
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415703753), (int)range.GetEnd());

                    try
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new InternalErrorResponse(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                }
            }

            // This is reached only when both the lookup and the chosen write succeeded, and the
            // parameterless result stands for success.
            return new InternalErrorResponse();
        }

        public ItemArrayFault ReadFlags(SlotKey key, ConnectionScope conn)
        {
            // Lists FlagRecords for key.GetOrdinal(), following the same reader lifetime and error
            // handling as ReadRecordArray.
            string sSQL = ResourceStore.ResolveString(-415703978);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415707749), key.GetOrdinal());

                DbDataReader dbReader = null;

                try
                {
                    try
                    {
                        dbReader = dbCmd.ExecuteReader();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new ItemArrayFault(DatabaseErrorCode.GetDataReaderError, exception);
                    }

                    List<FlagRecord> flagCol = new List<FlagRecord>();

                    Int32 Id_Col;
                    Boolean Flag_Col;

                    // Each row produces exactly one FlagRecord, in reader order, and an empty
                    // result set ends with an empty array.
                    while (dbReader.Read() == true)
                    {
                        Id_Col = (Int32)dbReader[ResourceStore.ResolveString(-415743012)];
                        // A NULL flag column reads as false, so a stored false and a missing value
                        // look the same to callers; a row with id 7 and a NULL flag becomes
                        // FlagRecord(7, false). The id column has no such check and throws
                        // InvalidCastException on NULL.
                        Flag_Col = false;
                        if (dbReader[ResourceStore.ResolveString(-415534638)] == DBNull.Value)
                            Flag_Col = false;
                        else
                            Flag_Col = (Boolean)dbReader[ResourceStore.ResolveString(-415534638)];

                        flagCol.Add(new FlagRecord(Id_Col, Flag_Col));
                    }

                    FlagRecord[] flags = new FlagRecord[flagCol.Count];
                    flagCol.CopyTo(flags);

                    return new ItemArrayFault(flags);
                }
                finally
                {
                    if (dbReader != null)
                    {
                        dbReader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same check-then-write pattern as SaveItem, keyed on itemId and flag.GetId().
        /// The flag id is bound under the parameter key that every delete-by-id method uses for its
        /// id.
        /// </summary>
        public EmptyResult SaveFlag(Int32 itemId, FlagRecord flag, ConnectionScope conn)
        {
            string sSQL = ResourceStore.ResolveString(-415703895);

            Boolean inFlag = false;

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415707749), itemId);
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), flag.GetId());

                DbDataReader dbReader = null;

                try
                {
                    try
                    {
                        dbReader = dbCmd.ExecuteReader();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new EmptyResult(DatabaseErrorCode.GetDataReaderError, exception);
                    }

                    // Only the presence of a row matters here; what the row contains is never
                    // read.
                    if (dbReader.Read() == false)
                    {
                        inFlag = false;
                    }
                    else
                    {
                        inFlag = true;
                    }
                }
                finally
                {
                    if (dbReader != null)
                    {
                        dbReader.Close();
                    }
                }
            }

            if (inFlag == true)
            {
                // An existing row takes this branch, which binds itemId under the same key as the
                // lookup above.
                sSQL = ResourceStore.ResolveString(-415703257);

                using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
                {
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415707749), itemId);
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), flag.GetId());
                    // The flag value is bound as the Boolean returned by GetValue.
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415703113), flag.GetValue());

                    try
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new EmptyResult(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                }
            }
            else
            {
                // With no existing row, this branch binds itemId under the key SaveItem uses for
                // its item id instead of the lookup's key. The flag id and the value are bound the
                // same way as in the other branch.
                sSQL = ResourceStore.ResolveString(-415703482);

                using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
                {
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415706484), itemId);
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), flag.GetId());
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415703113), flag.GetValue());

                    try
                    {
                        dbCmd.ExecuteNonQuery();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        // As in SaveItem, every non-critical failure in this method, whether in
                        // the lookup or in a write, is reported with GetDataReaderError.
                        return new EmptyResult(DatabaseErrorCode.GetDataReaderError, exception);
                    }
                }
            }

            // The parameterless EmptyResult means both the lookup and the write succeeded.
            return new EmptyResult();
        }

        public GeneralFault DeleteFileById(Int32 id, ConnectionScope conn)
        {
            // Binds id under the shared id parameter key and runs one non-query, mapping a
            // non-critical failure to DeleteError. An id that matches no row still returns the
            // parameterless GeneralFault that marks success.
            string sSQL = ResourceStore.ResolveString(-415703495);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteTagById(Int32 id, ConnectionScope conn)
        {
            // Same shape as DeleteFileById; only the resolved command text differs, and the id
            // goes under the same shared key.
            string sSQL = ResourceStore.ResolveString(-415703302);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteLinkById(Int32 id, ConnectionScope conn)
        {
            // The id goes to the command unchecked, so zero or a negative value is bound as is. If
            // no row matches, the call still reports success.
            string sSQL = ResourceStore.ResolveString(-415704747);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteNoteById(Int32 id, ConnectionScope conn)
        {
            // Only ExecuteNonQuery is guarded. An exception from CreateCommand or AddParameter is
            // not turned into a result and leaves the method directly.
            string sSQL = ResourceStore.ResolveString(-415704772);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteChunkById(Int32 id, ConnectionScope conn)
        {
            // The return inside the catch still passes through the using block, so the command is
            // disposed on both the error path and the success path.
            string sSQL = ResourceStore.ResolveString(-415704683);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteBlobById(Int32 id, ConnectionScope conn)
        {
            // The id parameter key here is also the one SaveFlag uses for the flag id, so a change
            // to that resource entry affects all of these methods together.
            string sSQL = ResourceStore.ResolveString(-415704966);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteVoteById(Int32 id, ConnectionScope conn)
        {
            // Callers must inspect the returned GeneralFault, because a non-critical failure comes
            // back as a value carrying DeleteError and the exception rather than as a thrown
            // exception.
            string sSQL = ResourceStore.ResolveString(-415704875);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteBadgeById(Int32 id, ConnectionScope conn)
        {
            // The command text is resolved from ResourceStore on every call; nothing in these
            // methods keeps it between calls.
            string sSQL = ResourceStore.ResolveString(-415704900);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteRuleById(Int32 id, ConnectionScope conn)
        {
            // Another single-command delete keyed by id, which returns DeleteError on a
            // non-critical failure and the parameterless result otherwise.
            string sSQL = ResourceStore.ResolveString(-415704275);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteQuotaById(Int32 id, ConnectionScope conn)
        {
            string sSQL = ResourceStore.ResolveString(-415704182);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteTokenById(Int32 id, ConnectionScope conn)
        {
            // Each delete method binds exactly one value, so the resolved command text alone
            // decides which rows that id selects.
            string sSQL = ResourceStore.ResolveString(-415704451);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteGroupById(Int32 id, ConnectionScope conn)
        {
            string sSQL = ResourceStore.ResolveString(-415704356);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteSlotById(Int32 id, ConnectionScope conn)
        {
            // Like the other deletes, it begins no transaction of its own and makes one call to
            // ExecuteNonQuery.
            string sSQL = ResourceStore.ResolveString(-415704393);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteTopicById(Int32 id, ConnectionScope conn)
        {
            string sSQL = ResourceStore.ResolveString(-415718122);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public GeneralFault DeleteStampById(Int32 id, ConnectionScope conn)
        {
            // Last of the delete-by-id methods, with the same parameter key, error code and
            // success result as the rest.
            string sSQL = ResourceStore.ResolveString(-415718007);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415743431), id);

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    return new GeneralFault(DatabaseErrorCode.DeleteError, exception);
                }
                return new GeneralFault();
            }
        }

        public TableReportResult ReadRecords(FlaggedRecord2 query, ConnectionScope conn)
        {
            // Reads the rows selected by query.IsFlagged() into ProfileEntry objects. It uses the
            // same nested try and finally as ReadRecordArray, so the reader is closed on every
            // exit.
            string sSQL = ResourceStore.ResolveString(-415718296);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415742768), query.IsFlagged());

                DbDataReader dbReader = null;

                try
                {
                    try
                    {
                        dbReader = dbCmd.ExecuteReader();
                    }
                    catch (Exception exception)
                    {
                        if (database.IsCriticalException(exception))
                            throw;
                        return new TableReportResult(DatabaseErrorCode.GetDataReaderError, exception);
                    }

                    List<ProfileEntry> entryCol = new List<ProfileEntry>();

                    Int32 Id_Col;
                    string Name_Col;
                    Nullable<Int32> Parent_Id_Col;
                    string First_Text_Col;
                    string Second_Text_Col;
                    Boolean Flag_Col;

                    // One ProfileEntry is built per row, and the entries keep the order in which
                    // the reader returns the rows.
                    while (dbReader.Read() == true)
                    {
                        // Id, name and the final flag column are cast directly, so a NULL in any
                        // of them throws InvalidCastException. The parent id and both text columns
                        // are checked for DBNull first.
                        Id_Col = (Int32)dbReader[ResourceStore.ResolveString(-415743012)];
                        Name_Col = (string)dbReader[ResourceStore.ResolveString(-415625483)];
                        // A NULL parent id becomes a null Nullable<Int32>; otherwise the boxed int
                        // is unboxed into it, so a stored 12 gives Parent_Id_Col = 12.
                        if (dbReader[ResourceStore.ResolveString(-415742751)] == DBNull.Value)
                            Parent_Id_Col = null;
                        else
                            Parent_Id_Col = (Nullable<Int32>)dbReader[ResourceStore.ResolveString(-415742751)];
                        First_Text_Col = null;
                        if (dbReader[ResourceStore.ResolveString(-415538183)] == DBNull.Value)
                            First_Text_Col = null;
                        else
                            First_Text_Col = (string)dbReader[ResourceStore.ResolveString(-415538183)];
                        // The string.Empty assigned here is overwritten in both branches, so a
                        // NULL column yields null, not an empty string.
                        Second_Text_Col = string.Empty;
                        if (dbReader[ResourceStore.ResolveString(-415611360)] == DBNull.Value)
                            Second_Text_Col = null;
                        else
                            Second_Text_Col = (string)dbReader[ResourceStore.ResolveString(-415611360)];
                        Flag_Col = (Boolean)dbReader[ResourceStore.ResolveString(-415514685)];

                        entryCol.Add(new ProfileEntry(Id_Col, Name_Col, Parent_Id_Col, First_Text_Col, Second_Text_Col, Flag_Col));
                    }

                    // A query with no rows yields a zero-length array, never null.
                    ProfileEntry[] entries = new ProfileEntry[entryCol.Count];
                    entryCol.CopyTo(entries);

                    return new TableReportResult(entries);
                }
                finally
                {
                    if (dbReader != null)
                    {
                        dbReader.Close();
                    }
                }
            }
        }

        public ReportInsertError InsertDetailed(ReportDefinition report, ConnectionScope conn)
        {
            // Binds a title, an optional parent id, an optional code and three values from each of
            // five rules, 18 parameters in all. It then reads the generated key with the same
            // resource key and steps InsertItem uses.
            string sSQL = ResourceStore.ResolveString(-415717524);

            using (System.Data.Common.DbCommand dbCmd = database.CreateCommand(conn, sSQL))
            {
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415740599), report.GetTitle());
                // A parent id with no value and a null code are both sent as DBNull.Value. When
                // the parent id has a value, the Nullable itself is passed.
                if (report.GetParentId().HasValue)
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415742080), report.GetParentId());
                else
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415742080), DBNull.Value);
                if (report.GetCode() == null)
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415529530), DBNull.Value);
                else
                    database.AddParameter(dbCmd, ResourceStore.ResolveString(-415529530), report.GetCode());
                // Each rule getter is called without a null check, so a null rule throws
                // NullReferenceException while the parameters are bound. That happens before any
                // command runs and outside the try, so the exception propagates to the caller.
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717831), report.GetDefaultRule().IsAllSelected());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717691), report.GetDefaultRule().GetRootId());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717678), report.GetDefaultRule().GetOption());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717639), report.GetActiveRule().IsAllSelected());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717760), report.GetActiveRule().GetRootId());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717720), report.GetActiveRule().GetOption());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415717710), report.GetFallbackRule().IsAllSelected());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415719074), report.GetFallbackRule().GetRootId());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415719061), report.GetFallbackRule().GetOption());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415719054), report.GetOverrideRule().IsAllSelected());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415719147), report.GetOverrideRule().GetRootId());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415719111), report.GetOverrideRule().GetOption());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415718945), report.GetExtraRule().IsAllSelected());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415718937), report.GetExtraRule().GetRootId());
                database.AddParameter(dbCmd, ResourceStore.ResolveString(-415719032), report.GetExtraRule().GetOption());

                try
                {
                    dbCmd.ExecuteNonQuery();
                }
                catch (Exception exception)
                {
                    if (database.IsCriticalException(exception))
                        throw;
                    // Unlike InsertItem, no error text is built here; every non-critical insert
                    // failure maps straight to InsertError.
                    return new ReportInsertError(DatabaseErrorCode.InsertError, exception);
                }

                //Get Identity key
                Int32 nIdentity = 0;

                string sSQLget = ResourceStore.ResolveString(-415516168);

                using (System.Data.Common.DbCommand dbCmdget = database.CreateCommand(conn, sSQLget))
                {
                    try
                    {
                        // The same conversion rules as in InsertItem apply: a null scalar gives 0,
                        // and a DBNull scalar throws into the catch below.
                        nIdentity = Convert.ToInt32(dbCmdget.ExecuteScalar());
                    }
                    catch (Exception eget)
                    {
                        if (database.IsCriticalException(eget))
                            throw;
                        return new ReportInsertError(DatabaseErrorCode.GetIdentityError, eget);
                    }
                }

                // Success wraps the key in a RowIndexTag, not in the LevelRecord that InsertItem
                // returns.
                return new ReportInsertError(new RowIndexTag(nIdentity));
            }
        }
}
