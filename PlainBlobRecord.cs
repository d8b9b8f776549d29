/*
 * A BinaryPayload2 that adds nothing; both constructors pass straight through to the base.
 */
using System.Data.SqlServerCe;

internal sealed class PlainBlobRecord : BinaryPayload2
{
    public PlainBlobRecord()
    {
    }

    public PlainBlobRecord(int payloadType, byte[] payloadData) : base(payloadType, payloadData)
    {
    }
}
