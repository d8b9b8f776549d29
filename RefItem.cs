using System;
using System.IO;

/// <summary>
/// Result item with one optional RefTarget. Unlike ItemValue, it stores the target's id.
/// </summary>
internal sealed class RefItem : ItemBase
{
    internal RefTarget Target;

    public RefItem()
    {
    }

    public RefItem(ResultCode mode, string description, RefTarget target) : base(mode, description)
    {
        this.Target = target;
    }

    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public override object Content
    { get {
        return this.Target;
    } }

    public RefTarget GetTarget()
    {
        return this.Target;
    }

    /// <summary>
    /// Layout: presence byte, the Int32 id only when a target exists, Int32 mode, presence byte,
    /// then the optional description. ReadFields must follow the same order.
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
            writer.Write(this.Target.id);
        }
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(this.Description);
    }

    public static RefItem ReadFrom(BinaryReader reader)
    {
        RefItem result = new RefItem();
        result.ReadFields(reader);
        return result;
    }

    /// <summary>
    /// A zero byte means no target and no id follows. Any other byte means one Int32 follows.
    /// </summary>
    private void ReadFields(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            this.Target = null;
        }
        else
        {
            this.Target = new RefTarget();
            this.Target.id = reader.ReadInt32();
        }
        // Mode is cast from the stored Int32, so a value outside the enum is accepted without a
        // check.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        this.Description = reader.ReadString();
    }
}
