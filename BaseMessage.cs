/*
 * Writes and reads a message holding only the inherited revision and payload; ReadFrom fills a new
 * instance in the order WriteTo wrote it.
 */
using System.IO;

internal sealed class BaseMessage : BinaryPayload2
{
    public BaseMessage()
    {
    }

    public BaseMessage(int sessionId, byte[] payload)
        : base(sessionId, payload)
    {
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static BaseMessage ReadFrom(BinaryReader reader)
    {
        BaseMessage message = new BaseMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        // Must mirror WriteTo's order, or every later field shifts.
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
