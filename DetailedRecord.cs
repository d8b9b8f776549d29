/*
 * Serializes a result item whose content is an optional ConfigMessage, writing each of the
 * message's fields inline. WriteTo and ReadFields walk the same sequence: detail presence, the six
 * detail fields, then the inherited Mode2 and Description. Any field added to one must be added to
 * the other at the same position.
 */
using System;
using System.IO;

internal sealed class DetailedRecord : ItemBase
{
    internal ConfigMessage detail;

    public DetailedRecord()
    {
    }

    public DetailedRecord(ResultCode code, String description, ConfigMessage detail) : base(code, description)
    {
        this.detail = detail;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override Object Content
    {
        get { return detail; }
    }

    public ConfigMessage GetDetail()
    {
        return detail;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // A null detail writes a single 0 byte and skips every detail field, so the reader goes
        // straight to Mode2.
        if (detail == null)
        {
            writer.Write((Byte)0);
        }
        else
        {
            writer.Write((Byte)1);
            // enabled and level are non-nullable and are written without flags. name, path and
            // description get a flag byte because BinaryWriter.Write(String) throws on null.
            writer.Write(detail.enabled);
            if (detail.name == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(detail.name);
            }
            writer.Write(detail.level);
            if (detail.path == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(detail.path);
            }
            // A nullable limit is written as a 1 followed by the value, or a lone 0. For example,
            // limit 5 gives the byte 1 and then the Int32 5.
            if (detail.limit.HasValue)
            {
                writer.Write((Byte)1);
                writer.Write(detail.limit.Value);
            }
            else
            {
                writer.Write((Byte)0);
            }
            if (detail.description == null)
            {
                writer.Write((Byte)0);
            }
            else
            {
                writer.Write((Byte)1);
                writer.Write(detail.description);
            }
        }
        // The base fields follow the detail block in both directions, and Mode2 travels as its
        // Int32 value.
        writer.Write((Int32)Mode2);
        if (Description == null)
        {
            writer.Write((Byte)0);
            return;
        }
        writer.Write((Byte)1);
        writer.Write(Description);
    }

    public static DetailedRecord ReadFrom(BinaryReader reader)
    {
        DetailedRecord record = new DetailedRecord();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            detail = null;
        }
        else
        {
            // Reads fields in the exact order WriteTo wrote them; any difference in layout would
            // misalign every later read.
            detail = new ConfigMessage();
            detail.enabled = reader.ReadBoolean();
            if (reader.ReadByte() == 0)
                detail.name = null;
            else
                detail.name = reader.ReadString();
            detail.level = reader.ReadInt32();
            if (reader.ReadByte() == 0)
                detail.path = null;
            else
                detail.path = reader.ReadString();
            // The test is inverted compared with the string fields: nonzero means an Int32
            // follows, matching the 1 written for a present limit.
            if (reader.ReadByte() != 0)
                detail.limit = new Nullable<Int32>(reader.ReadInt32());
            else
                detail.limit = null;
            if (reader.ReadByte() == 0)
                detail.description = null;
            else
                detail.description = reader.ReadString();
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
