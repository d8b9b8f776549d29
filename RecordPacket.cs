/*
 * Result item holding a DetailRecord2, written to a binary stream together with the inherited
 * result code and description; the record travels behind a presence byte.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System.IO;

internal sealed class RecordPacket : ItemBase
{
  internal DetailRecord2
  detail;

  public RecordPacket()
  :
  base() { }

  public RecordPacket(ResultCode code, string description, DetailRecord2 record)
  :
  base(code, description) { detail = record; }

  #region Cardinality

  public override
  ViewMode2
  Cardinality
  {
    get { return ViewMode2.Single; }
  }

  #endregion Cardinality
  #region Content

  public override object Content
  {
    get { return detail; }
  }

  #endregion Content
  public DetailRecord2 GetDetail() { return detail; }

  public void Serialize(BinaryWriter bw)
  {
    if (null == detail)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);
      // Only id is written, so after Deserialize the record has just its id set from the stream.
      bw.Write(detail.id);
    }

    bw.Write((int)Mode2);

    if (null == Description)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      bw.Write(Description);
    }
  }

  public static RecordPacket Deserialize(BinaryReader br)
  {
    var packet = new RecordPacket();

    packet.Read(br);

    return packet;
  }

  #region Read

  private void Read(BinaryReader br)
  {
    if (0 == br.ReadByte())
    {
      detail = null;
    }
    else
    {
      detail = new DetailRecord2();

      detail.id = br.ReadInt32();
    }

    // Mode2 and Description follow the same layout as in OptionsPacket: an Int32, then a presence
    // byte and a length-prefixed string.
    Mode2 = (ResultCode)br.ReadInt32();

    if (0 == br.ReadByte())
    {
      Description = null;
    }
    else
    {
      Description = br.ReadString();
    }
  }

  #endregion Read
}
