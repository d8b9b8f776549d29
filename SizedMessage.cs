/*
 * Serializes a width and height as two Int32 values ahead of the inherited revision and payload;
 * ReadFrom builds an empty instance and ReadContent restores the fields in write order.
 */
using System.IO;

internal sealed class SizedMessage : BinaryPayload2
{
    internal int Width;
    internal int Height;

    public SizedMessage()
    {
    }

    public SizedMessage(int sessionId, byte[] payload, int width, int height)
        : base(sessionId, payload)
    {
        Width = width;
        Height = height;
    }

    public int GetWidth()
    {
        return Width;
    }

    public int GetHeight()
    {
        return Height;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // The layout is Width, Height, revision, then payload, and ReadContent reads them in that
        // order.
        writer.Write(Width);
        writer.Write(Height);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static SizedMessage ReadFrom(BinaryReader reader)
    {
        SizedMessage message = new SizedMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        Width = reader.ReadInt32();
        Height = reader.ReadInt32();
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
