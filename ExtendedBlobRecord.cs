/*
 * Extends the binary payload record with six optional descriptive fields, and serializes those
 * fields ahead of the revision and the byte payload. WriteFields writes the fields, then the
 * revision and the payload in the same layout that ByteBlobRecord.WriteBlob uses. ReadFrom creates
 * an empty record, and LoadFrom reads the stream back in that same order. A stream written here
 * starts with the fields' presence bytes, so it does not match the layout ByteBlobRecord.ReadBlob
 * expects.
 */
using System;
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Text.RegularExpressions;

internal sealed class ExtendedBlobRecord : BinaryPayload2
{
  internal string Label;

  /// <summary>
  /// Optional order value. When it is null, a single 0 byte is written with no int after it.
  /// </summary>
  internal Nullable<int> Order;

  internal string Category;

  internal string Group;

  internal string Tag;

  internal string Note;

  public ExtendedBlobRecord()
  {
  }

  public ExtendedBlobRecord(int id, byte[] data, string label, Nullable<int> order, string category, string group, string tag, string note)
    : base(id, data)
  {
    this.Label = label;
    this.Order = order;
    this.Category = category;
    this.Group = group;
    this.Tag = tag;
    this.Note = note;
  }

  public string GetLabel()
  {
    return Label;
  }

  public Nullable<int> GetOrder()
  {
    return Order;
  }

  public string GetCategory()
  {
    return Category;
  }

  public string GetGroup()
  {
    return Group;
  }

  public string GetTag()
  {
    return Tag;
  }

  public string GetNote()
  {
    return Note;
  }

  public void WriteFields(BinaryWriter writer)
  {
    // Each string field is preceded by a presence byte: 1 followed by the length-prefixed string,
    // or a lone 0 for null. This keeps an empty string and null apart.
    if (this.Label == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      writer.Write((byte) 1);
      writer.Write(this.Label);
    }
    if (this.Order.HasValue)
    {
      writer.Write((byte) 1);
      writer.Write(this.Order.Value);
    }
    else
    {
      writer.Write((byte) 0);
    }
    if (this.Category == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      writer.Write((byte) 1);
      writer.Write(this.Category);
    }
    if (this.Group == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      writer.Write((byte) 1);
      writer.Write(this.Group);
    }
    if (this.Tag == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      writer.Write((byte) 1);
      writer.Write(this.Tag);
    }
    if (this.Note == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      writer.Write((byte) 1);
      writer.Write(this.Note);
    }
    // From here on, the bytes match ByteBlobRecord's layout: the revision, then the payload length
    // (or -1 for null), then the raw bytes. A 3-byte payload adds the revision, the int 3 and the
    // three bytes.
    writer.Write(this.revision);
    if (this.payload == null)
    {
      writer.Write(-1);
    }
    else
    {
      writer.Write(this.payload.Length);
      writer.Write(this.payload, 0, this.payload.Length);
    }
  }

  public static ExtendedBlobRecord ReadFrom(BinaryReader reader)
  {
    ExtendedBlobRecord record = new ExtendedBlobRecord();
    record.LoadFrom(reader);
    return record;
  }

  private void LoadFrom(BinaryReader reader)
  {
    if (reader.ReadByte() == (byte) 0)
    {
      this.Label = null;
    }
    else
    {
      this.Label = reader.ReadString();
    }
    // Any nonzero byte marks Order as present, which matches the 1 the writer emits.
    if (reader.ReadByte() != (byte) 0)
    {
      this.Order = new Nullable<int>(reader.ReadInt32());
    }
    else
    {
      this.Order = default(Nullable<int>);
    }
    if (reader.ReadByte() == (byte) 0)
    {
      this.Category = null;
    }
    else
    {
      this.Category = reader.ReadString();
    }
    if (reader.ReadByte() == (byte) 0)
    {
      this.Group = null;
    }
    else
    {
      this.Group = reader.ReadString();
    }
    if (reader.ReadByte() == (byte) 0)
    {
      this.Tag = null;
    }
    else
    {
      this.Tag = reader.ReadString();
    }
    if (reader.ReadByte() == (byte) 0)
    {
      this.Note = null;
    }
    else
    {
      this.Note = reader.ReadString();
    }
    // The revision and the payload are read only after all six fields, which mirrors the order
    // WriteFields used.
    this.revision = reader.ReadInt32();
    int length = reader.ReadInt32();
    // A negative length restores a null payload, while zero gives an empty array.
    if (length < 0)
    {
      this.payload = null;
    }
    else
    {
      this.payload = new byte[length];
      this.payload = reader.ReadBytes(length);
    }
  }
}
