using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class SaveResponse : ItemBase
{
    internal bool blocked;
    internal ItemKey[] keys;
    internal string value2;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public SaveResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public SaveResponse(bool blocked, ItemKey[] keys, string value2)
    {
        this.blocked = blocked;
        this.keys = keys;
        this.value2 = value2;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public SaveResponse(ResultCode mode, string description) : base(mode, description)
    {
    }

    /// <summary>
    /// Returns whether dependent records block the change.
    /// </summary>
    public bool IsBlocked()
    {
        return this.blocked;
    }

    /// <summary>
    /// Returns the keys of the records that block the change.
    /// </summary>
    public ItemKey[] GetKeys()
    {
        return this.keys;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.blocked; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.blocked);
        if (this.keys == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.keys.Length);
            foreach (ItemKey item8 in this.keys)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    BinaryFieldIO.WriteString(writer, item8.Title);
                    BinaryFieldIO.WriteString(writer, item8.Subtitle);
                    BinaryFieldIO.WriteString(writer, item8.Caption);
                    writer.Write(item8.StartIndex);
                    writer.Write(item8.EndIndex);
                }
            }
        }
        BinaryFieldIO.WriteString(writer, this.value2);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a SaveResponse written by WriteTo.
    /// </summary>
    public static SaveResponse ReadFrom(BinaryReader reader)
    {
        SaveResponse result = new SaveResponse();
        result.blocked = reader.ReadBoolean();
        int count45 = reader.ReadInt32();
        result.keys = count45 < 0 ? null : new ItemKey[count45];
        for (int i45 = 0; i45 < count45; i45++)
        {
            if (reader.ReadBoolean())
            {
                ItemKey value = new ItemKey();
                value.Title = BinaryFieldIO.ReadString(reader);
                value.Subtitle = BinaryFieldIO.ReadString(reader);
                value.Caption = BinaryFieldIO.ReadString(reader);
                value.StartIndex = reader.ReadInt32();
                value.EndIndex = reader.ReadInt32();
                result.keys[i45] = value;
            }
            else
            {
                result.keys[i45] = null;
            }
        }
        result.value2 = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
