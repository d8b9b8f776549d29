using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class PayloadRecord6 : BinaryPayload2
{

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public PayloadRecord6()
    {
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a PayloadRecord6 written by Serialize.
    /// </summary>
    public static PayloadRecord6 Deserialize(BinaryReader reader)
    {
        PayloadRecord6 result = new PayloadRecord6();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
