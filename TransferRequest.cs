using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class TransferRequest : BinaryPayload2
{
    internal int id;
    internal string title;
    internal int? selectedid;
    internal string description;
    internal int sequence;
    internal string reference;
    internal string label;
    internal string notes;
    internal string owner;
    internal CodePage category;
    internal string source;
    internal KindValue[] items;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TransferRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public TransferRequest(int revision, byte[] payload, int id, string title, int? selectedid, string description, int sequence, string reference, string label, string notes, string owner, CodePage category, string source, KindValue[] items) : base(revision, payload)
    {
        this.id = id;
        this.title = title;
        this.selectedid = selectedid;
        this.description = description;
        this.sequence = sequence;
        this.reference = reference;
        this.label = label;
        this.notes = notes;
        this.owner = owner;
        this.category = category;
        this.source = source;
        this.items = items;
    }

    /// <summary>
    /// Returns the id.
    /// </summary>
    public int GetId()
    {
        return this.id;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the selected catalog id, or null when none is selected.
    /// </summary>
    public int? GetSelectedId()
    {
        return this.selectedid;
    }

    /// <summary>
    /// Returns the description.
    /// </summary>
    public string GetDescription()
    {
        return this.description;
    }

    /// <summary>
    /// Returns the sequence.
    /// </summary>
    public int GetSequence()
    {
        return this.sequence;
    }

    /// <summary>
    /// Returns the reference.
    /// </summary>
    public string GetReference()
    {
        return this.reference;
    }

    /// <summary>
    /// Returns the label.
    /// </summary>
    public string GetLabel()
    {
        return this.label;
    }

    /// <summary>
    /// Returns the notes.
    /// </summary>
    public string GetNotes()
    {
        return this.notes;
    }

    /// <summary>
    /// Returns the owner.
    /// </summary>
    public string GetOwner()
    {
        return this.owner;
    }

    /// <summary>
    /// Returns the category.
    /// </summary>
    public CodePage GetCategory()
    {
        return this.category;
    }

    /// <summary>
    /// Returns the source.
    /// </summary>
    public string GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public KindValue[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.title);
        BinaryFieldIO.WriteNullableInt(writer, this.selectedid);
        BinaryFieldIO.WriteString(writer, this.description);
        writer.Write(this.sequence);
        BinaryFieldIO.WriteString(writer, this.reference);
        BinaryFieldIO.WriteString(writer, this.label);
        BinaryFieldIO.WriteString(writer, this.notes);
        BinaryFieldIO.WriteString(writer, this.owner);
        writer.Write((int)this.category);
        BinaryFieldIO.WriteString(writer, this.source);
        if (this.items == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.items.Length);
            foreach (KindValue item8 in this.items)
            {
                writer.Write(item8 != null);
                if (item8 != null)
                {
                    writer.Write((int)item8.Kind);
                    writer.Write(item8.Value);
                }
            }
        }
        writer.Write(this.revision);
        BinaryFieldIO.WriteBytes(writer, this.payload);
    }

    /// <summary>
    /// Reads a TransferRequest written by Serialize.
    /// </summary>
    public static TransferRequest Deserialize(BinaryReader reader)
    {
        TransferRequest result = new TransferRequest();
        result.id = reader.ReadInt32();
        result.title = BinaryFieldIO.ReadString(reader);
        result.selectedid = BinaryFieldIO.ReadNullableInt(reader);
        result.description = BinaryFieldIO.ReadString(reader);
        result.sequence = reader.ReadInt32();
        result.reference = BinaryFieldIO.ReadString(reader);
        result.label = BinaryFieldIO.ReadString(reader);
        result.notes = BinaryFieldIO.ReadString(reader);
        result.owner = BinaryFieldIO.ReadString(reader);
        result.category = (CodePage)reader.ReadInt32();
        result.source = BinaryFieldIO.ReadString(reader);
        int count61 = reader.ReadInt32();
        result.items = count61 < 0 ? null : new KindValue[count61];
        for (int i61 = 0; i61 < count61; i61++)
        {
            if (reader.ReadBoolean())
            {
                KindValue value = new KindValue();
                value.Kind = (ImportField)reader.ReadInt32();
                value.Value = reader.ReadInt32();
                result.items[i61] = value;
            }
            else
            {
                result.items[i61] = null;
            }
        }
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
