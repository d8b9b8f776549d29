/// <summary>
/// Defines a set of records that write and read themselves with BinaryWriter and BinaryReader, a
/// folder picker form built on CatalogPickerForm, and several data holders and result wrappers. The
/// BinaryPayload2 subclasses each write their own fields first, then the inherited revision, then a
/// length-prefixed payload in which a length of -1 stands for a null payload, and their Read
/// methods consume the same fields in the same order. The ItemBase subclasses write a presence byte
/// for their content object, an optional extra string, the Mode2 code as an int and an optional
/// Description. ItemSelectionForm loads folders through DelegateBridge into a tree grid, leaving
/// out an excluded id together with its subtree, and opens either as a single MDI list window or as
/// a modal picker. Resources2 looks up localized strings by keys produced by
/// ResourceStore.ResolveString.
/// </summary>
internal sealed class SequencedRecord : BinaryPayload2 {
   /// <summary>
   /// Written as the first four bytes of the record, ahead of the inherited revision.
   /// </summary>
   internal int Sequence;
   public SequencedRecord() {
   }
   public SequencedRecord(int type, byte[] data, int sequence) : base(type, data) {
      Sequence = sequence;
   }
   public int GetSequence() {
      return Sequence;
   }
   /// <summary>
   /// Writes 4 bytes of Sequence, 4 of revision and a 4-byte length, then the payload bytes, so a
   /// 3-byte payload takes 12 + 3 = 15 bytes. A null payload is marked by length -1 with nothing
   /// after it, which keeps null apart from an empty array, because an empty array writes length 0.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(Sequence);
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   /// <summary>
   /// Builds an empty record and fills it from the stream. The reader must sit at the start of a
   /// record written by Serialize, because no type tag or marker is checked.
   /// </summary>
   public static SequencedRecord Deserialize(System.IO.BinaryReader reader) {
      SequencedRecord record = new SequencedRecord();
      record.Read(reader);
      return record;
   }
   private void Read(System.IO.BinaryReader reader) {
      // Fields are read in exactly the order Serialize writes them. Reordering either side shifts
      // every later field.
      Sequence = reader.ReadInt32();
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      // Any negative length counts as a null payload, not only -1.
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   /// <summary>
   /// Copies length bytes in chunks of at most 81920. For length 200000 the loop reads 81920, 81920
   /// and then 36160. When the stream ends early, ReadBytes returns a short or empty array and the
   /// loop stops, so the result is shorter than length and no exception is raised. A length of 0
   /// skips the loop and yields an empty array.
   /// </summary>
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            // Reading in bounded chunks means the whole declared length is never requested in one
            // call.
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// Adds nothing to NodeBase apart from its parameterless constructor.
/// </summary>
internal sealed class RecordBase : NodeBase {
   public RecordBase() {
   }
}
/// <summary>
/// Holds four validation values that are set only through the constructor. GetRecordKind returns
/// RecordKind.ValidationRule for every instance.
/// </summary>
internal sealed class ValidationRule : FlagRecordBase {
   internal bool IsReadOnly;
   internal bool IsRequired;
   internal int MinLength;
   internal int MaxLength;
   public ValidationRule() {
   }
   public ValidationRule(bool isReadOnly, bool isRequired, int minLength, int maxLength) {
      IsReadOnly = isReadOnly;
      IsRequired = isRequired;
      MinLength = minLength;
      MaxLength = maxLength;
   }
   public bool GetIsReadOnly() {
      return IsReadOnly;
   }
   public bool GetIsRequired() {
      return IsRequired;
   }
   public int GetMinLength() {
      return MinLength;
   }
   public int GetMaxLength() {
      return MaxLength;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override RecordKind GetRecordKind() {
      return RecordKind.ValidationRule;
   }
}
/// <summary>
/// Strongly typed access to a resource set. Every accessor goes through the shared, lazily created
/// ResourceManager and the optional culture override.
/// </summary>
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
internal sealed class Resources2 {
   /// <summary>
   /// Created on the first call to ResourceManager() and reused by every later lookup.
   /// </summary>
   private static global::System.Resources.ResourceManager resourceMan;
   /// <summary>
   /// Stays null until SetCulture is called. With null, ResourceManager.GetString falls back to the
   /// thread's current UI culture.
   /// </summary>
   private static global::System.Globalization.CultureInfo resourceCulture;
   internal Resources2() {
   }

   /// <summary>
   /// Builds the manager from the assembly of Resources2 and a base name resolved by
   /// ResourceStore.ResolveString. The reference check makes later calls return the same manager.
   /// </summary>
   public static global::System.Resources.ResourceManager ResourceManager() {
      if (object.ReferenceEquals(resourceMan, null)) {
         global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager(ResourceStore.ResolveString(-415568834), typeof(Resources2).Assembly);
         resourceMan = temp;
      }
      return resourceMan;
   }
   public static global::System.Globalization.CultureInfo Culture() {
      return resourceCulture;
   }
   /// <summary>
   /// Affects every later LocalizedTextNN call, because each of them passes resourceCulture to
   /// GetString. Passing null returns lookups to the current UI culture.
   /// </summary>
   public static void SetCulture(global::System.Globalization.CultureInfo culture) {
      resourceCulture = culture;
   }
   /// <summary>
   /// Resolves the resource key through ResourceStore.ResolveString on each call and returns the
   /// string for resourceCulture. GetString returns null when the key is not in the resource set.
   /// The accessors that follow differ only in the key they resolve.
   /// </summary>
   public static string LocalizedText01() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571018), resourceCulture);
   }
   public static string LocalizedText02() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571372), resourceCulture);
   }
   public static string LocalizedText03() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571333), resourceCulture);
   }
   public static string LocalizedText04() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415610509), resourceCulture);
   }
   public static string LocalizedText05() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571427), resourceCulture);
   }
   public static string LocalizedText06() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571418), resourceCulture);
   }
   public static string LocalizedText07() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571258), resourceCulture);
   }
   public static string LocalizedText08() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415606907), resourceCulture);
   }
   public static string LocalizedText09() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415607256), resourceCulture);
   }
   public static string LocalizedText10() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571225), resourceCulture);
   }
   public static string LocalizedText11() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571214), resourceCulture);
   }
   public static string LocalizedText12() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571309), resourceCulture);
   }
   public static string LocalizedText13() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415571278), resourceCulture);
   }
   public static string LocalizedText14() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415617278), resourceCulture);
   }
   public static string LocalizedText15() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568533), resourceCulture);
   }
   public static string LocalizedText16() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568633), resourceCulture);
   }
   public static string LocalizedText17() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568599), resourceCulture);
   }
   public static string LocalizedText18() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415629299), resourceCulture);
   }
   public static string LocalizedText19() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415629115), resourceCulture);
   }
   public static string LocalizedText20() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568589), resourceCulture);
   }
   public static string LocalizedText21() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568421), resourceCulture);
   }
   public static string LocalizedText22() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568504), resourceCulture);
   }
   public static string LocalizedText23() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568496), resourceCulture);
   }
   public static string LocalizedText24() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568449), resourceCulture);
   }
   public static string LocalizedText25() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568811), resourceCulture);
   }
   public static string LocalizedText26() {
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568779), resourceCulture);
   }
   public static string LocalizedText27() {
      // Like the other accessors, this goes through ResourceManager(), so whichever accessor runs
      // first creates the manager.
      return ResourceManager().GetString(ResourceStore.ResolveString(-415568875), resourceCulture);
   }
}
/// <summary>
/// Result wrapper for an array of GroupNode. The error-only constructor leaves items null, while
/// the other two keep whatever array is passed, null included.
/// </summary>
internal sealed class ItemsResult2 : ResultBase {
   private GroupNode[] items;
   public ItemsResult2(DatabaseErrorCode code, System.Exception error) : base(code, error) {
      items = null;
   }
   /// <summary>
   /// Success form: the code is fixed to DatabaseErrorCode.NoError and no exception is attached.
   /// </summary>
   public ItemsResult2(GroupNode[] items) : base(DatabaseErrorCode.NoError, null) {
      this.items = items;
   }
   /// <summary>
   /// Carries items together with an error code, so one result can hold both an array and an error.
   /// </summary>
   public ItemsResult2(GroupNode[] items, DatabaseErrorCode code, System.Exception error) : base(code, error) {
      this.items = items;
   }
   public GroupNode[] GetItems() {
      return items;
   }
   /// <summary>
   /// GetData and GetParameters return the same array instance. The GroupNode[] converts to
   /// object[] through array covariance, so storing an element that is not a GroupNode through the
   /// object[] reference throws ArrayTypeMismatchException.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   public override object GetData() {
      return items;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override object[] GetParameters() {
      return items;
   }
   /// <summary>
   /// These values are fixed for every instance: the view is Table, and both the operation and the
   /// change scope are FRCGroupView.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   public override ViewMode2 GetViewMode() {
      return ViewMode2.Table;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override AccessPermission GetOperation() {
      return AccessPermission.FRCGroupView;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override PermissionTarget GetChangeScope() {
      return PermissionTarget.FRCGroupView;
   }
}
/// <summary>
/// ItemBase result holding a DeleteSuccess and an optional caption. Cardinality is Single and
/// Content returns Parameter.
/// </summary>
internal sealed class ParameterEntry : ItemBase {
   internal DeleteSuccess Parameter;
   internal string Caption;
   public ParameterEntry() {
   }
   public ParameterEntry(ResultCode mode, string description, DeleteSuccess parameter) : base(mode, description) {
      Parameter = parameter;
   }
   public ParameterEntry(ResultCode mode, string description, DeleteSuccess parameter, string caption) : base(mode, description) {
      Parameter = parameter;
      Caption = caption;
   }
   public string GetCaption() {
      return Caption;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override ViewMode2 Cardinality { get {
      return ViewMode2.Single;
   } }
   [System.Runtime.CompilerServices.SpecialName]
   public override object Content { get {
      return Parameter;
   } }
   public DeleteSuccess GetParameter() {
      return Parameter;
   }
   /// <summary>
   /// The layout is a byte 1 or 0 for whether Parameter is set, then either a 0 byte or a 1 byte
   /// followed by the length-prefixed Caption, then Mode2 as a 4-byte int, then the same
   /// flag-and-string form for Description. Only Parameter's presence is written, not its contents.
   /// For example, with Parameter set, Caption null and Description "ab", the output is 1, 0, four
   /// bytes of Mode2, 1, and then the prefixed string.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      if (Parameter == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
      }
      if (Caption == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
         writer.Write(Caption);
      }
      writer.Write((int)Mode2);
      if (Description == null) {
         writer.Write((byte)0);
         return;
      }
      writer.Write((byte)1);
      writer.Write(Description);
   }
   public static ParameterEntry Deserialize(System.IO.BinaryReader reader) {
      ParameterEntry entry = new ParameterEntry();
      entry.Read(reader);
      return entry;
   }
   /// <summary>
   /// Mirrors Serialize field for field. A nonzero presence byte yields a new default
   /// DeleteSuccess, because no contents were stored, and any nonzero value counts as present.
   /// Mode2 is cast straight from the int, so a value outside ResultCode is kept as it is.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      if (reader.ReadByte() == 0) {
         Parameter = null;
      } else {
         Parameter = new DeleteSuccess();
      }
      if (reader.ReadByte() == 0) {
         Caption = null;
      } else {
         Caption = reader.ReadString();
      }
      Mode2 = (ResultCode)reader.ReadInt32();
      if (reader.ReadByte() == 0) {
         Description = null;
         return;
      }
      Description = reader.ReadString();
   }
}
/// <summary>
/// Record with a priority, a level and two flags ahead of the common revision and payload fields.
/// Priority starts at -1 under the parameterless constructor, and Read overwrites it.
/// </summary>
internal sealed class PrioritizedRecord : BinaryPayload2 {
   internal short Priority = -1;
   internal byte Level;
   internal bool IsActive;
   internal bool IsLocked;
   public PrioritizedRecord() {
   }
   public PrioritizedRecord(int type, byte[] data, short priority, byte level, bool isActive, bool isLocked) : base(type, data) {
      Priority = priority;
      Level = level;
      IsActive = isActive;
      IsLocked = isLocked;
   }
   public short GetPriority() {
      return Priority;
   }
   public byte GetLevel() {
      return Level;
   }
   public bool GetIsActive() {
      return IsActive;
   }
   public bool GetIsLocked() {
      return IsLocked;
   }
   /// <summary>
   /// The header is 2 bytes of Priority, 1 of Level, 1 for each bool, 4 of revision and 4 of
   /// length, which is 13 bytes before the payload. A 10-byte payload therefore makes 23 bytes.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(Priority);
      writer.Write(Level);
      writer.Write(IsActive);
      writer.Write(IsLocked);
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static PrioritizedRecord Deserialize(System.IO.BinaryReader reader) {
      PrioritizedRecord record = new PrioritizedRecord();
      record.Read(reader);
      return record;
   }
   /// <summary>
   /// Reads with the same widths Serialize used: ReadInt16 for the short, and ReadBoolean for the
   /// flags, which treats any nonzero byte as true.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      Priority = reader.ReadInt16();
      Level = reader.ReadByte();
      IsActive = reader.ReadBoolean();
      IsLocked = reader.ReadBoolean();
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   /// <summary>
   /// Same chunked copy as the other records. It stops at the end of the stream and may return
   /// fewer than length bytes.
   /// </summary>
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// The constructor taking type and data leaves IsSelected false. Only SetIsSelected changes it, and
/// its value is saved as the first byte of the stream.
/// </summary>
internal sealed class SelectableRecord : BinaryPayload2 {
   internal bool IsSelected;
   public SelectableRecord() {
   }
   public SelectableRecord(int type, byte[] data) : base(type, data) {
   }
   public bool GetIsSelected() {
      return IsSelected;
   }
   public void SetIsSelected(bool value) {
      IsSelected = value;
   }
   /// <summary>
   /// Writes one byte for IsSelected, then revision and length, which is 9 bytes before the payload
   /// data.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(IsSelected);
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static SelectableRecord Deserialize(System.IO.BinaryReader reader) {
      SelectableRecord record = new SelectableRecord();
      record.Read(reader);
      return record;
   }
   /// <summary>
   /// The flag is read before revision, matching the order in Serialize.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      IsSelected = reader.ReadBoolean();
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// Same shape as ParameterEntry, with an EmptyRecord2 as content and Description3 as the extra
/// string. Cardinality is Single.
/// </summary>
internal sealed class ChoiceEntry : ItemBase {
   internal EmptyRecord2 Option;
   internal string Description3;
   public ChoiceEntry() {
   }
   public ChoiceEntry(ResultCode mode, string description, EmptyRecord2 option) : base(mode, description) {
      Option = option;
   }
   public ChoiceEntry(ResultCode mode, string description, EmptyRecord2 option, string description3) : base(mode, description) {
      Option = option;
      Description3 = description3;
   }
   public string GetDescription3() {
      return Description3;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override ViewMode2 Cardinality { get {
      return ViewMode2.Single;
   } }
   [System.Runtime.CompilerServices.SpecialName]
   public override object Content { get {
      return Option;
   } }
   public EmptyRecord2 GetOption() {
      return Option;
   }
   /// <summary>
   /// Same byte layout as ParameterEntry: the option's presence, the Description3 flag and string,
   /// Mode2, and then the Description flag and string.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      if (Option == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
      }
      if (Description3 == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
         writer.Write(Description3);
      }
      writer.Write((int)Mode2);
      if (Description == null) {
         writer.Write((byte)0);
         return;
      }
      writer.Write((byte)1);
      writer.Write(Description);
   }
   public static ChoiceEntry Deserialize(System.IO.BinaryReader reader) {
      ChoiceEntry entry = new ChoiceEntry();
      entry.Read(reader);
      return entry;
   }
   /// <summary>
   /// A nonzero presence byte gives a fresh EmptyRecord2. Description3 and Description are read
   /// only when their flag byte is nonzero.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      if (reader.ReadByte() == 0) {
         Option = null;
      } else {
         Option = new EmptyRecord2();
      }
      if (reader.ReadByte() == 0) {
         Description3 = null;
      } else {
         Description3 = reader.ReadString();
      }
      Mode2 = (ResultCode)reader.ReadInt32();
      if (reader.ReadByte() == 0) {
         Description = null;
         return;
      }
      Description = reader.ReadString();
   }
}
/// <summary>
/// Holds its own Revision field alongside the inherited revision. Both are written: Revision first,
/// and the inherited one just before the payload length.
/// </summary>
internal sealed class DatedRecord : BinaryPayload2 {
   internal int Revision;
   internal string Title;
   internal System.DateTime Date;
   internal string Note;
   public DatedRecord() {
   }
   public DatedRecord(int type, byte[] data, int revision, string title, System.DateTime date, string note) : base(type, data) {
      Revision = revision;
      Title = title;
      Date = date;
      Note = note;
   }
   public int GetRevision3() {
      return Revision;
   }
   public string GetTitle() {
      return Title;
   }
   public System.DateTime GetDate() {
      return Date;
   }
   public string GetNote() {
      return Note;
   }
   /// <summary>
   /// The Date is stored as three 4-byte ints for year, month and day. Its time of day and Kind are
   /// not written, so a read returns midnight with DateTimeKind.Unspecified. Title and Note each
   /// take a flag byte, followed by the string only when the value is present.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(Revision);
      if (Title == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
         writer.Write(Title);
      }
      writer.Write(Date.Year);
      writer.Write(Date.Month);
      writer.Write(Date.Day);
      if (Note == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
         writer.Write(Note);
      }
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static DatedRecord Deserialize(System.IO.BinaryReader reader) {
      DatedRecord record = new DatedRecord();
      record.Read(reader);
      return record;
   }
   private void Read(System.IO.BinaryReader reader) {
      Revision = reader.ReadInt32();
      if (reader.ReadByte() == 0) {
         Title = null;
      } else {
         Title = reader.ReadString();
      }
      // All three ints are read before validation, so the position in the stream matches the
      // layout whether or not the date is valid.
      int year = reader.ReadInt32();
      int month = reader.ReadInt32();
      int day = reader.ReadInt32();
      // An impossible combination, such as month 13 or day 31 in a 30-day month, makes the
      // DateTime constructor throw ArgumentOutOfRangeException. That surfaces here as a bare
      // IOException, and the record is left with Revision and Title already set.
      try {
         Date = new System.DateTime(year, month, day);
      } catch (System.ArgumentOutOfRangeException) {
         throw new System.IO.IOException();
      }
      if (reader.ReadByte() == 0) {
         Note = null;
      } else {
         Note = reader.ReadString();
      }
      // The inherited revision follows Note, matching the order in Serialize.
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   /// <summary>
   /// Same chunked copy as the other records, including the shorter result when the stream ends
   /// early.
   /// </summary>
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// Folder tree window built on CatalogPickerForm. In TaskList mode one shared instance lives under
/// the MDI parent and listens to application events. In TaskPicker mode a new modal form is built
/// for each call and disposed afterwards.
/// </summary>
internal sealed class ItemSelectionForm : CatalogPickerForm {
   /// <summary>
   /// The open TaskList window, or null. It is cleared by the FormClosed handler and when the first
   /// load fails in ShowOrActivate.
   /// </summary>
   private static ItemSelectionForm instance;
   /// <summary>
   /// Root folders from the last successful load, or null after a failed load.
   /// </summary>
   private Folder[] folders;
   /// <summary>
   /// Id of a folder to hide together with its subtree; null hides nothing. Only
   /// SelectItemWithOwner sets it, and it does so before LoadCatalog.
   /// </summary>
   private System.Nullable<int> excludedId = default(System.Nullable<int>);
   private System.ComponentModel.IContainer components;
   private NameColumn nameColumn;
   /// <summary>
   /// Delegate passed to PickRow, created on the first OpenHost call and reused afterwards.
   /// </summary>
   private static CatalogPickerForm.FormFactory factory;
   /// <summary>
   /// Builds the grid column, sets the title, and then refreshes the drop state and the buttons.
   /// Only TaskList mode subscribes to application events. The matching removal happens in the
   /// FormClosed handler, or in ShowOrActivate when loading fails.
   /// </summary>
   protected ItemSelectionForm(CatalogPickerForm.FormMode mode) : base(mode) {
      InitializeComponent();
      this.Text = UiText.FoldersTitle();
      UpdateDropState();
      UpdateButtons();
      if (mode == CatalogPickerForm.FormMode.TaskList) {
         AppContext.AddEntryHandler(new EntryAction(OnAppEvent));
      }
   }
   /// <summary>
   /// Reloads only in TaskList mode, only for System events, and only when IsDataStale reports
   /// true. Every other event is ignored.
   /// </summary>
   private void OnAppEvent(AuditEntry2 entry) {
      if (GetMode() == CatalogPickerForm.FormMode.TaskList && entry.GetKind() == EventKind.System) {
         if (!IsDataStale()) {
            return;
         }
         ReloadCatalog();
      }
   }
   /// <summary>
   /// Opening depends on the current session having edit rights.
   /// </summary>
   protected override bool CanOpen() {
      return AppContext.GetSession().GetHasEditRights();
   }
   /// <summary>
   /// Works depth first: each child row is added under parentRow and filled before the next sibling
   /// is handled. A child whose id equals excludedId is skipped along with its whole subtree,
   /// because recursion happens only for rows that were added. A null SubFolders list ends the
   /// branch.
   /// </summary>
   private void AddChildRows(TreeGridRow parentRow, Folder parent) {
      if (parent.GetSubFolders() == null) {
         return;
      }
      foreach (Folder child in parent.GetSubFolders()) {
         if (excludedId.HasValue && excludedId.Value == child.GetId()) {
            continue;
         }
         TreeGridRow row = parentRow.GetChildRows().AddTextRow(child.GetName());
         // Every folder row uses image index 0.
         row.SetImageIndex(0);
         row.Tag = child;
         AddChildRows(row, child);
      }

   }
   /// <summary>
   /// Requests the folder hierarchy for the session's limit and owner id. On failure it shows the
   /// error, clears folders and the grid, and returns false. On success the grid is cleared and
   /// rebuilt from scratch. With excludedId 5, a root folder 5 and everything under it are left
   /// out, and so is any nested folder with id 5.
   /// </summary>
   protected override bool LoadItems() {
      HierarchyTable result = DelegateBridge.ConvertBinaryPacketToHierarchyTable(new BinaryPacket(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId()));
      if (result.GetMode() != ResultCode.Success) {
         AppContext.ShowError(result.GetDescription());
         folders = null;
         Grid.GetRootRows().Clear();
         return false;
      }
      folders = result.GetRows();
      // Clearing before adding keeps a reload from duplicating rows.
      Grid.GetRootRows().Clear();

      foreach (Folder folder in folders) {
         if (excludedId.HasValue && excludedId.Value == folder.GetId()) {
            continue;
         }
         TreeGridRow row = Grid.GetRootRows().AddTextRow(folder.GetName());
         // Tag holds the Folder, which lets SelectItemWithOwner map the current row back to its
         // data.
         row.Tag = folder;
         row.SetImageIndex(0);
         AddChildRows(row, folder);
      }

      return true;
   }
   /// <summary>
   /// A null node is never selectable. Otherwise the node must be a Folder, or the cast throws
   /// InvalidCastException, and FolderRules.ShowExisting decides from its id.
   /// </summary>
   protected override bool CanSelect(NodeBase node) {
      if (node == null) {
         return false;
      }
      Folder folder = (Folder)node;
      return FolderRules.ShowExisting(folder.GetId());
   }
   /// <summary>
   /// Sends a request built from the session limit, the owner id and the folder id. If the returned
   /// ReferenceEntry has a mode other than Success, its Description is shown and false is returned.
   /// </summary>
   protected override bool TryRemove(NodeBase node) {
      if (node == null) {
         return false;
      }
      Folder folder = (Folder)node;
      ReferenceEntry result = DelegateBridge.ConvertSequencedMessage2ToReferenceEntry(new SequencedMessage2(AppContext.GetSession().GetLimit(), AppContext.GetSession().GetOwnerId(), folder.GetId()));
      if (result.GetMode() != ResultCode.Success) {
         AppContext.ShowError(result.GetDescription());
         return false;
      }
      return true;
   }
   /// <summary>
   /// The -1 is replaced by the out parameter of FolderRules.ShowNew, which also supplies the
   /// return value.
   /// </summary>
   protected override bool TryGetSelectedId(out int id) {
      id = -1;
      return FolderRules.ShowNew(out id);
   }
   /// <summary>
   /// A null node returns false with id -1. Otherwise FolderRules.ShowCreate receives the Folder
   /// and sets id.
   /// </summary>
   protected override bool TryGetId(NodeBase node, out int id) {
      id = -1;
      if (node == null) {
         return false;
      }
      Folder folder = (Folder)node;
      return FolderRules.ShowCreate(folder, out id);
   }
   /// <summary>
   /// Keeps at most one TaskList window: an existing one is reloaded and brought forward instead of
   /// being duplicated. A new one becomes an MDI child of the main form and is shown only if its
   /// first load succeeds. If that load fails, the event handler is removed, the form is disposed
   /// and instance is reset, so the next call starts over.
   /// </summary>
   public static void ShowOrActivate() {
      if (instance != null) {
         instance.ReloadCatalog();
         instance.BringToFront();
         return;
      }
      instance = new ItemSelectionForm(CatalogPickerForm.FormMode.TaskList);
      instance.MdiParent = AppContext.GetMainForm();
      if (!instance.LoadCatalog(false)) {
         // A new delegate over the same instance and method compares equal to the one added in the
         // constructor, so this call removes that subscription.
         AppContext.RemoveEntryHandler(new EntryAction(instance.OnAppEvent));
         instance.Dispose();
         instance = null;
         return;
      }
      instance.Show();
   }
   public static Folder SelectItem(System.Nullable<int> selectedId, System.Nullable<int> excludedId, out bool confirmed) {
      return SelectItemWithOwner(selectedId, excludedId, out confirmed, null);
   }
   /// <summary>
   /// confirmed starts true. It becomes false when loading fails, or when the dialog ends with OK
   /// but no current row, or with any result other than OK or Ignore. OK with a current row returns
   /// that row's Folder. Ignore returns null while confirmed stays true, which callers can tell
   /// apart from a cancel. The finally block disposes the form in every case, including when
   /// ShowDialog throws.
   /// </summary>
   public static Folder SelectItemWithOwner(System.Nullable<int> selectedId, System.Nullable<int> excludedId, out bool confirmed, ItemPredicate filter) {
      confirmed = true;
      ItemSelectionForm form = new ItemSelectionForm(CatalogPickerForm.FormMode.TaskPicker);
      Folder result;
      try {
         // excludedId has to be set before LoadCatalog, because LoadItems reads it while building
         // the rows.
         form.excludedId = excludedId;
         form.ItemFilter = filter;
         if (!form.LoadCatalog(false)) {
            confirmed = false;
            result = null;
         } else {
            form.SelectRowById(selectedId, false);
            System.Windows.Forms.DialogResult dialogResult = form.ShowDialog();
            // The current-row check keeps the Tag cast from running on a null row.
            if (dialogResult == System.Windows.Forms.DialogResult.OK && form.Grid.GetCurrentRow() != null) {
               result = (Folder)form.Grid.GetCurrentRow().Tag;
            } else if (dialogResult == System.Windows.Forms.DialogResult.Ignore) {
               result = null;
            } else {
               confirmed = false;
               result = null;
            }
         }
      } finally {
         form.Dispose();
      }
      return result;
   }
   /// <summary>
   /// Creates the factory delegate once and reuses it. PickRow receives it along with the selected
   /// id and sets confirmed.
   /// </summary>
   public static ColumnSetBase OpenHost(System.Nullable<int> selectedId, out bool confirmed) {
      if (factory == null) {
         factory = new CatalogPickerForm.FormFactory(CreateForm);
      }
      return CatalogPickerForm.PickRow(factory, selectedId, out confirmed);
   }
   [System.Runtime.CompilerServices.SpecialName]
   protected override bool IsMdiChildAllowed() {
      return true;
   }
   /// <summary>
   /// Disposes the component container only when called with disposing true, then lets the base
   /// class release the rest.
   /// </summary>
   protected override void Dispose(bool disposing) {
      if (disposing && components != null) {
         components.Dispose();
      }
      base.Dispose(disposing);
   }
   /// <summary>
   /// Adds the single read-only name column, sized to fit all cells plus 5 pixels, and hooks
   /// FormClosed. The BeginInit/EndInit and SuspendLayout/ResumeLayout pairs wrap the setup, so
   /// layout runs once at the end. The FormClosed lambda clears the static instance and removes the
   /// event handler only in TaskList mode, so closing a modal picker leaves the shared list window
   /// untouched. The constructor replaces the title set here afterwards.
   /// </summary>
   private void InitializeComponent() {
      nameColumn = new NameColumn();
      ((System.ComponentModel.ISupportInitialize)Grid).BeginInit();
      this.SuspendLayout();
      global::System.Windows.Forms.DataGridViewColumnCollection columns = Grid.Columns;
      System.Windows.Forms.DataGridViewColumn[] newColumns = new System.Windows.Forms.DataGridViewColumn[1];
      newColumns[0] = nameColumn;
      columns.AddRange(newColumns);
      Grid.SetShowLines(true);
      nameColumn.SetImage(null);
      nameColumn.HeaderText = UiText.NameHeader();
      nameColumn.Name = ResourceStore.ResolveString(-415591288);
      nameColumn.ReadOnly = true;
      nameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
      nameColumn.Width = nameColumn.GetPreferredWidth(System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells, false) + 5;
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler((object sender, System.Windows.Forms.FormClosedEventArgs args) => {
         if (GetMode() == CatalogPickerForm.FormMode.TaskList) {
            instance = null;
            AppContext.RemoveEntryHandler(new EntryAction(OnAppEvent));
         }
      }
      );
      this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      base.ClientSize = new System.Drawing.Size(500, 300);
      this.Name = ResourceStore.ResolveString(-415591273);
      this.Text = ResourceStore.ResolveString(-415591273);
      ((System.ComponentModel.ISupportInitialize)Grid).EndInit();
      this.ResumeLayout(false);
   }
   /// <summary>
   /// Can only make the insert and open buttons visible. When CanEdit is false, their visibility is
   /// left unchanged.
   /// </summary>
   private void UpdateButtons() {
      if (CanEdit()) {
         InsertButton.Visible = true;
         OpenButton.Visible = true;
      }
   }
   protected override bool AllowsClose() {
      return true;
   }
   /// <summary>
   /// Factory target for PickRow. It builds a form in whatever mode PickRow requests.
   /// </summary>
   private static CatalogPickerForm CreateForm(CatalogPickerForm.FormMode mode) {
      return new ItemSelectionForm(mode);
   }
}
/// <summary>
/// Plain data holder whose fields are set only through the constructor. ParentId may be null.
/// </summary>
internal sealed class LookupItem : NodeBase {
   internal bool IsDefault;
   internal string Code;
   internal int Position;
   internal string Label;
   internal System.Nullable<int> ParentId;
   internal string Note;
   public LookupItem() {
   }
   public LookupItem(bool isDefault, string code, int position, string label, System.Nullable<int> parentId, string note) {
      IsDefault = isDefault;
      Code = code;
      Position = position;
      Label = label;
      ParentId = parentId;
      Note = note;
   }
   public bool GetIsDefault() {
      return IsDefault;
   }
   public string GetCode() {
      return Code;
   }
   public int GetPosition() {
      return Position;
   }
   public string GetLabel() {
      return Label;
   }
   public System.Nullable<int> GetParentId() {
      return ParentId;
   }
   public string GetNote() {
      return Note;
   }
}
/// <summary>
/// Same layout as ParameterEntry, with a BaseMarker as content and Summary as the extra string.
/// TryRemove reads Mode2 and Description from it.
/// </summary>
internal sealed class ReferenceEntry : ItemBase {
   internal BaseMarker Reference;
   internal string Summary;
   public ReferenceEntry() {
   }
   public ReferenceEntry(ResultCode mode, string description, BaseMarker reference) : base(mode, description) {
      Reference = reference;
   }
   public ReferenceEntry(ResultCode mode, string description, BaseMarker reference, string summary) : base(mode, description) {
      Reference = reference;
      Summary = summary;
   }
   public string GetSummary() {
      return Summary;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override ViewMode2 Cardinality { get {
      return ViewMode2.Single;
   } }
   [System.Runtime.CompilerServices.SpecialName]
   public override object Content { get {
      return Reference;
   } }
   public BaseMarker GetReference() {
      return Reference;
   }
   /// <summary>
   /// Reference is stored only as a presence flag. Summary and Description are each a flag byte,
   /// followed by the string when it is set.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      if (Reference == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
      }
      if (Summary == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
         writer.Write(Summary);
      }
      writer.Write((int)Mode2);
      if (Description == null) {
         writer.Write((byte)0);
         return;
      }
      writer.Write((byte)1);
      writer.Write(Description);
   }
   public static ReferenceEntry Deserialize(System.IO.BinaryReader reader) {
      ReferenceEntry entry = new ReferenceEntry();
      entry.Read(reader);
      return entry;
   }
   /// <summary>
   /// A nonzero flag creates a default BaseMarker, because none of the original's contents were
   /// written.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      if (reader.ReadByte() == 0) {
         Reference = null;
      } else {
         Reference = new BaseMarker();
      }
      if (reader.ReadByte() == 0) {
         Summary = null;
      } else {
         Summary = reader.ReadString();
      }
      Mode2 = (ResultCode)reader.ReadInt32();
      if (reader.ReadByte() == 0) {
         Description = null;
         return;
      }
      Description = reader.ReadString();
   }
}
/// <summary>
/// A 4-byte Version, then revision, length and payload, which is the same layout SequencedRecord
/// uses.
/// </summary>
internal sealed class VersionedRecord : BinaryPayload2 {
   internal int Version;
   public VersionedRecord() {
   }
   public VersionedRecord(int type, byte[] data, int version) : base(type, data) {
      Version = version;
   }
   public int GetVersion() {
      return Version;
   }
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(Version);
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static VersionedRecord Deserialize(System.IO.BinaryReader reader) {
      VersionedRecord record = new VersionedRecord();
      record.Read(reader);
      return record;
   }
   private void Read(System.IO.BinaryReader reader) {
      Version = reader.ReadInt32();
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// A 4-byte Offset, then revision, length and payload. The read side uses the same chunked copy as
/// the other records.
/// </summary>
internal sealed class OffsetRecord : BinaryPayload2 {
   internal int Offset;
   public OffsetRecord() {
   }
   public OffsetRecord(int type, byte[] data, int offset) : base(type, data) {
      Offset = offset;
   }
   public int GetOffset() {
      return Offset;
   }
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(Offset);
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static OffsetRecord Deserialize(System.IO.BinaryReader reader) {
      OffsetRecord record = new OffsetRecord();
      record.Read(reader);
      return record;
   }
   private void Read(System.IO.BinaryReader reader) {
      Offset = reader.ReadInt32();
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// Adds nothing to NodeBase apart from its parameterless constructor.
/// </summary>
internal sealed class PlaceholderItem : NodeBase {
   public PlaceholderItem() {
   }
}
/// <summary>
/// Like the other ItemBase entries but without an extra string: a presence byte for Key, then
/// Mode2, then the optional Description.
/// </summary>
internal sealed class KeyEntry : ItemBase {
   internal BlankNode Key;
   public KeyEntry() {
   }
   public KeyEntry(ResultCode mode, string description, BlankNode key) : base(mode, description) {
      Key = key;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override ViewMode2 Cardinality { get {
      return ViewMode2.Single;
   } }
   [System.Runtime.CompilerServices.SpecialName]
   public override object Content { get {
      return Key;
   } }
   public BlankNode GetKey() {
      return Key;
   }
   /// <summary>
   /// With Key null and Description null, the output is 0, four bytes of Mode2 and 0, six bytes in
   /// all.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      if (Key == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
      }
      writer.Write((int)Mode2);
      if (Description == null) {
         writer.Write((byte)0);
         return;
      }
      writer.Write((byte)1);
      writer.Write(Description);
   }
   public static KeyEntry Deserialize(System.IO.BinaryReader reader) {
      KeyEntry entry = new KeyEntry();
      entry.Read(reader);
      return entry;
   }
   private void Read(System.IO.BinaryReader reader) {
      if (reader.ReadByte() == 0) {
         Key = null;
      } else {
         Key = new BlankNode();
      }
      Mode2 = (ResultCode)reader.ReadInt32();
      if (reader.ReadByte() == 0) {
         Description = null;
         return;
      }
      Description = reader.ReadString();
   }
}
/// <summary>
/// Tree node that exposes its fields through typed accessors and through the ColumnSetBase
/// overrides. GetIdentifier returns Id, GetParentId and SetParentId read and write OrderIndex, the
/// parent and child overrides use Parent and Children, and the column overrides use Attachments.
/// </summary>
public sealed class TreeNode2 : ColumnSetBase, IValidatable {
   internal TreeNode2 Parent;
   internal TreeNode2[] Children;
   internal ReportRow[] Attachments;
   internal int Id;
   internal string Name;
   internal System.Nullable<int> OrderIndex;
   internal string Category;
   internal string Path;
   internal bool IsExpanded;
   public TreeNode2() {
   }
   public TreeNode2(int id, string name, System.Nullable<int> orderIndex, string category, string path, bool isExpanded) {
      Id = id;
      Name = name;
      OrderIndex = orderIndex;
      Category = category;
      Parent = GetParent();
      Children = GetChildren3();
      Path = path;
      IsExpanded = isExpanded;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public bool GetIsHidden() {
      return IsExpanded;
   }
   public TreeNode2 GetParent() {
      return Parent;
   }
   public void SetParent(TreeNode2 parent) {
      Parent = parent;
   }
   public TreeNode2[] GetChildren3() {
      return Children;
   }
   public void SetChildren(TreeNode2[] children) {
      Children = children;
   }
   public int GetId() {
      return Id;
   }
   public string GetName() {
      return Name;
   }
   public System.Nullable<int> GetOrderIndex() {
      return OrderIndex;
   }
   public string GetCategory() {
      return Category;
   }
   public string GetPath() {
      return Path;
   }
   public void SetPath(string path) {
      Path = path;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override int GetIdentifier() {
      return Id;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override System.Nullable<int> GetParentId() {
      return OrderIndex;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override void SetParentId(System.Nullable<int> parentId) {
      OrderIndex = parentId;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override TreeItem GetParentNode() {
      return Parent;
   }
   /// <summary>
   /// The cast throws InvalidCastException unless parent is a TreeNode2 or null.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   public override void SetParentNode(TreeItem parent) {
      Parent = (TreeNode2)parent;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override TreeItem[] GetChildren() {
      return Children;
   }
   /// <summary>
   /// The runtime array must really be a TreeNode2[] or null. A TreeItem[] that merely holds
   /// TreeNode2 elements still fails the cast.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   public override void SetChildren(TreeItem[] children) {
      Children = (TreeNode2[])children;
   }
   public ReportRow[] GetAttachments() {
      return Attachments;
   }
   public void SetAttachments(ReportRow[] attachments) {
      Attachments = attachments;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override StatefulRecordBase[] GetColumns() {
      return Attachments;
   }
   /// <summary>
   /// As with SetChildren, the runtime array must be a ReportRow[] or null, or the cast throws.
   /// </summary>
   [System.Runtime.CompilerServices.SpecialName]
   public override void SetColumns(StatefulRecordBase[] columns) {
      Attachments = (ReportRow[])columns;
   }
}
/// <summary>
/// Carries only the inherited revision and payload: 4 bytes of revision, 4 of length, then the
/// bytes. A null payload takes 8 bytes, ending in -1.
/// </summary>
internal sealed class PayloadRecord2 : BinaryPayload2 {
   public PayloadRecord2() {
   }
   public PayloadRecord2(int type, byte[] data) : base(type, data) {
   }
   public void Serialize(System.IO.BinaryWriter writer) {
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static PayloadRecord2 Deserialize(System.IO.BinaryReader reader) {
      PayloadRecord2 record = new PayloadRecord2();
      record.Read(reader);
      return record;
   }
   /// <summary>
   /// Revision and then length, in the same order Serialize writes them.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
/// <summary>
/// ItemBase entry with an EmptyResponse as content and no extra string. Cardinality is Single.
/// </summary>
internal sealed class BindingEntry : ItemBase {
   internal EmptyResponse Binding;
   public BindingEntry() {
   }
   public BindingEntry(ResultCode mode, string description, EmptyResponse binding) : base(mode, description) {
      Binding = binding;
   }
   [System.Runtime.CompilerServices.SpecialName]
   public override ViewMode2 Cardinality { get {
      return ViewMode2.Single;
   } }
   [System.Runtime.CompilerServices.SpecialName]
   public override object Content { get {
      return Binding;
   } }
   public EmptyResponse GetBinding() {
      return Binding;
   }
   /// <summary>
   /// A presence byte for Binding, Mode2 as a 4-byte int, and then the Description flag and string.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      if (Binding == null) {
         writer.Write((byte)0);
      } else {
         writer.Write((byte)1);
      }
      writer.Write((int)Mode2);
      if (Description == null) {
         writer.Write((byte)0);
         return;
      }
      writer.Write((byte)1);
      writer.Write(Description);
   }
   public static BindingEntry Deserialize(System.IO.BinaryReader reader) {
      BindingEntry entry = new BindingEntry();
      entry.Read(reader);
      return entry;
   }
   private void Read(System.IO.BinaryReader reader) {
      if (reader.ReadByte() == 0) {
         Binding = null;
      } else {
         Binding = new EmptyResponse();
      }
      Mode2 = (ResultCode)reader.ReadInt32();
      if (reader.ReadByte() == 0) {
         Description = null;
         return;
      }
      Description = reader.ReadString();
   }
}
/// <summary>
/// Optional limit plus two flags. The constructor sets only the limit; the flags change only
/// through their setters.
/// </summary>
internal sealed class LimitedRecord : BinaryPayload2 {
   private System.Nullable<int> limit = default(System.Nullable<int>);
   private bool isFlagged;
   private bool isPinned;
   public LimitedRecord() {
   }
   public LimitedRecord(int type, byte[] data, System.Nullable<int> limit) : base(type, data) {
      this.limit = limit;
   }
   public System.Nullable<int> GetLimit() {
      return limit;
   }
   public bool GetIsFlagged() {
      return isFlagged;
   }
   public void SetIsFlagged(bool value) {
      isFlagged = value;
   }
   public bool GetIsPinned() {
      return isPinned;
   }
   public void SetIsPinned(bool value) {
      isPinned = value;
   }
   /// <summary>
   /// The nullable limit is written as a flag byte, followed by the int only when a value is
   /// present. Limit 7 writes 1 and then four bytes of 7, while null writes a single 0. The two
   /// flag bytes, revision, length and payload follow.
   /// </summary>
   public void Serialize(System.IO.BinaryWriter writer) {
      if (limit.HasValue) {
         writer.Write((byte)1);
         writer.Write(limit.Value);
      } else {
         writer.Write((byte)0);
      }
      writer.Write(isFlagged);
      writer.Write(isPinned);
      writer.Write(revision);
      if (payload == null) {
         writer.Write(-1);
         return;
      }
      writer.Write(payload.Length);
      writer.Write(payload, 0, payload.Length);
   }
   public static LimitedRecord Deserialize(System.IO.BinaryReader reader) {
      LimitedRecord record = new LimitedRecord();
      record.Read(reader);
      return record;
   }
   /// <summary>
   /// Any nonzero flag byte means a 4-byte limit follows. A 0 leaves limit null, and the next byte
   /// is read as isFlagged.
   /// </summary>
   private void Read(System.IO.BinaryReader reader) {
      if (reader.ReadByte() != 0) {
         limit = new System.Nullable<int>(reader.ReadInt32());
      } else {
         limit = default(System.Nullable<int>);
      }
      isFlagged = reader.ReadBoolean();
      isPinned = reader.ReadBoolean();
      revision = reader.ReadInt32();
      int length = reader.ReadInt32();
      if (length < 0) {
         payload = null;
         return;
      }
      payload = ReadPayload(reader, length);
   }
   /// <summary>
   /// Same chunked copy as the other records. Reading past the end of the stream yields a shorter
   /// array instead of an error.
   /// </summary>
   private static byte[] ReadPayload(System.IO.BinaryReader reader, int length) {
      using (System.IO.MemoryStream buffer = new System.IO.MemoryStream()) {
         int remaining = length;
         while (remaining > 0) {
            byte[] chunk = reader.ReadBytes(System.Math.Min(remaining, 81920));
            if (chunk.Length == 0) {
               break;
            }
            buffer.Write(chunk, 0, chunk.Length);
            remaining -= chunk.Length;
         }
         return buffer.ToArray();
      }
   }
}
