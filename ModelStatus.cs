/*
 * Holds two record types. ItemDetails is a plain field holder whose overrides map the base
 * record's identifier, max-row count and source onto its own Number, Ordinal and Content.
 * BinaryBlobItem adds an ordinal to a binary payload and serialises it. It writes the ordinal,
 * then the revision, then a length-prefixed payload, and reads them back in the same order.
 */
using System.IO;

public sealed class ItemDetails : StatefulRecordBase, IValidatable
{
    internal ReportNode Content;
    internal int Number;
    internal string Label;
    internal int? Ordinal;
    internal string Source;
    internal string Target;
    internal string Note;
    internal bool Enabled;
    internal string Prefix;
    internal string Suffix;
    internal string Tag;
    internal string Comment;
    internal bool Hidden;

    public ItemDetails()
    { 
        
    }

    public ItemDetails(int number, string label, int? ordinal, string source, string target, string note, bool enabled, string prefix, string suffix, string tag, string comment, bool hidden)
    {
        Number = number;
        Label = label;
        Ordinal = ordinal;
        Source = source;
        Target = target;
        Note = note;
        Enabled = enabled;
        Prefix = prefix;
        Suffix = suffix;
        Tag = tag;
        Comment = comment;
        Hidden = hidden;
    }

    public bool GetIsHidden()
    {
        return Hidden;
    }
    public void SetHidden(bool b)
    {
        Hidden = b;
    }
    public int GetNumber()
    {
        return Number;
    }
    public string GetLabel()
    {
        return Label;
    }
    public int? GetOrdinal()
    {
        return Ordinal;
    }
    public string GetSource3()
    {
        return Source;
    }
    public string GetTarget()
    {
        return Target;
    }
    public string GetNote()
    {
        return Note;
    }
    public void SetNote(string s)
    {
        Note = s;
    }
    /// <summary>
    /// The base identifier is the Number given to the constructor, so two instances with equal
    /// numbers report the same identifier.
    /// </summary>
    public override int GetIdentifier()
    {
        return Number;
    }
    /// <summary>
    /// The max-row count and the Ordinal field are one value: SetMaxRows(5) makes GetOrdinal return
    /// 5, and null means no value is set.
    /// </summary>
    public override int? GetMaxRows()
    {
        return GetOrdinal();
    }
    public override void SetMaxRows(int? i)
    {
        Ordinal = i;
    }
    public ReportNode GetContent()
    {
        return Content;
    }
    public void SetContent(ReportNode n)
    {
        Content = n;
    }
    public override TreeItem GetSource()
    {
        return Content;
    }
    /// <summary>
    /// The cast throws InvalidCastException when t is a TreeItem that is not a ReportNode; null
    /// passes through and clears Content.
    /// </summary>
    public override void SetSource(TreeItem t)
    {
        Content = (ReportNode)t;
    }
    public bool IsEnabled()
    {
        return Enabled;
    }
    public string GetPrefix()
    {
        return Prefix;
    }
    public string GetSuffix()
    {
        return Suffix;
    }
    public string GetTag()
    {
        return Tag;
    }
    public string GetComment()
    {
        return Comment;
    }
}
sealed class BinaryBlobItem : BinaryPayload2
{
    internal int Ordinal;

    public BinaryBlobItem()
    { 
    }

    public BinaryBlobItem(int mId, byte[] m, int ordinal) : base(mId, m)
    {
        this.Ordinal = ordinal;
    }

    public int GetOrdinal()
    {
        return Ordinal;
    }

    public void WriteTo(BinaryWriter bw)
    {
        bw.Write(Ordinal);
        bw.Write(revision);
        if (payload == null)
        {
            // A length of -1 marks a null payload, so an empty array (length 0) still round-trips
            // as an empty array rather than as null.
            bw.Write(-1);
        }
        else
        {
            bw.Write(payload.Length);
            bw.Write(payload, 0, payload.Length);
        }
    }
    public static BinaryBlobItem ReadFrom(BinaryReader br)
    {
        BinaryBlobItem ret = new BinaryBlobItem();
        ret.deserialiseA(br);
        return ret;
    }

    private void deserialiseA(BinaryReader br)
    {
        Ordinal = br.ReadInt32();
        revision = br.ReadInt32();
        int length = br.ReadInt32();
        // Any negative length read back is taken as a null payload, which matches the -1 that
        // WriteTo writes.
        if (length < 0)
        {
            payload = null;
        }
        else
        {
            payload = new byte[length];
            payload = br.ReadBytes(length);
        }
    }
}
