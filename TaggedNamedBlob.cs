/// <summary>
/// A BinaryPayload2 that also carries an integer code and a text label, both set by the
/// four-argument constructor and read through getters.
/// </summary>
internal sealed class TaggedNamedBlob : BinaryPayload2
{
    internal int Code;
    internal string _txt;

    public TaggedNamedBlob()
    {
    }

    public TaggedNamedBlob(int recid, byte[] oldData, int code, string text) : base(recid, oldData)
    {
        Code = code;
        _txt = text;
    }

    public int GetCode()
    {
        return Code;
    }

    public string GetLabel()
    {
        return _txt;
    }
}
