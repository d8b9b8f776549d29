/*
 * Wraps a single optional DetailRecord3 plus a result code and description, and writes or reads
 * them in a fixed binary field order. Serialize emits a presence byte for the record, then its
 * fields as booleans, integers and marker-prefixed strings, then the code and description. Read
 * mirrors that order field by field. A change to the order in one method has to be made in the
 * other, or every later field is misread.
 */
using System.IO;

internal sealed class DetailResponse : ItemBase
{
    internal DetailRecord3 Details;

    public DetailResponse()
    {
    }

    public DetailResponse(ResultCode k, string p, DetailRecord3 details)
    : base(k, p)
    {
        this.Details = details;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.Details; }
    }

    public DetailRecord3 GetDetails()
    {
        return this.Details;
    }

    /// <summary>
    /// With a null record the stream holds only a zero byte, the code and the description; for a
    /// null description that is 1 + 4 + 1 = 6 bytes.
    /// </summary>
    public void Serialize(BinaryWriter w)
    {
        DetailRecord3 details = this.Details;
        if (details == null)
        {
            w.Write((byte)0);
        }
        else
        {
            w.Write((byte)1);
            w.Write(details.value0);
            WriteText(w, details.value1);
            w.Write(details.id);
            WriteText(w, details.name);
            // A null parent id costs one byte; a value is a presence byte followed by four bytes.
            if (details.parentid.HasValue)
            {
                w.Write((byte)1);
                w.Write(details.parentid.Value);
            }
            else
            {
                w.Write((byte)0);
            }
            WriteText(w, details.descriptionValue);
        }
        w.Write((int)this.Mode2);
        WriteText(w, this.Description);
    }

    public static DetailResponse Deserialize(BinaryReader r)
    {
        DetailResponse response = new DetailResponse();
        response.Read(r);
        return response;
    }

    private void Read(BinaryReader r)
    {
        // Zero means no record; any other byte starts the record's fields.
        if (r.ReadByte() == 0)
        {
            this.Details = null;
        }
        else
        {
            DetailRecord3 details = new DetailRecord3();
            this.Details = details;
            details.value0 = r.ReadBoolean();
            details.value1 = ReadText(r);
            details.id = r.ReadInt32();
            details.name = ReadText(r);
            // Any nonzero marker means a four-byte parent id follows.
            if (r.ReadByte() != 0)
            {
                details.parentid = new int?(r.ReadInt32());
            }
            else
            {
                details.parentid = null;
            }
            details.descriptionValue = ReadText(r);
        }
        this.Mode2 = (ResultCode)r.ReadInt32();
        this.Description = ReadText(r);
    }

    /// <summary>
    /// A null string becomes one zero byte. An empty string is written as 1 plus a zero-length
    /// string, so null and empty stay distinct after reading.
    /// </summary>
    private static void WriteText(BinaryWriter w, string text)
    {
        if (text == null)
        {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)1);
        w.Write(text);
    }

    /// <summary>
    /// Expects the marker that WriteText writes; a stream with any other layout puts every field
    /// after this point out of step.
    /// </summary>
    private static string ReadText(BinaryReader r)
    {
        if (r.ReadByte() == 0)
        {
            return null;
        }
        return r.ReadString();
    }
}
