/// <summary>
/// SystemDefaults supplies fixed configuration values and builds key strings from them. Each key is
/// assembled on first request and cached in a static field. DetailedEntry and VersionedChunk write
/// their fields to a BinaryWriter and read them back in the same order, using a bool flag before
/// each optional value. EmptyResult, ItemsResult, RecordResult and BudgetResult each pair an
/// optional payload with the error code and exception passed to ResultBase. Each result type also
/// reports a fixed view mode, operation and change scope.
/// </summary>
internal static class SystemDefaults
{
    /// <summary>
    /// These three cache fields are null until their getter first runs. The getter then builds the
    /// string once and returns that same instance on later calls.
    /// </summary>
    private static string compositeKey = null;
    private static string shortKey = null;
    private static string keyPrefix = null;

    public static System.TimeSpan GetDefaultExpiry()
    {
        // The constructor arguments are days, hours, minutes and seconds, so this is 30 days
        // exactly.
        return new System.TimeSpan(30, 0, 0, 0);
    }

    public static int GetRetainHours()
    {
        return 24;
    }

    public static int GetPrefixVersion()
    {
        return 5;
    }

    public static int GetMinSegments()
    {
        return 2;
    }

    public static int GetMaxSegments()
    {
        return 3;
    }

    public static int GetMaxRetries()
    {
        return 5;
    }

    public static int GetMinRetries()
    {
        return 1;
    }

    public static bool IsCachingEnabled()
    {
        return true;
    }

    public static string GetShortKey()
    {
        if (SystemDefaults.shortKey == null)
        {
            // With GetPrefixVersion returning 5, the key is "5", then the resolved resource
            // string, then "1".
            SystemDefaults.shortKey = SystemDefaults.GetPrefixVersion().ToString() + ResourceStore.ResolveString(-415603523) + 1.ToString();
        }
        return SystemDefaults.shortKey;
    }

    public static string GetCompositeKey()
    {
        if (SystemDefaults.compositeKey == null)
        {
            // This concatenates 5, separator, 2, separator and 3, from the version, minimum
            // segments and maximum segments. The same resolved string is the separator in both
            // places.
            SystemDefaults.compositeKey = string.Concat(new string[]
            {
                SystemDefaults.GetPrefixVersion().ToString(),
                ResourceStore.ResolveString(-415603523),
                SystemDefaults.GetMinSegments().ToString(),
                ResourceStore.ResolveString(-415603523),
                SystemDefaults.GetMaxSegments().ToString()
            });
        }
        return SystemDefaults.compositeKey;
    }

    public static int GetMaxEntries()
    {
        return 10;
    }

    private static string GetKeyPrefix()
    {
        if (SystemDefaults.keyPrefix == null)
        {
            // The prefix is the message text with the prefix version (5) appended. BuildKey starts
            // every key from this prefix.
            SystemDefaults.keyPrefix = Messages.GetMessage22() + SystemDefaults.GetPrefixVersion().ToString();
        }
        return SystemDefaults.keyPrefix;
    }

    /// <summary>
    /// Returns the cached prefix, then the suffix if it is non-empty, then a resolved marker string
    /// when shared is false. For example, a null suffix with shared true returns the prefix alone.
    /// </summary>
    public static string BuildKey(string suffix, bool shared)
    {
        string text = SystemDefaults.GetKeyPrefix();
        if (!string.IsNullOrEmpty(suffix))
        {
            text += suffix;
        }
        if (!shared)
        {
            text += ResourceStore.ResolveString(-415603531);
        }
        return text;
    }

    public static bool IsSharingAllowed()
    {
        return true;
    }
}

