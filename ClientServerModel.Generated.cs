#pragma warning disable 108, 114

public sealed class Listing : StatefulRecordBase, IValidatable
{
	internal GroupNode Detail;
	internal int Serial;
	internal string Title;
	internal System.Nullable<int> ParentId;
	internal string Code;
	internal string Label;
	internal string Note;
	internal string Reference;
	internal string Comment;
	internal bool Enabled;
	
	public Listing() {
	}
	
	public Listing(int serial, string title, System.Nullable<int> parentId, string code, string label, string note, string reference, string comment, bool enabled) {
		this.Serial = serial;
		this.Title = title;
		this.ParentId = parentId;
		this.Code = code;
		this.Label = label;
		this.Note = note;
		this.Reference = reference;
		this.Comment = comment;
		this.Enabled = enabled;
	}
	
	public bool GetIsHidden() {
		return this.Enabled;
	}
	
	public int GetNumber() {
		return this.Serial;
	}
	
	public string GetTitle() {
		return this.Title;
	}
	
	public System.Nullable<int> GetParentId() {
		return this.ParentId;
	}
	
	public string GetCode() {
		return this.Code;
	}
	
	public string GetLabel() {
		return this.Label;
	}
	
	public string GetComment() {
		return this.Comment;
	}
	
	public void SetComment(string comment) {
		this.Comment = comment;
	}
	
	public string GetNote() {
		return this.Note;
	}
	
	public string GetReference() {
		return this.Reference;
	}
	
	/// <summary>
	/// The base-class identifier is Serial, the same value that GetNumber returns.
	/// </summary>
	public override int GetIdentifier() {
		return this.Serial;
	}
	
	public override System.Nullable<int> GetMaxRows() {
		return this.GetParentId();
	}
	
	/// <summary>
	/// This writes ParentId, so a later GetParentId or GetMaxRows returns the new value.
	/// </summary>
	public override void SetMaxRows(System.Nullable<int> value) {
		this.ParentId = value;
	}
	
	public GroupNode GetDetail() {
		return this.Detail;
	}
	
	public void SetDetail(GroupNode detail) {
		this.Detail = detail;
	}
	
	public override TreeItem GetSource() {
		return this.Detail;
	}
	
	/// <summary>
	/// The cast throws InvalidCastException for a TreeItem that is not a GroupNode, while null
	/// passes through and clears Detail.
	/// </summary>
	public override void SetSource(TreeItem source) {
		this.Detail = ((GroupNode)(source));
	}
}

internal sealed class SerializedChunk : BinaryPayload2 {
	
	internal int Count;
	
	public SerializedChunk() {
	}

	public SerializedChunk(int id, byte[] payload, int count) : 
			base(id, payload) {
		this.Count = count;
	}

	public int GetCount() {
		return this.Count;
	}

	/// <summary>
	/// The layout is Count, then revision, then the payload length, then the bytes. For example,
	/// Count 3 with a two-byte payload writes 4 + 4 + 4 + 2 = 14 bytes, and a null payload writes
	/// 12 bytes ending in -1.
	/// </summary>
	public void WriteTo(System.IO.BinaryWriter writer) {
		writer.Write(this.Count);
		writer.Write(this.revision);
		// -1 separates a null payload from an empty array, which writes length 0 and no bytes, so
		// Load can restore either one exactly.
		if ((this.payload == null)) {
			writer.Write(-1);
			return;
		}
		writer.Write(this.payload.Length);
		writer.Write(this.payload, 0, this.payload.Length);
	}
	
	public static SerializedChunk ReadFrom(System.IO.BinaryReader reader) {
		SerializedChunk result = new SerializedChunk();
		result.Load(reader);
		return result;
	}
	
	/// <summary>
	/// This reads back in WriteTo's order, and a reader that is not positioned at the start of a
	/// chunk will misread every later field.
	/// </summary>
	private void Load(System.IO.BinaryReader reader) {
		this.Count = reader.ReadInt32();
		this.revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		// Any negative length gives null, and zero gives an empty array.
		if ((length < 0)) {
			this.payload = null;
			return;
		}
		this.payload = reader.ReadBytes(length);
	}
}

internal sealed class FailureResult2 : ResultBase {
	
	private ErrorInfo2 error;
	
	public FailureResult2(DatabaseErrorCode code, System.Exception exception) : 
			base(code, exception) {
		this.error = null;
	}
	
