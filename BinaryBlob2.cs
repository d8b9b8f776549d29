/*
 * Writes and reads a revision number and an optional byte payload in one fixed binary layout: a
 * 32-bit revision, a 32-bit length, then the bytes.
 */
using System.IO;

internal sealed class BinaryBlob2 : BinaryPayload2 {

    public BinaryBlob2() : base()
    {
    }

    public BinaryBlob2(int error, byte[] data) : base(error, data)
    {
    }

    public void WriteBlob(BinaryWriter w) {
        w.Write(this.revision);
        // A null payload is written as length -1 so reading restores null rather than an empty
        // array; any negative length read back gives null.
        if (this.payload == null) {
            w.Write(-1);
            return;
        }
        w.Write(payload.Length);
        w.Write(payload, 0, payload.Length);
    }

    public static BinaryBlob2 ReadBlob(BinaryReader r) {
        BinaryBlob2 ret = new BinaryBlob2();
        ret.Deserialize2(r);
        return ret;
    }

    private void Deserialize2(BinaryReader r) {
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
