using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
public sealed class DocumentHeader
{
    internal bool isLocked;
    internal string name;
    internal int qgjValue;
    internal string qgkValue;
    internal System.DateTime date;
    internal bool qggValue;
    internal int qghValue;
    internal string qgnValue;
    internal int? parentId;
    internal int? ownerId;
    internal int level;
    internal int number;
    internal System.DateTime? qglValue;
    internal int? directionId;
    internal bool isReady;
    internal bool isGroup;
    internal int qgoValue;
    internal int qgpValue;
    internal int? groupId;
    internal int? linkedId;
    internal int? docNumber;
    internal int categoryId;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public DocumentHeader()
    {
    }

    /// <summary>
    /// Creates the record from its values.
    /// </summary>
    public DocumentHeader(bool isLocked, string name, int qgjValue, string qgkValue, System.DateTime date, bool qggValue, int qghValue, string qgnValue, int? parentId, int? ownerId)
    {
        this.isLocked = isLocked;
        this.name = name;
        this.qgjValue = qgjValue;
        this.qgkValue = qgkValue;
        this.date = date;
        this.qggValue = qggValue;
        this.qghValue = qghValue;
        this.qgnValue = qgnValue;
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
    /// Returns the level.
    /// </summary>
    public int GetLevel()
    {
        return this.level;
    }

    /// <summary>
    /// Returns the number.
    /// </summary>
    public int GetNumber()
    {
        return this.number;
    }

    /// <summary>
    /// Returns the qgl value.
    /// </summary>
    public System.DateTime? qgl()
    {
        return this.qglValue;
    }

    /// <summary>
    /// Returns the direction.
    /// </summary>
    public int GetDirection()
    {
        return this.qghValue;
    }

    /// <summary>
    /// Returns the record id.
    /// </summary>
    public System.DateTime GetRecordId()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the direction id.
    /// </summary>
    public int? GetDirectionId()
    {
        return this.directionId;
    }

    /// <summary>
    /// Returns the is closed.
    /// </summary>
    public bool IsClosed()
    {
        return this.qggValue;
    }

    /// <summary>
    /// Returns the pay direction code.
    /// </summary>
    public int GetPayDirectionCode()
    {
        return this.qghValue;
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
        return this.qgnValue;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.qgjValue;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public System.DateTime GetKind()
    {
        return this.date;
    }

    /// <summary>
    /// Returns the is ready.
    /// </summary>
    public bool GetIsReady()
    {
        return this.isReady;
    }

    /// <summary>
    /// Returns the is group.
    /// </summary>
    public bool IsGroup()
    {
        return this.isGroup;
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
        return this.qghValue;
    }

    /// <summary>
    /// Returns the qgo value.
    /// </summary>
    public int qgo()
    {
        return this.qgoValue;
    }

    /// <summary>
    /// Returns the qgp value.
    /// </summary>
    public int qgp()
    {
        return this.qgpValue;
    }

    /// <summary>
    /// Returns the group id.
    /// </summary>
    public int? GetGroupId()
    {
        return this.groupId;
    }

    /// <summary>
    /// Returns the pay direction.
    /// </summary>
    public int GetPayDirection()
    {
        return this.qghValue;
    }

    /// <summary>
    /// Returns the linked id.
    /// </summary>
    public int? GetLinkedId()
    {
        return this.linkedId;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.qgkValue;
    }

    /// <summary>
    /// Returns the doc number.
    /// </summary>
    public int? GetDocNumber()
    {
        return this.docNumber;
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
        return this.qgnValue;
    }

    /// <summary>
    /// Returns the category id.
    /// </summary>
    public int GetCategoryId()
    {
        return this.categoryId;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.isLocked);
        BinaryFieldIO.WriteString(writer, this.name);
        writer.Write(this.qgjValue);
        BinaryFieldIO.WriteString(writer, this.qgkValue);
        writer.Write(this.date.ToBinary());
        writer.Write(this.qggValue);
        writer.Write(this.qghValue);
        BinaryFieldIO.WriteString(writer, this.qgnValue);
        BinaryFieldIO.WriteNullableInt(writer, this.parentId);
        BinaryFieldIO.WriteNullableInt(writer, this.ownerId);
        writer.Write(this.level);
        writer.Write(this.number);
        writer.Write(this.qglValue.HasValue);
        if (this.qglValue.HasValue)
        {
            writer.Write(this.qglValue.Value.ToBinary());
        }
        BinaryFieldIO.WriteNullableInt(writer, this.directionId);
        writer.Write(this.isReady);
        writer.Write(this.isGroup);
        writer.Write(this.qgoValue);
        writer.Write(this.qgpValue);
        BinaryFieldIO.WriteNullableInt(writer, this.groupId);
        BinaryFieldIO.WriteNullableInt(writer, this.linkedId);
        BinaryFieldIO.WriteNullableInt(writer, this.docNumber);
        writer.Write(this.categoryId);
    }

    /// <summary>
    /// Reads a DocumentHeader written by WriteTo.
    /// </summary>
    public static DocumentHeader ReadFrom(BinaryReader reader)
    {
        DocumentHeader result = new DocumentHeader();
        result.isLocked = reader.ReadBoolean();
        result.name = BinaryFieldIO.ReadString(reader);
        result.qgjValue = reader.ReadInt32();
        result.qgkValue = BinaryFieldIO.ReadString(reader);
        result.date = System.DateTime.FromBinary(reader.ReadInt64());
        result.qggValue = reader.ReadBoolean();
        result.qghValue = reader.ReadInt32();
        result.qgnValue = BinaryFieldIO.ReadString(reader);
        result.parentId = BinaryFieldIO.ReadNullableInt(reader);
        result.ownerId = BinaryFieldIO.ReadNullableInt(reader);
        result.level = reader.ReadInt32();
        result.number = reader.ReadInt32();
        result.qglValue = reader.ReadBoolean() ? System.DateTime.FromBinary(reader.ReadInt64()) : (System.DateTime?)null;
        result.directionId = BinaryFieldIO.ReadNullableInt(reader);
        result.isReady = reader.ReadBoolean();
        result.isGroup = reader.ReadBoolean();
        result.qgoValue = reader.ReadInt32();
        result.qgpValue = reader.ReadInt32();
        result.groupId = BinaryFieldIO.ReadNullableInt(reader);
        result.linkedId = BinaryFieldIO.ReadNullableInt(reader);
        result.docNumber = BinaryFieldIO.ReadNullableInt(reader);
        result.categoryId = reader.ReadInt32();
        return result;
    }
}
