using System.IO;

/// <summary>
/// Second login step (opcode 108): the session id from the Login reply as revision and, as
/// payload, the client's two session keys encrypted with the public key from that reply.
/// </summary>
internal sealed class AuthRequest : BinaryPayload2
{
    public AuthRequest()
    {
    }

    public AuthRequest(int sessionId, byte[] encryptedKeys)
        : base(sessionId, encryptedKeys)
    {
    }

    /// <summary>
    /// Layout: revision, then the payload length (-1 for null) and its bytes.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static AuthRequest Deserialize(BinaryReader reader)
    {
        AuthRequest request = new AuthRequest();
        request.revision = reader.ReadInt32();
        request.payload = BinaryFieldIO.ReadBytes(reader);
        return request;
    }
}
