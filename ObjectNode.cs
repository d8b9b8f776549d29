/*
 * Holds a DeleteSuccess3 target and an optional label together with ItemBase's mode and
 * description, and serializes them. Only whether Target is set is written, as one byte. A flagged
 * Label follows, then Mode2 as an int and a flagged Description. ReadFrom reads the same order.
 */
using System.IO;

internal sealed class ObjectNode : ItemBase {
    internal DeleteSuccess3 Target;
    internal string Label;

    public ObjectNode() {
    }

    public ObjectNode(ResultCode mode, string description, DeleteSuccess3 target) : base(mode, description) {
        Target = target;
    }

    /// <summary>
    /// The three-argument constructor leaves Label null, which serializes as a single 0 byte.
    /// </summary>
    public ObjectNode(ResultCode mode, string description, DeleteSuccess3 target, string label) : base(mode, description) {
        Target = target;
        Label = label;
    }

    public string GetLabel() {
        return Label;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return Target; }
    }

    public DeleteSuccess3 GetTarget() {
        return Target;
    }

    public void Serialize(BinaryWriter writer) {
        // No content of Target is written. Reading therefore yields a new DeleteSuccess3 from its
        // parameterless constructor, not the state the original held.
        writer.Write(Target == null ? (byte)0 : (byte)1);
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

    public static ObjectNode Deserialize(BinaryReader reader) {
        ObjectNode node = new ObjectNode();
        node.ReadFrom(reader);
        return node;
    }

    private void ReadFrom(BinaryReader reader) {
        // Any nonzero byte creates the new DeleteSuccess3; 0 leaves Target null.
        Target = reader.ReadByte() == 0 ? null : new DeleteSuccess3();
        Label = reader.ReadByte() == 0 ? null : reader.ReadString();
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
