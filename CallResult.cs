using System;
using System.IO;

/// <summary>
/// Reply message: the reserved number as a NameHolder text, then the result code and the description
/// of ItemBase.
/// </summary>
internal sealed class CallResult : ItemBase
{
    internal NameHolder nameholder;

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
    /// Returns the reserved number.
    /// </summary>
    public NameHolder GetReservation()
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
    /// Writes a presence byte and the number's text, then the result code and the description;
    /// ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.nameholder != null);
        if (this.nameholder != null)
        {
            BinaryFieldIO.WriteString(writer, this.nameholder.GetText());
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a CallResult written by WriteTo.
    /// </summary>
    public static CallResult ReadFrom(BinaryReader reader)
    {
        CallResult result = new CallResult();
        result.nameholder = reader.ReadBoolean() ? new NameHolder(BinaryFieldIO.ReadString(reader)) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
