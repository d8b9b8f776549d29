/*
 * Stores a BinaryPayload2 entry together with an optional title, an optional revision number and a
 * locked flag, and writes and reads it in a fixed binary layout. Serialize and Read must stay in
 * step. Each nullable field is preceded by a presence byte. Then come the locked flag, the base
 * revision, a length with -1 for a null payload, and the bytes.
 */
using System;

internal sealed class NamedBlobEntry : BinaryPayload2
{
    internal string title;

    /// <summary>
    /// This field hides the base class's revision: unqualified revision means this nullable one,
    /// while base.revision is written separately.
    /// </summary>
    internal System.Nullable<int> revision;

    internal bool locked;

    public NamedBlobEntry()
    {
    }

    /// <summary>
    /// locked is not set here and starts as false.
    /// </summary>
    public NamedBlobEntry(int id, byte[] payload, string title, System.Nullable<int> revision) : 
            base(id, payload)
    {
        this.title = title;
        this.revision = revision;
    }

    public string GetTitle()
    {
        return this.title;
    }
    
    public System.Nullable<int> GetRevision2()
    {
        return this.revision;
    }

    public bool IsLocked()
    {
        return this.locked;
    }
    
    public void SetLocked(bool locked)
    {
        this.locked = locked;
    }

    public void Serialize(System.IO.BinaryWriter writer)
    {
        if ((this.title == null))
        {
            writer.Write(((byte)(0)));
        }
        else
        {
            writer.Write(((byte)(1)));
            // BinaryWriter prefixes the string with its length, which ReadString consumes.
            writer.Write(this.title);
        }
        if ((this.revision != null))
        {
            writer.Write(((byte)(1)));
            writer.Write(this.revision.Value);
        }
        else
        {
            writer.Write(((byte)(0)));
        }
        writer.Write(this.locked);
        writer.Write(base.revision);
        if ((this.payload == null))
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }

    public static NamedBlobEntry Deserialize(System.IO.BinaryReader reader)
    {
        NamedBlobEntry entry = new NamedBlobEntry();
        entry.Read(reader);
        return entry;
    }
    
    private void Read(System.IO.BinaryReader reader)
    {
        // Any nonzero presence byte counts as present, though Serialize only writes 0 or 1.
        if ((reader.ReadByte() == 0))
        {
            this.title = null;
        }
        else
        {
            this.title = reader.ReadString();
        }
        if ((reader.ReadByte() != 0))
        {
            this.revision = new System.Nullable<int>(reader.ReadInt32());
        }
        else
        {
            this.revision = default(System.Nullable<int>);
        }
        this.locked = reader.ReadBoolean();
        base.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if ((length < 0))
        {
            this.payload = null;
        }
        else
        {
            this.payload = new byte[length];
            this.payload = reader.ReadBytes(length);
        }
    }
}
