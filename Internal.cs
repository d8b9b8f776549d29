/*
 * Defines data carriers: payload and result types that write themselves to a BinaryWriter and read
 * back through a static Deserialize, plain holders, result objects with fixed view mode and
 * permission values, and a coordinate key with its own equality. The serializing types share one
 * wire convention: a 0/1 byte before each nullable string or int, an Int32 length before byte
 * arrays with -1 for null, and enum codes written as Int32. Each Deserialize creates an empty
 * instance with the parameterless constructor and then calls ReadFrom. ReadFrom must consume
 * fields in exactly the order Serialize wrote them. Each payload type copies its payload bytes
 * through its own chunked ReadBlock, and no state is shared between the types.
 */
using System;
using System.IO;
using VENetStream;
using ExporterLib;


#region soap

/// <summary>
/// Carries a record together with the revision and payload kept by BinaryPayload2, and writes them
/// all in one fixed sequence that ReadFrom replays. Fields start as null, zero or false, so the
/// parameterless constructor gives an empty record for Deserialize to fill.
/// </summary>
internal sealed class ContactRecord : BinaryPayload2
{
    internal string Title = null;

    /// <summary>
    /// Nullable, so "no value" goes on the wire as a single 0 byte rather than as a number.
    /// </summary>
    internal int? Priority = null;

    internal string Category = null;

    internal string Description = null;

    internal string Code = null;

    /// <summary>
    /// Not nullable: it is always written as four bytes with no marker, so 0 is a real value in the
    /// stream.
    /// </summary>
    internal int Sequence = 0;

    internal string Notes = null;

    /// <summary>
    /// Null and an empty array stay distinct on the wire: null is written as length -1, an empty
    /// array as length 0.
    /// </summary>
    internal byte[] Attachment = null;

    internal bool IsActive = false;

    #region constructors
    /// <summary>
    /// Used by Deserialize; ReadFrom then overwrites every field, including the base revision and
    /// payload.
    /// </summary>
    public ContactRecord()
    { }

    /// <summary>
    /// The attachment reference is stored as passed, not copied, so later changes to that array by
    /// the caller show through here.
    /// </summary>
    public ContactRecord(int revision, byte[] payload, string title, int? priority, string category, string description, string code, int sequence, string notes, byte[] attachment, bool isActive)
        : base(revision, payload)
    {
        Title = title;
        Priority = priority;
        Category = category;
        Description = description;
        Code = code;
        Sequence = sequence;
        Notes = notes;
        Attachment = attachment;
        IsActive = isActive;
    }
    #endregion

    #region properties
    public string GetTitle()
    {
        return Title;
    }

    public int? GetPriority()
    {
        return Priority;
    }

    public string GetCategory()
    {
        return Category;
    }

    public string GetDescription()
    {
        return Description;
    }

    public string GetCode()
    {
        return Code;
    }

    public int GetSequence()
    {
        return Sequence;
    }

    public string GetNotes()
    {
        return Notes;
    }

    public byte[] GetAttachment()
    {
        return Attachment;
    }

    public bool GetIsActive()
    {
        return IsActive;
    }
    #endregion

    #region methods

    /// <summary>
    /// Writes own fields in declaration order, then the base revision and payload. A string or int?
    /// is preceded by a marker byte (0 = null, 1 = present), and arrays by their Int32 length. A
    /// new field must be added at the same position here and in ReadFrom, or every later value is
    /// misread.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (Title == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            // BinaryWriter prefixes the string with its length as a 7-bit encoded integer, so the
            // reader knows where it ends.
            writer.Write(Title);
        }

        if (Priority == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            // After the marker, the int itself goes out as four little-endian bytes.
            writer.Write(Priority.Value);
        }

        if (Category == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Category);
        }

        if (Description == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Description);
        }

        if (Code == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Code);
        }

        // No marker here: Sequence is written unconditionally as four bytes.
        writer.Write(Sequence);

        if (Notes == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Notes);
        }

        if (Attachment == null)
        {
            // ~0 is -1 in two's complement; ReadFrom treats any negative length as null.
            writer.Write((Int32)(~0));
        }
        else
        {
            // Length first so the reader knows how many bytes to take; an empty array writes 0 and
            // no data bytes.
            writer.Write(Attachment.Length);
            writer.Write(Attachment, 0, Attachment.Length);
        }

        // BinaryWriter stores a bool as one byte.
        writer.Write(IsActive);

        // The base-class revision and payload close the record, after all own fields.
        writer.Write(revision);

        if (payload == null)
        {
            writer.Write((Int32)(~0));
        }
        else
        {
            writer.Write(payload.Length);
            writer.Write(payload, 0, payload.Length);
        }
    }

    /// <summary>
    /// A stream that ends before a fixed-size value is complete makes BinaryReader throw
    /// EndOfStreamException from ReadFrom.
    /// </summary>
    public static ContactRecord Deserialize(BinaryReader reader)
    {
        ContactRecord record = new ContactRecord();
        record.ReadFrom(reader);
        return record;
    }

    /// <summary>
    /// Mirrors Serialize step by step. Only a 0 marker means null; any other byte value is taken as
    /// present.
    /// </summary>
    void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() == (Byte)0)
        {
            Title = null;
        }
        else
        {
            Title = reader.ReadString();
        }

        if (reader.ReadByte() == (Byte)0)
        {
            Priority = null;
        }
        else
        {
            Priority = reader.ReadInt32();
        }

        if (reader.ReadByte() == (Byte)0)
        {
            Category = null;
        }
        else
        {
            Category = reader.ReadString();
        }

        if (reader.ReadByte() == (Byte)0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }

        if (reader.ReadByte() == (Byte)0)
        {
            Code = null;
        }
        else
        {
            Code = reader.ReadString();
        }

        // Read without a marker, matching the unconditional write in Serialize.
        Sequence = reader.ReadInt32();

        if (reader.ReadByte() == (Byte)0)
        {
            Notes = null;
        }
        else
        {
            Notes = reader.ReadString();
        }

        // Any negative value, not only -1, gives null. Example: bytes FF FF FF FF read as -1, so
        // Attachment becomes null; 00 00 00 00 read as 0, and ReadBlock returns an empty array.
        Int32 attachmentLength = reader.ReadInt32();
        if (attachmentLength < 0)
        {
            Attachment = null;
        }
        else
        {
            Attachment = ReadBlock(reader, attachmentLength);
        }

        IsActive = reader.ReadBoolean();

        // The base fields come last, as in Serialize.
        revision = reader.ReadInt32();

        Int32 payloadLength = reader.ReadInt32();
        if (payloadLength < 0)
        {
            payload = null;
        }
        else
        {
            payload = ReadBlock(reader, payloadLength);
        }
    }

    /// <summary>
    /// Copies up to count bytes into a new array through a chunk buffer of at most 81920 bytes,
    /// whatever count says. Example: count 200000 reads in steps of 81920, 81920 and 36160. If the
    /// stream returns 0 first, the loop stops and the array holds only what was read, so it can be
    /// shorter than count.
    /// </summary>
    private static byte[] ReadBlock(BinaryReader reader, int count)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            // For count 0 this is an empty chunk and the loop below never runs, so the result is
            // an empty array.
            byte[] chunk = new byte[Math.Min(count, 81920)];
            int remaining = count;
            while (remaining > 0)
            {
                // Read may return fewer bytes than asked for, so the loop repeats until remaining
                // reaches 0.
                int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
                if (read == 0)
                {
                    break;
                }
                buffer.Write(chunk, 0, read);
                remaining -= read;
            }
            // ToArray returns exactly the bytes written to the buffer.
            return buffer.ToArray();
        }
    }
    #endregion
}

