/*
 * Carries an optional key, an optional byte blob and a compressed flag ahead of the inherited
 * revision and payload. WriteTo emits them in that order, and ReadContent reads them back the same
 * way into a fresh instance from ReadFrom.
 */
using System.IO;

internal sealed class KeyedBlobMessage : BinaryPayload2
{
    internal string Key;
    internal byte[] Blob;
    internal bool Compressed;

    public KeyedBlobMessage()
    {
    }

    public KeyedBlobMessage(int sessionId, byte[] payload, string key, byte[] blob, bool compressed)
        : base(sessionId, payload)
    {
        Key = key;
        Blob = blob;
        Compressed = compressed;
    }

    public string GetKey()
    {
        return Key;
    }

    public byte[] GetBlob()
    {
        return Blob;
    }

    public bool GetCompressed()
    {
        return Compressed;
    }

    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, Key);
        // Blob and payload use the same length-prefixed encoding, where -1 stands for null.
        BinaryFieldIO.WriteBytes(writer, Blob);
        // The flag is stored as it is; nothing here compresses or expands the blob.
        writer.Write(Compressed);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static KeyedBlobMessage ReadFrom(BinaryReader reader)
    {
        KeyedBlobMessage message = new KeyedBlobMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        Key = BinaryFieldIO.ReadString(reader);
        Blob = BinaryFieldIO.ReadBytes(reader);
        Compressed = reader.ReadBoolean();
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
