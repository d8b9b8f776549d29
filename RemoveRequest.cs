/*
 * Binary form of a remove request: the target id, the inherited revision, then the payload as a
 * length and raw bytes, with -1 standing for a null payload.
 */
using System.IO;

internal sealed class RemoveRequest : BinaryPayload2
{
    internal int targetId;

    public RemoveRequest()
    {
    }

    /// <summary>
    /// Revision is not set here. It is inherited and is written as whatever value it holds.
    /// </summary>
    public RemoveRequest(int kind, byte[] payload, int targetId)
        : base(kind, payload)
    {
        this.targetId = targetId;
    }

    public int GetTargetId()
    {
        return targetId;
    }

    public void Write(BinaryWriter writer)
    {
        writer.Write(targetId);
        writer.Write(revision);
        if (payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static RemoveRequest Read(BinaryReader reader)
    {
        RemoveRequest request = new RemoveRequest();
        request.ReadFrom(reader);
        return request;
    }

    private void ReadFrom(BinaryReader reader)
    {
        targetId = reader.ReadInt32();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        // Any negative length reads back as null, so an empty payload (length 0) stays distinct
        // from null.
        if (length < 0)
        {
            payload = null;
            return;
        }
        payload = new byte[length];
        payload = reader.ReadBytes(length);
    }
}