#endregion

#region search

/// <summary>
/// Holds an id, label, optional row limit, note, tag and flag, plus a HierarchyNode. The base-class
/// overrides map onto these fields: GetIdentifier reads Id, the max-rows pair reads and writes
/// Limit, and the source pair reads and writes Data.
/// </summary>
public sealed class ValidatedValue : StatefulRecordBase, IValidatable
{
    internal HierarchyNode Data = null;

    /// <summary>
    /// No initializer, so it is 0 after the parameterless constructor.
    /// </summary>
    internal int Id;

    internal string Label = null;

    internal int? Limit = null;

    internal string Note = null;

    internal string Tag = null;

    internal bool IsFlagged = false;

    #region constructors

    /// <summary>
    /// Leaves Data and the strings null, Id 0, Limit null and IsFlagged false.
    /// </summary>
    public ValidatedValue()
        : base()
    { }

    public ValidatedValue(int id, string label, int? limit, string note, string tag, bool isFlagged)
        : base()
    {
        Id = id;
        Label = label;
        Limit = limit;
        Note = note;
        Tag = tag;
        IsFlagged = isFlagged;
    }
    #endregion

    #region static functions
    /// <summary>
    /// Checks only the integer form of the value: 0 to 6 inclusive passes. Example: 6 gives true, 7
    /// or -1 gives false. A C# enum variable can hold any int, so a cast such as (CodePage)7 can
    /// arrive here and is rejected.
    /// </summary>
    public static bool IsValidKind(CodePage kind)
    {
        int value = (int)kind;
        if (value < 0 || value > 6)
        {
            return false;
        }
        return true;
    }
    #endregion

    #region instance methods
    /// <summary>
    /// Reports IsFlagged; there is no separate hidden field.
    /// </summary>
    public bool GetIsHidden()
    {
        return IsFlagged;
    }

    public int GetId()
    {
        return Id;
    }

    public string GetLabel()
    {
        return Label;
    }

    public int? GetLimit()
    {
        return Limit;
    }

    public string GetNote()
    {
        return Note;
    }

    public string GetTag()
    {
        return Tag;
    }

    public override int GetIdentifier()
    {
        return Id;
    }

    /// <summary>
    /// Delegates to GetLimit, so the base view of max rows and Limit are always the same value.
    /// </summary>
    public override int? GetMaxRows()
    {
        return GetLimit();
    }

    public override void SetMaxRows(int? maxRows)
    {
        Limit = maxRows;
    }

    public HierarchyNode GetData()
    {
        return Data;
    }

    public void SetData(HierarchyNode data)
    {
        Data = data;
    }

    /// <summary>
    /// Returns the HierarchyNode typed as TreeItem, so GetData and GetSource return the same
    /// object.
    /// </summary>
    public override TreeItem GetSource()
    {
        return Data;
    }

    /// <summary>
    /// The cast throws InvalidCastException when source is a TreeItem other than a HierarchyNode;
    /// null passes through and clears Data.
    /// </summary>
    public override void SetSource(TreeItem source)
    {
        Data = (HierarchyNode)source;
    }

    #endregion
}

#endregion

#region exceptions

