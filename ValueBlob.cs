/*
 * Writes and reads the inherited revision and optional payload as an Int32 revision, an Int32
 * length and the raw bytes. ReadBlob mirrors WriteBlob field for field.
 */
using System;
using System.IO;

internal sealed class ValueBlob : BinaryPayload2
{
    public ValueBlob()
        : base()
    {

    }

    public ValueBlob(Int32 id, Byte[] hash)
        : base(id, hash)
    {

    }

    public void WriteBlob(BinaryWriter writer)
    {
        writer.Write(revision);

        // A null payload becomes length -1 with no bytes, so a 3-byte payload takes 4 + 4 + 3 = 11
        // bytes and an empty one keeps length 0. This lets the reader restore null and empty
        // distinctly.
        if (payload == null)
            writer.Write((Int32)(-1));
        else
        {
            writer.Write(payload.Length);
            writer.Write(payload, 0, payload.Length);
        }
    }

    public static ValueBlob ReadBlob(BinaryReader reader)
    {
        ValueBlob retval = new ValueBlob();
        retval.DeserializeInstance(reader);
        return retval;
    }

    private void DeserializeInstance(BinaryReader reader)
    {
        revision = reader.ReadInt32();
        Int32 hlength = reader.ReadInt32();
        
        if (hlength < 0)
        {
            payload = null;
            return;
        }

        payload = new Byte[hlength];
        payload = reader.ReadBytes(hlength);
    }
}
