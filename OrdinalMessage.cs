/*
 * Serializes an Int32 ordinal followed by the inherited revision and payload; ReadFrom creates an
 * empty instance and ReadContent refills the three fields in the order WriteTo wrote them.
 */
using System.IO;

internal sealed class OrdinalMessage : BinaryPayload2
{
    internal int Ordinal;

    public OrdinalMessage()
    {
    }

    public OrdinalMessage(int sessionId, byte[] payload, int ordinal)
        : base(sessionId, payload)
    {
        Ordinal = ordinal;
    }

    public int GetOrdinal()
    {
        return Ordinal;
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Ordinal);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static OrdinalMessage ReadFrom(BinaryReader reader)
    {
        OrdinalMessage message = new OrdinalMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // Ordinal comes first on the wire, so it has to be read before revision.
        Ordinal = reader.ReadInt32();
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
