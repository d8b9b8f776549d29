/// <summary>
/// Binary payload with no fields of its own beyond the base id and bytes.
/// </summary>
internal sealed class SerializedBlob : BinaryPayload2
{
    public SerializedBlob()
    {
    }

    public SerializedBlob(int blobId, byte[] payload) : base(blobId, payload)
    {
    }
}