/// <summary>
/// Holds one ColumnSpec together with the result code and description from ItemBase. The entry
/// reports Single cardinality, and Content exposes the ColumnSpec.
/// </summary>
internal sealed class DetailedEntry : ItemBase
{
    internal ColumnSpec Detail;

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.Detail; }
    }

    /// <summary>
    /// Read uses this constructor to create an empty entry, which Load then fills from the stream.
    /// </summary>
    public DetailedEntry()
    {
    }

    public DetailedEntry(ResultCode code, string description, ColumnSpec detail)
        : base(code, description)
    {
        this.Detail = (detail);
    }

    public ColumnSpec GetDetail()
    {
        return this.Detail;
    }

    /// <summary>
    /// The layout is a presence flag for Detail, then its fields, then Mode2 as an int and the
    /// description. Each nullable value is written as a bool flag followed by the value only when
    /// the flag is true. Load must read in exactly this order, or every later field is misread.
    /// </summary>
    public void WriteTo(System.IO.BinaryWriter writer)
    {
        if (this.Detail == null)
        {
            writer.Write(false);
        }
        else
        {
            writer.Write(true);
            // Nullable and Ordinal are value fields, so they are written without a presence flag.
            writer.Write(this.Detail.Nullable);
            if (this.Detail.Name == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.Detail.Name);
            }
            writer.Write(this.Detail.Ordinal);
            if (this.Detail.Type == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.Detail.Type);
            }
            if (this.Detail.DefaultValue != null)
            {
                writer.Write(true);
                // DefaultValue is written as a 32-bit int, which Load reads back with ReadInt32.
                writer.Write((int)this.Detail.DefaultValue);
            }
            else
            {
                writer.Write(false);
            }
            if (this.Detail.Description == null)
            {
                writer.Write(false);
            }
            else
            {
                writer.Write(true);
                writer.Write(this.Detail.Description);
            }
        }
        // Mode2 and the description are written even when Detail is null. After a false detail
        // flag, the next four bytes are therefore the code.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write(false);
            // A false flag ends the record; no string follows it.
            return;
        }
        writer.Write(true);
        writer.Write(this.Description);
    }

    /// <summary>
    /// Builds an entry with the parameterless constructor and fills it through Load. It expects the
    /// stream to sit at the start of a record written by WriteTo.
    /// </summary>
    public static DetailedEntry Read(System.IO.BinaryReader reader)
    {
        var entry = new DetailedEntry();
        entry.Load(reader);
        return entry;
    }

    /// <summary>
    /// Mirrors WriteTo field by field. Each bool read decides whether a value follows, and a false
    /// flag sets that member to null.
    /// </summary>
    private void Load(System.IO.BinaryReader reader)
    {
        if (!reader.ReadBoolean())
        {
            this.Detail = null;
        }
        else
        {
            this.Detail = new ColumnSpec();
            this.Detail.Nullable = (reader.ReadBoolean());
            if (!reader.ReadBoolean())
            {
                this.Detail.Name = null;
            }
            else
            {
                this.Detail.Name = (reader.ReadString());
            }
            this.Detail.Ordinal = (reader.ReadInt32());
            if (!reader.ReadBoolean())
            {
                this.Detail.Type = null;
            }
            else
            {
                this.Detail.Type = (reader.ReadString());
            }
            if (reader.ReadBoolean())
            {
                this.Detail.DefaultValue = (reader.ReadInt32());
            }
            else
            {
                this.Detail.DefaultValue = null;
            }
            if (!reader.ReadBoolean())
            {
                this.Detail.Description = null;
            }
            else
            {
                this.Detail.Description = (reader.ReadString());
            }
        }
        // The int written from Mode2 is cast back to ResultCode.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (!reader.ReadBoolean())
        {
            this.Description = null;
            return;
        }
        this.Description = (reader.ReadString());
    }
}

/// <summary>
/// Carries no data, so GetData returns null. The parameterless constructor reports NoError with no
/// exception.
/// </summary>
internal sealed class EmptyResult : ResultBase
{
    public override object GetData()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }

    public EmptyResult(DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
    }

    public EmptyResult()
        : base(DatabaseErrorCode.NoError, null)
    {
    }
}

/// <summary>
/// Adds a version number to the code and byte payload held in BinaryPayload2.
/// </summary>
internal sealed class VersionedChunk : BinaryPayload2
{
    internal int Version;

