using System;
using System.IO;

/// <summary>
/// Result item that holds one ItemTarget. Its binary form carries only whether a target is present,
/// then the mode, then the optional description.
/// </summary>
internal sealed class ItemValue : ItemBase
{
    internal ItemTarget Target;

    public ItemValue()
    {

    }

    public ItemValue(ResultCode mode, string description, ItemTarget target) : base(mode, description)
    {
        this.Target = target;
    }

    /// <summary>
    /// This item holds at most one target, so it always reports Single.
    /// </summary>
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override object Content
    { get {
        return this.Target;
    } }

    public ItemTarget GetTarget()
    {
        return this.Target;
    }

    /// <summary>
    /// Layout: presence byte for the target, Int32 mode, presence byte, then the description string
    /// only when the flag is 1. ReadFields must consume the same fields in the same order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        if (this.Target == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }
        // The enum is written as its Int32 value, so renumbering ResultCode members changes how
        // stored data reads back.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(this.Description);
    }

    /// <summary>
    /// Builds an empty instance and fills it from the stream, mirroring WriteTo.
    /// </summary>
    public static ItemValue ReadFrom(BinaryReader reader)
    {
        ItemValue result = new ItemValue();
        result.ReadFields(reader);
        return result;
    }

    private void ReadFields(BinaryReader reader)
    {
        // A zero byte means no target. Any other value yields a fresh ItemTarget, since no target
        // fields follow in the stream.
        if (reader.ReadByte() == 0)
        {
            this.Target = null;
        }
        else
        {
            this.Target = new ItemTarget();
        }
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        this.Description = reader.ReadString();
    }
}
