/*
 * Pairs an optional ItemReference and note with a result code and description, and writes them to
 * a binary stream. Only whether Item is present is stored, not its contents, so Read recreates it
 * as a new, empty ItemReference when the marker is nonzero. Each string is preceded by a presence
 * byte.
 */
using System.IO;

internal sealed class ItemResponse : ItemBase
{
    internal ItemReference Item;
    internal string Note;

    public ItemResponse()
    {
    }

    public ItemResponse(ResultCode t, string d, ItemReference c)
    : base(t, d)
    {
        this.Item = c;
    }

    public ItemResponse(ResultCode t, string d, ItemReference c, string note)
    : base(t, d)
    {
        this.Item = c;
        this.Note = note;
    }

    public string GetNote()
    {
        return this.Note;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.Item; }
    }

    public ItemReference GetItem()
    {
        return this.Item;
    }

    public void Serialize(BinaryWriter w)
    {
        // This one byte records whether Item exists; none of its fields are written.
        w.Write(this.Item == null ? (byte)0 : (byte)1);
        if (this.Note == null)
        {
            w.Write((byte)0);
        }
        else
        {
            w.Write((byte)1);
            w.Write(this.Note);
        }
        w.Write((int)this.Mode2);
        if (this.Description == null)
        {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)1);
        w.Write(this.Description);
    }

    public static ItemResponse Deserialize(BinaryReader r)
    {
        ItemResponse response = new ItemResponse();
        response.Read(r);
        return response;
    }

    private void Read(BinaryReader r)
    {
        // Any nonzero byte yields a fresh default ItemReference, and no item data follows it in
        // the stream.
        this.Item = r.ReadByte() == 0 ? null : new ItemReference();
        this.Note = r.ReadByte() == 0 ? null : r.ReadString();
        this.Mode2 = (ResultCode)r.ReadInt32();
        this.Description = r.ReadByte() == 0 ? null : r.ReadString();
    }
}
