/*
 * Serializes an Int32 version ahead of the inherited revision and payload; ReadFrom builds a blank
 * instance and ReadContent fills version, revision and payload in the order WriteTo wrote them.
 */
using System.IO;

internal sealed class VersionedMessage : BinaryPayload2
{
    internal int Version;

    public VersionedMessage()
    {
    }

    public VersionedMessage(int sessionId, byte[] payload, int version)
        : base(sessionId, payload)
    {
        Version = version;
    }

    public int GetVersion()
    {
        return Version;
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Version);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static VersionedMessage ReadFrom(BinaryReader reader)
    {
        VersionedMessage message = new VersionedMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // The version is separate from the inherited revision and is read first to match WriteTo.
        Version = reader.ReadInt32();
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
