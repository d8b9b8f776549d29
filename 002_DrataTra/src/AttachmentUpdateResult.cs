using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class AttachmentUpdateResult : ItemBase
{
    internal int project;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public AttachmentUpdateResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public AttachmentUpdateResult(ResultCode mode, string description, int project) : base(mode, description)
    {
        this.project = project;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.project; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.project);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a AttachmentUpdateResult written by WriteTo.
    /// </summary>
    public static AttachmentUpdateResult ReadFrom(BinaryReader reader)
    {
        AttachmentUpdateResult result = new AttachmentUpdateResult();
        result.project = reader.ReadInt32();
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
