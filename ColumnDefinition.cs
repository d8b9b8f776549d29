using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class ColumnDefinition : StatefulRecordBase
{
    internal int id;
    internal string name;
    internal int? folderId;
    internal string folderName;
    internal string descriptionValue;
    internal string notes;
    internal int aaugValue;
    internal Folder Owner;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ColumnDefinition()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public ColumnDefinition(int id, string name, int? folderId, string folderName, string descriptionValue, string notes)
    {
        this.id = id;
        this.name = name;
        this.folderId = folderId;
        this.folderName = folderName;
        this.descriptionValue = descriptionValue;
        this.notes = notes;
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
    /// Returns the description value.
    /// </summary>
    public string GetDescription()
    {
        return this.descriptionValue;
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

    public override int GetIdentifier()
    {
        return this.id;
    }

    public override int? GetMaxRows()
    {
        return this.folderId;
    }

    public override void SetMaxRows(int? value)
    {
        this.folderId = value;
    }

    public override TreeItem GetSource()
    {
        return this.Owner;
    }

    public override void SetSource(TreeItem source)
    {
        this.Owner = (Folder)source;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.name);
        BinaryFieldIO.WriteNullableInt(writer, this.folderId);
        BinaryFieldIO.WriteString(writer, this.folderName);
        BinaryFieldIO.WriteString(writer, this.descriptionValue);
        BinaryFieldIO.WriteString(writer, this.notes);
        writer.Write(this.aaugValue);
        writer.Write(this.Owner != null);
        if (this.Owner != null)
        {
            this.Owner.WriteTo(writer);
        }
    }

    /// <summary>
    /// Reads a ColumnDefinition written by WriteTo.
    /// </summary>
    public static ColumnDefinition ReadFrom(BinaryReader reader)
    {
        ColumnDefinition result = new ColumnDefinition();
        result.id = reader.ReadInt32();
        result.name = BinaryFieldIO.ReadString(reader);
        result.folderId = BinaryFieldIO.ReadNullableInt(reader);
        result.folderName = BinaryFieldIO.ReadString(reader);
        result.descriptionValue = BinaryFieldIO.ReadString(reader);
        result.notes = BinaryFieldIO.ReadString(reader);
        result.aaugValue = reader.ReadInt32();
        result.Owner = reader.ReadBoolean() ? Folder.ReadFrom(reader) : null;
        return result;
    }
}
