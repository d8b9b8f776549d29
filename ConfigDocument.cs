using System;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The licence document: the decrypted text of a licence file, read as XML. Its signature
/// (DataBytes) covers Title, Subject, Owner, Count and Flagged; see ActivationForm.VerifyLicense.
/// </summary>
public sealed class ConfigDocument
{
    public string Title;
    public string Subject;
    public string Owner;
    public int Count;
    public bool Flagged;
    public byte[] Data;

    [XmlIgnore]
    internal bool Verified;

    public ConfigDocument()
    {
    }

    /// <summary>
    /// Reads the document from its text; null when the text is not such a document.
    /// </summary>
    public static ConfigDocument Parse(string text)
    {
        if (text == null) return null;
        try
        {
            using (StringReader reader = new StringReader(text))
            {
                return (ConfigDocument)new XmlSerializer(typeof(ConfigDocument)).Deserialize(reader);
            }
        }
        catch (InvalidOperationException)
        {
            return null;
        }
    }

    public string GetTitle() { return Title; }

    public string GetSubject() { return Subject; }

    public string GetOwner() { return Owner; }

    public int GetCount() { return Count; }

    public bool GetFlagged() { return Flagged; }

    public byte[] GetDataBytes() { return Data; }

    /// <summary>
    /// True only for a document read from a licence file whose signature verified. What the
    /// licence gates stays off while this is false.
    /// </summary>
    public bool IsValid()
    {
        return Verified;
    }
}
