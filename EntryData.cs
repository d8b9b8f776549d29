using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class EntryData
{
    internal bool enabled;
    internal string address;
    internal int id;
    internal string name;
    internal int? folderId;
    internal string folderName;
    internal string userName;
    internal string notes;
    internal int sequence;
    internal string reference;
    internal byte[] byteValue;
    internal bool isMarked;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public EntryData()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public EntryData(bool enabled, string address, int id, string name, int? folderId, string folderName, string userName, string notes, int sequence, string reference, byte[] byteValue, bool isMarked)
    {
        this.enabled = enabled;
        this.address = address;
        this.id = id;
        this.name = name;
        this.folderId = folderId;
        this.folderName = folderName;
        this.userName = userName;
        this.notes = notes;
        this.sequence = sequence;
        this.reference = reference;
        this.byteValue = byteValue;
        this.isMarked = isMarked;
    }

    /// <summary>
    /// Returns the enabled.
    /// </summary>
    public bool GetEnabled()
    {
        return this.enabled;
    }

    /// <summary>
    /// Returns the address.
    /// </summary>
    public string GetAddress()
    {
        return this.address;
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
    /// Returns the folder id.
    /// </summary>
    public int? GetFolderId()
    {
        return this.folderId;
    }

    /// <summary>
    /// Returns the folder name.
    /// </summary>
    public string GetFolderName()
    {
        return this.folderName;
    }

    /// <summary>
    /// Returns the user name.
    /// </summary>
    public string GetUserName()
    {
        return this.userName;
    }

    /// <summary>
    /// Returns the notes.
    /// </summary>
    public string GetNotes()
    {
        return this.notes;
    }

    /// <summary>
    /// Returns the is marked.
    /// </summary>
    public bool IsMarked()
    {
        return this.isMarked;
    }

    /// <summary>
    /// Returns the port.
    /// </summary>
    public int GetPort()
    {
        return this.sequence;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.enabled);
        BinaryFieldIO.WriteString(writer, this.address);
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.folderId);
        BinaryFieldIO.WriteString(writer, this.folderName);
        BinaryFieldIO.WriteString(writer, this.userName);
        BinaryFieldIO.WriteString(writer, this.notes);
        writer.Write(this.sequence);
        BinaryFieldIO.WriteString(writer, this.reference);
        BinaryFieldIO.WriteBytes(writer, this.byteValue);
        writer.Write(this.isMarked);
    }

    /// <summary>
    /// Reads a EntryData written by WriteTo.
    /// </summary>
    public static EntryData ReadFrom(BinaryReader reader)
    {
        EntryData result = new EntryData();
        result.enabled = reader.ReadBoolean();
        result.address = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.folderId = BinaryFieldIO.ReadNullableInt(reader);
        result.folderName = BinaryFieldIO.ReadString(reader);
        result.userName = BinaryFieldIO.ReadString(reader);
        result.notes = BinaryFieldIO.ReadString(reader);
        result.sequence = reader.ReadInt32();
        result.reference = BinaryFieldIO.ReadString(reader);
        result.byteValue = BinaryFieldIO.ReadBytes(reader);
        result.isMarked = reader.ReadBoolean();
        return result;
    }
}
