using System;
using System.IO;

/// <summary>
/// Request message: its own fields, then the revision (user id) and payload (session token) of BinaryPayload2.
/// </summary>
internal sealed class TransferRequest : BinaryPayload2
{
    internal int id;
    internal string code;
    internal int? selectedid;
    internal string reference;
    internal int category;
    internal string label;
    internal string notes;
    internal string owner;
    internal string name;
    internal CodePage kind;
    internal string shortName;
    internal KindValue[] items;
    internal string title;
    internal int descriptionValue;
    internal int sequence;
    internal int source;
    internal int number;
    internal string comment;

    /// <summary>
    /// Creates an empty message; the reader fills it.
    /// </summary>
    public TransferRequest()
    {
    }

    /// <summary>
    /// Creates the request from its values.
    /// </summary>
    public TransferRequest(int revision, byte[] payload, int id, string code, int? selectedid, string reference, int category, string label, string notes, string owner, string name, CodePage kind, string shortName, KindValue[] items) : base(revision, payload)
    {
        this.id = id;
        this.code = code;
        this.selectedid = selectedid;
        this.reference = reference;
        this.category = category;
        this.label = label;
        this.notes = notes;
        this.owner = owner;
        this.name = name;
        this.kind = kind;
        this.shortName = shortName;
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
    /// Returns the code.
    /// </summary>
    public string GetCode()
    {
        return this.code;
    }

    /// <summary>
    /// Returns the selected catalog id, or null when none is selected.
    /// </summary>
    public int? GetSelectedId()
    {
        return this.selectedid;
    }

    /// <summary>
    /// Returns the reference.
    /// </summary>
    public string GetReference()
    {
        return this.reference;
    }

    /// <summary>
    /// Returns the category.
    /// </summary>
    public int GetCategory()
    {
        return this.category;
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
    /// Returns the name.
    /// </summary>
    public string GetName()
    {
        return this.name;
    }

    /// <summary>
    /// Returns the kind.
    /// </summary>
    public CodePage GetKind()
    {
        return this.kind;
    }

    /// <summary>
    /// Returns the short name.
    /// </summary>
    public string GetShortName()
    {
        return this.shortName;
    }

    /// <summary>
    /// Returns the items.
    /// </summary>
    public KindValue[] GetItems()
    {
        return this.items;
    }

    /// <summary>
    /// Returns the title.
    /// </summary>
    public string GetTitle()
    {
        return this.title;
    }

    /// <summary>
    /// Returns the description value.
    /// </summary>
    public int GetDescription()
    {
        return this.descriptionValue;
    }

    /// <summary>
    /// Returns the sequence.
    /// </summary>
    public int GetSequence()
    {
        return this.sequence;
    }

    /// <summary>
    /// Returns the source.
    /// </summary>
    public int GetSource()
    {
        return this.source;
    }

    /// <summary>
    /// Returns the number.
    /// </summary>
    public int GetNumber()
    {
        return this.number;
    }

    /// <summary>
    /// Returns the comment.
    /// </summary>
    public string GetComment()
    {
        return this.comment;
    }

    /// <summary>
    /// Writes the fields, then the revision and the payload; Deserialize reads them back in this order.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        writer.Write(this.id);
        BinaryFieldIO.WriteString(writer, this.code);
        BinaryFieldIO.WriteNullableInt(writer, this.selectedid);
        BinaryFieldIO.WriteString(writer, this.reference);
        writer.Write(this.category);
        BinaryFieldIO.WriteString(writer, this.label);
        BinaryFieldIO.WriteString(writer, this.notes);
        BinaryFieldIO.WriteString(writer, this.owner);
        BinaryFieldIO.WriteString(writer, this.name);
        writer.Write((int)this.kind);
        BinaryFieldIO.WriteString(writer, this.shortName);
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
        BinaryFieldIO.WriteString(writer, this.title);
        writer.Write(this.descriptionValue);
        writer.Write(this.sequence);
        writer.Write(this.source);
        writer.Write(this.number);
        BinaryFieldIO.WriteString(writer, this.comment);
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
        result.code = BinaryFieldIO.ReadString(reader);
        result.selectedid = BinaryFieldIO.ReadNullableInt(reader);
        result.reference = BinaryFieldIO.ReadString(reader);
        result.category = reader.ReadInt32();
        result.label = BinaryFieldIO.ReadString(reader);
        result.notes = BinaryFieldIO.ReadString(reader);
        result.owner = BinaryFieldIO.ReadString(reader);
        result.name = BinaryFieldIO.ReadString(reader);
        result.kind = (CodePage)reader.ReadInt32();
        result.shortName = BinaryFieldIO.ReadString(reader);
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
        result.title = BinaryFieldIO.ReadString(reader);
        result.descriptionValue = reader.ReadInt32();
        result.sequence = reader.ReadInt32();
        result.source = reader.ReadInt32();
        result.number = reader.ReadInt32();
        result.comment = BinaryFieldIO.ReadString(reader);
        result.revision = reader.ReadInt32();
        result.payload = BinaryFieldIO.ReadBytes(reader);
        return result;
    }
}
