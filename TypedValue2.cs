/// <summary>
/// A single-cardinality item with no content or children that saves its mode and optional
/// description in binary form. Deserialize builds an empty instance and reads the fields back in
/// the same order that Serialize writes them.
/// </summary>
internal sealed class TypedValue2 : ItemBase {
    public TypedValue2() { }
    public TypedValue2(ResultCode mode, string description) : base(mode, description) { }
    public override ViewMode2 Cardinality { get { return ViewMode2.Single; } }
    public override object Content { get { return null; } }
    public override NodeBase[] Children { get { return null; } }
    public void Serialize(System.IO.BinaryWriter writer) {
        writer.Write((int)Mode2);
        // A flag byte comes before the description so that null round-trips, since BinaryWriter
        // rejects null strings.
        if (Description == null) { writer.Write((byte)0); return; }
        writer.Write((byte)1); writer.Write(Description);
    }
    public static TypedValue2 Deserialize(System.IO.BinaryReader reader) { TypedValue2 value = new TypedValue2(); value.ReadFrom(reader); return value; }
    private void ReadFrom(System.IO.BinaryReader reader) {
        Mode2 = (ResultCode)reader.ReadInt32();
        // Any nonzero flag means a description follows.
        if (reader.ReadByte() == 0) { Description = null; return; }
        Description = reader.ReadString();
    }
}