/// <summary>
/// A ResultBase that carries an error number, an optional retry count, a timestamp and a retry
/// flag. The code-based constructor fills only the base, leaving errorNumber -1, retryCount null,
/// isRetryable false and timestamp at DateTime's default. The second constructor sets the four
/// values and gives the base NoError and no inner exception.
/// </summary>
internal sealed class RetryableException : ResultBase
{
    private DateTime timestamp;
    private Boolean isRetryable = false;
    /// <summary>
    /// -1 is the value seen on instances built through the code-based constructor.
    /// </summary>
    private int errorNumber = -1;
    private int? retryCount = null;

    public RetryableException(DatabaseErrorCode code, Exception innerException)
        : base(code, innerException)
    { }

    public RetryableException(int errorNumber, int? retryCount, DateTime timestamp, Boolean isRetryable)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.errorNumber = errorNumber;
        this.retryCount = retryCount;
        this.timestamp = timestamp;
        this.isRetryable = isRetryable;
    }

    public int GetErrorNumber()
    {
        return errorNumber;
    }

    public int? GetRetryCount()
    {
        return retryCount;
    }

    public DateTime GetTimestamp()
    {
        return timestamp;
    }

    public Boolean GetIsRetryable()
    {
        return isRetryable;
    }

    /// <summary>
    /// No data object and no parameters; the result is described by its own fields and the fixed
    /// mode, operation and scope below.
    /// </summary>
    public override Object GetData()
    {
        return null;
    }

    public override object[] GetParameters()
    {
        return null;
    }

    public override ViewMode2 GetViewMode()
    {
        return ViewMode2.Table;
    }

    /// <summary>
    /// AccessPermission.Iternal and PermissionTarget.Internal are returned for every instance,
    /// whichever constructor built it.
    /// </summary>
    public override AccessPermission GetOperation()
    {
        return AccessPermission.Iternal;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.Internal;
    }
}

#endregion

#region searchcondition

/// <summary>
/// Mutable holder for a Listing, a PageRecord and an enabled flag. It starts with both references
/// null and the flag false, and its setters store values without checks.
/// </summary>
public sealed class ScopeHolder
{
    private Listing scope = null;
    private PageRecord resolver = null;
    private bool isEnabled = false;

    public ScopeHolder()
    { }

    public Listing GetScope()
    {
        return scope;
    }

    public void SetScope(Listing value)
    {
        scope = value;
    }

    public PageRecord GetResolver()
    {
        return resolver;
    }

    public void SetResolver(PageRecord value)
    {
        resolver = value;
    }

    public bool GetIsEnabled()
    {
        return isEnabled;
    }

    public void SetIsEnabled(bool value)
    {
        isEnabled = value;
    }
}

#endregion

/// <summary>
/// Pairs a count with a decimal amount; decimal keeps base-10 fractions such as 0.1 exact, where
/// double would round them.
/// </summary>
public sealed class PriceEntry
{
    internal int Count;
    internal decimal Amount;

    #region constructors
    public PriceEntry()
    { }

    public PriceEntry(int count, decimal amount)
    {
        Count = count;
        Amount = amount;
    }
    #endregion

    #region properties
    public int GetCount()
    {
        return Count;
    }

    public decimal GetAmount()
    {
        return Amount;
    }
    #endregion
}

#region soap
/// <summary>
/// Payload message made of a sequence number, then the base revision and payload. Example: sequence
/// 7, revision 3 and a 10-byte payload serialize to 4 + 4 + 4 + 10 = 22 bytes; with a null payload
/// the length is written as -1 and the total is 12 bytes.
/// </summary>
internal sealed class SequencedMessage2 : BinaryPayload2
{
    internal int Sequence;

    #region constructors
    public SequencedMessage2()
    { }

    public SequencedMessage2(int revision, byte[] payload, int sequence)
        : base(revision, payload)
    {
        Sequence = sequence;
    }
    #endregion

    #region properties
    public int GetSequence()
    {
        return Sequence;
    }
    #endregion

    #region methods
    /// <summary>
    /// Order is Sequence, revision, payload length, then the payload bytes; ReadFrom reads three
    /// Int32 values in the same order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(Sequence);
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write((Int32)(~0));
        }
        else
        {
            writer.Write(payload.Length);
            writer.Write(payload, 0, payload.Length);
        }
    }

    /// <summary>
    /// Creates an instance with defaults, then fills it from the stream.
    /// </summary>
    public static SequencedMessage2 Deserialize(BinaryReader reader)
    {
        SequencedMessage2 message = new SequencedMessage2();
        message.ReadFrom(reader);
        return message;
    }

    // private
    void ReadFrom(BinaryReader reader)
    {
        // Sequence comes first here, whereas in ContactRecord the revision follows all own fields;
        // the two layouts are not interchangeable.
        Sequence = reader.ReadInt32();
        revision = reader.ReadInt32();
        Int32 payloadLength = reader.ReadInt32();
        if (payloadLength < 0)
        {
            payload = null;
        }
        else
        {
            // A non-negative length is read through the chunked ReadBlock below; a negative one
            // leaves payload null.
            payload = ReadBlock(reader, payloadLength);
        }
    }

    /// <summary>
    /// Same chunked copy as in ContactRecord: at most 81920 bytes per read, it stops early if the
    /// stream ends, and it returns an empty array for count 0.
    /// </summary>
    private static byte[] ReadBlock(BinaryReader reader, int count)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            byte[] chunk = new byte[Math.Min(count, 81920)];
            int remaining = count;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
                if (read == 0)
                {
                    break;
                }
                buffer.Write(chunk, 0, read);
                remaining -= read;
            }
            return buffer.ToArray();
        }
    }
    #endregion
}//class end
#endregion

