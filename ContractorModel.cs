using System;
using System.IO;

/// <summary>
/// Record carried inside the messages.
/// </summary>
internal sealed class ContractorModel
{

    /// <summary>
    /// Creates an empty record; the reader fills it.
    /// </summary>
    public ContractorModel()
    {
    }

    /// <summary>
    /// Writes the fields; ReadFrom reads them back in this order.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
    }

    /// <summary>
    /// Reads a ContractorModel written by WriteTo.
    /// </summary>
    public static ContractorModel ReadFrom(BinaryReader reader)
    {
        ContractorModel result = new ContractorModel();
        return result;
    }
}
