using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class InsertRequest : BinaryPayload2
{
    internal string name;
    internal int? version;
    internal string descriptionValue;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public InsertRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public InsertRequest(int revision, byte[] payload, string name, int? version, string descriptionValue) : base(revision, payload)
    {
        this.name = name;
        this.version = version;
        this.descriptionValue = descriptionValue;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the version.
    /// </summary>
    public int? GetVersion()
    {
        return this.version;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public string GetDescription()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.version);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a InsertRequest written by WriteTo.
    /// </summary>
    public static InsertRequest ReadFrom(BinaryReader reader)
    {
        InsertRequest result = new InsertRequest();
        result.name = BinaryFieldIO.ReadString(reader);
        result.version = BinaryFieldIO.ReadNullableInt(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
