using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class AuthRequest : BinaryPayload2
{

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AuthRequest()
    {
    }

    /// <summary>
    /// Creates the second login step: the session id from the Login reply as revision and the
    /// client's two session keys, encrypted with the public key from that reply, as payload.
    /// </summary>
    public AuthRequest(int sessionId, byte[] encryptedKeys) : base(sessionId, encryptedKeys)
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
    /// Reads a AuthRequest written by Serialize.
    /// </summary>
    public static AuthRequest Deserialize(BinaryReader reader)
    {
        AuthRequest result = new AuthRequest();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
