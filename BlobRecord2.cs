/*
 * Carries a versioned binary payload and converts it to and from a BinaryWriter/BinaryReader
 * stream. Write emits Version, then revision, then the payload length and bytes; Read builds an
 * empty instance and ReadFields consumes the same fields in the same order, so the two must change
 * together.
 */
using System;
using System.Data.SqlServerCe;

internal sealed class BlobRecord2 : BinaryPayload2
{
    internal int Version;

    public BlobRecord2()
    {
    }

    public BlobRecord2(int payloadType, byte[] payloadData, int afLogEntryId) : base(payloadType, payloadData)
    {
        Version = afLogEntryId;
    }

    public int GetVersion()
    {
        return Version;
    }

    public void Write(System.IO.BinaryWriter responseWriter)
    {
        responseWriter.Write(this.Version);
        responseWriter.Write(this.revision);
        if (payload == null)
        {
            // A length of -1 marks a null payload, which keeps it apart from an empty array
            // written with length 0.
            responseWriter.Write(-1);
            return;
        }
        responseWriter.Write(this.payload.Length);
        responseWriter.Write(payload, 0, payload.Length);
    }

    public static BlobRecord2 Read(System.IO.BinaryReader responseReader)
    {
        var requestObject = new BlobRecord2();
        requestObject.ReadFields(responseReader);
        return requestObject;
    }

    private void ReadFields(System.IO.BinaryReader responseReader)
    {
        Version = responseReader.ReadInt32();
        revision = responseReader.ReadInt32();
        int arrayLength = responseReader.ReadInt32();
        // Any negative length is read back as null, not only the -1 that Write emits.
        if (arrayLength < 0)
        {
            payload = null;
            return;
        }
        payload = new byte[arrayLength];
        payload = responseReader.ReadBytes(arrayLength);
    }
}
