using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ItemListRecord : BinaryPayload2
{
    internal ScheduleEntry[] items;
    internal int revision8;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ItemListRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ItemListRecord(int revision, byte[] payload, ScheduleEntry[] items, int revision8) : base(revision, payload)
    {
        this.items = items;
        this.revision8 = revision8;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public ScheduleEntry[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the revision8.
    /// </summary>
    public int GetRevision8()
    {
        return this.revision8;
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
            foreach (ScheduleEntry item8 in this.items)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.id);
                    writer.Write(item8.date.ToBinary());
                    writer.Write(item8.ordinal);
                }
            }
        }
        writer.Write(this.revision8);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ItemListRecord written by Serialize.
    /// </summary>
    public static ItemListRecord Deserialize(BinaryReader reader)
    {
        ItemListRecord result = new ItemListRecord();
        int count22 = reader.ReadInt32();
        result.items = count22 < 0 ? null : new ScheduleEntry[count22];
        for (int i22 = 0; i22 < count22; i22++)
        {
            if (reader.ReadBoolean())
            {
                ScheduleEntry value = new ScheduleEntry();
                value.id = reader.ReadInt32();
                value.date = System.DateTime.FromBinary(reader.ReadInt64());
                value.ordinal = reader.ReadInt32();
                result.items[i22] = value;
            }
            else
            {
                result.items[i22] = null;
            }
        }
        result.revision8 = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
