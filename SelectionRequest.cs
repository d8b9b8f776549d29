using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class SelectionRequest : BinaryPayload2
{
    internal int[] ids;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SelectionRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public SelectionRequest(int revision, byte[] payload, int[] ids) : base(revision, payload)
    {
        this.ids = ids;
    }

    /// <summary>
    /// Returns the ids.
    /// </summary>
    public int[] GetIds()
    {
        return this.ids;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.ids == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.ids.Length);
            foreach (int item8 in this.ids)
            {
                writer.Write(item8);
            }
        }
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a SelectionRequest written by Serialize.
    /// </summary>
    public static SelectionRequest Deserialize(BinaryReader reader)
    {
        SelectionRequest result = new SelectionRequest();
        int count46 = reader.ReadInt32();
        result.ids = count46 < 0 ? null : new int[count46];
        for (int i46 = 0; i46 < count46; i46++)
        {
            result.ids[i46] = reader.ReadInt32();
        }
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
