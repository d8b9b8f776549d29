using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class CallResult : ItemBase
{
    internal NameHolder nameholder;
    internal int reservation;
    internal int ckoValue;
    internal int CounterValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CallResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public CallResult(ResultCode mode, string description, NameHolder nameholder) : base(mode, description)
    {
        this.nameholder = nameholder;
    }

    /// <summary>
    /// The number the service handed out, as text.
    /// </summary>
    public NameHolder GetNameHolder()
    {
        return this.nameholder;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.nameholder; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        // this.nameholder cannot be written: no writer for NameHolder
        writer.Write(this.reservation);
        writer.Write(this.ckoValue);
        writer.Write(this.CounterValue);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a CallResult written by WriteTo.
    /// </summary>
    public static CallResult ReadFrom(BinaryReader reader)
    {
        CallResult result = new CallResult();
        // result.nameholder cannot be read: no reader for NameHolder
        result.reservation = reader.ReadInt32();
        result.ckoValue = reader.ReadInt32();
        result.CounterValue = reader.ReadInt32();
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
