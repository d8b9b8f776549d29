using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class CreateRequest
{
    internal string label;

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public CreateRequest()
    {
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        BinaryFieldIO.WriteString(writer, this.label);
    }

    /// <summary>
    /// Reads a CreateRequest written by WriteTo.
    /// </summary>
    public static CreateRequest ReadFrom(BinaryReader reader)
    {
        CreateRequest result = new CreateRequest();
        result.label = BinaryFieldIO.ReadString(reader);
        return result;
    }
}
