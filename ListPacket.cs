/*
 * Serializes a packet holding its own Revision, an array of EntryRecord rows, and the inherited
 * revision and payload. Serialize writes Revision, then the entry count (-1 for null) with a
 * presence byte before each row, then the inherited revision, payload length and bytes. ReadFrom
 * reads the same order. WriteEntry and ReadEntry fix the field order of one row, using the
 * nullable and text helpers for optional values, so every change to a row must be made in both.
 */
using System;
using System.Collections.Generic;
using System.IO;

internal sealed class ListPacket : BinaryPayload2 {
    /// <summary>
    /// This field is separate from the inherited lowercase revision. Both are written, this one
    /// first, and GetRevision5 returns this one.
    /// </summary>
    internal int Revision;
    internal EntryRecord[] Entries;

    public ListPacket() {
    }

    public ListPacket(int payloadId, byte[] payload, int revision, EntryRecord[] entries) : base(payloadId, payload) {
        Revision = revision;
        Entries = entries;
    }

    public int GetRevision5() {
        return Revision;
    }

    public EntryRecord[] GetEntries() {
        return Entries;
    }

    public void Serialize(BinaryWriter writer) {
        writer.Write(Revision);
        if (Entries == null) {
            writer.Write(-1);
        } else {
            writer.Write(Entries.Length);
            for (int i = 0; i < Entries.Length; i++) {
                // A null row is kept as a single 0 byte so that indices survive, and ReadFrom
                // turns it back into a null element.
                if (Entries[i] == null) {
                    writer.Write((byte)0);
                } else {
                    writer.Write((byte)1);
                    WriteEntry(writer, Entries[i]);
                }
            }
        }
        writer.Write(revision);
        if (payload == null) {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static ListPacket Deserialize(BinaryReader reader) {
        ListPacket packet = new ListPacket();
        packet.ReadFrom(reader);
        return packet;
    }

    private void ReadFrom(BinaryReader reader) {
        Revision = reader.ReadInt32();
        int count = reader.ReadInt32();
        // A negative count restores null; a count of zero gives an empty array.
        if (count < 0) {
            Entries = null;
        } else {
            List<EntryRecord> entries = new List<EntryRecord>();
            for (int i = 0; i < count; i++) {
                entries.Add(reader.ReadByte() == 0 ? null : ReadEntry(reader));
            }
            Entries = entries.ToArray();
        }
        // The inherited revision and the payload come after all entries, so they can only be read
        // once every row has been consumed.
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0) {
            payload = null;
            return;
        }
        payload = ReadPayload(reader, length);
    }

    /// <summary>
    /// Copies length bytes in chunks of at most 81920, and returns fewer bytes if Read returns 0
    /// before length is reached.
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
    /// The row's field order is fixed: revision and itemIdValue as ints, an optional maxquantity,
    /// then quantity and price, which ReadEntry reads back as 16-byte decimals. Next come three
    /// optional strings, flagged as one byte, an optional reorderlevel, and finally itemId and
    /// connectionId. ReadEntry must follow exactly this order.
    /// </summary>
    private static void WriteEntry(BinaryWriter writer, EntryRecord entry) {
        writer.Write(entry.revision);
        writer.Write(entry.itemIdValue);
        WriteNullable(writer, entry.maxquantity);
        writer.Write(entry.quantity);
        writer.Write(entry.price);
        WriteText(writer, entry.comment);
        WriteText(writer, entry.reference);
        WriteText(writer, entry.details);
        writer.Write(entry.flagged);
        WriteNullable(writer, entry.reorderlevel);
        writer.Write(entry.itemId);
        writer.Write(entry.connectionId);
    }

    private static EntryRecord ReadEntry(BinaryReader reader) {
        EntryRecord entry = new EntryRecord();
        entry.revision = reader.ReadInt32();
        entry.itemIdValue = reader.ReadInt32();
        entry.maxquantity = ReadNullable(reader);
        entry.quantity = reader.ReadDecimal();
        entry.price = reader.ReadDecimal();
        entry.comment = ReadText(reader);
        entry.reference = ReadText(reader);
        entry.details = ReadText(reader);
        entry.flagged = reader.ReadBoolean();
        entry.reorderlevel = ReadNullable(reader);
        entry.itemId = reader.ReadInt32();
        entry.connectionId = reader.ReadInt32();
        return entry;
    }

    /// <summary>
    /// A present value takes five bytes: 1 and then the little-endian int, so 5 becomes 01 05 00 00
    /// 00. A null value is a single 0 byte.
    /// </summary>
    private static void WriteNullable(BinaryWriter writer, int? value) {
        if (value.HasValue) {
            writer.Write((byte)1);
            writer.Write(value.Value);
        } else {
            writer.Write((byte)0);
        }
    }

    /// <summary>
    /// Any nonzero flag counts as present.
    /// </summary>
    private static int? ReadNullable(BinaryReader reader) {
        if (reader.ReadByte() != 0) {
            return reader.ReadInt32();
        }
        return null;
    }

    /// <summary>
    /// Null becomes a 0 byte. Otherwise the method writes 1 and a length-prefixed string, so null
    /// and an empty string stay distinct.
    /// </summary>
    private static void WriteText(BinaryWriter writer, string text) {
        if (text == null) {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(text);
    }

    private static string ReadText(BinaryReader reader) {
        return reader.ReadByte() == 0 ? null : reader.ReadString();
    }
}
