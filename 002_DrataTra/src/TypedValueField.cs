using System.IO;
using TortaRo.Common;

internal sealed class TypedValueField : ItemBase
{
    internal Memo target;

    public TypedValueField()
    {
    }

    public TypedValueField(ResultCode type, string text, Memo memo) : base(type, text)
    {
        target = memo;
    }

    public override ViewMode2 Cardinality => ViewMode2.Single;

    public override object Content => target;

    public Memo GetTarget()
    {
        return target;
    }

    /// <summary>
    /// Each nullable part is preceded by a flag byte, 0 for null and 1 for present. Only the
    /// target's Id is stored, not the whole Memo.
    /// </summary>
    public void WriteTo(BinaryWriter bw)
    {
        if (target == null)
        {
            bw.Write((byte) 0);
        }
        else
        {
            bw.Write((byte) 1);
            bw.Write(target.Id);
        }
        // Stored as an int, so the ResultCode values must stay stable for saved records to load
        // correctly.
        bw.Write((int) Mode2);
        if (Description == null)
        {
            bw.Write((byte) 0);
            return;
        }

        bw.Write((byte) 1);
        bw.Write(Description);
    }

    public static TypedValueField Read(BinaryReader br)
    {
        TypedValueField command = new TypedValueField();
        command.deserializeSelf(br);
        return command;
    }

    /// <summary>
    /// Reads the fields in the same order WriteTo writes them. The Memo rebuilt here has only its
    /// Id set.
    /// </summary>
    private void deserializeSelf(BinaryReader br)
    {
        if (br.ReadByte() == 0)
        {
            target = null;
        }
        else
        {
            target = new Memo();
            target.Id = br.ReadInt32();
        }
        Mode2 = (ResultCode) br.ReadInt32();
        if (br.ReadByte() == 0)
        {
            Description = null;
            return;
        }

        Description = br.ReadString();
    }
}
