/*
 * Writes a record of eleven own fields, plus the inherited revision and payload, to a binary
 * stream and reads it back. Write emits the fields in a fixed order, and Load, reached through the
 * static Read factory, reads them back in exactly that order, since the stream carries no field
 * names. Any field that is added, removed or moved must therefore change both methods together.
 * Nullable strings and the nullable Rank carry a 0/1 presence byte first. Both byte arrays carry a
 * length prefix that is -1 for null.
 */
using System;
using System.IO;

internal sealed class ExtendedRecord3 : BinaryPayload2
{
    #region Field declarations
    internal int Code;
    internal string Title;
    internal System.Nullable<int> Rank;
    internal string Label;
    internal bool IsActive;
    internal string Description;
    internal string Notes;
    internal int Sequence;
    internal string Reference;
    /// <summary>
    /// Kept apart from the inherited lower-case payload. Write serializes this array first, before
    /// IsLocked and revision.
    /// </summary>
    internal byte[] Payload;
    internal bool IsLocked;
    #endregion

    #region C-tors and factories
    /// <summary>
    /// Def c-tor
    /// </summary>
    public ExtendedRecord3()
    {
    }

    /// <summary>
    /// Param c-tor
    /// </summary>
    public ExtendedRecord3(int id, byte[] data, int code, string title, System.Nullable<int> rank, string label, bool isActive, string description, string notes, int sequence, string reference, byte[] payload, bool isLocked) : base(id, data)
    {
        this.Code = code;
        this.Title = title;
        this.Rank = rank;
        this.Label = label;
        this.IsActive = isActive;
        this.Description = description;
        this.Notes = notes;
        this.Sequence = sequence;
        this.Reference = reference;
        this.Payload = payload;
        this.IsLocked = isLocked;
    }
    #endregion

    #region Public properties
    public int GetCode()
    {
        return this.Code;
    }

    public string GetTitle()
    {
        return this.Title;
    }

    public System.Nullable<int> GetRank()
    {
        return this.Rank;
    }

    public string GetLabel()
    {
        return this.Label;
    }

    public bool GetIsActive()
    {
        return this.IsActive;
    }

    public string GetDescription()
    {
        return this.Description;
    }

    public string GetNotes()
    {
        return this.Notes;
    }

    public int GetSequence()
    {
        return this.Sequence;
    }

    public string GetReference()
    {
        return this.Reference;
    }

    /// <summary>
    /// Returns the own Payload field, not the inherited lower-case payload.
    /// </summary>
    public byte[] GetPayload2()
    {
        return this.Payload;
    }

    public bool GetIsLocked()
    {
        return this.IsLocked;
    }
    #endregion

    #region Public methods
    /// <summary>
    /// Writes object to stream writer
    /// </summary>
    /// <param name="writer">Stream writer</param>
    public void Write(System.IO.BinaryWriter writer)
    {
        writer.Write(this.Code);
        // Each string is written as a presence byte followed, when present, by BinaryWriter's
        // length-prefixed string. Null writes only the 0 byte, while an empty string writes 1 and
        // a zero length, so the two stay distinct.
        if (this.Title == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Title);
        }
        if (this.Rank == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            // Rank gets a presence byte, and its 4-byte Int32 value follows only when it has a
            // value.
            writer.Write(this.Rank.Value);
        }
        if (this.Label == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Label);
        }
        writer.Write(this.IsActive);
        if (this.Description == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
        if (this.Notes == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Notes);
        }
        writer.Write(this.Sequence);
        if (this.Reference == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Reference);
        }
        // Null writes length -1 and no bytes. An empty array writes length 0, so Load can tell
        // them apart.
        if (this.Payload == null)
            writer.Write(-1);
        else
        {
            writer.Write(this.Payload.Length);
            writer.Write(this.Payload, 0, this.Payload.Length);
        }
        writer.Write(this.IsLocked);
        writer.Write(this.revision);
        if (this.payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    /// <summary>
    /// Loads object from stream reader
    /// </summary>
    /// <param name="reader">Stream reader</param>
    /// <returns>Record</returns>
    public static ExtendedRecord3 Read(System.IO.BinaryReader reader)
    {
        ExtendedRecord3 result = new ExtendedRecord3();
        result.Load(reader);
        return result;
    }

    private void Load(System.IO.BinaryReader reader)
    {
        this.Code = reader.ReadInt32();
        // Only 0 means null. Any other byte value is taken as present, so a marker of 2 reads like
        // 1.
        if (reader.ReadByte() == (byte)0)
            this.Title = null;
        else
        {
            this.Title = reader.ReadString();
        }
        if (reader.ReadByte() == (byte)0)
            this.Rank = null;
        else
            this.Rank = reader.ReadInt32();
        if (reader.ReadByte() == (byte)0)
            this.Label = null;
        else
        {
            this.Label = reader.ReadString();
        }
        this.IsActive = reader.ReadBoolean();
        if (reader.ReadByte() == (byte)0)
            this.Description = null;
        else
        {
            this.Description = reader.ReadString();
        }
        if (reader.ReadByte() == (byte)0)
            this.Notes = null;
        else
        {
            this.Notes = reader.ReadString();
        }
        this.Sequence = reader.ReadInt32();
        if (reader.ReadByte() == (byte)0)
            this.Reference = null;
        else
        {
            this.Reference = reader.ReadString();
        }
        // Any negative length, not just -1, restores null. Otherwise ReadPayload copies that many
        // bytes, unless the stream ends first.
        int length = reader.ReadInt32();
        if (length < 0)
            this.Payload = null;
        else
        {
            this.Payload = ReadPayload(reader, length);
        }
        this.IsLocked = reader.ReadBoolean();
        // revision and the inherited payload come last, after IsLocked, matching the tail of
        // Write.
        this.revision = reader.ReadInt32();
        int payloadLength = reader.ReadInt32();
        if (payloadLength < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = ReadPayload(reader, payloadLength);
    }

    private static byte[] ReadPayload(System.IO.BinaryReader reader, int length)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            // Reads in chunks of at most 81920 bytes, asking each time for no more than what
            // remains: for length 100000 the requests are 81920 and then 18080. A zero-byte Read
            // ends the loop early, and the returned array is then shorter than length. Length 0
            // returns an empty array without reading.
            byte[] chunk = new byte[Math.Min(length, 81920)];
            int read;
            while (buffer.Length < length && (read = reader.Read(chunk, 0, (int)Math.Min(chunk.Length, length - buffer.Length))) > 0)
                buffer.Write(chunk, 0, read);
            return buffer.ToArray();
        }
    }
    #endregion
}
