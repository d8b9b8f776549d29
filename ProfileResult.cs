using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ProfileResult : ItemBase
{
    internal EmptyRecord4 account;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ProfileResult()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ProfileResult(ResultCode mode, string description, EmptyRecord4 account) : base(mode, description)
    {
        this.account = account;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.account; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; Read reads them back in this order.
    /// </summary>
    public void Write(BinaryWriter writer)
    {
        writer.Write(this.account != null);
        if (this.account != null)
        {
        }
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ProfileResult written by Write.
    /// </summary>
    public static ProfileResult Read(BinaryReader reader)
    {
        ProfileResult result = new ProfileResult();
        if (reader.ReadBoolean())
        {
            EmptyRecord4 value = new EmptyRecord4();
            result.account = value;
        }
        else
        {
            result.account = null;
        }
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
