using System;
using System.IO;

/// <summary>
/// Wire layout: presence byte for objectRef, mode int32, presence byte for the description, then
/// the string.
/// </summary>
internal sealed class ObjectRefRecord : ItemBase
{
    internal CommandRequest objectRef;

    public ObjectRefRecord()
    { }

    public ObjectRefRecord(ResultCode mode, string description, CommandRequest value)
        : base(mode, description)
    {
        objectRef = value;
    }

    public override ViewMode2 Cardinality { get { return ViewMode2.Single; } }

    public override object Content { get { return objectRef; } }

    public CommandRequest GetObjectRef()
    {
        return objectRef;
    }

    public void Write(BinaryWriter writer)
    {
        if (objectRef == null)
        {
            // Only presence is written for objectRef, never its contents, so Read recreates it as
            // a default CommandRequest.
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
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(Description);
        }
    }

    public static ObjectRefRecord Read(BinaryReader reader)
    {
        ObjectRefRecord data = new ObjectRefRecord();
        data.FillData_Output(reader);

        return data;
    }

    private void FillData_Output(BinaryReader reader)
    {
        if (reader.ReadByte() == 0)
        {
            objectRef = null;
        }
        else
        {
            objectRef = new CommandRequest();
        }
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
