using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class LogRequest : BinaryPayload2
{
    internal int fileContainerId;
    internal string categoryName;
    internal int? parentnodeid;
    internal string valueValue;
    internal string valueValue2;
    internal string valueValue3;
    internal string valueValue4;
    internal string valueValue5;
    internal string valueValue6;
    internal string valueValue7;
    internal string valueValue8;
    internal string valueValue9;
    internal bool hasMarker;
    internal string label;
    internal bool valueValue10;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public LogRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public LogRequest(int revision, byte[] payload, int fileContainerId, string categoryName, int? parentnodeid, string valueValue, string valueValue2, string valueValue3, string valueValue4, string valueValue5, string valueValue6, string valueValue7, string valueValue8, string valueValue9, bool hasMarker, string label, bool valueValue10) : base(revision, payload)
    {
        this.fileContainerId = fileContainerId;
        this.categoryName = categoryName;
        this.parentnodeid = parentnodeid;
        this.valueValue = valueValue;
        this.valueValue2 = valueValue2;
        this.valueValue3 = valueValue3;
        this.valueValue4 = valueValue4;
        this.valueValue5 = valueValue5;
        this.valueValue6 = valueValue6;
        this.valueValue7 = valueValue7;
        this.valueValue8 = valueValue8;
        this.valueValue9 = valueValue9;
        this.hasMarker = hasMarker;
        this.label = label;
        this.valueValue10 = valueValue10;
    }

    /// <summary>
    /// Returns the file container id.
    /// </summary>
    public int GetFileContainerId()
    {
        return this.fileContainerId;
    }

    /// <summary>
    /// Returns the category name.
    /// </summary>
    public string GetCategoryName()
    {
        return this.valueValue4;
    }

    /// <summary>
    /// Returns the has marker.
    /// </summary>
    public bool HasMarker()
    {
        return this.hasMarker;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.valueValue9;
    }

    /// <summary>
    /// Returns the code.
    /// </summary>
    public string GetCode()
    {
        return this.categoryName;
    }

    /// <summary>
    /// Returns the rank.
    /// </summary>
    public int? GetRank()
    {
        return this.parentnodeid;
    }

    /// <summary>
    /// Returns the prefix.
    /// </summary>
    public string GetPrefix()
    {
        return this.valueValue;
    }

    /// <summary>
    /// Returns the suffix.
    /// </summary>
    public string GetSuffix()
    {
        return this.valueValue2;
    }

    /// <summary>
    /// Returns the region.
    /// </summary>
    public string GetRegion()
    {
        return this.valueValue3;
    }

    /// <summary>
    /// Returns the owner.
    /// </summary>
    public string GetOwner()
    {
        return this.valueValue5;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public string GetDescription()
    {
        return this.valueValue6;
    }

    /// <summary>
    /// Returns the note.
    /// </summary>
    public string GetNote()
    {
        return this.valueValue7;
    }

    /// <summary>
    /// Returns the reference name.
    /// </summary>
    public string GetReferenceName()
    {
        return this.valueValue8;
    }

    /// <summary>
    /// Returns the is enabled.
    /// </summary>
    public bool GetIsEnabled()
    {
        return this.valueValue10;
    }

    /// <summary>
    /// Returns the marker.
    /// </summary>
    public string GetMarker()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.fileContainerId);
        BinaryFieldIO.WriteString(writer, this.categoryName);
        BinaryFieldIO.WriteNullableInt(writer, this.parentnodeid);
        BinaryFieldIO.WriteString(writer, this.valueValue);
        BinaryFieldIO.WriteString(writer, this.valueValue2);
        BinaryFieldIO.WriteString(writer, this.valueValue3);
        BinaryFieldIO.WriteString(writer, this.valueValue4);
        BinaryFieldIO.WriteString(writer, this.valueValue5);
        BinaryFieldIO.WriteString(writer, this.valueValue6);
        BinaryFieldIO.WriteString(writer, this.valueValue7);
        BinaryFieldIO.WriteString(writer, this.valueValue8);
        BinaryFieldIO.WriteString(writer, this.valueValue9);
        writer.Write(this.hasMarker);
        BinaryFieldIO.WriteString(writer, this.label);
        writer.Write(this.valueValue10);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a LogRequest written by WriteTo.
    /// </summary>
    public static LogRequest ReadFrom(BinaryReader reader)
    {
        LogRequest result = new LogRequest();
        result.fileContainerId = reader.ReadInt32();
        result.categoryName = BinaryFieldIO.ReadString(reader);
        result.parentnodeid = BinaryFieldIO.ReadNullableInt(reader);
        result.valueValue = BinaryFieldIO.ReadString(reader);
        result.valueValue2 = BinaryFieldIO.ReadString(reader);
        result.valueValue3 = BinaryFieldIO.ReadString(reader);
        result.valueValue4 = BinaryFieldIO.ReadString(reader);
        result.valueValue5 = BinaryFieldIO.ReadString(reader);
        result.valueValue6 = BinaryFieldIO.ReadString(reader);
        result.valueValue7 = BinaryFieldIO.ReadString(reader);
        result.valueValue8 = BinaryFieldIO.ReadString(reader);
        result.valueValue9 = BinaryFieldIO.ReadString(reader);
        result.hasMarker = reader.ReadBoolean();
        result.label = BinaryFieldIO.ReadString(reader);
        result.valueValue10 = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
