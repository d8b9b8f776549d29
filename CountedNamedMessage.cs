/*
 * Carries a count, an optional name and an optional limit ahead of the inherited revision and
 * payload. ReadFrom builds an empty instance and ReadContent fills it in the same order WriteTo
 * used.
 */
using System.IO;

internal sealed class CountedNamedMessage : BinaryPayload2
{
    internal int Count;
    internal string Name;
    internal int? Limit;

    public CountedNamedMessage()
    {
    }

    public CountedNamedMessage(int sessionId, byte[] payload, int count, string name, int? limit)
        : base(sessionId, payload)
    {
        Count = count;
        Name = name;
        Limit = limit;
    }

    public int GetCount()
    {
        return Count;
    }

    public string GetName()
    {
        return Name;
    }

    public int? GetLimit()
    {
        return Limit;
    }

    public void WriteTo(BinaryWriter writer)
    {
        // The byte layout is Count, Name, Limit, revision, payload; ReadContent must read them in
        // this exact order.
        writer.Write(Count);
        BinaryFieldIO.WriteString(writer, Name);
        BinaryFieldIO.WriteNullableInt(writer, Limit);
        writer.Write(revision);
        BinaryFieldIO.WriteBytes(writer, payload);
    }

    public static CountedNamedMessage ReadFrom(BinaryReader reader)
    {
        CountedNamedMessage message = new CountedNamedMessage();
        message.ReadContent(reader);
        return message;
    }

    private void ReadContent(BinaryReader reader)
    {
        Count = reader.ReadInt32();
        Name = BinaryFieldIO.ReadString(reader);
        // A zero flag byte gives a null Limit; any other value reads the Int32 that follows.
        Limit = BinaryFieldIO.ReadNullableInt(reader);
        revision = reader.ReadInt32();
        payload = BinaryFieldIO.ReadBytes(reader);
    }
}
