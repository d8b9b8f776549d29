/*
 * Holds an EmptyRequest reference and an optional label together with ItemBase's mode and
 * description, and serializes them. Only whether Reference is set is written, as one byte. A
 * flagged Label follows, then Mode2 as an int and a flagged Description. ReadFrom reads the fields
 * back in that order.
 */
using System.IO;

internal sealed class ReferenceNode : ItemBase {
    internal EmptyRequest Reference;
    internal string Label;

    public ReferenceNode() {
    }

    /// <summary>
    /// This constructor leaves Label null, which writes as a single 0 byte.
    /// </summary>
    public ReferenceNode(ResultCode mode, string description, EmptyRequest reference) : base(mode, description) {
        Reference = reference;
    }

    public ReferenceNode(ResultCode mode, string description, EmptyRequest reference, string label) : base(mode, description) {
        Reference = reference;
        Label = label;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return Reference; }
    }

    public EmptyRequest GetReference() {
        return Reference;
    }

    public string GetLabel() {
        return Label;
    }

    public void Serialize(BinaryWriter writer) {
        // Reference contributes only a presence byte. Deserializing creates a new EmptyRequest
        // from its parameterless constructor, not a copy of the written one.
        writer.Write(Reference == null ? (byte)0 : (byte)1);
        if (Label == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(Label);
        }
        writer.Write((int)Mode2);
        if (Description == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static ReferenceNode Deserialize(BinaryReader reader) {
        ReferenceNode node = new ReferenceNode();
        node.ReadFrom(reader);
        return node;
    }

    private void ReadFrom(BinaryReader reader) {
        // Any nonzero byte creates a new EmptyRequest; 0 leaves Reference null.
        Reference = reader.ReadByte() == 0 ? null : new EmptyRequest();
        Label = reader.ReadByte() == 0 ? null : reader.ReadString();
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
