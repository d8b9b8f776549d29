using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class RangeRecord3 : BinaryPayload2
{
    internal int? limit;
    internal bool enabled;
    internal bool visible;
    internal bool pinned;
    internal int start;
    internal int end;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public RangeRecord3()
    {
    }

    /// <summary>
    /// Returns the limit.
    /// </summary>
    public int? GetLimit()
    {
        return this.limit;
    }

    /// <summary>
    /// Returns the enabled.
    /// </summary>
    public bool GetEnabled()
    {
        return this.enabled;
    }

    /// <summary>
    /// Sets the enabled.
    /// </summary>
    public void SetEnabled(bool value)
    {
        this.enabled = value;
    }

    /// <summary>
    /// Returns the visible.
    /// </summary>
    public bool GetVisible()
    {
        return this.visible;
    }

    /// <summary>
    /// Sets the visible.
    /// </summary>
    public void SetVisible(bool value)
    {
        this.visible = value;
    }

    /// <summary>
    /// Returns the pinned.
    /// </summary>
    public bool GetPinned()
    {
        return this.pinned;
    }

    /// <summary>
    /// Returns the start.
    /// </summary>
    public int GetStart()
    {
        return this.start;
    }

    /// <summary>
    /// Returns the end.
    /// </summary>
    public int GetEnd()
    {
        return this.end;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Load reads them back in this order.
    /// </summary>
    public void Save(BinaryWriter writer)
    {
        BinaryFieldIO.WriteNullableInt(writer, this.limit);
        writer.Write(this.enabled);
        writer.Write(this.visible);
        writer.Write(this.pinned);
        writer.Write(this.start);
        writer.Write(this.end);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a RangeRecord3 written by Save.
    /// </summary>
    public static RangeRecord3 Load(BinaryReader reader)
    {
        RangeRecord3 result = new RangeRecord3();
        result.limit = BinaryFieldIO.ReadNullableInt(reader);
        result.enabled = reader.ReadBoolean();
        result.visible = reader.ReadBoolean();
        result.pinned = reader.ReadBoolean();
        result.start = reader.ReadInt32();
        result.end = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
