/*
 * Carries one result item that pairs a ResultCode and description with an optional RecordBase
 * attachment and an optional note, and moves it through a binary stream. WriteTo writes presence
 * flags and values in a fixed order. ReadFrom, through ReadFields, reads them back in the same
 * order, so the two must always change together.
 */
using System;
using System.IO;

internal sealed class AttachmentRecord : ItemBase
{
    internal RecordBase attachment;
    internal String note;

    public AttachmentRecord()
    {
    }

    public AttachmentRecord(ResultCode code, String description, RecordBase attachment) : base(code, description)
    {
        this.attachment = attachment;
    }

    public AttachmentRecord(ResultCode code, String description, RecordBase attachment, String note) : base(code, description)
    {
        this.attachment = attachment;
        this.note = note;
    }

    public String GetNote()
    {
        return note;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override Object Content
    {
        get { return attachment; }
    }

    public RecordBase GetAttachment()
    {
        return attachment;
    }

    /// <summary>
    /// Layout is an attachment flag byte, a note flag byte plus the string, Mode2 as an Int32, then
    /// a Description flag byte plus the string. Each string sits behind a 1 flag because
    /// BinaryWriter.Write(String) throws on null.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (attachment == null)
            writer.Write((Byte)0);
        else
            writer.Write((Byte)1);
        if (note == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            writer.Write(note);
        }
        writer.Write((Int32)Mode2);
        if (Description == null)
        {
            writer.Write((Byte)0);
            return;
        }
        writer.Write((Byte)1);
        writer.Write(Description);
    }

    public static AttachmentRecord ReadFrom(BinaryReader reader)
    {
        AttachmentRecord record = new AttachmentRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        // Only a flag byte is stored for the attachment, so a nonzero byte yields a newly
        // constructed RecordBase.
        if (reader.ReadByte() == 0)
            attachment = null;
        else
            attachment = new RecordBase();
        if (reader.ReadByte() == 0)
            note = null;
        else
            note = reader.ReadString();
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
