using System;
using System.IO;

/// <summary>
/// Single-item result holding one template entry, written with the same marker-byte and
/// length-prefix rules as the layout record.
/// </summary>
internal sealed class TemplateRecord2 : ItemBase
{
    internal EntryData Template;

    public TemplateRecord2()
        : base()
    {

    }

    public TemplateRecord2(ResultCode code, String description, EntryData template)
        : base(code, description)
    {
        Template = template;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override Object Content
    {
        get { return Template; }
    }

    public EntryData GetTemplate() { return Template; }

    /// <summary>
    /// Order: template marker and fields, then the result code, then the description.
    /// DeserializeInstance reads in the same order.
    /// </summary>
    public void WriteTemplate(BinaryWriter writer)
    {
        if (Template == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            // IsActive, Number, Kind and IsTemplate have no marker and are always written when the
            // template is present.
            writer.Write(Template.IsActive);

            if (Template.Name == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.Name);
            }

            writer.Write(Template.Number);

            if (Template.Code == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.Code);
            }

            if (Template.ParentId.HasValue)
            {
                writer.Write((byte)1);
                writer.Write(Template.ParentId.Value);
            }
            else
                writer.Write((byte)0);

            if (Template.Caption == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.Caption);
            }

            if (Template.Note == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.Note);
            }

            if (Template.Comment == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.Comment);
            }

            writer.Write(Template.Kind);

            if (Template.GroupsData == null)
                writer.Write((byte)0);
            else
            {
                writer.Write((byte)1);
                writer.Write(Template.GroupsData);
            }

            // Data is a raw byte array: length -1 for null, then the bytes with no element
            // markers.
            if (Template.Data == null)
                writer.Write((Int32)(-1));
            else
            {
                writer.Write(Template.Data.Length);
                writer.Write(Template.Data, 0, Template.Data.Length);
            }

            writer.Write(Template.IsTemplate);
        }

        // The result code is written as an Int32 even when Template is null.
        writer.Write((Int32)Mode2);

        if (Description == null)
            writer.Write((byte)0);
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static TemplateRecord2 ReadTemplateRecord(BinaryReader reader)
    {
        TemplateRecord2 retval = new TemplateRecord2();
        retval.DeserializeInstance(reader);
        return retval;
    }

    private void DeserializeInstance(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
            Template = null;
        else
        {
            Template = new EntryData();
            Template.IsActive = reader.ReadBoolean();

            if (reader.ReadByte() == 0)
                Template.Name = null;
            else
                Template.Name = reader.ReadString();

            Template.Number = reader.ReadInt32();

            if (reader.ReadByte() == 0)
                Template.Code = null;
            else
                Template.Code = reader.ReadString();

            // For ParentId a nonzero marker means a value follows, mirroring the HasValue test in
            // the writer.
            if (reader.ReadByte() != 0)
                Template.ParentId = reader.ReadInt32();
            else
                Template.ParentId = null;

            if (reader.ReadByte() == 0)
                Template.Caption = null;
            else
                Template.Caption = reader.ReadString();

            if (reader.ReadByte() == 0)
                Template.Note = null;
            else
                Template.Note = reader.ReadString();

            if (reader.ReadByte() == 0)
                Template.Comment = null;
            else
                Template.Comment = reader.ReadString();

            Template.Kind = reader.ReadInt32();

            if (reader.ReadByte() == 0)
                Template.GroupsData = null;
            else
                Template.GroupsData = reader.ReadString();

            Int32 dlength = reader.ReadInt32();

            if (dlength < 0)
                Template.Data = null;
            else
            {
                Template.Data = new Byte[dlength];
                // The result of ReadBytes replaces the array, which may be shorter than dlength at
                // the end of the stream.
                Template.Data = reader.ReadBytes(dlength);
            }

            Template.IsTemplate = reader.ReadBoolean();
        }

        // The cast does not validate the code, so an unknown number becomes an undefined
        // ResultCode.
        Mode2 = (ResultCode)reader.ReadInt32();

        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }

        Description = reader.ReadString();
    }
}
