/// <summary>
/// Stores a BinaryPayload2 revision and byte payload in a binary stream: WriteTo emits the int32
/// revision, an int32 length and the raw bytes, and Load builds an empty instance that ReadFrom
/// fills in that same order.
/// </summary>
[global::System.Serializable()]
internal sealed class ChunkBlob : BinaryPayload2
{
    public ChunkBlob()
        : base()
    {

    }

    public ChunkBlob(int objectAction, byte[] xmlObject)
        : base(objectAction, xmlObject)
    {

    }

    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        bw.Write(revision);
        if (payload == null)
        {
            // A length of -1 marks a null payload, so ReadFrom can tell it apart from an empty
            // array, which is written as 0.
            bw.Write((int)(-1));
        }
        else
        {
            bw.Write((int)(payload.Length));
            bw.Write(payload, 0, (int)(payload.Length));
        }
    }

    public static ChunkBlob Load(global::System.IO.BinaryReader br)
    {
        ChunkBlob __obj = new ChunkBlob();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        revision = br.ReadInt32();
        int __count = br.ReadInt32();
        if (__count < 0)
        {
            payload = null;
        }
        else
        {
            payload = new byte[__count];
            payload = (byte[])(br.ReadBytes(__count));
        }

    }
}
