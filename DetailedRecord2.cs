using System.IO;

//---------------------------------------------------------------------------
/// <summary>
/// Record with descriptive fields and key/value items
/// </summary>
internal sealed class DetailedRecord2 : BinaryPayload2
{
  internal string Title;
  internal int? Code;
  internal string Description;
  internal int Sequence;
  internal string Reference;
  internal string Label;
  internal string Notes;
  internal string Owner;
  internal CodePage Category;
  internal string Source;
  internal CatalogKind Status;
  internal KindValue[] Items;

  public DetailedRecord2()
  {
  }

  public DetailedRecord2(int tag, byte[] payload, string title, int? code, string description,
    int sequence, string reference, string label, string notes, string owner,
    CodePage category, string source, CatalogKind status, KindValue[] items)
    : base(tag, payload)
  {
    Title = title;
    Code = code;
    Description = description;
    Sequence = sequence;
    Reference = reference;
    Label = label;
    Notes = notes;
    Owner = owner;
    Category = category;
    Source = source;
    Status = status;
    Items = items;
  }

  public string GetTitle()
  {
    return Title;
  }

  public int? GetCode()
  {
    return Code;
  }

  public string GetDescription()
  {
    return Description;
  }

  public int GetSequence()
  {
    return Sequence;
  }

  public string GetReference()
  {
    return Reference;
  }

  public string GetLabel()
  {
    return Label;
  }

  public string GetNotes()
  {
    return Notes;
  }

  public string GetOwner()
  {
    return Owner;
  }

  public CodePage GetCategory()
  {
    return Category;
  }

  public string GetSource()
  {
    return Source;
  }

  public CatalogKind GetStatus()
  {
    return Status;
  }

  public KindValue[] GetItems()
  {
    return Items;
  }

  //--------------------------------------------------------------
  // WriteTo
  //--------------------------------------------------------------
  public void WriteTo(BinaryWriter writer)
  {
    // Field order here must match ReadFields exactly; each nullable value is preceded by a marker
    // byte, 0 for null and 1 for present.
    WriteOptional(writer, Title);
    if (Code.HasValue)
    {
      writer.Write((byte)1);
      writer.Write(Code.Value);
    }
    else
    {
      writer.Write((byte)0);
    }
    WriteOptional(writer, Description);
    writer.Write(Sequence);
    WriteOptional(writer, Reference);
    WriteOptional(writer, Label);
    WriteOptional(writer, Notes);
    WriteOptional(writer, Owner);
    writer.Write((int)Category);
    WriteOptional(writer, Source);
    writer.Write((int)Status);
    if (Items == null)
    {
      // A count of -1 marks a null array, so it stays distinct from an empty one written as 0.
      writer.Write(-1);
    }
    else
    {
      writer.Write(Items.Length);
      for (int i = 0; i < Items.Length; i++)
      {
        // Null array slots are kept as a 0 byte so the array length and positions survive a round
        // trip.
        if (Items[i] == null)
        {
          writer.Write((byte)0);
        }
        else
        {
          writer.Write((byte)1);
          writer.Write((int)Items[i].Kind);
          writer.Write(Items[i].Value);
        }
      }
    }
    // The base tag and data block come last; a length of -1 stands for a null block.
    writer.Write(revision);
    if (payload == null)
    {
      writer.Write(-1);
      return;
    }
    writer.Write(payload.Length);
    writer.Write(payload, 0, payload.Length);
  }

  //--------------------------------------------------------------
  // Read
  //--------------------------------------------------------------
  public static DetailedRecord2 Read(BinaryReader reader)
  {
    DetailedRecord2 record = new DetailedRecord2();
    record.ReadFields(reader);
    return record;
  }

  private void ReadFields(BinaryReader reader)
  {
    Title = ReadOptional(reader);
    if (reader.ReadByte() != 0)
    {
      Code = reader.ReadInt32();
    }
    else
    {
      Code = null;
    }
    Description = ReadOptional(reader);
    Sequence = reader.ReadInt32();
    Reference = ReadOptional(reader);
    Label = ReadOptional(reader);
    Notes = ReadOptional(reader);
    Owner = ReadOptional(reader);
    Category = (CodePage)reader.ReadInt32();
    Source = ReadOptional(reader);
    Status = (CatalogKind)reader.ReadInt32();
    // Any negative count reads back as a null array.
    int count = reader.ReadInt32();
    if (count < 0)
    {
      Items = null;
    }
    else
    {
      Items = new KindValue[count];
      for (int i = 0; i < count; i++)
      {
        // A 0 marker restores a null slot; any other byte is read as a present item.
        if (reader.ReadByte() == 0)
        {
          Items[i] = null;
        }
        else
        {
          Items[i] = new KindValue();
          Items[i].Kind = (ImportField)reader.ReadInt32();
          Items[i].Value = reader.ReadInt32();
        }
      }
    }
    revision = reader.ReadInt32();
    int length = reader.ReadInt32();
    if (length < 0)
    {
      payload = null;
      return;
    }
    // ReadBytes may return fewer bytes than asked when the stream ends early, without throwing.
    payload = reader.ReadBytes(length);
  }

  /// <summary>
  /// Strings go through BinaryWriter, which writes a length prefix before the encoded text.
  /// </summary>
  private static void WriteOptional(BinaryWriter writer, string value)
  {
    if (value == null)
    {
      writer.Write((byte)0);
    }
    else
    {
      writer.Write((byte)1);
      writer.Write(value);
    }
  }

  private static string ReadOptional(BinaryReader reader)
  {
    if (reader.ReadByte() == 0)
    {
      return null;
    }
    return reader.ReadString();
  }
}
