/*
 * Defines an empty node type and a single-valued item that holds one CodeMessage2 reference and
 * writes it to, and reads it back from, a binary stream. WriteTo and ReadFrom must stay in step:
 * first the reference flag and code, then the base Mode2 value as an int, then the description
 * flag and its text.
 */
using System;
using System.IO;

sealed class EmptyItem2 : NodeBase
{
    public EmptyItem2() { }
}

sealed class ObjectReferenceItem : ItemBase
{
    internal CodeMessage2 Reference;

    public ObjectReferenceItem() { }

    public ObjectReferenceItem(ResultCode mUID, String description, CodeMessage2 m) : base(mUID, description)
    {
        Reference = m;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return Reference; }
    }

    public CodeMessage2 GetLink()
    {
        return Reference;
    }

    public void WriteTo(BinaryWriter bw)
    {
        if (Reference == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            // Only the reference's code is stored, so ReadFrom rebuilds a new CodeMessage2 that
            // carries just that code.
            bw.Write(Reference.code);
        }
        //base
        bw.Write((int)Mode2); //ResultCode Enum
        if (Description == null)
        {
            bw.Write((byte)0);
        }
        else
        {
            bw.Write((byte)1);
            bw.Write(Description);
        }
    }
    public static ObjectReferenceItem ReadFrom(BinaryReader br)
    {
        ObjectReferenceItem ret = new ObjectReferenceItem();
        ret.deserialiseA(br);
        return ret;
    }

    private void deserialiseA(BinaryReader br)
    {
        // A zero byte means the writer had no reference; any other value means an Int32 code
        // follows.
        if (br.ReadByte() == 0)
        {
            Reference = null;
        }
        else
        {
            Reference = new CodeMessage2();
            Reference.code = br.ReadInt32();
        }
        //base
        Mode2 = (ResultCode)br.ReadInt32(); //ResultCode Enum
        if (br.ReadByte() == 0)
        {
            Description = null;
        }
        else
        {
            Description = br.ReadString();
        }
    }
}
