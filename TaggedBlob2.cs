/*
 * Adds an integer tag to a BinaryPayload2 and writes it as tag, revision, payload length and
 * payload bytes. Deserialize reads the same layout back into a new instance. Example: tag 5,
 * revision 2 and a 3-byte payload take 4 + 4 + 4 + 3 = 15 bytes.
 */
using System.IO;

internal sealed class TaggedBlob2 : BinaryPayload2
{
    internal int Tag;

    public TaggedBlob2()
        : base()
    { }

    public TaggedBlob2(int budgetId, byte[] heading, int budgetHeadingId)
        : base(budgetId, heading)
    {
        this.Tag = budgetHeadingId;
    }

    #region Public Property
    public int GetTag()
    {
        return this.Tag;
    }
    #endregion

    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.Tag);
        writer.Write(this.revision);
        // A null payload is written as length -1 with no bytes, so Read can tell it apart from an
        // empty array, which has length 0.
        if (this.payload == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }

    public static TaggedBlob2 Deserialize(BinaryReader reader)
    {
        TaggedBlob2 heading = new TaggedBlob2();

        heading.Read(reader);

        return heading;
    }

    private void Read(BinaryReader reader)
    {
        this.Tag = reader.ReadInt32();
        this.revision = reader.ReadInt32();
        int size = reader.ReadInt32();
        // Any negative length reads back as null, not only -1.
        if (size < 0)
        {
            this.payload = null;
        }
        else
        {
            this.payload = new byte[size];

            // ReadBytes returns fewer bytes than requested if the stream ends early, so a
            // truncated stream yields a short payload instead of an error.
            this.payload = reader.ReadBytes(size);
        }
    }
}
