/*
 * Holds a record's optional text fields, an optional rank, an enabled flag, a revision int and a
 * byte payload, and converts them to and from a binary stream. WriteTo emits the fields in a fixed
 * order. The static Read builds an empty record and fills it through ReadFrom, which consumes
 * bytes in that same order, so the two methods together define one format. The getters only return
 * fields, and since the fields are internal, code in the same assembly can also set them directly.
 */
using System.IO;

/// <summary>
/// Record with a dozen optional text fields, an optional rank, a flag and a raw payload.
/// </summary>
internal sealed class ExtendedRecord5 : BinaryPayload2
{
    /// <summary>
    /// Code is the first value in the stream, so a reader that is out of step shows up at once as a
    /// bad presence byte or a bad string length.
    /// </summary>
    internal string Code;
    /// <summary>
    /// A null Rank is written as a single 0 byte; Rank 7 is written as 01 then 07 00 00 00, because
    /// BinaryWriter stores an int in four little-endian bytes.
    /// </summary>
    internal int? Rank;
    internal string Prefix;
    internal string Suffix;
    internal string Region;
    internal string Category;
    internal string Owner;
    internal string Description;
    internal string Note;
    internal string Reference;
    internal string Label;
    internal string Marker;
    /// <summary>
    /// BinaryWriter.Write(bool) emits one byte, and ReadBoolean reads any nonzero byte back as
    /// true.
    /// </summary>
    internal bool IsEnabled;

    /// <summary>
    /// Read uses this empty constructor, so every field keeps its default value until ReadFrom
    /// assigns it.
    /// </summary>
    public ExtendedRecord5()
    {
    }

    /// <summary>
    /// The id and data go to the base constructor; every other argument is copied into the field of
    /// the same name, one to one.
    /// </summary>
    public ExtendedRecord5(int id, byte[] data, string code, int? rank, string prefix, string suffix, string region, string category, string owner, string description, string note, string reference, string label, string marker, bool isEnabled) : base(id, data)
    {
        this.Code = code;
        this.Rank = rank;
        this.Prefix = prefix;
        this.Suffix = suffix;
        this.Region = region;
        this.Category = category;
        this.Owner = owner;
        this.Description = description;
        this.Note = note;
        this.Reference = reference;
        this.Label = label;
        this.Marker = marker;
        this.IsEnabled = isEnabled;
    }

    public string GetCode()
    {
        return this.Code;
    }

    public bool GetIsEnabled()
    {
        return this.IsEnabled;
    }

    public int? GetRank()
    {
        return this.Rank;
    }

    public string GetPrefix()
    {
        return this.Prefix;
    }

    public string GetSuffix()
    {
        return this.Suffix;
    }

    public string GetRegion()
    {
        return this.Region;
    }

    /// <summary>
    /// This getter's name differs from the field it returns, Category.
    /// </summary>
    public string GetCategoryName()
    {
        return this.Category;
    }

    public string GetOwner()
    {
        return this.Owner;
    }

    public string GetDescription()
    {
        return this.Description;
    }

    public string GetNote()
    {
        return this.Note;
    }

    /// <summary>
    /// Returns the Reference field.
    /// </summary>
    public string GetReferenceName()
    {
        return this.Reference;
    }

    public string GetLabel()
    {
        return this.Label;
    }

    public string GetMarker()
    {
        return this.Marker;
    }

    /// <summary>
    /// Each nullable field is written as a presence byte followed by the value only when present;
    /// reading relies on this exact order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        // BinaryWriter prefixes a string with its UTF-8 byte length, so Code "AB" is written as 01
        // 02 41 42 and a null Code as 00.
        if (this.Code == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Code);
        }
        // Rank uses the same presence byte, but the value goes out as a four-byte int.
        if (this.Rank.HasValue)
        {
            writer.Write((byte) 1);
            writer.Write(this.Rank.Value);
        }
        else
        {
            writer.Write((byte) 0);
        }
        if (this.Prefix == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Prefix);
        }
        if (this.Suffix == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Suffix);
        }
        if (this.Region == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Region);
        }
        if (this.Category == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Category);
        }
        if (this.Owner == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Owner);
        }
        if (this.Description == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Description);
        }
        if (this.Note == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Note);
        }
        if (this.Reference == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Reference);
        }
        if (this.Label == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Label);
        }
        if (this.Marker == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(this.Marker);
        }
        // The enabled flag, the adrv int and the payload come last, after all the optional fields.
        writer.Write(this.IsEnabled);
        // revision always takes four bytes, and ReadFrom reads it back with ReadInt32 immediately
        // after the enabled flag.
        writer.Write(this.revision);
        // A length of -1 stands for a null payload; an empty array writes 0 and reads back as
        // empty, not null.
        if (this.payload == null)
        {
            writer.Write(-1);
        }
        else
        {
            // A three-byte payload is written as 03 00 00 00 followed by its three bytes, so a
            // record with a null or empty payload still ends with a four-byte length.
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }

    /// <summary>
    /// Readers should call this factory, because ReadFrom is private and expects a freshly built
    /// record.
    /// </summary>
    public static ExtendedRecord5 Read(BinaryReader reader)
    {
        ExtendedRecord5 record = new ExtendedRecord5();
        record.ReadFrom(reader);
        return record;
    }

    /// <summary>
    /// Reads fields in the same order WriteTo writes them; any change to one must be made to the
    /// other.
    /// </summary>
    private void ReadFrom(BinaryReader reader)
    {
        // Only a zero byte means absent, so any other value, not only 1, leads the method to read
        // a string next.
        if (reader.ReadByte() == 0)
        {
            this.Code = null;
        }
        else
        {
            this.Code = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Rank = null;
        }
        else
        {
            // The value is read as four bytes only after a nonzero presence byte; otherwise Rank
            // stays null and no int is consumed.
            this.Rank = new int?(reader.ReadInt32());
        }
        if (reader.ReadByte() == 0)
        {
            this.Prefix = null;
        }
        else
        {
            this.Prefix = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Suffix = null;
        }
        else
        {
            this.Suffix = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Region = null;
        }
        else
        {
            this.Region = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Category = null;
        }
        else
        {
            this.Category = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Owner = null;
        }
        else
        {
            this.Owner = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Note = null;
        }
        else
        {
            this.Note = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Reference = null;
        }
        else
        {
            this.Reference = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Label = null;
        }
        else
        {
            this.Label = reader.ReadString();
        }
        if (reader.ReadByte() == 0)
        {
            this.Marker = null;
        }
        else
        {
            this.Marker = reader.ReadString();
        }
        // The flag sits at a fixed position after the twelve optional fields, so skipping any one
        // of them in either method would move it.
        this.IsEnabled = reader.ReadBoolean();
        // The revision read here comes back as whatever int was written, with no check of its
        // range.
        this.revision = reader.ReadInt32();
        // Any negative length, not only -1, gives a null payload.
        int length = reader.ReadInt32();
        if (length < 0)
        {
            this.payload = null;
        }
        else
        {
            this.payload = new byte[length];
            // ReadBytes may return fewer bytes than asked if the stream ends early, so the array
            // can be shorter than length.
            this.payload = reader.ReadBytes(length);
        }
    }
}
