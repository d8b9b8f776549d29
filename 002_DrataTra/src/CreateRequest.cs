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
}