#region querycondition
/// <summary>
/// A flat bag of query settings. The long constructor assigns only the scalar and enum fields;
/// Items, Parts and the six int arrays stay null until their setters are called. Most scalars have
/// getters but no setters, so after construction they change only through the internal fields.
/// </summary>
internal class QueryOptions : NodeBase
{
    #region fields
    internal bool IsEnabled;
    internal string Alias = null;

    internal int Limit;
    internal string Filter = null;
    internal string OrderBy = null;

    internal bool IsDistinct;
    internal bool IsGrouped;
    internal bool HasSkip;
    internal bool IsDescending;
    internal bool IsCached;
    internal bool HasPaging;
    internal bool IsTracked;
    internal bool IsNoLock;
    internal bool IsSafe;

    /// <summary>
    /// Source, Target, Condition and Root all share the ViewMode type, so only the parameter
    /// position tells them apart in the constructor.
    /// </summary>
    internal ViewMode Source;

    internal bool IsFirst;
    internal ViewMode Target;

    internal bool IsLast;
    internal EditMode2 Left;
    internal EditMode2 Right;
    internal ViewMode Condition;

    /// <summary>
    /// Not set by any constructor; only SetItems assigns it.
    /// </summary>
    internal SlotRange[] Items = null;

    internal ViewMode Root;

    internal FlagRecord[] Parts = null;

    internal bool IsAllowed;
    internal bool IsRequired;
    internal bool IsOptional;
    internal bool IsVisible;
    internal bool IsHidden;
    internal bool IsLocked;
    internal bool IsReadOnly;
    internal bool IsWritable;
    internal bool IsNullable;

    internal bool IsSigned;
    internal bool IsBuffered;
    internal bool IsCompressed;
    internal bool IsEncrypted;
    internal bool IsSorted;
    internal bool IsUnique;
    internal bool IsIndexed;
    internal bool IsPartial;
    internal bool IsDeferred;

    internal bool IsExpanded;
    internal bool IsCollapsed;
    internal bool IsExplicit;
    internal bool IsImplicit;

    internal int[] Indexes;
    internal int[] Offsets;
    internal int[] Lengths;
    internal int[] Weights;
    internal int[] Ranks;
    internal int[] Keys;
    #endregion

    #region constructors
    public QueryOptions()
        : base()
    { }

    /// <summary>
    /// Parameter order differs from field order: left, condition and right are passed in that
    /// order, and isDescending, isCached and isSafe come only after them. With so many bools in a
    /// row, named arguments keep values from landing in the wrong field.
    /// </summary>
    public QueryOptions(bool isEnabled, string alias, int limit, string filter, string orderBy, bool isDistinct, bool isGrouped, bool hasSkip, bool hasPaging, bool isTracked, bool isNoLock, ViewMode source, bool isFirst, ViewMode target, bool isLast, EditMode2 left, ViewMode condition, EditMode2 right, bool isDescending, bool isCached, bool isSafe, ViewMode root,
        bool isAllowed, bool isRequired, bool isOptional, bool isVisible, bool isHidden, bool isLocked, bool isReadOnly, bool isWritable, bool isNullable, bool isSigned, bool isBuffered,
         bool isCompressed, bool isEncrypted, bool isSorted, bool isUnique, bool isIndexed, bool isPartial, bool isDeferred, bool isExpanded, bool isCollapsed, bool isExplicit, bool isImplicit)
        : base()
    {
        IsEnabled = isEnabled;
        Alias = alias;
        Limit = limit;
        Filter = filter;
        OrderBy = orderBy;
        IsDistinct = isDistinct;
        IsGrouped = isGrouped;
        HasSkip = hasSkip;
        IsDescending = isDescending;

        HasPaging = hasPaging;
        IsTracked = isTracked;
        IsNoLock = isNoLock;
        Source = source;

        IsFirst = isFirst;
        Target = target;

        IsLast = isLast;
        Left = left;
        Condition = condition;
        Right = right;

        Root = root;

        IsSafe = isSafe;
        IsCached = isCached;

        IsAllowed = isAllowed;
        IsRequired = isRequired;
        IsOptional = isOptional;
        IsVisible = isVisible;
        IsHidden = isHidden;
        IsLocked = isLocked;
        IsReadOnly = isReadOnly;
        IsWritable = isWritable;
        IsNullable = isNullable;

        IsSigned = isSigned;
        IsBuffered = isBuffered;
        IsCompressed = isCompressed;
        IsEncrypted = isEncrypted;
        IsSorted = isSorted;
        IsUnique = isUnique;
        IsIndexed = isIndexed;
        IsPartial = isPartial;
        IsDeferred = isDeferred;

        IsExpanded = isExpanded;
        IsCollapsed = isCollapsed;
        IsExplicit = isExplicit;
        IsImplicit = isImplicit;
    }
    #endregion

    #region properties
    /// <summary>
    /// The array getters and setters store and return the same reference, so changing an array
    /// after setting it also changes these options.
    /// </summary>
    public int[] GetOffsets()
    {
        return Offsets;
    }
    public void SetOffsets(int[] value)
    {
        Offsets = value;
    }
    public int[] GetIndexes()
    {
        return Indexes;
    }
    public void SetIndexes(int[] value)
    {
        Indexes = value;
    }
    public int[] GetLengths()
    {
        return Lengths;
    }
    public void SetLengths(int[] value)
    {
        Lengths = value;
    }
    public int[] GetRanks()
    {
        return Ranks;
    }
    public void SetRanks(int[] value)
    {
        Ranks = value;
    }
    public int[] GetWeights()
    {
        return Weights;
    }
    public void SetWeights(int[] value)
    {
        Weights = value;
    }
    public int[] GetKeys()
    {
        return Keys;
    }
    public void SetKeys(int[] value)
    {
        Keys = value;
    }


