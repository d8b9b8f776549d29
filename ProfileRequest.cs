using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class ProfileRequest : BinaryPayload2
{
    internal int id;
    internal string name;
    internal bool isActive;
    internal int? parentId;
    internal string note;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ProfileRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public ProfileRequest(int revision, byte[] payload, int id, string name, int? parentId, bool isActive, string note) : base(revision, payload)
    {
        this.id = id;
        this.name = name;
        this.parentId = parentId;
        this.isActive = isActive;
        this.note = note;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the is active.
    /// </summary>
    public bool GetIsActive()
    {
        return this.isActive;
    }

    /// <summary>
    /// Returns the parent id.
    /// </summary>
    public int? GetParentId()
    {
        return this.parentId;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.note;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        writer.Write(this.isActive);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        BinaryFieldIO.WriteString(writer, this.note);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a ProfileRequest written by WriteTo.
    /// </summary>
    public static ProfileRequest ReadFrom(BinaryReader reader)
    {
        ProfileRequest result = new ProfileRequest();
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.isActive = reader.ReadBoolean();
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.note = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
