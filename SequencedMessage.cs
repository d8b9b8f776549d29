/*
 * Serializes an Int32 sequence number followed by the inherited revision and length-prefixed
 * payload; ReadFrom returns a new instance whose ReadContent takes the fields back in the order
 * WriteTo wrote them.
 */
using System.IO;

internal sealed class SequencedMessage : BinaryPayload2
{
    internal int Sequence;

    public SequencedMessage()
    {
    }

    public SequencedMessage(int sessionId, byte[] payload, int sequence)
        : base(sessionId, payload)
    {
        Sequence = sequence;
    }

    public int GetSequence()
    {
        return Sequence;
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Sequence);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static SequencedMessage ReadFrom(BinaryReader reader)
    {
        SequencedMessage message = new SequencedMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // Sequence leads the layout, so swapping reads here would shift every later field.
        Sequence = reader.ReadInt32();
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
