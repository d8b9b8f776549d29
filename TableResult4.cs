/*
 * Holds an int array alongside a result code and description, and writes it as a length-prefixed
 * array followed by the same flagged code-and-description layout as ScalarResult. Deserialize
 * makes an empty instance and reads the fields back in write order.
 */
using System.Collections.Generic;
using System.IO;

internal sealed class TableResult4 : ItemBase
{
    internal int[] Values;

    public TableResult4()
    {
    }
    public TableResult4(ResultCode result, string? message)
        : base(result, message)
    {
    }
    public TableResult4(ResultCode result, string? message, int[] values)
        : base(result, message)
    {
        Values = values;
    }
    public TableResult4(int[] values)
        : base(ResultCode.Success, (string)null)
    {
        Values = values;
    }

    public int[] GetValues() => Values;

    public override ViewMode2 Cardinality => ViewMode2.Table;

    public override object Content => Values;

    public void WriteTo(BinaryWriter writer)
    {
        if (Values == null)
        {
            // A length of -1 marks a null array, which keeps it apart from an empty array; an
            // empty array writes 0 and no elements.
            writer.Write(-1);
        }
        else
        {
            writer.Write(Values.Length);
            for (int i = 0; i < Values.Length; i++)
            {
                writer.Write(Values[i]);
            }
        }
        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static TableResult4 Deserialize(BinaryReader reader)
    {
        var response = new TableResult4();
        response.DeserializeContent(reader);
        return response;
    }

    private void DeserializeContent(BinaryReader reader)
    {
        int valueCount = reader.ReadInt32();
        // Any negative count reads as a null array, not just -1.
        if (valueCount < 0)
        {
            Values = null;
        }
        else
        {
            Stream stream = reader.BaseStream;
            if (stream.CanSeek)
            {
                // Checks the count against the bytes left before allocating. For example, 12 bytes
                // left allows at most 3 ints, so a corrupt count of 1,000,000 throws here.
                if (valueCount > (stream.Length - stream.Position) / sizeof(int))
                {
                    throw new EndOfStreamException();
                }
                Values = new int[valueCount];
                for (int i = 0; i < valueCount; i++)
                {
                    Values[i] = reader.ReadInt32();
                }
            }
            else
            {
                // A non-seekable stream has no known length, so the list grows one element at a
                // time, and a truncated stream fails in ReadInt32 rather than on a large
                // allocation.
                var values = new List<int>();
                for (int i = 0; i < valueCount; i++)
                {
                    values.Add(reader.ReadInt32());
                }
                Values = values.ToArray();
            }
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = reader.ReadString();
        }
    }
}
