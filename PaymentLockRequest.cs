using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class PaymentLockRequest : BinaryPayload2
{
    internal int index;
    internal int secondindex;
    internal int thirdindex;
    internal int fourthindex;
    internal bool isLocked;
    internal bool isfor;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public PaymentLockRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public PaymentLockRequest(int revision, byte[] payload, int index, int secondindex, int thirdindex, int fourthindex, bool isLocked, bool isfor) : base(revision, payload)
    {
        this.index = index;
        this.secondindex = secondindex;
        this.thirdindex = thirdindex;
        this.fourthindex = fourthindex;
        this.isLocked = isLocked;
        this.isfor = isfor;
    }

    /// <summary>
    /// Returns the index.
    /// </summary>
    public int GetIndex()
    {
        return this.index;
    }

    /// <summary>
    /// Returns the is locked.
    /// </summary>
    public bool GetIsLocked()
    {
        return this.isLocked;
    }

    /// <summary>
    /// Returns the count.
    /// </summary>
    public int GetCount()
    {
        return this.secondindex;
    }

    /// <summary>
    /// Returns the level.
    /// </summary>
    public int GetLevel()
    {
        return this.thirdindex;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public int GetKind()
    {
        return this.fourthindex;
    }

    /// <summary>
    /// Returns the value value.
    /// </summary>
    public bool GetValue()
    {
        return this.isfor;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.index);
        writer.Write(this.secondindex);
        writer.Write(this.thirdindex);
        writer.Write(this.fourthindex);
        writer.Write(this.isLocked);
        writer.Write(this.isfor);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a PaymentLockRequest written by WriteTo.
    /// </summary>
    public static PaymentLockRequest ReadFrom(BinaryReader reader)
    {
        PaymentLockRequest result = new PaymentLockRequest();
        result.index = reader.ReadInt32();
        result.secondindex = reader.ReadInt32();
        result.thirdindex = reader.ReadInt32();
        result.fourthindex = reader.ReadInt32();
        result.isLocked = reader.ReadBoolean();
        result.isfor = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
