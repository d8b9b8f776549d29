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
    internal int port;
    internal bool IsActive;
    internal string Name;
    internal int Number;
    internal string Code;
    internal int ParentId;
    internal string Caption;
    internal string Note;
    internal string Comment;
    internal int Kind;
    internal string GroupsData;
    internal byte[] Data;
    internal bool IsTemplate;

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
        return this.port;
    }
}
