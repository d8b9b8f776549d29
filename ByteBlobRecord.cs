/*
 * Serializes a BinaryPayload2 as its revision followed by a length-prefixed byte payload. ReadBlob
 * builds an empty record and LoadFrom fills it from the same layout, so the writer and the reader
 * must change together.
 */
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;

internal sealed class ByteBlobRecord : BinaryPayload2
{
  public ByteBlobRecord()
  {
  }

  public ByteBlobRecord(int id, byte[] data)
    : base(id, data)
  {
  }

  public void WriteBlob(BinaryWriter writer)
  {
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

  public static ByteBlobRecord ReadBlob(BinaryReader reader)
  {
    ByteBlobRecord record = new ByteBlobRecord();
    record.LoadFrom(reader);
    return record;
  }

  private void LoadFrom(BinaryReader reader)
  {
    this.revision = reader.ReadInt32();
    int length = reader.ReadInt32();
    // A length of -1 restores a null payload. An empty array is written as 0 and reads back as an
    // empty array, so null and empty stay distinct.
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
