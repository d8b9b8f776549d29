using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class Folder
{
    internal int id;
    internal string name;
    internal int? parentid;
    internal string path;
    internal string comment;
    internal Folder[] subFolders;
    internal ColumnDefinition[] columns;
    internal int ukfValue;
    internal Folder[] subfolders;
    internal Folder Parent;
    internal Folder[] SubFolders;
    internal ColumnDefinition[] Columns;
    internal int Ordinal;
    internal string Name;
    internal int Size;
    internal string DataType;
    internal string Caption;
    internal Folder parent;
    internal Folder[] children;
    internal ColumnDefinition[] columns2;
    internal int orderIndex;
    internal string label;
    internal int? parentId;
    internal string code;
    internal string note;
    internal Folder[] Children;
    internal int Id;
    internal int? SortOrder;
    internal string Note;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public Folder()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public Folder(int id, string name, int? parentid, string path, string comment)
    {
        this.id = id;
        this.name = name;
        this.parentid = parentid;
        this.path = path;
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
    /// Returns the sub folders.
    /// </summary>
    public Folder[] GetSubFolders()
    {
        return this.subFolders;
    }

    /// <summary>
    /// Returns the columns.
    /// </summary>
    public ColumnDefinition[] GetColumns()
    {
        return this.columns;
    }

    /// <summary>
    /// Returns the ukf value.
    /// </summary>
    public int ukf()
    {
        return this.ukfValue;
    }

    /// <summary>
    /// Returns the subfolders.
    /// </summary>
    public Folder[] GetSubfolders()
    {
        return this.subfolders;
    }
}
