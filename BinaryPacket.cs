/*
 * Writes and reads a packet made only of the inherited revision and payload fields, using
 * BinaryWriter and BinaryReader. Serialize emits revision, then a payload length and the raw
 * bytes. Deserialize builds an empty packet and lets ReadFrom consume the same fields in the same
 * order, so the two methods must change together.
 */
using System;
using System.IO;

internal sealed class BinaryPacket : BinaryPayload2 {
    public BinaryPacket() {
    }

    public BinaryPacket(int payloadId, byte[] payload) : base(payloadId, payload) {
    }

    public void Serialize(BinaryWriter writer) {
        writer.Write(revision);
        if (payload == null) {
            // -1 stands for a null payload, so an empty array, written with length 0, still comes
            // back as an empty array rather than null.
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static BinaryPacket Deserialize(BinaryReader reader) {
        BinaryPacket packet = new BinaryPacket();
        packet.ReadFrom(reader);
        return packet;
    }

    private void ReadFrom(BinaryReader reader) {
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length restores null, and ReadPayload is skipped.
        if (length < 0) {
            payload = null;
            return;
        }
        payload = ReadPayload(reader, length);
    }

    /// <summary>
    /// Copies length bytes in chunks of at most 81920. For 200000 bytes the chunk is 81920, so at
    /// least three reads are needed. A length of 0 gives an empty array. If the stream ends early,
    /// Read returns 0, the loop stops, and the array is shorter than length.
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
