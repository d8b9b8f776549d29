using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ColumnDefinition
{
    internal int id;
    internal string name;
    internal int? folderId;
    internal string folderName;
    internal string notes;
    internal string comment;
    internal int aaugValue;
    internal Folder Owner;
    internal int Ordinal;
    internal string Name;
    internal int Size;
    internal string DataType;
    internal string DefaultValue;
    internal string Caption;
    internal Folder source;
    internal int id2;
    internal string name2;
    internal int? parentId;
    internal string caption;
    internal string format;
    internal string note;
    internal Folder Folder;
    internal int Id;
    internal string Title;
    internal int? ParentId;
    internal string Format;
    internal string Note;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnDefinition()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnDefinition(int id, string name, int? folderId, string folderName, string notes, string comment)
    {
        this.id = id;
        this.name = name;
        this.folderId = folderId;
        this.folderName = folderName;
        this.notes = notes;
        this.comment = comment;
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
    /// Returns the notes.
    /// </summary>
    public string GetNotes()
    {
        return this.notes;
    }

    /// <summary>
    /// Returns the aaug value.
    /// </summary>
    public int aaug()
    {
        return this.aaugValue;
    }
}
