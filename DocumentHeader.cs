using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class DocumentHeader
{
    internal bool isLocked;
    internal string name;
    internal int id;
    internal string title;
    internal System.DateTime date;
    internal bool isClosed;
    internal int payDirection;
    internal string note;
    internal int? parentId;
    internal int? ownerId;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DocumentHeader()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DocumentHeader(bool isLocked, string name, int id, string title, System.DateTime date, bool isClosed, int payDirection, string note, int? parentId, int? ownerId)
    {
        this.isLocked = isLocked;
        this.name = name;
        this.id = id;
        this.title = title;
        this.date = date;
        this.isClosed = isClosed;
        this.payDirection = payDirection;
        this.note = note;
        this.parentId = parentId;
        this.ownerId = ownerId;
    }

    /// <summary>
    /// Returns the is locked.
    /// </summary>
    public bool IsLocked()
    {
        return this.isLocked;
    }

    /// <summary>
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the date.
    /// </summary>
    public System.DateTime GetDate()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the parent id.
    /// </summary>
    public int? GetParentId()
    {
        return this.parentId;
    }

    /// <summary>
    /// Returns the owner id.
    /// </summary>
    public int? GetOwnerId()
    {
        return this.ownerId;
    }

    /// <summary>
    /// Returns the direction.
    /// </summary>
    public int GetDirection()
    {
        return this.payDirection;
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public System.DateTime GetRecordId()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the is closed.
    /// </summary>
    public bool IsClosed()
    {
        return this.isClosed;
    }

    /// <summary>
    /// Returns the pay direction code.
    /// </summary>
    public int GetPayDirectionCode()
    {
        return this.payDirection;
    }

    /// <summary>
    /// Returns the period.
    /// </summary>
    public System.DateTime GetPeriod()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.note;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public System.DateTime GetKind()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the created date.
    /// </summary>
    public System.DateTime GetCreatedDate()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the version.
    /// </summary>
    public int GetVersion()
    {
        return this.payDirection;
    }

    /// <summary>
    /// Returns the pay direction.
    /// </summary>
    public int GetPayDirection()
    {
        return this.payDirection;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the reference.
    /// </summary>
    public System.DateTime GetReference()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the notes.
    /// </summary>
    public string GetNotes()
    {
        return this.note;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.isLocked);
        BinaryFieldIO.WriteString(writer, this.name);
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.title);
        writer.Write(this.date.ToBinary());
        writer.Write(this.isClosed);
        writer.Write(this.payDirection);
        BinaryFieldIO.WriteString(writer, this.note);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        BinaryFieldIO.WriteNullableInt(writer, this.ownerId);
    }

    /// <summary>
    /// Reads a DocumentHeader written by WriteTo.
    /// </summary>
    public static DocumentHeader ReadFrom(BinaryReader reader)
    {
        DocumentHeader result = new DocumentHeader();
        result.isLocked = reader.ReadBoolean();
        result.name = BinaryFieldIO.ReadString(reader);
        result.id = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.date = System.DateTime.FromBinary(reader.ReadInt64());
        result.isClosed = reader.ReadBoolean();
        result.payDirection = reader.ReadInt32();
        result.note = BinaryFieldIO.ReadString(reader);
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.ownerId = BinaryFieldIO.ReadNullableInt(reader);
        return result;
    }
}
