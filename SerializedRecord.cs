/*
 * Adds six record fields on top of BinaryPayload2's payload and revision: an id, a name, an
 * optional parent id, a label, an active flag and a note. It writes all of them to a stream and
 * back. Write and ReadFields follow the same order: the record fields, the revision, then the
 * payload as a length followed by raw bytes.
 */
using System.IO;

internal sealed class SerializedRecord : BinaryPayload2 {
    internal int id;
    internal string name;
    internal int? parentId;
    internal string label;
    internal bool isActive;
    internal string note;

    public SerializedRecord() {
    }

    /// <summary>
    /// payloadType goes only to the base constructor; Write stores the base's revision and payload
    /// but not payloadType.
    /// </summary>
    public SerializedRecord(int payloadType, byte[] payload, int id, string name, int? parentId, string label, bool isActive, string note) : base(payloadType, payload) {
        this.id = id;
        this.name = name;
        this.parentId = parentId;
        this.label = label;
        this.isActive = isActive;
        this.note = note;
    }

    public int GetId() {
        return id;
    }

    public string GetName() {
        return name;
    }

    public int? GetParentId() {
        return parentId;
    }

    public string GetLabel() {
        return label;
    }

    public bool GetIsActive() {
        return isActive;
    }

    public string GetNote() {
        return note;
    }

    public void Write(BinaryWriter writer) {
        writer.Write(id);
        WriteOptionalString(writer, name);
        WriteNullableInt(writer, parentId);
        WriteOptionalString(writer, label);
        writer.Write(isActive);
        WriteOptionalString(writer, note);
        writer.Write(revision);
        // A null payload is marked with length -1 and nothing follows, while an empty array writes
        // 0 and reads back as an empty array.
        if (payload == null) {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        // The raw bytes carry no prefix of their own; the length written just before tells the
        // reader how many to take.
        writer.Write(payload, 0, payload.Length);
    }

    public static SerializedRecord Read(BinaryReader reader) {
        SerializedRecord record = new SerializedRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader) {
        id = reader.ReadInt32();
        name = ReadOptionalString(reader);
        parentId = ReadNullableInt(reader);
        label = ReadOptionalString(reader);
        isActive = reader.ReadBoolean();
        note = ReadOptionalString(reader);
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length restores a null payload.
        if (length < 0) {
            payload = null;
            return;
        }
        // ReadBytes returns fewer bytes than asked for when the stream ends early, so a truncated
        // stream gives a shorter payload rather than an exception.
        payload = reader.ReadBytes(length);
    }

    private static void WriteOptionalString(BinaryWriter writer, string value) {
        if (value == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(value);
        }
    }

    /// <summary>
    /// Any non-zero flag byte counts as a present string.
    /// </summary>
    private static string ReadOptionalString(BinaryReader reader) {
        return reader.ReadByte() == 0 ? null : reader.ReadString();
    }

    private static void WriteNullableInt(BinaryWriter writer, int? value) {
        if (value.HasValue) {
            writer.Write((byte)1);
            writer.Write(value.Value);
        } else {
            writer.Write((byte)0);
        }
    }

    /// <summary>
    /// Reads the flag first, and the four-byte int only when the flag is non-zero.
    /// </summary>
    private static int? ReadNullableInt(BinaryReader reader) {
        return reader.ReadByte() != 0 ? reader.ReadInt32() : (int?)null;
    }
}