    public bool GetIsEnabled()
    {
        return IsEnabled;
    }
    public string GetAlias()
    {
        return Alias;
    }
    /// <summary>
    /// Items and Parts have setters but no constructor parameter; both are null until set.
    /// </summary>
    public SlotRange[] GetItems()
    {
        return Items;
    }
    public void SetItems(SlotRange[] value)
    {
        Items = value;
    }

    public FlagRecord[] GetParts()
    {
        return Parts;
    }
    public void SetParts(FlagRecord[] value)
    {
        Parts = value;
    }

    public ViewMode GetRoot()
    {
        return Root;
    }

    public int GetLimit()
    {
        return Limit;
    }
    public string GetFilter()
    {
        return Filter;
    }
    public string GetOrderBy()
    {
        return OrderBy;
    }

    public bool GetIsDistinct()
    {
        return IsDistinct;
    }
    public bool GetIsGrouped()
    {
        return IsGrouped;
    }
    public bool GetHasSkip()
    {
        return HasSkip;
    }
    public bool GetHasPaging()
    {
        return HasPaging;
    }
    public bool GetIsAllowed()
    {
        return IsAllowed;
    }
    public bool GetIsTracked()
    {
        return IsTracked;
    }
    public bool GetIsNoLock()
    {
        return IsNoLock;
    }

    public ViewMode GetSource()
    {
        return Source;
    }
    public bool GetIsFirst()
    {
        return IsFirst;
    }

    public bool GetIsSafe()
    {
        return IsSafe;
    }

    public ViewMode GetTarget()
    {
        return Target;
    }

    public bool GetIsLast()
    {
        return IsLast;
    }
    public EditMode2 GetLeft()
    {
        return Left;
    }
    public ViewMode GetCondition()
    {
        return Condition;
    }

    public bool GetIsDescending()
    {
        return IsDescending;
    }
    public bool GetIsRequired()
    {
        return IsRequired;
    }

    public bool GetIsCached()
    {
        return IsCached;
    }

    public EditMode2 GetRight()
    {
        return Right;
    }

    public bool GetIsOptional()
    {
        return IsOptional;
    }
    public bool GetIsVisible()
    {
        return IsVisible;
    }
    public bool GetIsHidden()
    {
        return IsHidden;
    }
    public bool GetIsLocked()
    {
        return IsLocked;
    }
    public bool GetIsReadOnly()
    {
        return IsReadOnly;
    }
    public bool GetIsWritable()
    {
        return IsWritable;
    }
    public bool GetIsNullable()
    {
        return IsNullable;
    }
    public bool GetIsSigned()
    {
        return IsSigned;
    }
    public bool GetIsBuffered()
    {
        return IsBuffered;
    }
    public bool GetIsCompressed()
    {
        return IsCompressed;
    }
    public bool GetIsEncrypted()
    {
        return IsEncrypted;
    }
    public bool GetIsSorted()
    {
        return IsSorted;
    }
    public bool GetIsUnique()
    {
        return IsUnique;
    }
    public bool GetIsIndexed()
    {
        return IsIndexed;
    }
    public bool GetIsPartial()
    {
        return IsPartial;
    }
    public bool GetIsDeferred()
    {
        return IsDeferred;
    }
    public bool GetIsExpanded()
    {
        return IsExpanded;
    }
    public bool GetIsCollapsed()
    {
        return IsCollapsed;
    }
    public bool GetIsExplicit()
    {
        return IsExplicit;
    }
    public bool GetIsImplicit()
    {
        return IsImplicit;
    }
    #endregion
}
#endregion

#region project

/// <summary>
/// Result that holds one BasicRecord and exposes it as Content. For the child only a presence byte
/// is written; on reading, a set byte yields a new BasicRecord made by its parameterless
/// constructor. The ResultCode in Mode2 and the Description follow.
/// </summary>
internal sealed class ResultValue : ItemBase
{
    internal BasicRecord Child;

    #region constructors
    public ResultValue()
    { }

    public ResultValue(ResultCode code, string description, BasicRecord child)
        : base(code, description)
    {
        Child = child;
    }
    #endregion

    #region properties
    /// <summary>
    /// Always Single: the content is one object, which may be null.
    /// </summary>
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override Object Content
    { get {
        return Child;
    } }

    public BasicRecord GetChild()
    {
        return Child;
    }
    #endregion

    #region methods
    public void Serialize(BinaryWriter writer)
    {
        if (Child == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
        }

        // Mode2 holds the ResultCode and is written as its Int32 value; ReadFrom casts it back, so
        // writer and reader must agree on the enum's numbers.
        writer.Write((int)Mode2);

        if (Description == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Description);
        }
    }

    public static ResultValue Deserialize(BinaryReader reader)
    {
        ResultValue result = new ResultValue();
        result.ReadFrom(reader);
        return result;
    }

    void ReadFrom(BinaryReader reader)
    {
        // A nonzero byte means a child was present when written.
        if (reader.ReadByte() == (Byte)0)
        {
            Child = null;
        }
        else
        {
            Child = new BasicRecord();
        }

        Mode2 = (ResultCode)reader.ReadInt32();

        if (reader.ReadByte() == (Byte)0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }
    }

    #endregion
}

