/*
 * Writes a content-less, single-cardinality record to a binary stream as an int mode, a presence
 * byte and an optional description, and rebuilds it through the matching reader.
 */
using System;
using System.IO;

internal sealed class ValueRecord2 : ItemBase
{
    #region constructors

    public ValueRecord2()
    {
    }

    public ValueRecord2(ResultCode mode, string description)
        : base(mode, description)
    {
    }

    #endregion

    [System.Runtime.CompilerServices.SpecialName]
    public override object Content
    { get {
        return null;
    } }

    [System.Runtime.CompilerServices.SpecialName]
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    public void WriteTo(BinaryWriter writer)
    {
        writer.Write((int)this.Mode2);
        // A 0 flag byte stands for a null description, because BinaryWriter cannot write a null
        // string.
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(this.Description);
    }

    public static ValueRecord2 ReadFrom(BinaryReader reader)
    {
        ValueRecord2 record = new ValueRecord2();
        record.ReadFields(reader);
        return record;
    }

    private void ReadFields(BinaryReader reader)
    {
        this.Mode2 = (ResultCode)reader.ReadInt32();
        // Any nonzero flag byte, not only 1, means a length-prefixed string follows, and fields
        // must be read in the order WriteTo wrote them.
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        this.Description = reader.ReadString();
    }
}
