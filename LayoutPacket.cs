/*
 * Serializes a packet with a CatalogKind, two ItemChange arrays named Headers and Footers, and the
 * inherited revision and payload. The layout is Kind as an int, then Headers, Footers, revision, a
 * payload length (-1 for null) and the bytes. ReadFrom consumes the same sequence. WriteChanges
 * and ReadChanges share one array format, so both lists are encoded the same way and must be kept
 * in step.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class LayoutPacket : BinaryPayload2 {
    internal CatalogKind Kind;
    internal ItemChange[] Headers;
    internal ItemChange[] Footers;

    public LayoutPacket() {
    }

    public LayoutPacket(int payloadId, byte[] payload, CatalogKind kind, ItemChange[] headers, ItemChange[] footers) : base(payloadId, payload) {
        Kind = kind;
        Headers = headers;
        Footers = footers;
    }

    public ItemChange[] GetHeaders() {
        return Headers;
    }

    public ItemChange[] GetFooters() {
        return Footers;
    }

    public CatalogKind GetKind() {
        return Kind;
    }

    public void Serialize(BinaryWriter writer) {
        // Kind travels as its underlying int, and ReadFrom casts it back without checking that it
        // is a defined member.
        writer.Write((int)Kind);
        WriteChanges(writer, Headers);
        WriteChanges(writer, Footers);
        writer.Write(revision);
        if (payload == null) {
            // -1 marks a null payload, so an empty array round-trips as empty.
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static LayoutPacket Deserialize(BinaryReader reader) {
        LayoutPacket packet = new LayoutPacket();
        packet.ReadFrom(reader);
        return packet;
    }

    private void ReadFrom(BinaryReader reader) {
        Kind = (CatalogKind)reader.ReadInt32();
        Headers = ReadChanges(reader);
        Footers = ReadChanges(reader);
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0) {
            payload = null;
            return;
        }
        payload = ReadPayload(reader, length);
    }

    /// <summary>
    /// Copies length bytes in chunks of at most 81920. If the stream ends first, Read returns 0 and
    /// a shorter array is returned.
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

    /// <summary>
    /// Writes the count (-1 for a null array), then for each element either a 0 byte for null, or 1
    /// followed by the int id and a flagged code string. For example, [null, {id 7, code null}]
    /// becomes int 2, byte 0, byte 1, int 7, byte 0, which is eleven bytes in all.
    /// </summary>
    private static void WriteChanges(BinaryWriter writer, ItemChange[] changes) {
        if (changes == null) {
            writer.Write(-1);
            return;
        }
        writer.Write(changes.Length);
        for (int i = 0; i < changes.Length; i++) {
            if (changes[i] == null) {
                writer.Write((byte)0);
                continue;
            }
            writer.Write((byte)1);
            writer.Write(changes[i].id);
            if (changes[i].code == null) {
                writer.Write((byte)0);
            } else {
                writer.Write((byte)1);
                writer.Write(changes[i].code);
            }
        }
    }

    /// <summary>
    /// Mirrors WriteChanges. A negative count yields null and zero yields an empty array. Null
    /// slots stay null, so element positions match the written array.
    /// </summary>
    private static ItemChange[] ReadChanges(BinaryReader reader) {
        int count = reader.ReadInt32();
        if (count < 0) {
            return null;
        }
        List<ItemChange> changes = new List<ItemChange>();
        for (int i = 0; i < count; i++) {
            if (reader.ReadByte() == 0) {
                changes.Add(null);
                continue;
            }
            ItemChange change = new ItemChange();
            change.id = reader.ReadInt32();
            change.code = reader.ReadByte() == 0 ? null : reader.ReadString();
            changes.Add(change);
        }
        return changes.ToArray();
    }
}
