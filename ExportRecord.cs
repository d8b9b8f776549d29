/*
 * Writes a record with a fixed sequence of typed fields, followed by the base class's revision and
 * payload bytes, to a BinaryWriter, and rebuilds an instance from a BinaryReader. WriteTo and
 * fromStreamObject must visit the fields in exactly the same order, since nothing in the stream
 * names them. Each nullable value is preceded by a presence byte. Read is the decoding entry point
 * and fills an instance made by the parameterless constructor.
 */
using System.IO;

sealed class ExportRecord : BinaryPayload2
{
    internal int Sequence;
    internal string Label;
    internal int? OptionalCount;
    internal string Description;
    internal int Width;
    internal int Height;
    internal int Depth;
    internal string Tag;
    internal bool Enabled;
    internal string Notes;

    public ExportRecord()
    {
    }

    public ExportRecord(int ID, byte[] Payload,
      int Sequence,
      string Label,
      int? OptionalCount,
      string Description,
      int Width,
      int Height,
      int Depth,
      string Tag,
      bool Enabled,
      string Notes)
      : base(ID, Payload)
    {
        this.Sequence = Sequence;
        this.Label = Label;
        this.OptionalCount = OptionalCount;
        this.Description = Description;
        this.Width = Width;
        this.Height = Height;
        this.Depth = Depth;
        this.Tag = Tag;
        this.Enabled = Enabled;
        this.Notes = Notes;
    }

    public int GetSequence() => Sequence;

    public string GetLabel() => Label;

    public int? GetOptionalCount() => OptionalCount;

    public string GetDescription() => Description;

    public int GetWidth() => Width;

    public int GetHeight() => Height;

    public int GetDepth() => Depth;

    public string GetTag() => Tag;

    public bool IsEnabled() => Enabled;

    public string GetNotes() => Notes;

    #region Запись в поток
    /// <summary>
    /// Emits the fields in declaration order. Strings use BinaryWriter's length-prefixed form, so a
    /// non-null Label "ab" in a single-byte encoding costs the marker 1, a length byte 2 and two
    /// character bytes.
    /// </summary>
    public void WriteTo(BinaryWriter p_Writer)
    {
        p_Writer.Write(Sequence);

        // A null string is written as the single byte 0 and nothing else; the reader relies on
        // this marker to know whether a string follows.
        if (Label == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            p_Writer.Write(Label);
        }

        if (OptionalCount == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            p_Writer.Write(OptionalCount.Value);
        }

        if (Description == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            p_Writer.Write(Description);
        }
        p_Writer.Write(Width);
        p_Writer.Write(Height);
        p_Writer.Write(Depth);

        if (Tag == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            p_Writer.Write(Tag);
        }
        p_Writer.Write(Enabled);
        if (Notes == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            p_Writer.Write(Notes);
        }

        // Trailer shared with the base type: revision, then the payload length and bytes.
        p_Writer.Write(revision);
        if (payload == null)
        {
            // -1 marks a null payload, which keeps it apart from an empty array; an empty array
            // writes length 0 and no bytes.
            p_Writer.Write(-1);
            return;
        }
        p_Writer.Write(payload.Length);
        p_Writer.Write(payload, 0, payload.Length);
    }

    /// <summary>
    /// Builds a blank instance and lets fromStreamObject fill every field, including the base's
    /// revision and payload, from the current stream position.
    /// </summary>
    public static ExportRecord Read(BinaryReader p_Reader)
    {
        ExportRecord l_Result = new ExportRecord();
        l_Result.fromStreamObject(p_Reader);
        return l_Result;
    }

    void fromStreamObject(BinaryReader p_Reader)
    {
        Sequence = p_Reader.ReadInt32();
        // Any nonzero marker byte counts as present, not only 1.
        if (p_Reader.ReadByte() == 0)
        {
            Label = null;
        }
        else
        {
            Label = p_Reader.ReadString();
        }

        if (p_Reader.ReadByte() == 0)
        {
            OptionalCount = null;
        }
        else
        {
            OptionalCount = p_Reader.ReadInt32();
        }

        if (p_Reader.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = p_Reader.ReadString();
        }

        Width = p_Reader.ReadInt32();
        Height = p_Reader.ReadInt32();
        Depth = p_Reader.ReadInt32();

        if (p_Reader.ReadByte() == 0)
        {
            Tag = null;
        }
        else
        {
            Tag = p_Reader.ReadString();
        }
        Enabled = p_Reader.ReadBoolean();
        if (p_Reader.ReadByte() == 0)
        {
            Notes = null;
        }
        else
        {
            Notes = p_Reader.ReadString();
        }

        revision = p_Reader.ReadInt32();
        int l_Count = p_Reader.ReadInt32();
        // Any negative count, not just -1, is read back as a null payload.
        if (l_Count < 0)
        {
            payload = null;
            return;
        }
        // BinaryReader.ReadBytes returns a shorter array if the stream ends first, so a truncated
        // stream yields a short payload rather than an exception.
        payload = p_Reader.ReadBytes(l_Count);
    }
    #endregion
}
