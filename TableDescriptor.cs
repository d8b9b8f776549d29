/*
 * Holds a result code, a description and an array of NamedItem entries, which are exposed as table
 * content, and copies them to and from binary streams. Save writes the entry count, or -1 for a
 * null array. For each entry it writes a presence byte, the id and an optional name. It then
 * writes the mode as an int32 and an optional description. Load builds an empty instance, and Read
 * consumes the same fields in the same order.
 */
using System;
using System.IO;

internal sealed class TableDescriptor : ItemBase
{
    internal NamedItem[] Entries;

	public TableDescriptor() { }
	public TableDescriptor(ResultCode mode, String description, NamedItem[] entries) : base(mode, description)
	{
		Entries = entries;
	}

    #region DDG Interface

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Table; }
    }

    public override object Content
    {
        get { return Entries; }
    }

    public override NodeBase[] Children
    {
        // Table results carry no child nodes, so callers get null, not an empty array.
        get { return null; }
    }
    #endregion

    #region New Code

    public NamedItem[] GetEntries()
    {
        return Entries;
    }

    public void Save(System.IO.BinaryWriter writer)
    {
        //write all the items
        if (Entries == null)
            writer.Write((Int32)(-1));
        else
        {
            writer.Write((Int32)(Entries.Length));
            // For example, entries {id 5 with name "x", null} are written as 2, then 1, 5, 1, "x",
            // then a single 0 byte.
            for (int i = 0; i < Entries.Length; i++)
            {
                if (Entries[i] == null)
                    writer.Write((byte)0);
                else
                {
                    writer.Write((byte)1);

                    //vaule of the item
                    writer.Write((Int32)Entries[i].id);

                    if (Entries[i].Name == null)
                        writer.Write((byte)0);
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write((string)Entries[i].Name);
                    }
                }
            }
        }

        //write the op code
        writer.Write((Int32)(Mode2));

        if (Description == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write((string)Description);
        }
    }

    public static TableDescriptor Load(System.IO.BinaryReader reader)
    {
        TableDescriptor item = new TableDescriptor();
        item.Read(reader);
        return item;
    }

    private void Read(System.IO.BinaryReader reader)
    {
        int count;

        count = reader.ReadInt32();
        // A negative count restores null, and zero gives an empty array, matching Save's -1 versus
        // 0.
        if (count < 0)
            Entries = null;
        else
        {
            Entries = new NamedItem[count];
            for (int i = 0; i < count; i++)
            {
                if (reader.ReadByte() == 0)
                    Entries[i] = null;
                else
                {
                    Entries[i] = new NamedItem();

                    Entries[i].id = reader.ReadInt32();

                    if (reader.ReadByte() == 0)
                        Entries[i].name = null;
                    else
                        Entries[i].name = reader.ReadString();
                }
            }
        }

        // The mode is read only after all entries, mirroring Save, so reordering either side
        // shifts every later field.
        Mode2 = (ResultCode)(reader.ReadInt32());

        if (reader.ReadByte() == 0)
            Description = null;
        else
            Description = reader.ReadString();
    }
    #endregion
}
