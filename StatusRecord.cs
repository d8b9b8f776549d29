using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class StatusRecord : BinaryPayload2
{
    internal int code;
    internal string label;
    internal int severity;
    internal bool isEnabled;
    internal bool isHidden;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public StatusRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public StatusRecord(int code, string label, int severity, bool isEnabled, bool isHidden)
    {
        this.code = code;
        this.label = label;
        this.severity = severity;
        this.isEnabled = isEnabled;
        this.isHidden = isHidden;
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public StatusRecord(int revision, byte[] payload, int code, string label, int severity) : base(revision, payload)
    {
        this.code = code;
        this.label = label;
        this.severity = severity;
    }

    /// <summary>
    /// Returns the code.
    /// </summary>
    public int GetCode()
    {
        return this.code;
    }

    /// <summary>
    /// Returns the severity.
    /// </summary>
    public int GetSeverity()
    {
        return this.severity;
    }

    /// <summary>
    /// Returns the is enabled.
    /// </summary>
    public bool GetIsEnabled()
    {
        return this.isEnabled;
    }

    /// <summary>
    /// Returns the is hidden.
    /// </summary>
    public bool GetIsHidden()
    {
        return this.isHidden;
    }

    /// <summary>
    /// Returns the label (the account number text).
    /// </summary>
    public string GetMessage()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.code);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.severity);
        writer.Write(this.isEnabled);
        writer.Write(this.isHidden);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a StatusRecord written by WriteTo.
    /// </summary>
    public static StatusRecord ReadFrom(BinaryReader reader)
    {
        StatusRecord result = new StatusRecord();
        result.code = reader.ReadInt32();
        result.label = BinaryFieldIO.ReadString(reader);
        result.severity = reader.ReadInt32();
        result.isEnabled = reader.ReadBoolean();
        result.isHidden = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
