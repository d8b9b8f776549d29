/// <summary>
/// Holds small data records for the reporting program: a period key whose equality depends on
/// whether it marks a month or a day, a plain byte-block holder, several records that write
/// themselves to a BinaryWriter and rebuild from a BinaryReader, and result types that report a
/// fixed operation, change scope and view mode. Each Serialize writes fields in a fixed order, and
/// the matching private Read consumes them in that same order, so the two must change together.
/// Optional strings and ids are preceded by a marker byte, 0 for absent and 1 for present. Byte
/// payloads are preceded by an Int32 length, with -1 standing for null.
/// </summary>
public sealed class PeriodKey {// Fields
  private System.DateTime _periodDate;
  private bool _monthPeriod;
  private string _label;
  // Methods
  public System.DateTime GetPeriodDate() {
    return _periodDate;
  }

  public void SetPeriodDate(System.DateTime value) {
    _periodDate = value;
  }

  public bool IsMonthPeriod() {
    return _monthPeriod;
  }

  public void SetMonthPeriod(bool value) {
    _monthPeriod = value;
  }

  public string GetLabel() {
    return _label;
  }

  public void SetLabel(string value) {
    _label = value;
  }

  /// <summary>
  /// Month keys match when year and month agree, so the 5th and the 28th of the same month are
  /// equal. Day keys match on the calendar date and ignore the time of day. A month key never
  /// equals a day key, and the label takes no part in the comparison.
  /// </summary>
  public override bool Equals(object obj) {
    if (obj == null) return false;

    var other = obj as PeriodKey;

    if (other == null) return false;

    if (IsMonthPeriod() && other.IsMonthPeriod()) {
      if (GetPeriodDate().Year == other.GetPeriodDate().Year)
        if (GetPeriodDate().Month == other.GetPeriodDate().Month)
          return true;
    }

    if (!IsMonthPeriod() && !other.IsMonthPeriod()) if (GetPeriodDate().Date == other.GetPeriodDate().Date) return true;

    return false;
  }

  /// <summary>
  /// Month keys hash year plus month and day keys also add the day, so keys that Equals treats as
  /// equal always get the same hash. For example, year 2020, month 3, day 5 gives 2028 as a day key
  /// and 2023 as a month key.
  /// </summary>
  public override int GetHashCode() {
    if (IsMonthPeriod())
      return GetPeriodDate().Year + GetPeriodDate().Month;

    return GetPeriodDate().Year + GetPeriodDate().Month + GetPeriodDate().Day;
  }
}// End of Class PeriodKey

/// <summary>
/// Values are fixed after construction because the setters are private and only the constructor
/// calls them; GetData hands back the same array reference that was passed in.
/// </summary>
internal sealed class DataBlock {// Fields
  private byte[] _data;
  private long _length;
  private int _flags;

  // Methods
  public DataBlock(byte[] data, long length, int flags) {
    SetData(data);
    SetLength(length);
    SetFlags(flags);
  }

  public byte[] GetData() {
    return _data;
  }

  private void SetData(byte[] value) {
    _data = value;
  }

  public long GetLength() {
    return _length;
  }

  private void SetLength(long value) {
    _length = value;
  }

  public int GetFlags() {
    return _flags;
  }

  private void SetFlags(int value) {
    _flags = value;
  }
}// End of Class DataBlock

/// <summary>
/// Result item carrying one ItemDescriptor; Cardinality reports Single and Content exposes the
/// descriptor.
/// </summary>
internal sealed class ScalarRecord : ItemBase {// Fields
  internal ItemDescriptor Details;

  // Methods
  public ScalarRecord() {
  }

  public ScalarRecord(ResultCode mode, string description, ItemDescriptor details) : base(mode, description) {
    Details = details;
  }

  public override ViewMode2 Cardinality {
    get { return ViewMode2.Single; }
  }

  public override object Content {
    get { return Details; }
  }

  public ItemDescriptor GetDetails() {
    return Details;
  }

