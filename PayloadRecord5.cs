/*
 * Carries only the base class's revision and payload bytes and moves them through a binary stream.
 * SerializePayload writes the revision, then the payload length (-1 for null) and the bytes, and
 * DeserializePayload reads that layout back through ReadFrom.
 */
using System.IO;

/// <summary>
/// Запись с двоичными данными
/// </summary>
internal sealed class PayloadRecord5 : BinaryPayload2
{
    public PayloadRecord5()
    {
    }

    public PayloadRecord5(int id, byte[] data) : base(id, data)
    {
    }

    // Запись в поток
    public void SerializePayload(BinaryWriter writer)
    {
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    // Чтение из потока
    public static PayloadRecord5 DeserializePayload(BinaryReader reader)
    {
        PayloadRecord5 record = new PayloadRecord5();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // A negative length restores null, so null and empty payloads survive a round trip
        // separately.
        if (length < 0)
        {
            payload = null;
            return;
        }
        payload = reader.ReadBytes(length);
    }
}
