/*
 * Binary form of a modify reply: a presence byte for the body, the result code as an int, then the
 * description as a flag byte followed by the string when the flag is 1.
 */
using System;
using System.IO;

internal sealed class ModifyResult : ItemBase
{
    internal EmptyBody body;

    public ModifyResult()
    {
    }

    public ModifyResult(ResultCode code, string description, EmptyBody body)
        : base(code, description)
    {
        this.body = body;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return body; }
    }

    public EmptyBody GetBody()
    {
        return body;
    }

    public void Write(BinaryWriter writer)
    {
        // Only whether a body exists is written. EmptyBody has no written fields, so reading
        // creates a fresh instance rather than restoring the original object.
        if (body == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
        }
        writer.Write((int)Mode2);
        if (Description == null)
        {
            writer.Write((byte)0);
            // Returns early so nothing follows a null description; ReadFrom likewise stops after
            // reading the zero flag.
            return;
        }
        writer.Write((byte)1);
        writer.Write(Description);
    }

    public static ModifyResult Read(BinaryReader reader)
    {
        ModifyResult result = new ModifyResult();
        result.ReadFrom(reader);
        return result;
    }

    private void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            body = null;
        }
        else
        {
            body = new EmptyBody();
        }
        Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            Description = null;
            return;
        }
        Description = reader.ReadString();
    }
}
