using System;
using System.IO;

//---------------------------------------------------------------------------
/// <summary>
/// Result with a list of entries
/// </summary>
internal sealed class RecordWithItems : ItemBase
{
  internal ContactRecord2[] Entries;

  public RecordWithItems()
  {
  }

  public RecordWithItems(ResultCode mode, string description)
    : base(mode, description)
  {
    Entries = null;
  }

  public RecordWithItems(ResultCode mode, string description, ContactRecord2[] entries)
    : base(mode, description)
  {
    Entries = entries;
  }

  /// <summary>
  /// This result never exposes content through the base property; the entries are available only
  /// from GetEntries.
  /// </summary>
  public override object Content
  {
    get { return null; }
  }

  public override ViewMode2 Cardinality
  {
    get { return ViewMode2.Single; }
  }

  public ContactRecord2[] GetEntries()
  {
    return Entries;
  }

  //--------------------------------------------------------------
  // WriteTo
  //--------------------------------------------------------------
  public void WriteTo(BinaryWriter writer)
  {
    // Layout: entry count or -1 for null, then each entry behind a presence byte, then the mode,
    // then an optional description.
    if (Entries == null)
    {
      writer.Write(-1);
    }
    else
    {
      writer.Write(Entries.Length);
      for (int i = 0; i < Entries.Length; i++)
      {
        if (Entries[i] == null)
        {
          writer.Write((byte)0);
        }
        else
        {
          // Each entry writes number and version before its four optional strings, and ReadFields
          // reads them in the same order.
          writer.Write((byte)1);
          writer.Write(Entries[i].Number);
          writer.Write(Entries[i].Version);
          WriteOptional(writer, Entries[i].Title);
          WriteOptional(writer, Entries[i].Subtitle);
          WriteOptional(writer, Entries[i].Caption);
          WriteOptional(writer, Entries[i].Footer);
        }
      }
    }
    // The mode is stored as its integer value and cast back on read without checking it.
    writer.Write((int)Mode2);
    if (Description == null)
    {
      writer.Write((byte)0);
      return;
    }
    writer.Write((byte)1);
    writer.Write(Description);
  }

  //--------------------------------------------------------------
  // Read
  //--------------------------------------------------------------
  public static RecordWithItems Read(BinaryReader reader)
  {
    RecordWithItems record = new RecordWithItems();
    record.ReadFields(reader);
    return record;
  }

  private void ReadFields(BinaryReader reader)
  {
    // Any negative count reads back as a null array instead of an empty one.
    int count = reader.ReadInt32();
    if (count < 0)
    {
      Entries = null;
    }
    else
    {
      Entries = new ContactRecord2[count];
      for (int i = 0; i < count; i++)
      {
        if (reader.ReadByte() == 0)
        {
          Entries[i] = null;
        }
        else
        {
          Entries[i] = new ContactRecord2();
          Entries[i].Number = reader.ReadInt32();
          Entries[i].Version = reader.ReadInt32();
          Entries[i].Title = ReadOptional(reader);
          Entries[i].Subtitle = ReadOptional(reader);
          Entries[i].Caption = ReadOptional(reader);
          Entries[i].Footer = ReadOptional(reader);
        }
      }
    }
    Mode2 = (ResultCode)reader.ReadInt32();
    // A 0 byte means the description was null; any other byte means a length-prefixed string
    // follows.
    if (reader.ReadByte() == 0)
    {
      Description = null;
      return;
    }
    Description = reader.ReadString();
  }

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
