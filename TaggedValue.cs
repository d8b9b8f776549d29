using System.IO;

internal sealed class TaggedValue : ItemBase
{
    public override ViewMode2 Cardinality => ViewMode2.Single;
    public override object Content => null;
    public override NodeBase[] Children => null;
    public TaggedValue() { }
    public TaggedValue(ResultCode mode, string description) : base(mode, description) { }

    /// <summary>
    /// Writes Mode2 as a four-byte int, then a flag byte, then Description only when the flag is 1;
    /// ReadInFromBR reads back in this same order.
    /// </summary>
    public void Serialize(BinaryWriter bw)
    {
        bw.Write((int)Mode2);
        // The flag lets a null Description round-trip, since BinaryWriter.Write(string) throws on
        // null.
        if (Description is null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            bw.Write(Description);
        }
    }
    public static TaggedValue Deserialize(BinaryReader br)
    {
        // Starts from the parameterless constructor, then fills both fields from the stream.
        TaggedValue fp = new TaggedValue();
        fp.ReadInFromBR(br);
        return fp;
    }
    private void ReadInFromBR(BinaryReader br)
    {
        Mode2 = (ResultCode)br.ReadInt32();
        // Any nonzero flag counts as present, so a string is read.
        if (br.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = br.ReadString();
        }
    }
}
