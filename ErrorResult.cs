/*
 * Holds a result code and optional description with no content, and writes or reads them in binary
 * as an int code, then a presence byte, then the string if present.
 */
using System;
using System.IO;

internal sealed class ErrorResult : ItemBase
{
    public ErrorResult() : base(ResultCode.Success, null)
    {
    }

    public ErrorResult(ResultCode e, string @as) : base(e, @as)
    {
    }

    public override object Content
    {
        get { return null; }
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public void Serialize(BinaryWriter e)
    {
        e.Write((int) Mode2);
        // A null description is written as a zero flag with no string, so reading it back keeps
        // null distinct from an empty string.
        if (Description == null)
        {
            e.Write((byte) 0);
            return;
        }
        e.Write((byte) 1);
        e.Write(Description);
    }

    public static ErrorResult Deserialize(BinaryReader e)
    {
        ErrorResult @as = new ErrorResult();
        // Load overwrites both defaults set by the parameterless constructor.
        @as.Load(e);
        return @as;
    }

    private void Load(BinaryReader e)
    {
        Mode2 = (ResultCode) e.ReadInt32();
        if (e.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = e.ReadString();
    }
}
