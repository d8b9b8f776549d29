/*
 * Holds an EmptyItem source and an optional label together with ItemBase's mode and description,
 * and serializes them. Only whether Source is set is written, as one byte. A flagged Label
 * follows, then Mode2 as an int and a flagged Description. ReadFrom reads the fields back in that
 * order.
 */
using System.IO;

internal sealed class SourceNode : ItemBase {
    internal EmptyItem Source;
    internal string Label;

    public SourceNode() {
    }

    /// <summary>
    /// This constructor leaves Label null, which writes as a single 0 byte.
    /// </summary>
    public SourceNode(ResultCode mode, string description, EmptyItem source) : base(mode, description) {
        Source = source;
    }

    public SourceNode(ResultCode mode, string description, EmptyItem source, string label) : base(mode, description) {
        Source = source;
        Label = label;
    }

    public string GetLabel() {
        return Label;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return Source; }
    }

    public EmptyItem GetSource() {
        return Source;
    }

    public void Serialize(BinaryWriter writer) {
        // Source contributes only a presence byte. Reading creates a new EmptyItem from its
        // parameterless constructor rather than restoring the written one.
        writer.Write(Source == null ? (byte)0 : (byte)1);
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

    public static SourceNode Deserialize(BinaryReader reader) {
        SourceNode node = new SourceNode();
        node.ReadFrom(reader);
        return node;
    }

    private void ReadFrom(BinaryReader reader) {
        // Any nonzero byte creates a new EmptyItem; 0 leaves Source null.
        Source = reader.ReadByte() == 0 ? null : new EmptyItem();
        Label = reader.ReadByte() == 0 ? null : reader.ReadString();
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
