using System.IO;

/// <summary>
/// Binary layout: flag (bool), payload id (int32), length (int32), then the bytes. A length of -1
/// marks a null payload.
/// </summary>
internal sealed class FlaggedRecord2 : BinaryPayload2
{
    internal bool isFlagged;

    public FlaggedRecord2()
    { }

    public FlaggedRecord2(int id, byte[] data)
        : base(id, data)
    { }

    public bool IsFlagged()
    {
        return isFlagged;
    }

    public void SetFlagged(bool value)
    {
        isFlagged = value;
    }

    public void Write(BinaryWriter writer)
    {
        writer.Write(isFlagged);
        writer.Write(revision);
        if (payload == null)
        {
            // -1 separates null from an empty array, which writes length 0 and no bytes.
            writer.Write(-1);
            return;
        }

        writer.Write(payload.Length);
        writer.Write(payload, 0, payload.Length);
    }

    public static FlaggedRecord2 Read(BinaryReader reader)
    {
        FlaggedRecord2 data = new FlaggedRecord2();
        data.FillData(reader);

        return data;
    }

    private void FillData(BinaryReader reader)
    {
        isFlagged = reader.ReadBoolean();
        revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if (length < 0)
        {
            payload = null;
            return;
        }

        payload = new byte[length];
        // ReadBytes returns fewer bytes than asked for at end of stream, so the payload can be
        // shorter than length.
        payload = reader.ReadBytes(length);
    }
}
