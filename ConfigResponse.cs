using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class ConfigResponse : ItemBase
{
    internal DefaultWrapper entry;
    internal string message;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public ConfigResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ConfigResponse(ResultCode mode, string description, DefaultWrapper entry) : base(mode, description)
    {
        this.entry = entry;
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public ConfigResponse(ResultCode mode, string description, DefaultWrapper entry, string message) : base(mode, description)
    {
        this.entry = entry;
        this.message = message;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.entry; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.entry != null);
        if (this.entry != null)
        {
        }
        BinaryFieldIO.WriteString(writer, this.message);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a ConfigResponse written by WriteTo.
    /// </summary>
    public static ConfigResponse ReadFrom(BinaryReader reader)
    {
        ConfigResponse result = new ConfigResponse();
        if (reader.ReadBoolean())
        {
            DefaultWrapper value = new DefaultWrapper();
            result.entry = value;
        }
        else
        {
            result.entry = null;
        }
        result.message = BinaryFieldIO.ReadString(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
