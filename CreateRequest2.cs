using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class CreateRequest2 : BinaryPayload2
{
    internal int documentKindId;
    internal string label;
    internal int? optionalCount;
    internal int amount;
    internal int reference;
    internal bool isComplete;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public CreateRequest2()
    {
    }

    /// <summary>
    /// Returns the document kind id.
    /// </summary>
    public int GetDocumentKindId()
    {
        return this.documentKindId;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Returns the optional count.
    /// </summary>
    public int? GetOptionalCount()
    {
        return this.optionalCount;
    }

    /// <summary>
    /// Returns the amount.
    /// </summary>
    public int GetAmount()
    {
        return this.amount;
    }

    /// <summary>
    /// Returns the reference.
    /// </summary>
    public int GetReference()
    {
        return this.reference;
    }

    /// <summary>
    /// Returns the is complete.
    /// </summary>
    public bool GetIsComplete()
    {
        return this.isComplete;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.documentKindId);
        BinaryFieldIO.WriteString(writer, this.label);
        BinaryFieldIO.WriteNullableInt(writer, this.optionalCount);
        writer.Write(this.amount);
        writer.Write(this.reference);
        writer.Write(this.isComplete);
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a CreateRequest2 written by Serialize.
    /// </summary>
    public static CreateRequest2 Deserialize(BinaryReader reader)
    {
        CreateRequest2 result = new CreateRequest2();
        result.documentKindId = reader.ReadInt32();
        result.label = BinaryFieldIO.ReadString(reader);
        result.optionalCount = BinaryFieldIO.ReadNullableInt(reader);
        result.amount = reader.ReadInt32();
        result.reference = reader.ReadInt32();
        result.isComplete = reader.ReadBoolean();
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
