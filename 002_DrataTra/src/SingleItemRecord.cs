using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class SingleItemRecord : ItemBase
{
    internal Account record;
    internal byte[] payloadValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SingleItemRecord()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public SingleItemRecord(ResultCode mode, string description, Account record, byte[] payloadValue) : base(mode, description)
    {
        this.record = record;
        this.payloadValue = payloadValue;
    }

    /// <summary>
    /// Returns the record.
    /// </summary>
    public Account GetRecord()
    {
        return this.record;
    }

    /// <summary>
    /// Returns the payload value.
    /// </summary>
    public byte[] GetPayload()
    {
        return this.payloadValue;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.record; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        // this.record cannot be written: no writer for Account
        BinaryFieldIO.WriteBytes(writer, this.payloadValue);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a SingleItemRecord written by WriteTo.
    /// </summary>
    public static SingleItemRecord ReadFrom(BinaryReader reader)
    {
        SingleItemRecord result = new SingleItemRecord();
        // result.record cannot be read: no reader for Account
        result.payloadValue = BinaryFieldIO.ReadBytes(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
