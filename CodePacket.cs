/*
 * Serializes a packet that puts an int Code ahead of the inherited revision and payload fields.
 * Serialize writes Code, then revision, then a payload length (-1 for null) and the bytes.
 * Deserialize creates an empty packet, and ReadFrom reads the fields back in the same order. Any
 * new field must go into both methods at the same position.
 */
using System;
using System.IO;

internal sealed class CodePacket : BinaryPayload2 {
    internal int Code;

    public CodePacket() {
    }

    public CodePacket(int payloadId, byte[] payload, int code) : base(payloadId, payload) {
        Code = code;
    }

    public int GetCode() {
        return Code;
    }

    public void Serialize(BinaryWriter writer) {
        // Code comes first on the wire, so ReadFrom must read it before revision.
        writer.Write(Code);
        writer.Write(revision);
        if (payload == null) {
            // -1 keeps a null payload distinct from an empty one, which is written as length 0.
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static CodePacket Deserialize(BinaryReader reader) {
        CodePacket packet = new CodePacket();
        packet.ReadFrom(reader);
        return packet;
    }

    private void ReadFrom(BinaryReader reader) {
        Code = reader.ReadInt32();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0) {
            payload = null;
            return;
        }
        payload = ReadPayload(reader, length);
    }

    /// <summary>
    /// Reads in chunks of up to 81920 bytes until length bytes arrive. It stops early, returning a
    /// shorter array, if Read returns 0.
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