  /// <summary>
  /// Writes a marker byte for Details and, when it is present, its fields in the order IsActive,
  /// Code, Level, Label, ParentId, Note, with each nullable field behind its own marker. Mode2 as
  /// an Int32 and then Description follow whether or not Details exists.
  /// </summary>
  public void Serialize(System.IO.BinaryWriter writer) {
    if (Details == null)
      writer.Write((byte) 0);
    else {
      writer.Write((byte) 1);
      writer.Write(Details.IsActive);

      if (Details.Code == null) {
        writer.Write((byte) 0);
      }
      else {
        writer.Write((byte) 1);
        writer.Write(Details.Code);
      }

      writer.Write(Details.Level);

      if (Details.Label == null) {
        writer.Write((byte) 0);
      }
      else {
        writer.Write((byte) 1);
        writer.Write(Details.Label);
      }

      if (Details.ParentId.HasValue) {
        writer.Write((byte) 1);
        writer.Write(Details.ParentId.Value);
      }
      else
        writer.Write((byte) 0);

      if (Details.Note == null) {
        writer.Write((byte) 0);
      }
      else {
        writer.Write((byte) 1);
        writer.Write(Details.Note);
      }
    }

    writer.Write((int) Mode2);

    if (Description == null) {
      writer.Write((byte) 0);
    }
    else {
      writer.Write((byte) 1);
      writer.Write(Description);
    }
  }// End of method Serialize(BinaryWriter)

  /// <summary>
  /// Builds an empty record and fills it through Read, which must see exactly the byte sequence
  /// that Serialize produced.
  /// </summary>
  public static ScalarRecord Deserialize(System.IO.BinaryReader reader) {
    var record = new ScalarRecord();
    record.Read(reader);
    return record;
  }

  private void Read(System.IO.BinaryReader reader) {
    // A zero marker leaves Details null and moves straight on to Mode2; any other value is treated
    // as present.
    if (reader.ReadByte() == 0) {
      Details = null;
    }
    else {
      Details = new ItemDescriptor();
      Details.IsActive = reader.ReadBoolean();

      if (reader.ReadByte() == 0)
        Details.Code = null;
      else
        Details.Code = reader.ReadString();

      Details.Level = reader.ReadInt32();

      if (reader.ReadByte() == 0)
        Details.Label = null;
      else
        Details.Label = reader.ReadString();

      // Uses the opposite test from the string fields but the same encoding: a nonzero marker
      // means an Int32 follows.
      if (reader.ReadByte() != 0)
        Details.ParentId = reader.ReadInt32();
      else
        Details.ParentId = null;

      if (reader.ReadByte() == 0)
        Details.Note = null;
      else
        Details.Note = reader.ReadString();
    }

    Mode2 = (ResultCode) reader.ReadInt32();

    if (reader.ReadByte() == 0)
      Description = null;
    else
      Description = reader.ReadString();
  }// End of method Read(BinaryReader)
}// End of Class ScalarRecord

/// <summary>
/// Adds binary persistence for the revision and payload inherited from BinaryPayload2.
/// </summary>
internal sealed class ByteArrayRecord : BinaryPayload2 {// Methods
  public ByteArrayRecord() {
  }

  public ByteArrayRecord(int id, byte[] payload) : base(id, payload) {
  }

  /// <summary>
  /// Layout is the revision as an Int32, then the payload length as an Int32 and its bytes. A null
  /// payload is written as length -1 with no bytes, while an empty array writes 0, so Read can tell
  /// null from empty.
  /// </summary>
  public void Serialize(System.IO.BinaryWriter writer) {
    writer.Write(revision);

    if (payload == null) {
      writer.Write(-1);
    }
    else {
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
    }
  }// End of method Serialize(BinaryWriter)

  public static ByteArrayRecord Deserialize(System.IO.BinaryReader reader) {
    var record = new ByteArrayRecord();
    record.Read(reader);
    return record;
  }

  private void Read(System.IO.BinaryReader reader) {
    revision = reader.ReadInt32();
    var length = reader.ReadInt32();

    // Any negative length restores null, and a length of zero yields an empty array.
    if (length < 0)
      payload = null;
    else {
      payload = new byte[length];
      payload = reader.ReadBytes(length); //read no more than length
    }
  }// End of method Read(BinaryReader)
}// End of Class ByteArrayRecord