#endregion

#region key

/// <summary>
/// Key made of row, column, level, index and a mark flag, with value equality. Two marked keys
/// match on row, column and index alone, ignoring level; otherwise all five values must match.
/// </summary>
internal sealed class CoordinateKey : EmptyHolder
{
    private bool isMarked;
    /// <summary>
    /// The -1 initial values are always replaced, because the only constructor sets every field.
    /// </summary>
    private int row = -1;
    private int column = -1;
    private int level = -1;
    private int index = -1;

    #region constructors
    public CoordinateKey(int row, int column, int level, int index, bool isMarked)
    {
        this.row = row;
        this.column = column;
        this.level = level;
        this.index = index;
        this.isMarked = isMarked;
    }
    #endregion

    #region properties
    public int GetRow()
    {
        return row;
    }

    public int GetColumn()
    {
        return column;
    }

    public int GetLevel()
    {
        return level;
    }

    public int GetIndex()
    {
        return index;
    }

    public bool GetIsMarked()
    {
        return isMarked;
    }
    #endregion

    #region methods
    /// <summary>
    /// Example: (row 1, column 2, level 5, index 3, marked) equals (1, 2, 9, 3, marked) because
    /// level is skipped for marked keys. The same pair unmarked is unequal, since 5 differs from 9.
    /// A marked and an unmarked key never match, because both rules require equal isMarked.
    /// </summary>
    public override bool Equals(object obj)
    {
        if (obj == null)
        {
            return false;
        }
        CoordinateKey other = obj as CoordinateKey;
        if (other == null)
        {
            return false;
        }
        if (Object.ReferenceEquals(other, this))
        {
            return true;
        }
        // Reached only when this key is marked; the check on other.isMarked makes the rule apply
        // to both keys alike.
        if (isMarked && isMarked == other.isMarked && row == other.row && column == other.column && index == other.index)
        {
            return true;
        }
        return isMarked == other.isMarked && row == other.row && column == other.column && index == other.index && level == other.level;
    }

    /// <summary>
    /// Uses only row, column and index, leaving out level and the flag, so keys that Equals treats
    /// as equal under either rule always share a hash. Example: row 1, column 2, index 3 hashes
    /// from 6; row 3, column 2, index 1 also gives 6, and Equals then tells them apart.
    /// </summary>
    public override int GetHashCode()
    {
        return (row + column + index).GetHashCode();
    }
    #endregion
}//class end

#endregion

/// <summary>
/// Settable pair of a string name and an int value; it starts as null and 0.
/// </summary>
public sealed class NameValuePair
{
    private string name;
    private int value;

    public NameValuePair()
    { }

    public string Name
    {
        get
        {
            return name;
        }
        set
        {
            name = value;
        }
    }

    public int Value
    {
        get
        {
            return this.value;
        }
        set
        {
            // this. is required because, inside a setter, the implicit parameter is also called
            // value.
            this.value = value;
        }
    }
}//class end

#region project

/// <summary>
/// Result wrapping one LookupItem. Unlike ResultValue, it writes the item's fields inside the
/// presence block, followed by the base ResultCode and Description.
/// </summary>
internal sealed class ContractorInfoResult : ItemBase
{
    internal LookupItem Info;

    #region constructors
    public ContractorInfoResult()
    { }

    public ContractorInfoResult(ResultCode code, string description, LookupItem info)
        : base(code, description)
    {
        Info = info;
    }
    #endregion

    #region properties
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override Object Content
    { get {
        return Info;
    } }

    public LookupItem GetInfo()
    {
        return Info;
    }
    #endregion

    #region methods
    /// <summary>
    /// Inside the block, IsDefault (one byte) and Position (four bytes) are written
    /// unconditionally, and the rest behind 0/1 markers. Example: an item with only Position 5 set
    /// and IsDefault false writes 1, 0, 0, 05 00 00 00, 0, 0, 0 before the code and description.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (Info == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Info.IsDefault);

            if (Info.Code == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Info.Code);
            }

            writer.Write(Info.Position);

            if (Info.Label == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Info.Label);
            }

            if (Info.ParentId == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                // ParentId is nullable, so its Value is written after the marker.
                writer.Write(Info.ParentId.Value);
            }

            if (Info.Note == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Info.Note);
            }
        }

        // Written whether or not Info is present, so the code and description always close the
        // record.
        writer.Write((int)Mode2);

        if (Description == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Description);
        }
    }

    public static ContractorInfoResult Deserialize(BinaryReader reader)
    {
        ContractorInfoResult result = new ContractorInfoResult();
        result.ReadFrom(reader);
        return result;
    }

    /// <summary>
    /// Must read in Serialize's order; reading Position before Code, for instance, would shift
    /// every later value.
    /// </summary>
    void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() == (Byte)0)
        {
            Info = null;
        }
        else
        {
            // A new LookupItem is created and filled field by field from the stream.
            Info = new LookupItem();
            Info.IsDefault = reader.ReadBoolean();

            if (reader.ReadByte() == (Byte)0)
            {
                Info.Code = null;
            }
            else
            {
                Info.Code = reader.ReadString();
            }

            Info.Position = reader.ReadInt32();

            if (reader.ReadByte() == (Byte)0)
            {
                Info.Label = null;
            }
            else
            {
                Info.Label = reader.ReadString();
            }

            if (reader.ReadByte() == (Byte)0)
            {
                Info.ParentId = null;
            }
            else
            {
                Info.ParentId = reader.ReadInt32();
            }

            if (reader.ReadByte() == (Byte)0)
            {
                Info.Note = null;
            }
            else
            {
                Info.Note = reader.ReadString();
            }
        }

        // Read after the Info block in both the null and the present case, matching Serialize.
        Mode2 = (ResultCode)reader.ReadInt32();

        if (reader.ReadByte() == (Byte)0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }
    }
    #endregion
}//class end

