/*
 * A single-valued item with no content whose only persisted state is the code and description held
 * by its base, written by Save and restored by Load.
 */
using System.IO;

internal sealed class ScalarNode : ItemBase
{
    public ScalarNode()
    {
    }

    public ScalarNode(ResultCode code, string description) : base(code, description)
    {
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return null; }
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static ScalarNode Load(BinaryReader reader)
    {
        ScalarNode node = new ScalarNode();
        node.ReadFields(reader);
        return node;
    }

    private void ReadFields(BinaryReader reader)
    {
        Mode2 = (ResultCode)reader.ReadInt32();
        // A 0 byte means Save found no description, so nothing more is read and the property is
        // set to null.
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
