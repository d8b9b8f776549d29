/*
 * A single-valued item with no content and no children that stores only its base's code and
 * description, and saves them to a binary stream that Load reads back in the same order.
 */
using System.IO;

internal sealed class ScalarCell : ItemBase
{
    public ScalarCell()
    {
    }

    public ScalarCell(ResultCode code, string description) : base(code, description)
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

    public override NodeBase[] Children
    {
        get { return null; }
    }

    public void Save(BinaryWriter writer)
    {
        writer.Write((int)Mode2);
        // A flag byte of 0 or 1 comes before the text, so a null description can be told apart
        // from an empty one on load.
        if (Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static ScalarCell Load(BinaryReader reader)
    {
        ScalarCell cell = new ScalarCell();
        cell.ReadFields(reader);
        return cell;
    }

    private void ReadFields(BinaryReader reader)
    {
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
