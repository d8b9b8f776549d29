/*
 * Writes diagnostic log entries, turns database results into user-facing codes and messages,
 * assembles flat parent-linked records into trees with per-account visibility filtering, and
 * serves report requests. BuildErrorResult maps a failed result to a ResultCode and message and
 * passes unexpected failures to LogFailure. LogFailure, like LogException and LogMessage, appends
 * to a time-named file from OpenLogWriter while holding logLock. BuildGroups links groups through
 * BuildTree and attaches items by group id, and can pass hidden items and groups through a
 * Pipeline that CreateGroupHelper builds for accounts that are neither administrators nor super
 * users. Execute checks rights and the caller's session, opens a connection when none is supplied,
 * and closes only a connection it opened itself.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security;
using System.Threading;

internal sealed partial class RecordService
{
    private const decimal MinimumRatio = 0.8m;

    private int attemptCount;
    private TimeSpan timeout;
    /// <summary>
    /// When set, this is written as the source line of each log entry; when null, the three log
    /// methods fall back to a localized default text.
    /// </summary>
    private string dataFilePath;
    private DbHelper settingsHolder;
    /// <summary>
    /// When true, GetLogFolder picks the shared log folder; otherwise it picks the local one.
    /// </summary>
    private bool isReadOnly;
    private bool forceRefresh;
    /// <summary>
    /// While false, Execute refuses every request with NoRightsForOperation, before any session
    /// lookup or connection work.
    /// </summary>
    private bool hasRights;
    private DateTime? expiresAt;
    private IReportingService session;
    private byte[] buffer;

    private ConcurrentDictionary<int, ServerEntry> afiCache = new ConcurrentDictionary<int, ServerEntry>();
    private ReaderWriterLock lockRw = new ReaderWriterLock();
    private ConcurrentDictionary<int, UserSession> sessionsById = new ConcurrentDictionary<int, UserSession>();
    private object saveLock = new object();
    private object syncRootFile = new object();
    private object graphLock = new object();
    private object syncRootHierarchy = new object();
    private object dependencyLock = new object();
    private object attachmentLock = new object();
    private object syncLock = new object();
    private object syncRoot = new object();
    private object recordLock = new object();
    private object recordSetLock = new object();
    private object syncLock2 = new object();
    private object syncLock3 = new object();
    /// <summary>
    /// Serializes the three log writers so entries from concurrent threads do not interleave in the
    /// file; it is held across opening, writing and closing the file.
    /// </summary>
    private object logLock = new object();
    private Dictionary<EmptyHolder, UserSession> keyedCache = new Dictionary<EmptyHolder, UserSession>();
    private bool isEnabled = true;
    /// <summary>
    /// Two names resolved from the resource store plus the signature file name, computed once per
    /// instance when it is constructed.
    /// </summary>
    private string[] defaultNames = new string[] { ResourceStore.ResolveString(-415531371), ResourceStore.ResolveString(-415522779), SignatureVerifier.GetSignatureFileName() };
    private ReaderWriterLock dataLock = new ReaderWriterLock();

    // Delegates over the static clone, key and filter helpers, created on first use and reused.
    private static Func<Listing, Listing> CachedSelectKey;
    private static Func<GroupNode, GroupNode> CachedSelectValue;
    private static Func<TableDefinition3, int> CachedSelectItem;
    private static Func<PageRecord, PageRecord> CachedSelectFilterKey;
    private static Func<CategoryNode, CategoryNode> CachedSelectEntry;
    private static Func<AccountChoice, bool> ItemFilter;
    private static Func<AccountChoice, AccountChoice> ItemProjection;
    private static Func<NavigationNode, NavigationNode> SecondaryProjection;
    private static Func<TableDefinition3, int> itemKeySelector;
    private static Func<TableDefinition3, int> definitionKeySelector;
    private static Func<AmountRecord, int> planKeySelector;
    private static Func<AmountRecord, decimal> planValueSelector;
    private static Func<KeyValuePair<int, decimal>, PriceEntry> forecastTransform;
    private static Func<Listing, Listing> factTransform;
    private static Func<PageRecord, PageRecord> planTransform;
    private static Func<TableDefinition3, TableDefinition3> predictionTransform;
    private static Func<AccountChoice, AccountChoice> expenseTransform;
    private static Func<ReportRow, ReportRow> yearTransform;

    private string GetLogFolder()
    {
        if (isReadOnly)
        {
            return AppPaths.GetSharedLogFolder();
        }
        return AppPaths.GetLocalLogFolder();
    }

    /// <summary>
    /// Opens the log file for appending and returns null instead of throwing when the folder or
    /// file cannot be opened, so every caller must check for null.
    /// </summary>
    private StreamWriter OpenLogWriter()
    {
        StreamWriter writer = null;
        try
        {
            DateTime now = DateTime.Now;
            string path = GetLogFolder();
            // The file name is the current time formatted with a resource-supplied pattern, plus a
            // resource-supplied suffix, so all entries written while that formatted value stays
            // the same go to the same file.
            path = Path.Combine(path, now.ToString(ResourceStore.ResolveString(-415513873)) + ResourceStore.ResolveString(-415517706));
            // The true argument appends to an existing file rather than truncating it; AutoFlush
            // pushes each line out as it is written, so lines already written survive if a later
            // line fails.
            writer = new StreamWriter(path, true);
            writer.AutoFlush = true;
        }
        catch (IOException)
        {
            // Only I/O, access and security failures are swallowed; any other exception from
            // building the path or opening the file propagates to the logger's caller.
            writer = null;
        }
        catch (UnauthorizedAccessException)
        {
            writer = null;
        }
        catch (SecurityException)
        {
            writer = null;
        }
        return writer;
    }

    /// <summary>
    /// Appends a block that describes the exception and the runtime environment; when the file
    /// cannot be opened for one of the three caught reasons, nothing is written and no error
    /// reaches the caller.
    /// </summary>
    public void LogException(Exception exception)
    {
        string source = LocalizedStrings.LocalizedString034();
        if (dataFilePath != null)
        {
            source = dataFilePath;
        }
        DateTime now = DateTime.Now;
        // The timestamp is taken before the lock, so it marks when logging was requested rather
        // than when the wait for other writers ended.
        lock (logLock)
        {
            // A using statement accepts a null resource and simply skips disposal, so the null
            // check inside is enough.
            using (StreamWriter writer = OpenLogWriter())
            {
                if (writer == null)
                {
                    return;
                }
                // Five blank lines before and after each entry separate it from neighbouring
                // entries in the same appended file.
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine(LocalizedStrings.LocalizedString048() + now.ToString(ResourceStore.ResolveString(-415517800)));
                writer.WriteLine(LocalizedStrings.LocalizedString075() + source);
                writer.WriteLine(LocalizedStrings.LocalizedString051() + exception.GetType().FullName);
                // exception.ToString() already contains the type, message, stack trace and inner
                // exceptions; the following lines write those parts again, each on its own
                // labelled line.
                writer.WriteLine(LocalizedStrings.LocalizedString050() + exception.ToString());
                if (exception.Message != null)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString049() + exception.Message);
                }
                if (exception.StackTrace != null)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString146() + exception.StackTrace);
                }
                if (exception.InnerException != null)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString073() + exception.InnerException.ToString());
                }
                writer.WriteLine(string.Format(LocalizedStrings.LocalizedString127(), SystemDefaults.GetCompositeKey()));
                // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one, so one of three
                // labels records the process bitness.
                if (IntPtr.Size == 4)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString173() + Environment.NewLine);
                }
                else if (IntPtr.Size == 8)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString172() + Environment.NewLine);
                }
                else
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString162() + Environment.NewLine);
                }
                OperatingSystem osVersion = Environment.OSVersion;
                writer.WriteLine(LocalizedStrings.LocalizedString123() + osVersion.Version.ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString121() + osVersion.Platform.ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString122() + osVersion.ServicePack.ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString124() + osVersion.VersionString.ToString());
                Version version = osVersion.Version;
                writer.WriteLine(LocalizedStrings.LocalizedString080() + version.Major);
                writer.WriteLine(LocalizedStrings.LocalizedString079() + version.MajorRevision);
                writer.WriteLine(LocalizedStrings.LocalizedString085() + version.Minor);
                writer.WriteLine(LocalizedStrings.LocalizedString084() + version.MinorRevision);
                writer.WriteLine(LocalizedStrings.LocalizedString007() + version.Build);
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.Flush();
                writer.Close();
            }
        }
    }

    /// <summary>
    /// Writes a free-text entry with the same timestamp, source and blank-line framing as
    /// LogException but without environment details; a null message is written as an empty line.
    /// </summary>
    public void LogMessage(string message)
    {
        string source = LocalizedStrings.LocalizedString034();
        if (dataFilePath != null)
        {
            source = dataFilePath;
        }
        DateTime now = DateTime.Now;
        lock (logLock)
        {
            using (StreamWriter writer = OpenLogWriter())
            {
                if (writer == null)
                {
                    return;
                }
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine(LocalizedStrings.LocalizedString083() + now.ToString(ResourceStore.ResolveString(-415517800)));
                writer.WriteLine(LocalizedStrings.LocalizedString075() + source);
                writer.WriteLine(message);
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.Flush();
                writer.Close();
            }
        }
    }

    /// <summary>
    /// Logs a result only when it carries an error that is not marked as expected; expected errors
    /// return before any file is opened. info may be null, in which case only the result's own
    /// fields are logged.
    /// </summary>
    private void LogFailure(ResultBase result, ErrorInfo info)
    {
        if (!result.HasError())
        {
            return;
        }
        if (result.IsExpectedError())
        {
            return;
        }
        string source = LocalizedStrings.LocalizedString034();
        if (dataFilePath != null)
        {
            source = dataFilePath;
        }
        DateTime now = DateTime.Now;
        lock (logLock)
        {
            using (StreamWriter writer = OpenLogWriter())
            {
                if (writer == null)
                {
                    return;
                }
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine(LocalizedStrings.LocalizedString048() + now.ToString(ResourceStore.ResolveString(-415517800)));
                writer.WriteLine(LocalizedStrings.LocalizedString075() + source);
                if (info != null)
                {
                    if (info.GetMessage() != null)
                    {
                        writer.WriteLine(LocalizedStrings.LocalizedString043() + info.GetMessage());
                    }
                    writer.WriteLine(LocalizedStrings.LocalizedString143() + info.GetCode().ToString());
                }
                writer.WriteLine(LocalizedStrings.LocalizedString042() + result.GetErrorCode().ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString040() + result.GetOperation().ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString045() + result.GetChangeScope().ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString041() + result.GetViewMode().ToString());
                string description;
                if (result.GetException() != null)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString051() + result.GetException().GetType().FullName);
                    writer.WriteLine(LocalizedStrings.LocalizedString050() + result.GetException().ToString());
                    if (result.GetException().Message != null)
                    {
                        writer.WriteLine(LocalizedStrings.LocalizedString049() + result.GetException().Message);
                    }
                    if (result.GetException().StackTrace != null)
                    {
                        writer.WriteLine(LocalizedStrings.LocalizedString146() + result.GetException().StackTrace);
                    }
                    if (result.GetException().InnerException != null)
                    {
                        writer.WriteLine(LocalizedStrings.LocalizedString073() + result.GetException().InnerException.ToString());
                    }
                    // FormatError from the store adds its own description of the exception; a null
                    // or empty description writes nothing.
                    description = GetStore().FormatError(result.GetException());
                    if (!string.IsNullOrEmpty(description))
                    {
                        writer.WriteLine(description + Environment.NewLine);
                    }
                }
                // From here on, the environment footer is the same as in LogException.
                writer.WriteLine(string.Format(LocalizedStrings.LocalizedString127(), SystemDefaults.GetCompositeKey()));
                if (IntPtr.Size == 4)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString173() + Environment.NewLine);
                }
                else if (IntPtr.Size == 8)
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString172() + Environment.NewLine);
                }
                else
                {
                    writer.WriteLine(LocalizedStrings.LocalizedString162() + Environment.NewLine);
                }
                OperatingSystem osVersion = Environment.OSVersion;
                writer.WriteLine(LocalizedStrings.LocalizedString123() + osVersion.Version.ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString121() + osVersion.Platform.ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString122() + osVersion.ServicePack.ToString());
                writer.WriteLine(LocalizedStrings.LocalizedString124() + osVersion.VersionString.ToString());
                Version version = osVersion.Version;
                writer.WriteLine(LocalizedStrings.LocalizedString080() + version.Major);
                writer.WriteLine(LocalizedStrings.LocalizedString079() + version.MajorRevision);
                writer.WriteLine(LocalizedStrings.LocalizedString085() + version.Minor);
                writer.WriteLine(LocalizedStrings.LocalizedString084() + version.MinorRevision);
                writer.WriteLine(LocalizedStrings.LocalizedString007() + version.Build);
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.WriteLine();
                writer.Flush();
                writer.Close();
            }
        }
    }

    /// <summary>
    /// Turns a result into an ErrorInfo that carries a ResultCode and a localized message, and logs
    /// unexpected failures on the way out. A result without an error yields Success with a null
    /// message and is not logged.
    /// </summary>
    private ErrorInfo BuildErrorResult(ResultBase result)
    {
        if (!result.HasError())
        {
            ErrorInfo success = new ErrorInfo();
            success.SetMessage(null);
            success.SetCode(ResultCode.Success);
            return success;
        }
        ErrorInfo info = new ErrorInfo();
        info.SetMessage(null);
        // DBAccessError is the fallback code; only the expected-error switch and the
        // DecimalOperationOverflow case below replace it.
        ResultCode code = ResultCode.DBAccessError;
        // Expected errors get a specific code and message first. For example, an expected
        // DuplicateUniqueKeyExpectedError from a result that implements IDisplayable becomes
        // DuplicateUniqueKey with the display name in its message, and the second switch keeps
        // that message because it is no longer null.
        if (result.IsExpectedError())
        {
            switch (result.GetErrorCode())
            {
                case DatabaseErrorCode.DeletedRecordHaveReferenced:
                    code = ResultCode.DeletedRecordHaveReferenced;
                    info.SetMessage(LocalizedStrings.LocalizedString035());
                    break;
                case DatabaseErrorCode.DuplicateUniqueKeyExpectedError:
                    code = ResultCode.DuplicateUniqueKey;
                    // The display name is only available when the result object itself implements
                    // IDisplayable; otherwise a generic duplicate-key text is used.
                    IDisplayable displayable = result as IDisplayable;
                    if (displayable != null)
                    {
                        info.SetMessage(string.Format(LocalizedStrings.LocalizedString038(), displayable.GetDisplayName()));
                    }
                    else
                    {
                        info.SetMessage(LocalizedStrings.LocalizedString039());
                    }
                    break;
                case DatabaseErrorCode.NoDataLoadedError:
                    code = ResultCode.NoDataLoaded;
                    info.SetMessage(LocalizedStrings.LocalizedString138());
                    break;
                case DatabaseErrorCode.DecimalOperationOverflow:
                    code = ResultCode.DecimalOperationOverflow;
                    info.SetMessage(LocalizedStrings.LocalizedString033());
                    break;
            }
        }
        // Runs for every failed result. Cases with a null check keep a message already chosen
        // above. The unconditional cases overwrite it; apart from DecimalOperationOverflow, which
        // sets the same code and message again, none of them appears in the first switch.
        switch (result.GetErrorCode())
        {
            case DatabaseErrorCode.UpdateError:
                info.SetMessage(LocalizedStrings.LocalizedString030());
                break;
            case DatabaseErrorCode.UnexpectedError:
                info.SetMessage(LocalizedStrings.LocalizedString030());
                break;
            case DatabaseErrorCode.OpenConnectionError:
                info.SetMessage(LocalizedStrings.LocalizedString118());
                break;
            // An unexpected NoDataLoadedError keeps DBAccessError as its code and gets this
            // message; an expected one already has NoDataLoaded and its own message.
            case DatabaseErrorCode.NoDataLoadedError:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString088());
                }
                break;
            case DatabaseErrorCode.InsertError:
                info.SetMessage(LocalizedStrings.LocalizedString030());
                break;
            case DatabaseErrorCode.GetIdentityError:
                info.SetMessage(LocalizedStrings.LocalizedString030());
                break;
            case DatabaseErrorCode.GetDataReaderError:
                info.SetMessage(LocalizedStrings.LocalizedString030());
                break;
            case DatabaseErrorCode.DeleteError:
                info.SetMessage(LocalizedStrings.LocalizedString030());
                break;
            case DatabaseErrorCode.DeletedRecordHaveReferenced:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString030());
                }
                break;
            case DatabaseErrorCode.DuplicateUniqueKeyExpectedError:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString030());
                }
                break;
            case DatabaseErrorCode.DataBaseFileNotFound:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString031());
                }
                break;
            case DatabaseErrorCode.RequestError:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString030());
                }
                break;
            case DatabaseErrorCode.VersionDefinitionError:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString169());
                }
                break;
            case DatabaseErrorCode.DBNewerThanProgram:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString032());
                }
                break;
            case DatabaseErrorCode.ExecuteNonQueryError:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString030());
                }
                break;
            case DatabaseErrorCode.DecimalOperationOverflow:
                code = ResultCode.DecimalOperationOverflow;
                info.SetMessage(LocalizedStrings.LocalizedString033());
                break;
            case DatabaseErrorCode.UpdateDBEngineError:
                if (info.GetMessage() == null)
                {
                    info.SetMessage(LocalizedStrings.LocalizedString163());
                }
                break;
            // Codes not listed keep a null message and the DBAccessError code.
            default:
                code = ResultCode.DBAccessError;
                break;
        }
        info.SetCode(code);
        // Logging happens after the code is set, so the entry includes it; LogFailure skips
        // expected errors, so only unexpected failures reach the log.
        LogFailure(result, info);
        return info;
    }

    /// <summary>
    /// Links a flat array into a forest using each node's identifier and optional parent id, and
    /// returns the nodes that have no parent. Every parent id must match an identifier in the
    /// array, otherwise the lookup throws KeyNotFoundException. For node 1 with no parent and nodes
    /// 2 and 3 with parent 1, node 1 gets children [2, 3], both get node 1 as parent, and the
    /// result is [1].
    /// </summary>
    private static HierarchyObject[] BuildTree<HierarchyObject>(HierarchyObject[] nodes) where HierarchyObject : TreeItem
    {
        List<HierarchyObject> roots = new List<HierarchyObject>();
        Dictionary<int, HierarchyObject> nodesById = new Dictionary<int, HierarchyObject>();
        // Children are grouped by parent id in a first pass, so the second pass can attach them
        // whatever the input order; siblings keep their input order.
        Dictionary<int, List<HierarchyObject>> childrenByParent = new Dictionary<int, List<HierarchyObject>>();
        foreach (HierarchyObject node in nodes)
        {
            nodesById[node.GetIdentifier()] = node;
            List<HierarchyObject> siblings = null;
            int? parentId = node.GetParentId();
            if (parentId.HasValue)
            {
                if (!childrenByParent.TryGetValue(node.GetParentId().Value, out siblings))
                {
                    siblings = new List<HierarchyObject>();
                    childrenByParent[node.GetParentId().Value] = siblings;
                }
                siblings.Add(node);
            }
        }
        foreach (HierarchyObject node in nodes)
        {
            int? parentId = node.GetParentId();
            if (parentId.HasValue)
            {
                node.SetParentNode((TreeItem)nodesById[node.GetParentId().Value]);
            }
            HierarchyObject[] children = null;
            List<HierarchyObject> childList = null;
            childrenByParent.TryGetValue(node.GetIdentifier(), out childList);
            if (childList != null)
            {
                children = childList.ToArray();
            }
            else
            {
                // Leaf nodes get an empty array rather than null, which FindNode, IsAncestorFree
                // and RemoveEmptyGroups rely on when they walk children.
                children = new HierarchyObject[0];
            }
            node.SetChildren((TreeItem[])(object)children);
        }
        // Roots are collected in a separate pass, in input order.
        foreach (HierarchyObject node in nodes)
        {
            int? parentId = node.GetParentId();
            if (!parentId.HasValue)
            {
                roots.Add(node);
            }
        }
        return roots.ToArray();
    }

    /// <summary>
    /// Administrators and super users get the table array unchanged. For other accounts, a new
    /// array holds only the tables that the filter's MatchesAwzId accepts, given the account's ids.
    /// </summary>
    private TableDefinition3[] FilterAllowedIds(Account account, TableDefinition3[] tables)
    {
        AwzIdFilter filter = new AwzIdFilter();
        filter.ids = GetIdArray(account);
        if (account.IsAdministrator() || account.IsSuperUser())
        {
            return tables;
        }
        return tables.Where(filter.MatchesAwzId).ToArray();
    }

    /// <summary>
    /// Collects GetStatusCode of each slot range that passes HasActiveState; an account without
    /// slot ranges yields an empty array, never null.
    /// </summary>
    private int[] GetIdArray(Account account)
    {
        int[] ids = null;
        if (account.GetSlotRanges() != null)
        {
            SlotRange[] ranges = account.GetSlotRanges();
            ids = ranges.Where(HasActiveState).Select<SlotRange, int>(GetStatusCode).ToArray();
        }
        else
        {
            ids = new int[0];
        }
        return ids;
    }

    /// <summary>
    /// Returns null for administrators and super users, which BuildGroups treats as no filtering.
    /// For other accounts the pipeline pairs the account's id filter with CloneTableDefinition3 and
    /// CloneCategoryNode3.
    /// </summary>
    private Pipeline<TableDefinition3, CategoryNode3> CreateGroupHelper(Account account)
    {
        AwzIdListFilter filter = new AwzIdListFilter();
        if (account.IsAdministrator() || account.IsSuperUser())
        {
            return null;
        }
        filter.ids = GetIdArray(account);
        Pipeline<TableDefinition3, CategoryNode3> pipeline = new Pipeline<TableDefinition3, CategoryNode3>(filter.Matches, CloneTableDefinition3, CloneCategoryNode3);
        return pipeline;
    }

    /// <summary>
    /// Prunes one group against explicit group and item id lists and reports whether it should
    /// stay. A group whose id is in groupIds is kept whole and untouched. Otherwise, columns whose
    /// ids are in itemIds stay, and each other column is transformed by the pipeline and appended
    /// to collected, the flat item list. Returns true only when the group itself keeps at least one
    /// column.
    /// </summary>
    private static bool CollectMatching<GroupType, ObjectType>(GroupType group, int[] groupIds, int[] itemIds, List<ObjectType> collected, List<GroupType> groups, Pipeline<ObjectType, GroupType> pipeline) where GroupType : ColumnSetBase where ObjectType : StatefulRecordBase
    {
        if (groupIds.Contains(group.GetIdentifier()))
        {
            return true;
        }
        List<ObjectType> kept = new List<ObjectType>();
        bool hasMatches = false;
        if (group.GetColumns() != null && group.GetColumns().Length > 0)
        {
            foreach (StatefulRecordBase column in group.GetColumns())
            {
                if (itemIds.Contains(column.GetIdentifier()))
                {
                    kept.Add((ObjectType)column);
                    hasMatches = true;
                }
                else
                {
                    collected.Add(pipeline.ApplyTransform((ObjectType)column));
                }
            }
        }
        // Children are always visited, so their hidden columns reach collected even when this
        // group ends up dropped.
        List<GroupType> keptChildren = new List<GroupType>();
        if (group.GetChildren() != null && group.GetChildren().Length > 0)
        {
            foreach (TreeItem child in group.GetChildren())
            {
                bool matched = CollectMatching<GroupType, ObjectType>((GroupType)child, groupIds, itemIds, collected, groups, pipeline);
                if (matched)
                {
                    // A matched child stays nested only under a parent that keeps columns itself;
                    // under a parent without matches it is moved into groups as a top-level entry.
                    // For group A with no listed columns and child B with one listed column, B
                    // goes into groups, and A returns false and is dropped.
                    if (hasMatches)
                    {
                        keptChildren.Add((GroupType)child);
                    }
                    else
                    {
                        groups.Add((GroupType)child);
                    }
                }
            }
        }
        // Only a kept group is rewritten, and any of its children that returned false are left
        // out; a dropped group's arrays stay as they were.
        if (hasMatches)
        {
            group.SetChildren((TreeItem[])(object)keptChildren.ToArray());
            group.SetColumns((StatefulRecordBase[])(object)kept.ToArray());
        }
        return hasMatches;
    }

    /// <summary>
    /// Builds the group forest and the list of ungrouped items, attaching each item to the group
    /// whose identifier equals its GetMaxRows value. A null pipeline gives the plain build. With a
    /// pipeline and both id lists, the plain result is pruned through CollectMatching. With a
    /// pipeline alone, items the filter rejects are transformed, and groups are kept only when an
    /// accepted item names them.
    /// </summary>
    private static PagedResult<GroupType, ObjectType> BuildGroups<GroupType, ObjectType>(GroupType[] groups, ObjectType[] items, Pipeline<ObjectType, GroupType> pipeline, int[] groupIds, int[] itemIds) where GroupType : ColumnSetBase where ObjectType : StatefulRecordBase
    {
        ReverseMapper<GroupType, ObjectType> reverseMapper = new ReverseMapper<GroupType, ObjectType>();
        reverseMapper.mapper = pipeline;
        if (reverseMapper.mapper != null)
        {
            Cache<GroupType, ObjectType> cache = new Cache<GroupType, ObjectType>();
            cache.mapper = reverseMapper;
            if (groupIds != null && itemIds != null)
            {
                // The recursive call with a null pipeline first produces the full, unfiltered
                // tree, so pruning works on linked groups that already have their columns
                // attached.
                PagedResult<GroupType, ObjectType> full = BuildGroups<GroupType, ObjectType>(groups, items, null, null, null);
                List<ObjectType> resultItems = new List<ObjectType>(items.Length);
                // The second array holds only ungrouped items; listed ones stay as they are, and
                // the rest are replaced by their transformed copies.
                foreach (ObjectType item in full.GetSecondArray())
                {
                    if (!itemIds.Contains(item.GetIdentifier()))
                    {
                        resultItems.Add(reverseMapper.mapper.ApplyTransform(item));
                    }
                    else
                    {
                        resultItems.Add(item);
                    }
                }
                List<GroupType> resultGroups = new List<GroupType>(full.GetFirstArray().Length);
                foreach (GroupType group in full.GetFirstArray())
                {
                    // CollectMatching may add promoted child groups to resultGroups before the
                    // group itself is added, and it appends hidden columns to resultItems.
                    if (CollectMatching<GroupType, ObjectType>(group, groupIds, itemIds, resultItems, resultGroups, reverseMapper.mapper))
                    {
                        resultGroups.Add(group);
                    }
                }
                PagedResult<GroupType, ObjectType> filtered = default(PagedResult<GroupType, ObjectType>);
                filtered.SetFirstArray(resultGroups.ToArray());
                filtered.SetSecondArray(resultItems.ToArray());
                return filtered;
            }
            // seenIds collects the group id of each item the filter accepts, for the group
            // selection below.
            cache.seenIds = new HashSet<int>();
            if (items != null)
            {
                for (int i = 0; i < items.Length; i++)
                {
                    // Rejected items are replaced inside the caller's array, so this call changes
                    // the array passed in; those items still take part in the grouping below.
                    if (!reverseMapper.mapper.GetFilter()(items[i]))
                    {
                        items[i] = reverseMapper.mapper.ApplyTransform(items[i]);
                    }
                    else
                    {
                        int? groupId = items[i].GetMaxRows();
                        if (groupId.HasValue)
                        {
                            cache.seenIds.Add(items[i].GetMaxRows().Value);
                        }
                    }
                }
            }
            if (groups != null)
            {
                // Only groups that directly hold at least one item passing the filter are kept,
                // and each is passed through the mapper. A parent group kept only for its children
                // is dropped unless it holds a visible item itself. The mapper's copies carry no
                // parent id, so BuildTree makes every kept group a root.
                groups = groups.Where(cache.ContainsSeen).Select(reverseMapper.Map).ToArray();
            }
        }
        // This plain build is reached with no pipeline or after the pipeline-only filtering above;
        // groups and items must not be null here, because both are enumerated.
        PagedResult<GroupType, ObjectType> result = default(PagedResult<GroupType, ObjectType>);
        result.SetFirstArray(BuildTree<GroupType>(groups));
        List<ObjectType> ungrouped = new List<ObjectType>();
        Dictionary<int, List<ObjectType>> itemsByGroup = new Dictionary<int, List<ObjectType>>();
        foreach (ObjectType item in items)
        {
            // GetMaxRows serves as the id of the owning group, and an item without a value goes to
            // the ungrouped list. An item whose group id matches no group ends up in neither the
            // groups nor the ungrouped list.
            int? groupId = item.GetMaxRows();
            if (groupId.HasValue)
            {
                List<ObjectType> groupItems = null;
                if (!itemsByGroup.TryGetValue(item.GetMaxRows().Value, out groupItems))
                {
                    groupItems = new List<ObjectType>();
                    itemsByGroup[item.GetMaxRows().Value] = groupItems;
                }
                groupItems.Add(item);
            }
            else
            {
                ungrouped.Add(item);
            }
        }
        foreach (GroupType group in groups)
        {
            List<ObjectType> groupItems = null;
            if (itemsByGroup.TryGetValue(group.GetIdentifier(), out groupItems))
            {
                // Each attached column gets its group as source; groups without items get an empty
                // array, not null.
                group.SetColumns((StatefulRecordBase[])(object)groupItems.ToArray());
                foreach (StatefulRecordBase column in group.GetColumns())
                {
                    column.SetSource((TreeItem)group);
                }
            }
            else
            {
                group.SetColumns((StatefulRecordBase[])(object)new ObjectType[0]);
            }
        }
        result.SetSecondArray(ungrouped.ToArray());
        return result;
    }

    /// <summary>
    /// Recursively drops groups that have neither columns nor, after pruning, any children, and
    /// gives each kept group its pruned child array. If A has one column and a child B with no
    /// columns and no children, B is removed and A is kept with no children. Children and columns
    /// must be non-null arrays, as BuildGroups leaves them.
    /// </summary>
    private static GroupType[] RemoveEmptyGroups<GroupType>(GroupType[] groups) where GroupType : ColumnSetBase
    {
        List<GroupType> kept = new List<GroupType>();
        foreach (GroupType group in groups)
        {
            GroupType[] children = RemoveEmptyGroups<GroupType>((GroupType[])(object)group.GetChildren());
            if (children.Length > 0 || group.GetColumns().Length > 0)
            {
                group.SetChildren((TreeItem[])(object)children);
                kept.Add(group);
            }
        }
        return kept.ToArray();
    }

    /// <summary>
    /// Tells whether nodeId may take parentId as its parent without forming a cycle. A null tree, a
    /// null parent id (the node becomes a root) or a node absent from the tree all allow it, and a
    /// node can never be its own parent. Otherwise the move is allowed only when the proposed
    /// parent is not below the node. In the tree 1 → 2 → 3, placing 1 under 3 is refused, while
    /// placing 3 under 1 is allowed.
    /// </summary>
    private static bool IsAllowedParent(TreeItem[] roots, int? parentId, int nodeId)
    {
        if (roots == null)
        {
            return true;
        }
        if (!parentId.HasValue)
        {
            return true;
        }
        int parent = parentId.Value;
        if (parent == nodeId)
        {
            return false;
        }
        TreeItem node = FindNode(roots, nodeId);
        if (node == null)
        {
            return true;
        }
        return IsAncestorFree(node, parent);
    }

    /// <summary>
    /// Depth-first search in input order that returns the first node with the identifier, or null;
    /// each node's children must be a non-null array.
    /// </summary>
    private static TreeItem FindNode(TreeItem[] nodes, int id)
    {
        foreach (TreeItem node in nodes)
        {
            if (node.GetIdentifier() == id)
            {
                return node;
            }
            TreeItem found = FindNode(node.GetChildren(), id);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns false when id is anywhere below node, checking each child before descending into it.
    /// </summary>
    private static bool IsAncestorFree(TreeItem node, int id)
    {
        foreach (TreeItem child in node.GetChildren())
        {
            if (child.GetIdentifier() == id)
            {
                return false;
            }
            if (!IsAncestorFree(child, id))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Builds a report for a snapshot. With a null scope, the caller's session is looked up and
    /// checked, the snapshot's periods, report and markers must be present, and a connection is
    /// opened here. With a scope supplied, those checks are skipped and the caller's connection is
    /// used as it is.
    /// </summary>
    public ExchangeReply68 Execute(ReportSnapshot snapshot, ConnectionScope scope)
    {
        if (!hasRights)
        {
            return new ExchangeReply68(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString177(), -1);
        }
        // Records whether the connection came from the caller, so the finally block closes only a
        // connection opened here.
        bool externalScope = true;
        UserSession user = null;
        if (scope == null)
        {
            externalScope = false;
            // The session is looked up from the snapshot's revision and payload values; when none
            // matches, the reply is UserNotConnected.
            user = FindAuthorizedSession(snapshot.GetRevision(), snapshot.GetPayload());
            if (user == null)
            {
                return new ExchangeReply68(ResultCode.UserNotConnected, LocalizedStrings.LocalizedString167(), -1);
            }
            if (!user.GetAccount().CanBuildReports())
            {
                return new ExchangeReply68(ResultCode.NoRightsForOperation, LocalizedStrings.LocalizedString166(), -1);
            }
            // All three missing-field cases share the InvalidRequest code and the same message.
            if (snapshot.GetPeriods() == null)
            {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            if (snapshot.GetReport() == null)
            {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            if (snapshot.GetMarkers() == null)
            {
                return new ExchangeReply68(ResultCode.InvalidRequest, LocalizedStrings.LocalizedString076(), -1);
            }
            // A failed open goes through BuildErrorResult, which also logs the failure when it is
            // unexpected, and its code and message are returned with -1.
            PayloadFault connection = GetStore().OpenConnection(false);
            if (connection.HasError())
            {
                ErrorInfo info = BuildErrorResult(connection);
                return new ExchangeReply68(info.GetCode(), info.GetMessage(), -1);
            }
            scope = connection.GetPayload();
        }
        // The try starts only after the connection exists, so an early return above never reaches
        // the finally block and leaves nothing to close.
        try
        {
            return BuildReport(snapshot.GetRevision(), snapshot.GetPayload(), snapshot.GetPeriods(), snapshot.GetMarkers(), snapshot.GetReport(), scope);
        }
        finally
        {
            if (!externalScope)
            {
                GetStore().CloseConnection(scope);
            }
        }
    }
}
