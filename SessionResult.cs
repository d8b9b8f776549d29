using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class SessionResult : ItemBase
{
    internal DetailRow request;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SessionResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public SessionResult(ResultCode mode, string description, DetailRow request) : base(mode, description)
    {
        this.request = request;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.request; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.request != null);
        if (this.request != null)
        {
            this.request.WriteTo(writer);
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a SessionResult written by Serialize.
    /// </summary>
    public static SessionResult Deserialize(BinaryReader reader)
    {
        SessionResult result = new SessionResult();
        result.request = reader.ReadBoolean() ? DetailRow.ReadFrom(reader) : null;
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