    public VersionedChunk()
    {
    }

    public VersionedChunk(int code, byte[] data, int version)
        : base(code, data)
    {
        this.Version = version;
    }

    public int GetVersion()
    {
        return this.Version;
    }

    /// <summary>
    /// Writes Version, then revision, then the payload length and its bytes.
    /// </summary>
    public void WriteTo(System.IO.BinaryWriter writer)
    {
        writer.Write(this.Version);
        writer.Write(this.revision);
        if (this.payload == null)
        {
            // A length of -1 marks a null payload. An empty array is written as length 0 with no
            // bytes, so the two cases stay distinct on read.
            writer.Write(-1);
            return;
        }
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    public static VersionedChunk Read(System.IO.BinaryReader reader)
    {
        var chunk = new VersionedChunk();
        chunk.Load(reader);
        return chunk;
    }

    private void Load(System.IO.BinaryReader reader)
    {
        this.Version = (reader.ReadInt32());
        this.revision = reader.ReadInt32();
        int num = reader.ReadInt32();
        // Any negative length restores a null payload. A zero length yields an empty array.
        if (num < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = new byte[num];
        this.payload = (reader.ReadBytes(num));
    }
}

/// <summary>
/// GetData and GetParameters both return the same EntryData array.
/// </summary>
internal sealed class ItemsResult : ResultBase
{
    public override object GetData()
    {
        return this.items;
    }

    public override object[] GetParameters()
    {
        return this.items;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.CompanyView;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.CompanyView;
    }

    /// <summary>
    /// The error constructor leaves items null, so GetItems returns null for such results.
    /// </summary>
    public ItemsResult(DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
        this.items = null;
    }

    public ItemsResult(EntryData[] items)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.items = (items);
    }

    public ItemsResult(EntryData[] items, DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
        this.items = (items);
    }

    public EntryData[] GetItems()
    {
        return this.items;
    }
    private EntryData[] items;
}

internal sealed class RecordResult : ResultBase
{
    public override object GetData()
    {
        return this.record;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.PaysCSVImportDataGroupDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.PaysCSVImportDataGroupDelete;
    }

    /// <summary>
    /// Only DeletedRecordHaveReferenced counts as expected; every other code returns false.
    /// </summary>
    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }

    public RecordResult(DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
        this.record = null;
    }

    public RecordResult(Record record)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.record = (record);
    }

    public RecordResult(Record record, DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
        this.record = (record);
    }

    /// <summary>
    /// Used when a record cannot be deleted because it is referenced. The error code is fixed, the
    /// record is null, and referenceName keeps the name passed in.
    /// </summary>
    public RecordResult(string referenceName, System.Exception exception)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, exception)
    {
        this.record = (null);
        this.referenceName = (referenceName);
    }

    public string GetReferenceName()
    {
        return this.referenceName;
    }

    public Record GetRecord()
    {
        return this.record;
    }
    private Record record;
    private string referenceName;
}

internal sealed class BudgetResult : ResultBase
{
    public override object GetData()
    {
        return this.budget;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Single;
    }

    public override AccessPermission GetOperation()
    {
        return AccessPermission.BudgetRequestInsert;
    }

    /// <summary>
    /// The change scope (BudgetAdd) differs from the operation reported by GetOperation
    /// (BudgetRequestInsert).
    /// </summary>
    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.BudgetAdd;
    }

    /// <summary>
    /// Only DuplicateUniqueKeyExpectedError counts as expected; any other code returns false.
    /// </summary>
    public override bool IsExpectedError()
    {
        return this.GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
    }

    public BudgetResult(DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
        this.budget = null;
    }

    public BudgetResult(CodeHolder budget)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.budget = (budget);
    }

    public BudgetResult(CodeHolder budget, DatabaseErrorCode errorCode, System.Exception exception)
        : base(errorCode, exception)
    {
        this.budget = (budget);
    }

    public CodeHolder GetBudget()
    {
        return this.budget;
    }
    private CodeHolder budget;
}