/// <summary>
/// A NodeBase with no state of its own.
/// </summary>
internal sealed class EmptyContext : NodeBase {// Methods
  public EmptyContext() {
  }
}// End of Class EmptyContext

/// <summary>
/// Save result for a company group that carries an optional BasicRecord and reports the
/// CompanyGroupSave operation and the CompanyGroupEdit scope with a single-item view.
/// </summary>
internal sealed class CompanyGroupSaveException : ResultBase {// Fields
  private BasicRecord _payload;

  // Methods
  public CompanyGroupSaveException(DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
    _payload = null;
  }

  /// <summary>
  /// Success form of the result: error code NoError and no exception.
  /// </summary>
  public CompanyGroupSaveException(BasicRecord payload) : base(DatabaseErrorCode.NoError, null) {
    _payload = payload;
  }

  public CompanyGroupSaveException(BasicRecord payload, DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
    _payload = payload;
  }

  public BasicRecord GetPayload() {
    return _payload;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData() {
    return _payload;
  }

  /// <summary>
  /// No parameters are supplied; callers receive null rather than an empty array.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override object[] GetParameters() {
    return null;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override ViewMode2 GetViewMode() {
    return ViewMode2.Single;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override AccessPermission GetOperation() {
    return AccessPermission.CompanyGroupSave;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override PermissionTarget GetChangeScope() {
    return PermissionTarget.CompanyGroupEdit;
  }

  /// <summary>
  /// Only a DuplicateUniqueKeyExpectedError code counts as expected; every other code, including
  /// NoError, returns false.
  /// </summary>
  [System.Runtime.CompilerServices.SpecialName]
  public override bool IsExpectedError() {
    return GetErrorCode() == DatabaseErrorCode.DuplicateUniqueKeyExpectedError;
  }
}// End of Class CompanyGroupSaveException

/// <summary>
/// FMA save result with no data, reporting a table view and the FMASave operation under the FMAEdit
/// scope.
/// </summary>
internal sealed class FmaSaveException : ResultBase {// Methods
  public FmaSaveException(DatabaseErrorCode code, System.Exception exception) : base(code, exception) {
  }

  /// <summary>
  /// Success form of the result: error code NoError and no exception.
  /// </summary>
  public FmaSaveException() : base(DatabaseErrorCode.NoError, null) {
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override AccessPermission GetOperation() {
    return AccessPermission.FMASave;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override ViewMode2 GetViewMode() {
    return ViewMode2.Table;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override PermissionTarget GetChangeScope() {
    return PermissionTarget.FMAEdit;
  }

  [System.Runtime.CompilerServices.SpecialName]
  public override object GetData() {
    return null;
  }
}// End of Class FmaSaveException

internal sealed class IndexedRecord4 : BinaryPayload2 {// Fields
  internal bool IsActive;
  internal bool IsLocked;
  /// <summary>
  /// Index, Count and Level start at -1 when built by the parameterless constructor, but Read
  /// overwrites all of them.
  /// </summary>
  internal int Index = -1;
  internal int Count = -1;
  internal short Level = -1;
  internal byte Kind;
  internal int? ParentId = null;

  public IndexedRecord4() {
  }

  public IndexedRecord4(int id, byte[] payload, int index, int count, short level, byte kind, bool isActive, bool isLocked, int? parentId) : base(id, payload) {
    Index = index;
    Level = level;
    Kind = kind;
    Count = count;
    IsActive = isActive;
    IsLocked = isLocked;
    ParentId = parentId;
  }

  public bool GetIsActive() {
    return IsActive;
  }

  public int GetIndex() {
    return Index;
  }

  public int GetCount() {
    return Count;
  }

  public short GetLevel() {
    return Level;
  }

  public byte GetKind() {
    return Kind;
  }

  public bool GetIsLocked() {
    return IsLocked;
  }

  public int? GetParentId() {
    return ParentId;
  }

  /// <summary>
  /// Writes Index and Count as Int32, Level as Int16, Kind as one byte, the two flags as booleans
  /// and ParentId behind a marker byte. It then writes the same revision and length-prefixed
  /// payload layout that ByteArrayRecord uses.
  /// </summary>
  public void Serialize(System.IO.BinaryWriter writer) {
    writer.Write(Index);
    writer.Write(Count);
    writer.Write(Level);
    writer.Write(Kind);
    writer.Write(IsActive);
    writer.Write(IsLocked);

    if (ParentId.HasValue) {
      writer.Write((byte) 1);
      writer.Write(ParentId.Value);
    }
    else
      writer.Write((byte) 0);

    writer.Write(revision);

    if (payload == null) {
      writer.Write(-1);
    }
    else {
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
    }
  }// End of method Serialize(BinaryWriter)

  public static IndexedRecord4 Deserialize(System.IO.BinaryReader reader) {
    var record = new IndexedRecord4();
    record.Read(reader);
    return record;
  }

  /// <summary>
  /// Reads in the same order. Level must be read as an Int16 and Kind as a single byte to stay
  /// aligned with what Serialize wrote.
  /// </summary>
  private void Read(System.IO.BinaryReader reader) {
    Index = reader.ReadInt32();
    Count = reader.ReadInt32();
    Level = reader.ReadInt16();
    Kind = reader.ReadByte();
    IsActive = reader.ReadBoolean();
    IsLocked = reader.ReadBoolean();

    if (reader.ReadByte() != 0)
      ParentId = reader.ReadInt32();
    else
      ParentId = null;

    revision = reader.ReadInt32();
    var length = reader.ReadInt32();

    if (length < 0)
      payload = null;
    else {
      payload = new byte[length];
      payload = reader.ReadBytes(length); //read no more than length
    }
  }// End of method Read(BinaryReader)
}// End of Class IndexedRecord4

internal sealed class LabeledSourceRecord : ItemBase {// Fields
  internal BasicRecord2 source;
  internal string label;

  // Methods
  public LabeledSourceRecord() {
  }

  public LabeledSourceRecord(ResultCode mode, string description, BasicRecord2 record) : base(mode, description) {
    source = record;
  }

  public LabeledSourceRecord(ResultCode mode, string description, BasicRecord2 record, string text) : base(mode, description) {
    source = record;
    label = text;
  }

  public string GetLabel() {
    return label;
  }

  public override ViewMode2 Cardinality {
    get { return ViewMode2.Single; }
  }

  public override object Content {
    get { return source; }
  }

  public BasicRecord2 GetSource() {
    return source;
  }

  /// <summary>
  /// Only whether source exists is written, not its contents. The label and Description use marker
  /// bytes, and Mode2 is written as an Int32.
  /// </summary>
  public void Serialize(System.IO.BinaryWriter writer) {
    if (source == null)
      writer.Write((byte) 0);
    else
      writer.Write((byte) 1);

    if (label == null) {
      writer.Write((byte) 0);
    }
    else {
      writer.Write((byte) 1);
      writer.Write(label);
    }

    writer.Write((int) Mode2);

    if (Description == null) {
      writer.Write((byte) 0);
    }
    else {
      writer.Write((byte) 1);
      writer.Write(Description);
    }
  }// End of method Serialize(BinaryWriter)

  public static LabeledSourceRecord Deserialize(System.IO.BinaryReader reader) {
    var record = new LabeledSourceRecord();
    record.Read(reader);
    return record;
  }

  private void Read(System.IO.BinaryReader reader) {
    if (reader.ReadByte() == 0) {
      source = null;
    }
    else {
      // A present source comes back as a new BasicRecord2 with default contents, since none of its
      // fields are in the stream.
      source = new BasicRecord2();
    }

    if (reader.ReadByte() == 0)
      label = null;
    else
      label = reader.ReadString();

    Mode2 = (ResultCode) reader.ReadInt32();

    if (reader.ReadByte() == 0)
      Description = null;
    else
      Description = reader.ReadString();
  }// End of method Read(BinaryReader)
}// End of Class LabeledSourceRecord
