/*
 * Pairs an enabled flag and an integer limit with the base class's revision and payload bytes, and
 * writes or reads them as one binary block. Serialize writes the flag as one byte, then the limit,
 * the revision and a length-prefixed payload with -1 for null. Deserialize goes through ReadFrom,
 * which reads the same order back.
 */
using System.IO;

/// <summary>
/// Запись с двоичными данными, флагом и лимитом
/// </summary>
internal sealed class FlaggedRecord3 : BinaryPayload2
{
    internal bool IsEnabled;
    internal int Limit;

    public FlaggedRecord3()
    {
    }

    public FlaggedRecord3(int id, byte[] data, bool isEnabled, int limit) : base(id, data)
    {
        IsEnabled = isEnabled;
        Limit = limit;
    }

    public bool GetEnabled()
    {
        return IsEnabled;
    }

    public int GetLimit()
    {
        return Limit;
    }

    // Запись в поток
    public void Serialize(BinaryWriter writer)
    {
        // Both values are non-nullable, so they are written without presence flags.
        writer.Write(IsEnabled);
        writer.Write(Limit);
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
    public static FlaggedRecord3 Deserialize(BinaryReader reader)
    {
        FlaggedRecord3 record = new FlaggedRecord3();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        IsEnabled = reader.ReadBoolean();
        Limit = reader.ReadInt32();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // A negative length gives a null payload, and zero gives an empty array.
        if (length < 0)
        {
            payload = null;
            return;
        }
        payload = reader.ReadBytes(length);
    }
}
