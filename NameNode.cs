/*
 * Holds a single string Text together with ItemBase's mode and description, and reports a
 * single-item view. It serializes as a flagged Text, then Mode2 as an int, then a flagged
 * Description. ReadFrom reads in that order, and each flag byte is 0 for null or 1 before a
 * length-prefixed string.
 */
using System.IO;

internal sealed class NameNode : ItemBase {
    internal string Text;

    public NameNode() {
    }

    public NameNode(ResultCode mode, string description, string text) : base(mode, description) {
        Text = text;
    }

    public string GetText() {
        return Text;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return Text; }
    }

    /// <summary>
    /// Returns null rather than an empty array, so callers reading Children must handle null.
    /// </summary>
    public override NodeBase[] Children {
        get { return null; }
    }

    public void Serialize(BinaryWriter writer) {
        if (Text == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(Text);
        }
        writer.Write((int)Mode2);
        if (Description == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static NameNode Deserialize(BinaryReader reader) {
        NameNode node = new NameNode();
        node.ReadFrom(reader);
        return node;
    }

    private void ReadFrom(BinaryReader reader) {
        Text = reader.ReadByte() == 0 ? null : reader.ReadString();
        // The int is cast to ResultCode without a range check.
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