/// <summary>
/// Result wrapping one ComplexInfo, written with the same marker and length conventions as the
/// other results here.
/// </summary>
internal sealed class ComplexResult : ItemBase
{
    internal ComplexInfo Details;

    #region constructors
    public ComplexResult()
    { }

    public ComplexResult(ResultCode code, string description, ComplexInfo details)
        : base(code, description)
    {
        Details = details;
    }
    #endregion

    #region properties
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override Object Content
    { get {
        return Details;
    } }

    public ComplexInfo GetDetails()
    {
        return Details;
    }
    #endregion

    #region methods
    /// <summary>
    /// Same layout as ContractorInfoResult with one extra trailing accountantName. The two formats cannot
    /// read each other's streams.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        // When the presence byte is 0, nothing from the block follows and the stream continues
        // with the code.
        if (Details == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            // value0 is a bool: one byte with no marker.
            writer.Write(Details.value0);

            if (Details.value1 == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Details.value1);
            }

            // groupId has no marker, so it always takes four bytes.
            writer.Write(Details.groupId);

            if (Details.groupName == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Details.groupName);
            }

            if (Details.accountantId == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                // accountantId is nullable; its Value follows the marker.
                writer.Write(Details.accountantId.Value);
            }

            if (Details.descriptionValue == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Details.descriptionValue);
            }

            if (Details.accountantName == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(Details.accountantName);
            }
        }

        // Code and description follow the block in every case.
        writer.Write((int)Mode2);

        if (Description == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(Description);
        }
    }

    public static ComplexResult Deserialize(BinaryReader reader)
    {
        ComplexResult result = new ComplexResult();
        result.ReadFrom(reader);
        return result;
    }

    /// <summary>
    /// Reads fields in exactly the Serialize order, with accountantName last inside the Details block.
    /// </summary>
    void ReadFrom(BinaryReader reader)
    {
        // A 0 byte leaves Details null and goes straight to the code and description.
        if (reader.ReadByte() == (Byte)0)
        {
            Details = null;
        }
        else
        {
            Details = new ComplexInfo();
            // Read without a marker, matching the unconditional bool write.
            Details.value0 = reader.ReadBoolean();

            if (reader.ReadByte() == (Byte)0)
            {
                Details.value1 = null;
            }
            else
            {
                Details.value1 = reader.ReadString();
            }

            Details.groupId = reader.ReadInt32();

            if (reader.ReadByte() == (Byte)0)
            {
                Details.groupName = null;
            }
            else
            {
                Details.groupName = reader.ReadString();
            }

            if (reader.ReadByte() == (Byte)0)
            {
                Details.accountantId = null;
            }
            else
            {
                Details.accountantId = reader.ReadInt32();
            }

            if (reader.ReadByte() == (Byte)0)
            {
                Details.descriptionValue = null;
            }
            else
            {
                Details.descriptionValue = reader.ReadString();
            }

            if (reader.ReadByte() == (Byte)0)
            {
                Details.accountantName = null;
            }
            else
            {
                Details.accountantName = reader.ReadString();
            }
        }

        // The Int32 is cast back to ResultCode without checking that it names a defined member.
        Mode2 = (ResultCode)reader.ReadInt32();

        if (reader.ReadByte() == (Byte)0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }
    }
    #endregion
}//class end

#endregion

/// <summary>
/// Carries a single int position, 0 when built with the parameterless constructor.
/// </summary>
internal sealed class PositionMessage : NodeBase
{
    internal int Position;

    public PositionMessage()
    { }

    public PositionMessage(int position)
    {
        Position = position;
    }

    public int GetPosition()
    {
        return Position;
    }
}//class end

/// <summary>
/// Result describing a refused delete, optionally carrying the deleted item or a note.
/// IsExpectedError compares the base error code with DeletedRecordHaveReferenced. The string
/// constructor passes that code, while the item-only constructor passes NoError.
/// </summary>
internal sealed class DeletedReferenceException : ResultBase
{
    private EmptyRecord2 deletedItem;
    /// <summary>
    /// Set only by the string constructor; null for the others.
    /// </summary>
    private string referenceNote;

    public DeletedReferenceException(DatabaseErrorCode code, Exception innerException)
        : base(code, innerException)
    {
        deletedItem = null;
    }

    /// <summary>
    /// Base gets NoError and no inner exception; only the item is recorded.
    /// </summary>
    public DeletedReferenceException(EmptyRecord2 deletedItem)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.deletedItem = deletedItem;
    }

    public DeletedReferenceException(EmptyRecord2 deletedItem, DatabaseErrorCode code, Exception innerException)
        : base(code, innerException)
    {
        this.deletedItem = deletedItem;
    }

    public DeletedReferenceException(string referenceNote, Exception innerException)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, innerException)
    {
        deletedItem = null;
        this.referenceNote = referenceNote;
    }

    public string GetReferenceNote()
    {
        return referenceNote;
    }

    public EmptyRecord2 GetDeletedItem()
    {
        return deletedItem;
    }

    /// <summary>
    /// Null when built by the code-only or string constructor.
    /// </summary>
    public override Object GetData()
    {
        return deletedItem;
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
        return AccessPermission.FRCDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.FRCDelete;
    }

    /// <summary>
    /// The answer depends only on the base error code, not on whether an item or note is present.
    /// </summary>
    public override Boolean IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}//class end

