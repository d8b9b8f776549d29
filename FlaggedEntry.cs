using System;
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class FlaggedEntry : ItemBase
{
    /// <summary>
    /// Holds the entry's boolean value, which ReadFlag returns and the Content property hands out
    /// boxed as an object.
    /// </summary>
    internal bool flagged;

    /// <summary>
    /// Used by Deserialize to create an empty instance that ReadFrom then fills.
    /// </summary>
    public FlaggedEntry()
    {
    }

    public FlaggedEntry(ResultCode mode, string description) : base(mode, description)
    {
    }

    public FlaggedEntry(ResultCode mode, string description, bool flag) : base(mode, description)
    {
        this.flagged = flag;
    }

    public bool ReadFlag()
    {
        return this.flagged;
    }

    [SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    [SpecialName]
    public override object Content
    { get {
        return this.flagged;
    } }

    [SpecialName]
    public override NodeBase[] Children
    { get {
        // Returns null rather than an empty array, so code reading Children must check for null.
        return null;
    } }

    public void Serialize(BinaryWriter writer)
    {
        // Writes the flag, then the mode as a four-byte int, then a marker byte: 0 means there is
        // no description, and 1 means the description string follows.
        writer.Write(this.flagged);
        writer.Write((int) base.Mode2);
        if (base.Description == null)
        {
            writer.Write((byte) 0);
        }
        else
        {
            writer.Write((byte) 1);
            writer.Write(base.Description);
        }
    }

    public static FlaggedEntry Deserialize(BinaryReader reader)
    {
        FlaggedEntry entry = new FlaggedEntry();
        entry.ReadFrom(reader);
        return entry;
    }

    private void ReadFrom(BinaryReader reader)
    {
        // Reads fields in the same order Serialize writes them; any nonzero marker byte is taken
        // to mean a string follows.
        this.flagged = reader.ReadBoolean();
        base.Mode2 = (ResultCode) reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            base.Description = null;
        }
        else
        {
            base.Description = reader.ReadString();
        }
    }
}
