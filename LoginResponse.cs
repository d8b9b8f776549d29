using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class LoginResponse : ItemBase
{
    internal DeleteSuccessResult record;
    internal string message;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public LoginResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public LoginResponse(ResultCode mode, string description, DeleteSuccessResult record) : base(mode, description)
    {
        this.record = record;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public LoginResponse(ResultCode mode, string description, DeleteSuccessResult record, string message) : base(mode, description)
    {
        this.record = record;
        this.message = message;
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
        writer.Write(this.record != null);
        if (this.record != null)
        {
            this.record.WriteTo(writer);
        }
        BinaryFieldIO.WriteString(writer, this.message);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a LoginResponse written by WriteTo.
    /// </summary>
    public static LoginResponse ReadFrom(BinaryReader reader)
    {
        LoginResponse result = new LoginResponse();
        result.record = reader.ReadBoolean() ? DeleteSuccessResult.ReadFrom(reader) : null;
        result.message = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
