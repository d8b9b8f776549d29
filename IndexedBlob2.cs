/*
 * Stores an index next to a revision and an optional byte payload. It writes and reads them in the
 * order index, revision, 32-bit length, then the bytes.
 */
using System.IO;

internal sealed class IndexedBlob2 : BinaryPayload2 {

    internal int index;
    public IndexedBlob2() {
    }

    /// <summary>
    /// The count argument becomes the stored index.
    /// </summary>
    public IndexedBlob2(int error, byte[] data, int count) : base(error, data)
    {
        index = count;
    }

    public int GetIndex() {
        return index;
    }

    public void WriteIndexedBlob(BinaryWriter w) {
        w.Write(index);
        w.Write(revision);
        // A null payload is written as length -1 and comes back as null; any negative length read
        // is treated the same way.
        if (payload == null) {
            w.Write(-1);
            return;
        }
        w.Write(payload.Length);
        w.Write(payload, 0, payload.Length);
    }

    public static IndexedBlob2 ReadIndexedBlob(BinaryReader r) {
        IndexedBlob2 ret = new IndexedBlob2();
        ret.Deserialize2(r);
        return ret;
    }

    private void Deserialize2(BinaryReader r) {
        index = r.ReadInt32();
        revision = r.ReadInt32();
        int dataLen = r.ReadInt32();
        if (dataLen < 0) {
            payload = null;
            return;
        }
        payload = new byte[dataLen];
        payload = r.ReadBytes(dataLen);
    }
}
