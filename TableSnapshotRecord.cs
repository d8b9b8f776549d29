using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class TableSnapshotRecord : BinaryPayload2
{
    internal LineItem[] items;
    internal DrataTra.PaymentDetails[] details;
    internal DeleteRequest3[] tags;
    internal int priority;
    internal bool isActive;
    internal bool isLocked;
    internal string title;
    internal System.DateTime date;
    internal string note;
    internal bool isArchived;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TableSnapshotRecord()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public TableSnapshotRecord(int revision, byte[] payload, LineItem[] items, DrataTra.PaymentDetails[] details, DeleteRequest3[] tags, int priority, bool isActive, bool isLocked, string title, System.DateTime date, string note, bool isArchived) : base(revision, payload)
    {
        this.items = items;
        this.details = details;
        this.tags = tags;
        this.priority = priority;
        this.isActive = isActive;
        this.isLocked = isLocked;
        this.title = title;
        this.date = date;
        this.note = note;
        this.isArchived = isArchived;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public LineItem[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the details.
    /// </summary>
    public DrataTra.PaymentDetails[] GetDetails()
    {
        return this.details;
    }

    /// <summary>
    /// Returns the tags.
    /// </summary>
    public DeleteRequest3[] GetTags()
    {
        return this.tags;
    }

    /// <summary>
    /// Returns the priority.
    /// </summary>
    public int GetPriority()
    {
        return this.priority;
    }

    /// <summary>
    /// Returns the is active.
    /// </summary>
    public bool GetIsActive()
    {
        return this.isActive;
    }

    /// <summary>
    /// Returns the is locked.
    /// </summary>
    public bool GetIsLocked()
    {
        return this.isLocked;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the date.
    /// </summary>
    public System.DateTime GetDate()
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
    /// Returns the is archived.
    /// </summary>
    public bool GetIsArchived()
    {
        return this.isArchived;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (LineItem item8 in this.items)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    BinaryFieldIO.WriteNullableInt(writer, item8.GroupId);
                    writer.Write(item8.LineId);
                    BinaryFieldIO.WriteNullableInt(writer, item8.AccountId);
                    writer.Write(item8.Amount);
                    writer.Write(item8.Balance);
                    BinaryFieldIO.WriteString(writer, item8.Code);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteString(writer, item8.Description);
                    writer.Write(item8.IsActive);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Sequence);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Offset);
                    writer.Write(item8.IsSelected);
                    writer.Write(item8.Kind);
                }
            }
        }
        if (this.details == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.details.Length);
            foreach (DrataTra.PaymentDetails item8 in this.details)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.Id);
                    BinaryFieldIO.WriteNullableInt(writer, item8.ParentId);
                    writer.Write(item8.Index);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Sequence);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Limit);
                    writer.Write(item8.Amount);
                    writer.Write(item8.Fee);
                    BinaryFieldIO.WriteString(writer, item8.Code);
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteString(writer, item8.Description);
                    writer.Write(item8.IsActive);
                    BinaryFieldIO.WriteNullableInt(writer, item8.Offset);
                    writer.Write(item8.IsSelected);
                    writer.Write(item8.Kind);
                }
            }
        }
        if (this.tags == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.tags.Length);
            foreach (DeleteRequest3 item8 in this.tags)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write(item8.id);
                }
            }
        }
        writer.Write(this.priority);
        writer.Write(this.isActive);
        writer.Write(this.isLocked);
        BinaryFieldIO.WriteString(writer, this.title);
        writer.Write(this.date.ToBinary());
        BinaryFieldIO.WriteString(writer, this.note);
        writer.Write(this.isArchived);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a TableSnapshotRecord written by WriteTo.
    /// </summary>
    public static TableSnapshotRecord ReadFrom(BinaryReader reader)
    {
        TableSnapshotRecord result = new TableSnapshotRecord();
        int count57 = reader.ReadInt32();
        result.items = count57 < 0 ? null : new LineItem[count57];
        for (int i57 = 0; i57 < count57; i57++)
        {
            if (reader.ReadBoolean())
            {
                LineItem value = new LineItem();
                value.GroupId = BinaryFieldIO.ReadNullableInt(reader);
                value.LineId = reader.ReadInt32();
                value.AccountId = BinaryFieldIO.ReadNullableInt(reader);
                value.Amount = reader.ReadDecimal();
                value.Balance = reader.ReadDecimal();
                value.Code = BinaryFieldIO.ReadString(reader);
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Description = BinaryFieldIO.ReadString(reader);
                value.IsActive = reader.ReadBoolean();
                value.Sequence = BinaryFieldIO.ReadNullableInt(reader);
                value.Offset = BinaryFieldIO.ReadNullableInt(reader);
                value.IsSelected = reader.ReadBoolean();
                value.Kind = reader.ReadInt32();
                result.items[i57] = value;
            }
            else
            {
                result.items[i57] = null;
            }
        }
        int count58 = reader.ReadInt32();
        result.details = count58 < 0 ? null : new DrataTra.PaymentDetails[count58];
        for (int i58 = 0; i58 < count58; i58++)
        {
            if (reader.ReadBoolean())
            {
                DrataTra.PaymentDetails value = new DrataTra.PaymentDetails();
                value.Id = reader.ReadInt32();
                value.ParentId = BinaryFieldIO.ReadNullableInt(reader);
                value.Index = reader.ReadInt32();
                value.Sequence = BinaryFieldIO.ReadNullableInt(reader);
                value.Limit = BinaryFieldIO.ReadNullableInt(reader);
                value.Amount = reader.ReadDecimal();
                value.Fee = reader.ReadDecimal();
                value.Code = BinaryFieldIO.ReadString(reader);
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Description = BinaryFieldIO.ReadString(reader);
                value.IsActive = reader.ReadBoolean();
                value.Offset = BinaryFieldIO.ReadNullableInt(reader);
                value.IsSelected = reader.ReadBoolean();
                value.Kind = reader.ReadInt32();
                result.details[i58] = value;
            }
            else
            {
                result.details[i58] = null;
            }
        }
        int count59 = reader.ReadInt32();
        result.tags = count59 < 0 ? null : new DeleteRequest3[count59];
        for (int i59 = 0; i59 < count59; i59++)
        {
            if (reader.ReadBoolean())
            {
                DeleteRequest3 value = new DeleteRequest3();
                value.id = reader.ReadInt32();
                result.tags[i59] = value;
            }
            else
            {
                result.tags[i59] = null;
            }
        }
        result.priority = reader.ReadInt32();
        result.isActive = reader.ReadBoolean();
        result.isLocked = reader.ReadBoolean();
        result.title = BinaryFieldIO.ReadString(reader);
        result.date = System.DateTime.FromBinary(reader.ReadInt64());
        result.note = BinaryFieldIO.ReadString(reader);
        result.isArchived = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