/// <summary>
/// Same shape as DeletedReferenceException but for a PlaceholderItem, with ContractorDelete as both
/// operation and change scope.
/// </summary>
internal sealed class ContractorDeleteException : ResultBase
{
    private PlaceholderItem contractorRecord;
    /// <summary>
    /// Set only by the string constructor; null for the others.
    /// </summary>
    private string contractorNote;

    public ContractorDeleteException(DatabaseErrorCode code, Exception innerException)
        : base(code, innerException)
    {
        contractorRecord = null;
    }

    /// <summary>
    /// Base gets NoError and no inner exception; only the record is kept.
    /// </summary>
    public ContractorDeleteException(PlaceholderItem contractorRecord)
        : base(DatabaseErrorCode.NoError, null)
    {
        this.contractorRecord = contractorRecord;
    }

    public ContractorDeleteException(PlaceholderItem contractorRecord, DatabaseErrorCode code, Exception innerException)
        : base(code, innerException)
    {
        this.contractorRecord = contractorRecord;
    }

    /// <summary>
    /// Forces DeletedRecordHaveReferenced and leaves the record null, so GetData returns null.
    /// </summary>
    public ContractorDeleteException(string contractorNote, Exception innerException)
        : base(DatabaseErrorCode.DeletedRecordHaveReferenced, innerException)
    {
        contractorRecord = null;
        this.contractorNote = contractorNote;
    }

    public string GetContractorNote()
    {
        return contractorNote;
    }

    public PlaceholderItem GetContractorRecord()
    {
        return contractorRecord;
    }

    /// <summary>
    /// Null when built by the code-only or string constructor.
    /// </summary>
    public override Object GetData()
    {
        return contractorRecord;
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
        return AccessPermission.ContractorDelete;
    }

    public override PermissionTarget GetChangeScope()
    {
        return PermissionTarget.ContractorDelete;
    }

    /// <summary>
    /// True only when the base code is DeletedRecordHaveReferenced, which the string constructor
    /// passes.
    /// </summary>
    public override Boolean IsExpectedError()
    {
        return GetErrorCode() == DatabaseErrorCode.DeletedRecordHaveReferenced;
    }
}//class end

#region soap

/// <summary>
/// Message carrying a start, a length and a completion flag before the base revision and payload.
/// Start and Length begin at -1. Example: start 0, length 100, not complete, revision 2 and a null
/// payload serialize to 4 + 4 + 1 + 4 + 4 = 17 bytes.
/// </summary>
internal sealed class RangeMessage : BinaryPayload2
{
    internal bool IsComplete = false;

    internal int Start = -1;

    internal int Length = -1;

    #region constructors

    public RangeMessage()
    { }

    public RangeMessage(int revision, byte[] payload, int start, int length, bool isComplete)
        : base(revision, payload)
    {
        Start = start;
        Length = length;
        IsComplete = isComplete;
    }
    #endregion

    #region properties
    public int GetStart()
    {
        return Start;
    }

    public int GetLength()
    {
        return Length;
    }

    public bool GetIsComplete()
    {
        return IsComplete;
    }
    #endregion

    #region methods
    /// <summary>
    /// A fixed 9-byte prefix (two Int32 values and a one-byte bool) precedes revision and payload;
    /// ReadFrom reads the same sizes in the same order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(Start);
        writer.Write(Length);
        writer.Write(IsComplete);

        writer.Write(revision);

        if (payload == null)
        {
            writer.Write((Int32)(~0));
        }
        else
        {
            writer.Write(payload.Length);
            writer.Write(payload, 0, payload.Length);
        }
    }

    public static RangeMessage Deserialize(BinaryReader reader)
    {
        RangeMessage message = new RangeMessage();
        message.ReadFrom(reader);
        return message;
    }

    // private
    void ReadFrom(BinaryReader reader)
    {
        // No markers: Start, Length and IsComplete are always present in the stream.
        Start = reader.ReadInt32();
        Length = reader.ReadInt32();
        IsComplete = reader.ReadBoolean();

        revision = reader.ReadInt32();
        Int32 payloadLength = reader.ReadInt32();
        if (payloadLength < 0)
        {
            payload = null;
        }
        else
        {
            // A negative length leaves payload null; otherwise the bytes come through the chunked
            // ReadBlock.
            payload = ReadBlock(reader, payloadLength);
        }
    }

    /// <summary>
    /// Same chunked copy as in the other payload types: at most 81920 bytes per read, it stops
    /// early when the stream ends, and it returns an empty array for count 0.
    /// </summary>
    private static byte[] ReadBlock(BinaryReader reader, int count)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            byte[] chunk = new byte[Math.Min(count, 81920)];
            int remaining = count;
            while (remaining > 0)
            {
                int read = reader.Read(chunk, 0, Math.Min(chunk.Length, remaining));
                if (read == 0)
                {
                    break;
                }
                buffer.Write(chunk, 0, read);
                remaining -= read;
            }
            return buffer.ToArray();
        }
    }
    #endregion
}//class end
#endregion
