using System;
using System.IO;

//---------------------------------------------------------------------------
/// <summary>
/// Record holding an index and its data block
/// </summary>
internal sealed class IndexedRecord2 : BinaryPayload2
{
  internal int Index;

  public IndexedRecord2()
  {
  }

  public IndexedRecord2(int tag, byte[] payload, int index)
    : base(tag, payload)
  {
    Index = index;
  }

  public int GetIndex()
  {
    return Index;
  }

  //--------------------------------------------------------------
  // WriteTo
  //--------------------------------------------------------------
  public void WriteTo(BinaryWriter writer)
  {
    // The index comes before the tag and data block; ReadFields must read in this same order.
    writer.Write(Index);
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
  public static IndexedRecord2 Read(BinaryReader reader)
  {
    IndexedRecord2 record = new IndexedRecord2();
    record.ReadFields(reader);
    return record;
  }

  private void ReadFields(BinaryReader reader)
  {
    Index = reader.ReadInt32();
    revision = reader.ReadInt32();
    int length = reader.ReadInt32();
    // A negative length reads back as a null block, so null and empty blocks stay distinct.
    if (length < 0)
    {
      payload = null;
      return;
    }
    payload = reader.ReadBytes(length);
  }
}
