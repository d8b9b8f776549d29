/*
 * Reads and writes page records through this.database: twelve single-text-value updates, a
 * page-number update, two queries that derive the next zero-padded number, a page list loader, a
 * delete, and a write that returns the new row id. Every method looks up its SQL text and
 * parameter names in ResourceStore by numeric key and builds a command on the caller's
 * ConnectionScope. Each turns a non-critical database exception into a failure result, while
 * IsCriticalException decides which exceptions are rethrown. Commands are disposed by using blocks
 * and readers are closed in finally blocks; the connection itself is never closed here.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

internal sealed partial class RecordRepository : IReportingService
{
    /// <summary>
    /// Writes one text value for the row aId. A null aValue is stored as NULL. A database error
    /// comes back inside the result unless IsCriticalException asks for a rethrow.
    /// </summary>
    public ErrorResult2 UpdatePageValue01(ConnectionScope aConBD, int aId, string aValue)
    {
        // The statement text is looked up by key on every call and not cached, so the key alone
        // decides what this method changes.
        string HiSQL = ResourceStore.ResolveString(-415669598);

        // The command is built on the caller's ConnectionScope, so it runs on whatever connection
        // and transaction that scope carries; the using block disposes only the command.
        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            // Parameter names also come from ResourceStore. The value parameter uses the same key
            // in all twelve UpdatePageValue methods, while the id parameter uses a different key
            // in each, so each statement must declare a matching id name.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415527848), aId);
            // The cast to object gives both branches of the conditional a common type with
            // DBNull.Value. An empty string is not null and is written as an empty string, not as
            // NULL.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                // The affected-row count is discarded, so an aId that matches no row still
                // produces a success result.
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                // throw; rethrows with the original stack trace. Every exception that
                // IsCriticalException rejects becomes an UpdateError result carrying the
                // exception.
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            // A result built without arguments stands for success.
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Repeats UpdatePageValue01 step for step; only the statement key and the id parameter key
    /// differ. A change to the null mapping or error handling has to be made in all twelve methods
    /// for them to keep behaving alike.
    /// </summary>
    public ErrorResult2 UpdatePageValue02(ConnectionScope aConBD, int aId, string aValue)
    {
        // The statement key here differs from UpdatePageValue01's, which is the only thing that
        // routes the value to a different target.
        string HiSQL = ResourceStore.ResolveString(-415666824);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415530920), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement key and id parameter key; a null
    /// aValue becomes NULL and a failure becomes UpdateError.
    /// </summary>
    public ErrorResult2 UpdatePageValue03(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666747);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415732162), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01. Success means only that the command did not throw; the
    /// number of rows changed is not checked.
    /// </summary>
    public ErrorResult2 UpdatePageValue04(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666806);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415515118), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement and id parameter keys.
    /// </summary>
    public ErrorResult2 UpdatePageValue05(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415667106);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415526521), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01; the shared value parameter key means the statement must use
    /// the same value parameter name as the other eleven.
    /// </summary>
    public ErrorResult2 UpdatePageValue06(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415667197);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415528296), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement and id parameter keys.
    /// </summary>
    public ErrorResult2 UpdatePageValue07(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666985);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415523858), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01; a critical exception leaves this method uncaught, any other
    /// becomes UpdateError.
    /// </summary>
    public ErrorResult2 UpdatePageValue08(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415667039);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415523717), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement and id parameter keys.
    /// </summary>
    public ErrorResult2 UpdatePageValue09(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666430);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415732474), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement and id parameter keys.
    /// </summary>
    public ErrorResult2 UpdatePageValue10(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666213);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415734106), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement and id parameter keys.
    /// </summary>
    public ErrorResult2 UpdatePageValue11(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666269);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415741209), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Same flow as UpdatePageValue01, with its own statement and id parameter keys.
    /// </summary>
    public ErrorResult2 UpdatePageValue12(ConnectionScope aConBD, int aId, string aValue)
    {
        string HiSQL = ResourceStore.ResolveString(-415666572);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415739913), aId);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415516291),
                aValue != null ? (object)aValue : DBNull.Value);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Binds only the row id; the value written comes entirely from the statement text. Errors are
    /// mapped to UpdateError as in the value updates, and a missing row still counts as success.
    /// </summary>
    public ErrorResult2 UpdatePageNumber(ConnectionScope aConBD, int aId)
    {
        string HiSQL = ResourceStore.ResolveString(-415666468);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415756154), aId);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new ErrorResult2(DatabaseErrorCode.UpdateError, ex);
            }
            return new ErrorResult2();
        }
    }

    /// <summary>
    /// Reads the first row of its query, takes one column as the last number, adds one and
    /// left-pads it with zeros to the width from SystemDefaults.GetMaxEntries. No row, a NULL,
    /// unparsable text or a result wider than that width all give a string of zeros instead of an
    /// error. Only a failing ExecuteReader produces an error result.
    /// </summary>
    public NextNumberResult GetNextNumber(ConnectionScope aConBD)
    {
        string HiSQL = ResourceStore.ResolveString(-415666553);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            // Starts as null so the finally block can tell whether ExecuteReader succeeded; if it
            // threw, there is no reader to close.
            DbDataReader HiReader = null;
            try
            {
                try
                {
                    HiReader = HiCommand.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (this.database.IsCriticalException(ex))
                        throw;

                    // An UpdateError result with a null third argument, so no number is returned
                    // on failure.
                    return new NextNumberResult(DatabaseErrorCode.UpdateError, ex, null);
                }

                // The fallback is as many zeros as GetMaxEntries returns; with a width of 6 it is
                // "000000". The width is read again at each later use rather than stored.
                string HiDefault = new string('0', SystemDefaults.GetMaxEntries());
                // An empty result set is not an error; it yields the all-zero fallback.
                if (!HiReader.Read())
                    return new NextNumberResult(new NameHolder(HiDefault));

                // The column is read by name, so the statement must return a column under this
                // key; a NULL value also yields the fallback.
                if (HiReader[ResourceStore.ResolveString(-415666507)] == DBNull.Value)
                    return new NextNumberResult(new NameHolder(HiDefault));

                // The value is converted with ToString, so numeric and text columns both go
                // through the same parse. Negative numbers and text with a decimal point fail
                // ulong.TryParse and fall back to zeros.
                string HiLast = HiReader[ResourceStore.ResolveString(-415666507)].ToString();
                ulong HiNumber;
                if (!ulong.TryParse(HiLast, out HiNumber))
                    return new NextNumberResult(new NameHolder(HiDefault));

                // With width 6 and a stored "000041", the parse gives 41 and the increment gives
                // 42, rendered as "42".
                HiNumber++;
                string HiNext = HiNumber.ToString();
                // If the incremented number needs more digits than the width, the fallback is
                // returned: with width 6, "999999" becomes 1000000, seven digits, so the result is
                // "000000" rather than a wider number.
                if (HiNext.Length > SystemDefaults.GetMaxEntries())
                    return new NextNumberResult(new NameHolder(HiDefault));

                // Pads to the full width, turning "42" into "000042", so every returned number has
                // the same length as the fallback.
                HiNext = HiNext.PadLeft(SystemDefaults.GetMaxEntries(), '0');
                return new NextNumberResult(new NameHolder(HiNext));
            }
            finally
            {
                // Runs on every return after ExecuteReader, including each fallback return, so the
                // reader is always closed before the command is disposed.
                if (HiReader != null)
                    HiReader.Close();
            }
        }
    }

    /// <summary>
    /// Runs the same steps as GetNextNumber with a different statement key, but reads the same
    /// column key, so its statement must return the last number under that same column name.
    /// </summary>
    public NextNumberResult GetNextNumberAgain(ConnectionScope aConBD)
    {
        string HiSQL = ResourceStore.ResolveString(-415667893);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            DbDataReader HiReader = null;
            try
            {
                try
                {
                    HiReader = HiCommand.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (this.database.IsCriticalException(ex))
                        throw;

                    // On a reader failure the result carries UpdateError and no number, as in
                    // GetNextNumber.
                    return new NextNumberResult(DatabaseErrorCode.UpdateError, ex, null);
                }

                // Same width and fallback rule as GetNextNumber: zeros for no row, NULL,
                // unparsable text, or a result too wide to fit.
                string HiDefault = new string('0', SystemDefaults.GetMaxEntries());
                if (!HiReader.Read())
                    return new NextNumberResult(new NameHolder(HiDefault));

                if (HiReader[ResourceStore.ResolveString(-415666507)] == DBNull.Value)
                    return new NextNumberResult(new NameHolder(HiDefault));

                string HiLast = HiReader[ResourceStore.ResolveString(-415666507)].ToString();
                ulong HiNumber;
                if (!ulong.TryParse(HiLast, out HiNumber))
                    return new NextNumberResult(new NameHolder(HiDefault));

                // With width 6, "000099" becomes 100 and then "000100"; "999999" overflows the
                // width and returns zeros.
                HiNumber++;
                string HiNext = HiNumber.ToString();
                if (HiNext.Length > SystemDefaults.GetMaxEntries())
                    return new NextNumberResult(new NameHolder(HiDefault));

                HiNext = HiNext.PadLeft(SystemDefaults.GetMaxEntries(), '0');
                return new NextNumberResult(new NameHolder(HiNext));
            }
            finally
            {
                // Closes the reader on every path after ExecuteReader succeeded, including the
                // early fallback returns.
                if (HiReader != null)
                    HiReader.Close();
            }
        }
    }

    /// <summary>
    /// Runs its query with aPageId bound and builds one ReportOptions2 per row, returned as an
    /// array. No rows gives an empty array, and a failing ExecuteReader gives a GetDataReaderError
    /// result.
    /// </summary>
    public ListFailure LoadPages(int aPageId, ConnectionScope aConBD)
    {
        string HiSQL = ResourceStore.ResolveString(-415667847);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            // This parameter key is also used by DeletePage and for the level in
            // ReadBudgetTemplate, so those statements share one parameter name.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415667316), aPageId);
            DbDataReader HiReader = null;
            try
            {
                try
                {
                    HiReader = HiCommand.ExecuteReader();
                }
                catch (Exception ex)
                {
                    if (this.database.IsCriticalException(ex))
                        throw;

                    return new ListFailure(DatabaseErrorCode.GetDataReaderError, ex);
                }

                // Rows are collected in reader order and copied to an array at the end.
                List<ReportOptions2> HiPages = new List<ReportOptions2>();
                while (HiReader.Read())
                {
                    // The direct (int) and (bool) casts require non-NULL columns of exactly those
                    // types. A NULL or a different type throws while rows are read, outside the
                    // inner try, so that exception leaves the method instead of becoming a
                    // ListFailure; the finally still closes the reader.
                    int id = (int)HiReader[ResourceStore.ResolveString(-415588661)];
                    bool isVisible = (bool)HiReader[ResourceStore.ResolveString(-415547691)];
                    bool isLocked = (bool)HiReader[ResourceStore.ResolveString(-415552997)];
                    bool isHidden = (bool)HiReader[ResourceStore.ResolveString(-415552990)];
                    // Text columns go through ReadOptionalText, so a NULL becomes null and any
                    // other value its string form.
                    string title = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415552823));
                    string subtitle = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415552813));
                    string footer = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415552784));
                    string header = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415552875));
                    string prefix = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415552839));
                    string suffix = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550124));
                    string category = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550092));
                    string group = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550187));
                    string format = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550149));
                    string unit = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415549991));
                    string source = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415549955));
                    string target = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550051));
                    string tag = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550047));
                    string alias = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550400));
                    string pattern = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415550363));
                    bool isSelected = (bool)HiReader[ResourceStore.ResolveString(-415550462)];
                    bool isDefault = (bool)HiReader[ResourceStore.ResolveString(-415550406)];
                    bool isExpanded = (bool)HiReader[ResourceStore.ResolveString(-415550254)];
                    bool isCollapsed = (bool)HiReader[ResourceStore.ResolveString(-415550327)];
                    bool isReadOnly = (bool)HiReader[ResourceStore.ResolveString(-415550273)];
                    bool isRequired = (bool)HiReader[ResourceStore.ResolveString(-415549614)];
                    bool isSearchable = (bool)HiReader[ResourceStore.ResolveString(-415549690)];
                    bool isSortable = (bool)HiReader[ResourceStore.ResolveString(-415549633)];
                    bool isExportable = (bool)HiReader[ResourceStore.ResolveString(-415549488)];
                    bool isPrintable = (bool)HiReader[ResourceStore.ResolveString(-415549557)];
                    bool isDirty = (bool)HiReader[ResourceStore.ResolveString(-415549534)];
                    string note = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415548144));
                    string comment = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415547978));
                    bool isEnabled = (bool)HiReader[ResourceStore.ResolveString(-415547924)];
                    bool isFavorite = (bool)HiReader[ResourceStore.ResolveString(-415547566)];
                    string color = ReadOptionalText(HiReader, ResourceStore.ResolveString(-415547602));
                    bool isPinned = (bool)HiReader[ResourceStore.ResolveString(-415547418)];
                    bool isArchived = (bool)HiReader[ResourceStore.ResolveString(-415547836)];

                    // The second argument is aPageId from the caller, not a column of the row. The
                    // arguments follow the constructor's order, which puts isEnabled between note
                    // and comment rather than in the order the columns are read; a new field must
                    // be placed to match the constructor.
                    HiPages.Add(new ReportOptions2(id, aPageId, isVisible, isLocked, isHidden,
                        title, subtitle, footer, header, prefix, suffix, category, group, format,
                        unit, source, target, tag, alias, pattern,
                        isSelected, isDefault, isExpanded, isCollapsed, isReadOnly, isRequired,
                        isSearchable, isSortable, isExportable, isPrintable, isDirty,
                        note, isEnabled, comment, isFavorite, color, isPinned, isArchived));
                }

                // The array is a copy of the list; an empty list gives an empty array, not null.
                return new ListFailure(HiPages.ToArray());
            }
            finally
            {
                if (HiReader != null)
                    HiReader.Close();
            }
        }
    }

    /// <summary>
    /// Binds aPageId under the same parameter key as LoadPages and executes the statement. The
    /// affected-row count is ignored, so deleting a page that is not there is reported as success,
    /// and a non-critical failure becomes DeleteError.
    /// </summary>
    public EmptyFault DeletePage(int aPageId, ConnectionScope aConBD)
    {
        string HiSQL = ResourceStore.ResolveString(-415667308);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415667316), aPageId);
            try
            {
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new EmptyFault(DatabaseErrorCode.DeleteError, ex);
            }
            return new EmptyFault();
        }
    }

    /// <summary>
    /// Binds every field of aOptions as a parameter and executes the statement, then runs a second
    /// scalar query on the same ConnectionScope and returns its value as the new id. A failure of
    /// the first command gives InsertError, a failure of the second gives GetIdentityError.
    /// </summary>
    public BudgetTemplateFault ReadBudgetTemplate(ReportOptions2 aOptions, ConnectionScope aConBD)
    {
        string HiSQL = ResourceStore.ResolveString(-415667597);

        using (DbCommand HiCommand = this.database.CreateCommand(aConBD, HiSQL))
        {
            // The level is bound under the same parameter key that LoadPages and DeletePage use
            // for the page id.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415667316), aOptions.GetLevel());
            // These first three flags are passed as bool values, while the flags from isSelected
            // on are passed as 1 or 0 ints; the choice sets the parameter type the provider sends,
            // so the statement must accept each as bound.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415664309), aOptions.GetIsVisible());
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415705913), aOptions.GetIsLocked());
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415705873), aOptions.GetIsHidden());
            // OrDbNull turns a null getter result into DBNull.Value so the column is written as
            // NULL; empty strings pass through unchanged.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415719721), OrDbNull(aOptions.GetTitle()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415719686), OrDbNull(aOptions.GetSubtitle()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415719784), OrDbNull(aOptions.GetFooter()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415719746), OrDbNull(aOptions.GetHeader()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721149), OrDbNull(aOptions.GetPrefix()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721089), OrDbNull(aOptions.GetSuffix()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721192), OrDbNull(aOptions.GetCategory()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721158), OrDbNull(aOptions.GetGroup()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415720999), OrDbNull(aOptions.GetFormat()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415720968), OrDbNull(aOptions.GetUnit()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721059), OrDbNull(aOptions.GetSource()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721026), OrDbNull(aOptions.GetTarget()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415721405), OrDbNull(aOptions.GetTag()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668908), OrDbNull(aOptions.GetAlias()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668976), OrDbNull(aOptions.GetPattern()));
            // From here the flags are mapped to 1 for true and 0 for false.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668740), aOptions.GetIsSelected() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668843), aOptions.GetIsDefault() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669170), aOptions.GetIsExpanded() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669146), aOptions.GetIsCollapsed() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669227), aOptions.GetIsReadOnly() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669047), aOptions.GetIsRequired() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668994), aOptions.GetIsSearchable() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669104), aOptions.GetIsSortable() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668406), aOptions.GetIsExportable() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668354), aOptions.GetIsPrintable() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415668458), aOptions.GetIsDirty() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669762), OrDbNull(aOptions.GetNote()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415670192), aOptions.GetIsEnabled() ? 1 : 0);
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415670220), OrDbNull(aOptions.GetComment()));
            // isFavorite, isPinned and isArchived are bound as bool again, unlike the surrounding
            // 1 or 0 flags.
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669270), aOptions.GetIsFavorite());
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669344), OrDbNull(aOptions.GetColor()));
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669638), aOptions.GetIsPinned());
            this.database.AddParameter(HiCommand, ResourceStore.ResolveString(-415669542), aOptions.GetIsArchived());
            try
            {
                // The affected-row count is not checked; only an exception stops the method before
                // the id query.
                HiCommand.ExecuteNonQuery();
            }
            catch (Exception ex)
            {
                if (this.database.IsCriticalException(ex))
                    throw;

                return new BudgetTemplateFault(DatabaseErrorCode.InsertError, ex);
            }

            // Starts at 0 and is overwritten only by a successful scalar read.
            int HiNewId = 0;
            // The id query is built only after the first command succeeded and runs on the same
            // ConnectionScope, so it sees the same connection and transaction as the write.
            string HiIdentitySQL = ResourceStore.ResolveString(-415516168);
            using (DbCommand HiIdentityCommand = this.database.CreateCommand(aConBD, HiIdentitySQL))
            {
                try
                {
                    // Convert.ToInt32 turns a null scalar, which a query returning no rows gives,
                    // into 0, so that case returns id 0 rather than an error. A DBNull scalar
                    // throws InvalidCastException, which is caught below unless critical.
                    HiNewId = Convert.ToInt32(HiIdentityCommand.ExecuteScalar());
                }
                catch (Exception ex)
                {
                    if (this.database.IsCriticalException(ex))
                        throw;

                    // At this point the first command has already run; the result reports
                    // GetIdentityError without an id, and nothing here undoes the write.
                    return new BudgetTemplateFault(DatabaseErrorCode.GetIdentityError, ex);
                }
            }
            return new BudgetTemplateFault(HiNewId);
        }
    }

    /// <summary>
    /// Reads the named column twice from the current row: a NULL gives null, any other value its
    /// ToString form, so numeric columns come back as text. It needs a reader positioned on a row,
    /// as in the LoadPages loop.
    /// </summary>
    private static string ReadOptionalText(DbDataReader aReader, string aColumn)
    {
        if (aReader[aColumn] != DBNull.Value)
            return aReader[aColumn].ToString();
        return null;
    }

    /// <summary>
    /// Returns DBNull.Value only for null; every other value, including an empty string or false,
    /// is returned unchanged, so callers can pass the result straight to AddParameter.
    /// </summary>
    private static object OrDbNull(object aValue)
    {
        return aValue ?? DBNull.Value;
    }
}
