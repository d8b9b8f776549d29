/*
 * Writes and reads a bare BinaryPayload2 record as an Int32 revision followed by a length-prefixed
 * byte payload. Deserialize creates an empty instance and fills it through Read, which must
 * consume fields in the order Serialize writes them.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System.IO;

internal sealed class BinaryPayloadPacket : BinaryPayload2
{
  public BinaryPayloadPacket()
  :
  base() { }

  public BinaryPayloadPacket(int id, byte[] data)
  :
  base(id, data) { }

  #region Serialize

  public void Serialize(BinaryWriter bw)
  {
    bw.Write(revision);

    // -1 stands for null, so null and an empty array (length 0) come back distinct; a three-byte
    // payload takes 4 + 4 + 3 = 11 bytes.
    if (null == payload)
    {
      bw.Write(-1);
    }
    else
    {
      bw.Write(payload.Length);
      bw.Write(payload, 0, payload.Length);
    }
  }

  public static BinaryPayloadPacket Deserialize(BinaryReader br)
  {
    var s = new BinaryPayloadPacket();

    s.Read(br);

    return s;
  }

  #region Read

  private void Read(BinaryReader br)
  {
    revision = br.ReadInt32();

    var c = br.ReadInt32();
    if (c < 0)
    {
      payload = null;
      return;
    }

    payload = new byte[c];
    payload = br.ReadBytes(c);
  }

  #endregion Read
  #endregion Serialize
}