	/// <summary>
	/// With this constructor the base gets NoError and no exception, so the ErrorInfo2 is the only
	/// content the result carries.
	/// </summary>
	public FailureResult2(ErrorInfo2 error) : 
			base(DatabaseErrorCode.NoError, null) {
		this.error = error;
	}
	
	public FailureResult2(ErrorInfo2 error, DatabaseErrorCode code, System.Exception exception) : 
			base(code, exception) {
		this.error = error;
	}
	
	public ErrorInfo2 GetError() {
		return this.error;
	}
	
	/// <summary>
	/// This returns the same object as GetError, which is null when the instance was built with the
	/// code-and-exception constructor.
	/// </summary>
	public override object GetData() {
		return this.error;
	}
	
	public override object[] GetParameters() {
		return null;
	}
	
	public override ViewMode2 GetViewMode() {
		return ViewMode2.Single;
	}
	
	public override AccessPermission GetOperation() {
		return AccessPermission.PaymentRegisterTemplateGroupRequestInsert;
	}
	
	public override PermissionTarget GetChangeScope() {
		return PermissionTarget.PaymentRegisterTemplateGroupAdd;
	}
}

internal sealed class TemplateResponse : ItemBase {
	
	internal EmptyValue Template;
	
	public TemplateResponse() {
	}

	public TemplateResponse(ResultCode code, string description, EmptyValue template) : 
			base(code, description) {
		this.Template = template;
	}

	public override ViewMode2 Cardinality {
		get {
			return ViewMode2.Single;
		}
	}

	public override object Content {
		get {
			return this.Template;
		}
	}

	public EmptyValue GetTemplate() {
		return this.Template;
	}

	/// <summary>
	/// Template is written only as a presence byte because no EmptyValue fields are written. Mode2
	/// follows as an Int32, then a presence byte and, when present, the length-prefixed
	/// Description. For example, no template and Description "ok" gives 0, four code bytes, 1, then
	/// the string.
	/// </summary>
	public void WriteTo(System.IO.BinaryWriter writer) {
		if ((this.Template == null)) {
			writer.Write(((byte)(0)));
		}
		else {
			writer.Write(((byte)(1)));
		}
		writer.Write(((int)(this.Mode2)));
		if ((this.Description == null)) {
			writer.Write(((byte)(0)));
			return;
		}
		writer.Write(((byte)(1)));
		writer.Write(this.Description);
	}

	public static TemplateResponse ReadFrom(System.IO.BinaryReader reader) {
		TemplateResponse result = new TemplateResponse();
		result.Load(reader);
		return result;
	}

	private void Load(System.IO.BinaryReader reader) {
		if ((reader.ReadByte() == 0)) {
			this.Template = null;
		}
		else {
			// Only presence survives the round trip, so a fresh EmptyValue stands in for the one
			// that was written.
			this.Template = new EmptyValue();
		}
		this.Mode2 = ((ResultCode)(reader.ReadInt32()));
		if ((reader.ReadByte() == 0)) {
			this.Description = null;
			return;
		}
		this.Description = reader.ReadString();
	}
}

internal sealed class GroupResponse : ItemBase {
	
	internal CompanyGroup Group;
	
	public GroupResponse() {
	}

	public GroupResponse(ResultCode code, string description, CompanyGroup group) : 
			base(code, description) {
		this.Group = group;
	}

	public override ViewMode2 Cardinality {
		get {
			return ViewMode2.Single;
		}
	}

	public override object Content {
		get {
			return this.Group;
		}
	}

	public CompanyGroup GetGroup() {
		return this.Group;
	}

	public void WriteTo(System.IO.BinaryWriter writer) {
		if ((this.Group == null)) {
			writer.Write(((byte)(0)));
		}
		else {
			writer.Write(((byte)(1)));
			// Only fma_id is written for the group.
			writer.Write(this.Group.fma_id);
		}
		writer.Write(((int)(this.Mode2)));
		if ((this.Description == null)) {
			writer.Write(((byte)(0)));
			return;
		}
		writer.Write(((byte)(1)));
		writer.Write(this.Description);
	}

	public static GroupResponse ReadFrom(System.IO.BinaryReader reader) {
		GroupResponse result = new GroupResponse();
		result.Load(reader);
		return result;
	}

	private void Load(System.IO.BinaryReader reader) {
		if ((reader.ReadByte() == 0)) {
			this.Group = null;
		}
		else {
			// After reading, every CompanyGroup member except fma_id keeps the value set by its
			// parameterless constructor.
			this.Group = new CompanyGroup();
			this.Group.fma_id = reader.ReadInt32();
		}
		this.Mode2 = ((ResultCode)(reader.ReadInt32()));
		if ((reader.ReadByte() == 0)) {
			this.Description = null;
			return;
		}
		this.Description = reader.ReadString();
	}
}

