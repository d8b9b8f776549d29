using System.IO;
using TortaRo.Common;

internal sealed class TypedValueField : ItemBase
{
    internal CreatedReport target;

    public TypedValueField()
    {
    }

    public TypedValueField(ResultCode type, string text, CreatedReport memo) : base(type, text)
    {
        target = memo;
    }

    public override ViewMode2 Cardinality => ViewMode2.Single;

    public override object Content => target;

    public CreatedReport GetTarget()
    {
        return target;
    }

    /// <summary>
    /// Each nullable part is preceded by a flag byte, 0 for null and 1 for present. Only the
    /// target's Id is stored, not the whole CreatedReport.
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
            bw.Write(target.GetId());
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
    /// Reads the fields in the same order WriteTo writes them. The CreatedReport rebuilt here has only its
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
            target = new CreatedReport();
            target.id = br.ReadInt32();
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
