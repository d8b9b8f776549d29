using System;
using System.IO;

/// <summary>
/// Reply message: its own fields, then the result code and the description of ItemBase.
/// </summary>
internal sealed class DataResponse : ItemBase
{
    internal byte[] data;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public DataResponse()
    {
    }

    /// <summary>
    /// Creates the reply from its values.
    /// </summary>
    public DataResponse(ResultCode mode, string description, byte[] data) : base(mode, description)
    {
        this.data = data;
    }

    /// <summary>
    /// Returns the data.
    /// </summary>
    public byte[] GetData()
    {
        return this.data;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return this.data; }
    }

    /// <summary>
    /// Writes the fields, then the result code and the description; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteBytes(writer, this.data);
        writer.Write((int)this.Mode2);
        BinaryFieldIO.WriteString(writer, this.Description);
    }

    /// <summary>
    /// Reads a DataResponse written by WriteTo.
    /// </summary>
    public static DataResponse ReadFrom(BinaryReader reader)
    {
        DataResponse result = new DataResponse();
        result.data = BinaryFieldIO.ReadBytes(reader);
        result.Mode2 = (ResultCode)reader.ReadInt32();
        result.Description = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