internal sealed class DetailedRecord4 : BinaryPayload2 {
	
	internal string Text;
	
	internal System.Nullable<int> OptionalNumber;
	
	internal int Index;
	
	internal string Remark;
	
	internal System.Nullable<int> OptionalLimit;
	
	public DetailedRecord4() {
	}

	public DetailedRecord4(int id, byte[] payload, string text, System.Nullable<int> optionalNumber, int index, string remark, System.Nullable<int> optionalLimit) : 
			base(id, payload) {
		this.Text = text;
		this.OptionalNumber = optionalNumber;
		this.Index = index;
		this.Remark = remark;
		this.OptionalLimit = optionalLimit;
	}

	public string GetText() {
		return this.Text;
	}

	public System.Nullable<int> GetOptionalLimit() {
		return this.OptionalLimit;
	}

	public System.Nullable<int> GetOptionalNumber() {
		return this.OptionalNumber;
	}

	public int GetIndex() {
		return this.Index;
	}

	public string GetRemark() {
		return this.Remark;
	}

	/// <summary>
	/// The field order is Text, OptionalNumber, Index, Remark, OptionalLimit, revision, then the
	/// payload. For example, Text null and OptionalNumber 5 begin the stream with byte 0, byte 1,
	/// then the Int32 5. Index has no presence byte because it is not nullable.
	/// </summary>
	public void WriteTo(System.IO.BinaryWriter writer) {
		if ((this.Text == null)) {
			writer.Write(((byte)(0)));
		}
		else {
			writer.Write(((byte)(1)));
			writer.Write(this.Text);
		}
		if (this.OptionalNumber.HasValue) {
			writer.Write(((byte)(1)));
			writer.Write(this.OptionalNumber.Value);
		}
		else {
			writer.Write(((byte)(0)));
		}
		writer.Write(this.Index);
		if ((this.Remark == null)) {
			writer.Write(((byte)(0)));
		}
		else {
			writer.Write(((byte)(1)));
			writer.Write(this.Remark);
		}
		if (this.OptionalLimit.HasValue) {
			writer.Write(((byte)(1)));
			writer.Write(this.OptionalLimit.Value);
		}
		else {
			writer.Write(((byte)(0)));
		}
		writer.Write(this.revision);
		if ((this.payload == null)) {
			writer.Write(-1);
			return;
		}
		writer.Write(this.payload.Length);
		writer.Write(this.payload, 0, this.payload.Length);
	}
	
	public static DetailedRecord4 ReadFrom(System.IO.BinaryReader reader) {
		DetailedRecord4 result = new DetailedRecord4();
		result.Load(reader);
		return result;
	}
	
	private void Load(System.IO.BinaryReader reader) {
		if ((reader.ReadByte() == 0)) {
			this.Text = null;
		}
		else {
			this.Text = reader.ReadString();
		}
		// For the nullable ints, Load treats any nonzero byte as present, while WriteTo writes
		// only 0 or 1.
		if ((reader.ReadByte() != 0)) {
			this.OptionalNumber = new System.Nullable<int>(reader.ReadInt32());
		}
		else {
			this.OptionalNumber = default(System.Nullable<int>);
		}
		this.Index = reader.ReadInt32();
		if ((reader.ReadByte() == 0)) {
			this.Remark = null;
		}
		else {
			this.Remark = reader.ReadString();
		}
		if ((reader.ReadByte() != 0)) {
			this.OptionalLimit = new System.Nullable<int>(reader.ReadInt32());
		}
		else {
			this.OptionalLimit = default(System.Nullable<int>);
		}
		// The revision and the length-prefixed payload close the record, in the same layout as
		// SerializedChunk after its Count.
		this.revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		if ((length < 0)) {
			this.payload = null;
			return;
		}
		this.payload = reader.ReadBytes(length);
	}
}

/// <summary>
/// Adds a Count to the id and payload passed to the base constructor and declares no serialization
/// methods of its own.
/// </summary>
internal sealed class CountRecord : BinaryPayload2 {
	
	internal int Count;
	
	public CountRecord() {
	}

	public CountRecord(int id, byte[] payload, int count) : 
			base(id, payload) {
		this.Count = count;
	}

	public int GetCount() {
		return this.Count;
	}
}
#pragma warning restore 108, 114
