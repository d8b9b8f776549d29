/*
 * Serializes a packet that adds an int Number, an optional Text and an optional Limit ahead of the
 * inherited revision and payload. Serialize writes Number, a flag and the string for Text, a flag
 * and the int for Limit, then revision, a payload length (-1 for null) and the bytes. ReadFrom
 * reads them back in the same order, so the two methods must change together.
 */
using System;
using System.IO;

internal sealed class ModelPacket : BinaryPayload2 {
    internal int Number;
    internal string Text;
    internal int? Limit;

    public ModelPacket() {
    }

    public ModelPacket(int payloadId, byte[] payload, int number, string text, int? limit) : base(payloadId, payload) {
        Number = number;
        Text = text;
        Limit = limit;
    }

    public int GetNumber() {
        return Number;
    }

    public string GetText() {
        return Text;
    }

    public int? GetLimit() {
        return Limit;
    }

    public void Serialize(BinaryWriter writer) {
        writer.Write(Number);
        // Text null writes only a 0 byte. Otherwise the method writes 1 and then the
        // length-prefixed string.
        if (Text == null) {
            writer.Write((byte)0);
        } else {
            writer.Write((byte)1);
            writer.Write(Text);
        }
        // A null Limit costs one 0 byte, while a Limit of 10 writes 1 and then int 10, five bytes
        // in all.
        if (Limit.HasValue) {
            writer.Write((byte)1);
            writer.Write(Limit.Value);
        } else {
            writer.Write((byte)0);
        }
        writer.Write(revision);
        if (payload == null) {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static ModelPacket Deserialize(BinaryReader reader) {
        ModelPacket packet = new ModelPacket();
        packet.ReadFrom(reader);
        return packet;
    }

    private void ReadFrom(BinaryReader reader) {
        Number = reader.ReadInt32();
        Text = reader.ReadByte() == 0 ? null : reader.ReadString();
        // Any nonzero flag byte means a Limit int follows.
        if (reader.ReadByte() != 0) {
            Limit = reader.ReadInt32();
        } else {
            Limit = null;
        }
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // A negative length restores a null payload.
        if (length < 0) {
            payload = null;
            return;
        }
        payload = ReadPayload(reader, length);
    }

    /// <summary>
    /// Copies length bytes in chunks of at most 81920, and returns a shorter array if the stream
    /// ends first.
    /// </summary>
    private static byte[] ReadPayload(BinaryReader reader, int length) {
        using (MemoryStream buffer = new MemoryStream()) {
            byte[] chunk = new byte[Math.Min(length, 81920)];
            int remaining = length;
            while (remaining > 0) {
                int read = reader.Read(chunk, 0, Math.Min(remaining, chunk.Length));
                if (read == 0) {
                    break;
                }
                buffer.Write(chunk, 0, read);
                remaining -= read;
            }
            return buffer.ToArray();
        }
    }
}
