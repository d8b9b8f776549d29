/*
 * Writes a BinaryPayload2 with an integer tag to a BinaryWriter and rebuilds it through Read. The
 * field order is tag, revision, payload length, then payload bytes, and a length of -1 marks a
 * null payload.
 */
using System.IO;

internal sealed class TaggedBlob : BinaryPayload2
{
    internal int Tag;

    public TaggedBlob()
    {
    }

    public TaggedBlob(int recid, byte[] oldData, int code) : base(recid, oldData)
    {
        Tag = code;
    }

    public int GetTag()
    {
        return Tag;
    }

    public void WriteTo(BinaryWriter bw)
    {
        bw.Write(Tag);
        bw.Write(revision);
        if (payload == null)
        {
            // -1 lets a null payload be told apart from an empty one, which is written with length
            // 0 and read back as an empty array.
            bw.Write(-1);
            return;
        }

        bw.Write(payload.Length);
        bw.Write(payload, 0, payload.Length);
    }

    public static TaggedBlob Read(BinaryReader br)
    {
        TaggedBlob code = new TaggedBlob();
        code.deserializeSelf(br);
        return code;
    }

    private void deserializeSelf(BinaryReader br)
    {
        Tag = br.ReadInt32();
        revision = br.ReadInt32();
        int length = br.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        // ReadBytes supplies the array that is kept; at end of stream it may hold fewer than
        // length bytes.
        payload = br.ReadBytes(length);
    }
}
