/*
 * Holds a leaf record with a result code and optional text, reporting single cardinality and no
 * content or children, and stores it in binary form. SaveTo writes the code as an int, a presence
 * byte, then the text; Load reads the fields back in that same order.
 */
using System;

internal sealed class ValueRecord : ItemBase {
    public ValueRecord() {
    }
    public ValueRecord(ResultCode code, string description) : base(code, description) {
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }

    [System.Runtime.CompilerServices.SpecialName]
    public override object Content { get {
        return null;
    } }

    [System.Runtime.CompilerServices.SpecialName]
    public override NodeBase[] Children { get {
        return null;
    } }

    public void SaveTo(System.IO.BinaryWriter writer) {
        writer.Write((int)Mode2);
        // A flag byte precedes the text so a null description round-trips as null rather than as
        // an empty string.
        if (Description == null) {
            writer.Write((byte)0);
        }
        else {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static ValueRecord Load(System.IO.BinaryReader reader) {
        ValueRecord record = new ValueRecord();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(System.IO.BinaryReader reader) {
        Mode2 = (ResultCode)reader.ReadInt32();
        // Any nonzero flag reads the text, which covers the 1 written by SaveTo.
        if (reader.ReadByte() == 0) {
            Description = null;
        }
        else {
            Description = reader.ReadString();
        }
    }
}
