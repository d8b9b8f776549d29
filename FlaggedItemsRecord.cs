using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class FlaggedItemsRecord : BinaryPayload2
{
    internal StatusRecord[] items;
    internal bool isEnabled;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public FlaggedItemsRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public FlaggedItemsRecord(int revision, byte[] payload, StatusRecord[] items, bool isEnabled) : base(revision, payload)
    {
        this.items = items;
        this.isEnabled = isEnabled;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public StatusRecord[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the is enabled.
    /// </summary>
    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    /// <summary>
    /// Returns the flag code: the enabled flag as 0 or 1, as FlaggedRecord gives it.
    /// </summary>
    public int GetFlagCode()
    {
        return FlaggedBlobEntry.FlagToInt(this.isEnabled);
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (StatusRecord item8 in this.items)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    item8.WriteTo(writer);
                }
            }
        }
        writer.Write(this.isEnabled);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a FlaggedItemsRecord written by Serialize.
    /// </summary>
    public static FlaggedItemsRecord Deserialize(BinaryReader reader)
    {
        FlaggedItemsRecord result = new FlaggedItemsRecord();
        int count12 = reader.ReadInt32();
        result.items = count12 < 0 ? null : new StatusRecord[count12];
        for (int i12 = 0; i12 < count12; i12++)
        {
            result.items[i12] = reader.ReadBoolean() ? StatusRecord.ReadFrom(reader) : null;
        }
        result.isEnabled = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
