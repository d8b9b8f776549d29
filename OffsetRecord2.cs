using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class OffsetRecord2 : BinaryPayload2
{
    internal int level;
    internal int offset;
    internal bool enabled;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public OffsetRecord2()
    {
    }

    /// <summary>
    /// Returns the level.
    /// </summary>
    public int GetLevel()
    {
        return this.level;
    }

    /// <summary>
    /// Returns the offset.
    /// </summary>
    public int GetOffset()
    {
        return this.offset;
    }

    /// <summary>
    /// Returns the enabled.
    /// </summary>
    public bool GetEnabled()
    {
        return this.enabled;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.level);
        writer.Write(this.offset);
        writer.Write(this.enabled);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a OffsetRecord2 written by WriteTo.
    /// </summary>
    public static OffsetRecord2 ReadFrom(BinaryReader reader)
    {
        OffsetRecord2 result = new OffsetRecord2();
        result.level = reader.ReadInt32();
        result.offset = reader.ReadInt32();
        result.enabled = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
