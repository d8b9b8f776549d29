/*
 * Serializes an optional priority before the inherited revision and payload, using a presence byte
 * so a missing priority reads back as null rather than zero.
 */
using System.IO;

internal sealed class PriorityMessage : BinaryPayload2
{
    /// <summary>
    /// Stays null unless a priority is given to the constructor or read from a stream.
    /// </summary>
    private int? priority = null;

    public PriorityMessage()
    {
    }

    public PriorityMessage(int sessionId, byte[] payload, int? priority)
        : base(sessionId, payload)
    {
        this.priority = priority;
    }

    public int? GetPriority()
    {
        return priority;
    }

    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteNullableInt(writer, priority);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static PriorityMessage ReadFrom(BinaryReader reader)
    {
        PriorityMessage message = new PriorityMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // Read first, matching WriteTo.
        priority = BinaryFieldIO.ReadNullableInt(reader);
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
