/*
 * Holds a result that has no payload, only a result code and optional description, and writes or
 * reads them in one fixed binary order.
 */
using System.IO;

internal sealed class ScalarResult : ItemBase
{
    public ScalarResult()
    {
    }
    public ScalarResult(ResultCode result, string? message)
        : base(result, message)
    {
    }

    public override ViewMode2 Cardinality => ViewMode2.Single;

    public override object Content => null!;
    public Account GetSchema() => null!;

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write((int)Mode2);
        // A flag byte comes before the string so that, on read, a null description can be told
        // apart from an empty one.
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
    public static ScalarResult Deserialize(BinaryReader reader)
    {
        var response = new ScalarResult();
        response.DeserializeContent(reader);
        return response;
    }
    /// <summary>
    /// Reads the fields in the order WriteTo writes them: an int code, a flag byte, and then the
    /// string only when the flag is nonzero.
    /// </summary>
    private void DeserializeContent(BinaryReader reader)
    {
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
