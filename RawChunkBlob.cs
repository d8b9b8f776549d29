/// <summary>
/// Writes and reads the same layout as ChunkBlob: an int32 revision, then an int32 payload length
/// (-1 for null) followed by that many bytes; Load is the factory that creates an empty instance
/// and fills it through ReadFrom.
/// </summary>
[global::System.Serializable()]
internal sealed class RawChunkBlob : BinaryPayload2
{
    public RawChunkBlob()
        : base()
    {
    }

    public RawChunkBlob(int objectAction, byte[] xmlObject)
        : base(objectAction, xmlObject)
    {
    }

    public void WriteTo(global::System.IO.BinaryWriter bw)
    {
        bw.Write(revision);
        if (payload == null)
        {
            bw.Write((int)(-1));
        }
        else
        {
            bw.Write((int)(payload.Length));
            bw.Write(payload, 0, (int)(payload.Length));
        }
    }

    public static RawChunkBlob Load(global::System.IO.BinaryReader br)
    {
        RawChunkBlob __obj = new RawChunkBlob();
        __obj.ReadFrom(br);
        return __obj;
    }

    private void ReadFrom(global::System.IO.BinaryReader br)
    {
        revision = br.ReadInt32();
        int __count = br.ReadInt32();
        // Any negative count, not just -1, is read back as a null payload.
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
