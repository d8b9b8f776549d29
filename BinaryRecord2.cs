using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class BinaryRecord2 : BinaryPayload2
{
    internal int code;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public BinaryRecord2()
    {
    }

    /// <summary>
    /// Returns the code.
    /// </summary>
    public int GetCode()
    {
        return this.code;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.code);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a BinaryRecord2 written by Serialize.
    /// </summary>
    public static BinaryRecord2 Deserialize(BinaryReader reader)
    {
        BinaryRecord2 result = new BinaryRecord2();
        result.code = reader.ReadInt32();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
