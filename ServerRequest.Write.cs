/*
 * Binary bodies that serialize themselves through BinaryWriter and BinaryReader. Each Save writes
 * its fields in a fixed order, and the private Read, reached through the static Load, reads them
 * back in exactly that order, so the two must change together. The revision and payload come from
 * BinaryPayload2 and are written after a record's own fields. Optional values are preceded by a
 * marker byte in which 0 means absent, and a null payload is written as length -1.
 */
using System;
using System.IO;

internal sealed class IndexedRecord : BinaryPayload2
{
    internal short Code = -1;
    internal byte Kind;
    internal int Offset = -1;
    internal bool Flag;

    public IndexedRecord()
    {
    }

    public IndexedRecord(int stamp, byte[] payload, short code, byte kind, int offset, bool flag) : base(stamp, payload)
    {
        Code = code;
        Kind = kind;
        Offset = offset;
        Flag = flag;
    }

    public short GetCode()
    {
        return Code;
    }

    public byte GetKind()
    {
        return Kind;
    }

    public int GetOffset()
    {
        return Offset;
    }

    public bool GetFlag()
    {
        return Flag;
    }

    /// <summary>
    /// Layout is Int16 code, byte kind, Int32 offset, one-byte bool, Int32 revision, Int32 length,
    /// then the bytes. A 3-byte payload gives 2+1+4+1+4+4+3 = 19 bytes.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(Code);
        bw.Write(Kind);
        bw.Write(Offset);
        bw.Write(Flag);
        bw.Write(revision);

        // A null payload is written as length -1, which Read turns back into null. An empty array
        // writes 0 and reads back empty.
        if (payload == null)
            bw.Write(-1);
        else
        {
            bw.Write(payload.Length);
            bw.Write(payload, 0, payload.Length);
        }
    }

    public static IndexedRecord Load(BinaryReader br)
    {
        IndexedRecord body = new IndexedRecord();
        body.Read(br);
        return body;
    }

    private void Read(BinaryReader br)
    {
        Code = br.ReadInt16();
        Kind = br.ReadByte();
        Offset = br.ReadInt32();
        Flag = br.ReadBoolean();
        revision = br.ReadInt32();

        int length = br.ReadInt32();
        // Any negative length restores null, matching the -1 that Save writes.
        if (length < 0)
            payload = null;
        else
        {
            payload = new byte[length];
            payload = br.ReadBytes(length);
        }
    }
}

internal sealed class FlaggedTextRecord : ItemBase
{
    internal bool Enabled;

    public FlaggedTextRecord()
    {
    }

    public FlaggedTextRecord(ResultCode mode, string description, bool enabled) : base(mode, description)
    {
        Enabled = enabled;
    }

    public override object Content
    {
        get { return null; }
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public bool GetEnabled()
    {
        return Enabled;
    }

    /// <summary>
    /// Writes the flag, the result mode as Int32, then a marker byte, followed by the description
    /// only when it is not null.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(Enabled);
        bw.Write((int)Mode2);
        bw.Write(Description == null ? (byte)0 : (byte)1);
        if (Description != null)
            bw.Write(Description);
    }

    public static FlaggedTextRecord Load(BinaryReader br)
    {
        FlaggedTextRecord body = new FlaggedTextRecord();
        body.Read(br);
        return body;
    }

    private void Read(BinaryReader br)
    {
        Enabled = br.ReadBoolean();
        Mode2 = (ResultCode)br.ReadInt32();
        // A zero marker means no description; any other value is read as present.
        if (br.ReadByte() == 0)
            Description = null;
        else
            Description = br.ReadString();
    }
}

internal sealed class OptionalRecord : BinaryPayload2
{
    internal int Number;
    internal string Text;
    internal int? OptionalNumber;

    public OptionalRecord()
    {
    }

    public OptionalRecord(int stamp, byte[] payload, int number, string text, int? optionalNumber) : base(stamp, payload)
    {
        Number = number;
        Text = text;
        OptionalNumber = optionalNumber;
    }

    public int GetNumber()
    {
        return Number;
    }

    public string GetText()
    {
        return Text;
    }

    public int? GetOptionalNumber()
    {
        return OptionalNumber;
    }

    /// <summary>
    /// Example: Number 5, null Text, OptionalNumber 7, revision 2 and no payload write 4+1+1+4+4+4
    /// = 18 bytes.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(Number);
        bw.Write(Text == null ? (byte)0 : (byte)1);
        if (Text != null)
            bw.Write(Text);
        // Marker 1 is followed by the Int32 value; marker 0 writes nothing more.
        bw.Write(OptionalNumber.HasValue ? (byte)1 : (byte)0);
        if (OptionalNumber.HasValue)
            bw.Write(OptionalNumber.Value);
        bw.Write(revision);

        if (payload == null)
            bw.Write(-1);
        else
        {
            bw.Write(payload.Length);
            bw.Write(payload, 0, payload.Length);
        }
    }

    public static OptionalRecord Load(BinaryReader br)
    {
        OptionalRecord body = new OptionalRecord();
        body.Read(br);
        return body;
    }

    private void Read(BinaryReader br)
    {
        Number = br.ReadInt32();
        if (br.ReadByte() == 0)
            Text = null;
        else
            Text = br.ReadString();
        // Any non-zero marker counts as present here, mirroring the 1 that Save writes.
        if (br.ReadByte() != 0)
            OptionalNumber = br.ReadInt32();
        else
            OptionalNumber = null;
        revision = br.ReadInt32();

        int length = br.ReadInt32();
        if (length < 0)
            payload = null;
        else
        {
            payload = new byte[length];
            payload = br.ReadBytes(length);
        }
    }
}

internal sealed class NumberedRecord : BinaryPayload2
{
    internal int Value;

    public NumberedRecord()
    {
    }

    public NumberedRecord(int stamp, byte[] payload, int value) : base(stamp, payload)
    {
        Value = value;
    }

    public int GetValue()
    {
        return Value;
    }

    /// <summary>
    /// Only the Int32 value comes before the shared revision and the length-prefixed payload.
    /// </summary>
    public void Save(BinaryWriter bw)
    {
        bw.Write(Value);
        bw.Write(revision);

        if (payload == null)
            bw.Write(-1);
        else
        {
            bw.Write(payload.Length);
            bw.Write(payload, 0, payload.Length);
        }
    }

    public static NumberedRecord Load(BinaryReader br)
    {
        NumberedRecord body = new NumberedRecord();
        body.Read(br);
        return body;
    }

    private void Read(BinaryReader br)
    {
        Value = br.ReadInt32();
        revision = br.ReadInt32();

        int length = br.ReadInt32();
        if (length < 0)
            payload = null;
        else
        {
            payload = new byte[length];
            payload = br.ReadBytes(length);
        }
    }
}
