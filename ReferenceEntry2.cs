/*
 * Item that wraps an optional CountRequest, reports single cardinality and exposes the request as
 * its content. Serialize writes a presence byte with the request's Count, then Mode2 as an int,
 * then a flagged Description. ReadFrom reverses this and rebuilds a fresh CountRequest that holds
 * only Count.
 */
using System.IO;

/// <summary>
/// Элемент со ссылкой на запрос количества
/// </summary>
internal sealed class ReferenceEntry2 : ItemBase
{
    internal CountRequest Reference;

    public ReferenceEntry2()
    {
    }

    public ReferenceEntry2(ResultCode code, string description, CountRequest reference) : base(code, description)
    {
        Reference = reference;
    }

    public override ViewMode2 Cardinality
    {
        get { return ViewMode2.Single; }
    }

    public override object Content
    {
        get { return Reference; }
    }

    public CountRequest GetReference()
    {
        return Reference;
    }

    // Запись в поток
    public void Serialize(BinaryWriter writer)
    {
        // Only Count is written for the reference, so reading creates a new CountRequest with just
        // that value set.
        writer.Write(Reference != null ? (byte)1 : (byte)0);
        if (Reference != null)
            writer.Write(Reference.Count);

        writer.Write((int)Mode2);

        writer.Write(Description != null ? (byte)1 : (byte)0);
        if (Description != null)
            writer.Write(Description);
    }

    // Чтение из потока
    public static ReferenceEntry2 Deserialize(BinaryReader reader)
    {
        ReferenceEntry2 entry = new ReferenceEntry2();
        entry.ReadFrom(reader);
        return entry;
    }

    private void ReadFrom(BinaryReader reader)
    {
        if (reader.ReadByte() != 0)
        {
            Reference = new CountRequest();
            Reference.Count = reader.ReadInt32();
        }
        else
        {
            Reference = null;
        }

        // The stored int is cast back to ResultCode as it is, with no range check.
        Mode2 = (ResultCode)reader.ReadInt32();

        Description = reader.ReadByte() != 0 ? reader.ReadString() : null;
    }
}
