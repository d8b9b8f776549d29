/*
 * Holds file metadata (title, optional version, path, three integer dimensions, tag and comment)
 * next to the revision and payload bytes inherited from BinaryPayload2, and round-trips all of it
 * through a binary stream. Serialize writes the fields in a fixed order, puts a one-byte presence
 * flag before each nullable value, and ends with the revision and a length-prefixed payload where
 * -1 marks null. Deserialize creates an empty record and ReadFrom reads the same order back, so
 * the writer and the reader must change together.
 */
using System.IO;

/// <summary>
/// Сведения о файле с двоичными данными
/// </summary>
internal sealed class FileRecord : BinaryPayload2
{
    internal string Title;
    internal int? Version;
    internal string Path;
    internal int Width;
    internal int Height;
    internal int Depth;
    internal string Tag;
    internal string Comment;

    public FileRecord()
    {
    }

    /// <summary>
    /// Passes id and data to the base constructor and stores the rest as given, with no checks, so
    /// null strings and negative sizes are kept.
    /// </summary>
    public FileRecord(int id, byte[] data, string title, int? version, string path, int width, int height, int depth, string tag, string comment) : base(id, data)
    {
        Title = title;
        Version = version;
        Path = path;
        Width = width;
        Height = height;
        Depth = depth;
        Tag = tag;
        Comment = comment;
    }

    public string GetTitle()
    {
        return Title;
    }

    public int? GetVersion()
    {
        return Version;
    }

    public string GetPath()
    {
        return Path;
    }

    public int GetWidth()
    {
        return Width;
    }

    public int GetHeight()
    {
        return Height;
    }

    public int GetDepth()
    {
        return Depth;
    }

    public string GetTag()
    {
        return Tag;
    }

    public string GetComment()
    {
        return Comment;
    }

    // Запись в поток
    public void Serialize(BinaryWriter writer)
    {
        // BinaryWriter rejects a null string, so flag 1 means a length-prefixed string follows and
        // flag 0 stands for null.
        writer.Write(Title != null ? (byte)1 : (byte)0);
        if (Title != null)
            writer.Write(Title);

        // Same scheme for the nullable int: a four-byte value follows only when the flag is 1.
        writer.Write(Version.HasValue ? (byte)1 : (byte)0);
        if (Version.HasValue)
            writer.Write(Version.Value);

        writer.Write(Path != null ? (byte)1 : (byte)0);
        if (Path != null)
            writer.Write(Path);

        // Dimensions are not nullable, so they are always written as plain four-byte ints with no
        // flag.
        writer.Write(Width);
        writer.Write(Height);
        writer.Write(Depth);

        writer.Write(Tag != null ? (byte)1 : (byte)0);
        if (Tag != null)
            writer.Write(Tag);

        writer.Write(Comment != null ? (byte)1 : (byte)0);
        if (Comment != null)
            writer.Write(Comment);

        // A payload length of -1 encodes null, which keeps an empty array (length 0) distinct from
        // null. For example, a 3-byte payload is written as the int 3 followed by those 3 bytes.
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
    public static FileRecord Deserialize(BinaryReader reader)
    {
        // The new record starts with default fields, and ReadFrom then overwrites every one of
        // them.
        FileRecord record = new FileRecord();
        record.ReadFrom(reader);
        return record;
    }

    private void ReadFrom(BinaryReader reader)
    {
        // Reads must mirror Serialize field for field; any non-zero flag byte counts as present.
        Title = reader.ReadByte() != 0 ? reader.ReadString() : null;
        Version = reader.ReadByte() != 0 ? (int?)reader.ReadInt32() : null;
        Path = reader.ReadByte() != 0 ? reader.ReadString() : null;
        Width = reader.ReadInt32();
        Height = reader.ReadInt32();
        Depth = reader.ReadInt32();
        Tag = reader.ReadByte() != 0 ? reader.ReadString() : null;
        Comment = reader.ReadByte() != 0 ? reader.ReadString() : null;

        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length, not only -1, is read back as a null payload.
        if (length < 0)
        {
            payload = null;
            return;
        }
        // ReadBytes returns a shorter array if the stream ends early, and that array is stored as
        // it is.
        payload = reader.ReadBytes(length);
    }
}
