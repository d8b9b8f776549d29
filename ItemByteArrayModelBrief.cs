/*
 * Binary records that extend BinaryPayload2 with their own extra fields and can be written to a
 * BinaryWriter and read back from a BinaryReader. Each WriteTo writes the extra fields first, then
 * revision, then the payload length and bytes, with length -1 standing for a null payload. The
 * matching ReadBody reads the same fields in the same order, so the two must always change
 * together. ReadFrom creates an empty record with the parameterless constructor and fills it from
 * the stream.
 */
using System.IO;

/// <summary>
/// Запись с суммой и двоичным телом
/// </summary>
internal sealed class AmountRecord3 : BinaryPayload2
{
    internal int Amount;

    public AmountRecord3()
    {
    }

    public AmountRecord3(int id, byte[] body, int amount) : base(id, body)
    {
        Amount = amount;
    }

    public int GetAmount()
    {
        return Amount;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // Layout is Amount, revision, length, then the bytes; BinaryWriter writes each int as 4
        // little-endian bytes. For example, Amount 5, revision 2 and payload {9, 8} take 4 + 4 + 4
        // + 2 = 14 bytes.
        writer.Write(Amount);
        writer.Write(revision);
        if (payload == null)
        {
            // -1 marks a null payload; an empty array writes length 0 and reads back as an empty
            // array, not as null.
            writer.Write(-1);
            return;
        }

        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static AmountRecord3 ReadFrom(BinaryReader reader)
    {
        AmountRecord3 record = new AmountRecord3();
        record.ReadBody(reader);
        return record;
    }

    private void ReadBody(BinaryReader reader)
    {
        Amount = reader.ReadInt32();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length is read back as a null payload.
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        payload = reader.ReadBytes(length);
    }
}

internal sealed class FlaggedAmountRecord : BinaryPayload2
{
    internal bool Enabled;
    /// <summary>
    /// Low and High default to -1 for records built with the parameterless constructor; ReadBody
    /// overwrites both.
    /// </summary>
    internal int Low = -1;
    internal int High = -1;

    public FlaggedAmountRecord()
    {
    }

    public FlaggedAmountRecord(int id, byte[] body, int low, int high, bool enabled) : base(id, body)
    {
        Low = low;
        High = high;
        Enabled = enabled;
    }

    public int GetLow()
    {
        return Low;
    }

    public int GetHigh()
    {
        return High;
    }

    public bool IsEnabled()
    {
        return Enabled;
    }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(Low);
        writer.Write(High);
        // BinaryWriter writes a bool as one byte, so 9 bytes come before revision.
        writer.Write(Enabled);
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static FlaggedAmountRecord ReadFrom(BinaryReader reader)
    {
        FlaggedAmountRecord record = new FlaggedAmountRecord();
        record.ReadBody(reader);
        return record;
    }

    private void ReadBody(BinaryReader reader)
    {
        Low = reader.ReadInt32();
        High = reader.ReadInt32();
        Enabled = reader.ReadBoolean();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        payload = reader.ReadBytes(length);
    }
}

/// <summary>
/// Carries only revision and payload, with no extra fields before them.
/// </summary>
internal sealed class PayloadRecord4 : BinaryPayload2
{
    public PayloadRecord4()
    {
    }

    public PayloadRecord4(int id, byte[] body) : base(id, body)
    {
    }

    public void WriteTo(BinaryWriter writer)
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

    public static PayloadRecord4 ReadFrom(BinaryReader reader)
    {
        PayloadRecord4 record = new PayloadRecord4();
        record.ReadBody(reader);
        return record;
    }

    private void ReadBody(BinaryReader reader)
    {
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        payload = reader.ReadBytes(length);
    }
}

internal sealed class NamedAmountRecord : BinaryPayload2
{
    internal string Title;
    internal int? Rank;

    public NamedAmountRecord()
    {
    }

    public NamedAmountRecord(int id, byte[] body, string title, int? rank) : base(id, body)
    {
        Title = title;
        Rank = rank;
    }

    public string GetTitle()
    {
        return Title;
    }

    public int? GetRank()
    {
        return Rank;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // Title and Rank each start with a one-byte flag, 0 for null and 1 for present. Title is
        // then written as a length-prefixed string and Rank as a 4-byte int.
        if (Title == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Title);
        }

        if (Rank.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(Rank.Value);
        }
        else
        {
            writer.Write((byte)0);
        }

        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static NamedAmountRecord ReadFrom(BinaryReader reader)
    {
        NamedAmountRecord record = new NamedAmountRecord();
        record.ReadBody(reader);
        return record;
    }

    private void ReadBody(BinaryReader reader)
    {
        // Any non-zero flag byte counts as present, for both Title and Rank.
        if (reader.ReadByte() == 0)
        {
            Title = null;
        }
        else
        {
            Title = reader.ReadString();
        }

        if (reader.ReadByte() != 0)
        {
            Rank = reader.ReadInt32();
        }
        else
        {
            Rank = null;
        }

        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        payload = reader.ReadBytes(length);
    }
}

internal sealed class KindRecord : BinaryPayload2
{
    internal FieldKind Kind;

    public KindRecord()
    {
    }

    public KindRecord(int id, byte[] body, FieldKind kind) : base(id, body)
    {
        Kind = kind;
    }

    /// <summary>
    /// Accepts only the integer values 1 through 5; for example, 0 or 6 return false. ReadBody
    /// casts the stored int to FieldKind without this check.
    /// </summary>
    public static bool IsValidKind(FieldKind kind)
    {
        int value = (int)kind;
        if (value < 1 || value > 5)
        {
            return false;
        }

        return true;
    }

    public FieldKind GetKind()
    {
        return Kind;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // Kind is stored as its underlying int value, 4 bytes, before revision.
        writer.Write((int)Kind);
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }

        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static KindRecord ReadFrom(BinaryReader reader)
    {
        KindRecord record = new KindRecord();
        record.ReadBody(reader);
        return record;
    }

    private void ReadBody(BinaryReader reader)
    {
        Kind = (FieldKind)reader.ReadInt32();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        payload = reader.ReadBytes(length);
    }
}
