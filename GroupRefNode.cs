/*
 * Holds an IdRequest together with ItemBase's mode and description, and serializes it as a
 * presence byte plus the request's int Value. Mode2 follows as an int, then an optional
 * Description. ReadFrom reads exactly this order, so a null Group is restored as null, and any
 * other Group comes back as a new IdRequest carrying only Value.
 */
using System.IO;

internal sealed class GroupRefNode : ItemBase {
    internal IdRequest Group;

    public GroupRefNode() {
    }

    public GroupRefNode(ResultCode mode, string description, IdRequest group) : base(mode, description) {
        Group = group;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return Group; }
    }

    public IdRequest GetGroup() {
        return Group;
    }

    public void Serialize(BinaryWriter writer) {
        if (Group == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(Group.Value);
        }
        writer.Write((int)Mode2);
        // Description is the last field, so a null one writes a 0 byte and returns. Otherwise the
        // method writes 1 followed by the string.
        if (Description == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static GroupRefNode Deserialize(BinaryReader reader) {
        GroupRefNode node = new GroupRefNode();
        node.ReadFrom(reader);
        return node;
    }

    private void ReadFrom(BinaryReader reader) {
        if (reader.ReadByte() == 0) {
            Group = null;
        } else {
            Group = new IdRequest();
            Group.Value = reader.ReadInt32();
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        Description = reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
