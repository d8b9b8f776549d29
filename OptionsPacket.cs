/*
 * Result item that carries a DisplayOptions object and writes it, with the inherited result code
 * and description, to a binary stream. The options sit behind a presence byte; when present,
 * Serialize writes aagk and then the remaining fields in a fixed order, and Read reads them back
 * in that same order. After the options come Mode2 as an Int32 and Description with its own
 * presence byte. Deserialize builds an empty packet and fills it through Read, so the two methods
 * together define the wire format.
 */
#pragma warning disable CS0108, CS0162, CS0219, CS0414, CS1522, CS1998, CS4014

using System.IO;

internal sealed class OptionsPacket : ItemBase
{
  internal DisplayOptions
  options;

  public OptionsPacket() : base() { }

  /// <summary>
  /// Passes the code and description to ItemBase and keeps the options, which Content then exposes.
  /// </summary>
  public OptionsPacket(ResultCode code, string description, DisplayOptions value)
  :
  base(code, description) { options = value; }

  #region Cardinality

  public override
  ViewMode2
  Cardinality
  {
    // Single-item view: the content is one options object, not a list.
    get { return ViewMode2.Single; }
  }

  #endregion Cardinality
  #region Content

  public override object Content
  {
    get { return options; }
  }

  #endregion Content
  #region Children

  public override NodeBase[] Children
  {
    // No child nodes; callers walking the tree get null rather than an empty array.
    get { return null; }
  }

  #endregion Children
  public DisplayOptions GetOptions() { return options; }

  public void Serialize(BinaryWriter bw)
  {
    // Flag 0 means nothing else is written for the options, so the next bytes are already Mode2.
    if (null == options)
    {
      bw.Write((byte)0);
    }
    else
    {
      bw.Write((byte)1);

      // aagk is read back with ReadInt32, so it must stay a four-byte integer, and the 57 fields
      // from aagl to aaip are read back with ReadBoolean, one byte each, giving 1 + 4 + 57 = 62
      // bytes for a present options block. Adding, removing or reordering a field here needs the
      // same change in Read.
      bw.Write(options.aagk);
      bw.Write(options.aagl);
      bw.Write(options.aagm);
      bw.Write(options.aagn);
      bw.Write(options.aago);
      bw.Write(options.aagp);
      bw.Write(options.aagq);
      bw.Write(options.aagr);
      bw.Write(options.aags);
      bw.Write(options.aagt);
      bw.Write(options.aagu);
      bw.Write(options.aagv);
      bw.Write(options.aagw);
      bw.Write(options.aagx);
      bw.Write(options.aagy);
      bw.Write(options.aagz);
      bw.Write(options.aaha);
      bw.Write(options.aahb);
      bw.Write(options.aahc);
      bw.Write(options.aahd);
      bw.Write(options.aahe);
      bw.Write(options.aahf);
      bw.Write(options.aahg);
      bw.Write(options.aahh);
      bw.Write(options.aahi);
      bw.Write(options.aahj);
      bw.Write(options.aahk);
      bw.Write(options.aahl);
      bw.Write(options.aahm);
      bw.Write(options.aahn);
      bw.Write(options.aaho);
      bw.Write(options.aahp);
      bw.Write(options.aahq);
      bw.Write(options.aahr);
      bw.Write(options.aahs);
      bw.Write(options.aaht);
      bw.Write(options.aahu);
      bw.Write(options.aahv);
      bw.Write(options.aahw);
      bw.Write(options.aahx);
      bw.Write(options.aahy);
      bw.Write(options.aahz);
      bw.Write(options.aaia);
      bw.Write(options.aaib);
      bw.Write(options.aaic);
      bw.Write(options.aaid);
      bw.Write(options.aaie);
      bw.Write(options.aaif);
      bw.Write(options.aaig);
      bw.Write(options.aaih);
      bw.Write(options.aaii);
      bw.Write(options.aaij);
      bw.Write(options.aaik);
      bw.Write(options.aail);
      bw.Write(options.aaim);
      bw.Write(options.aain);
      bw.Write(options.aaio);
      bw.Write(options.aaip);
    }

    // The enum is stored as its Int32 value and cast back in Read, so its members must keep their
    // numbers for earlier streams to decode the same way.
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

  public static OptionsPacket Deserialize(BinaryReader br)
  {
    var packet = new OptionsPacket();

    packet.Read(br);

    return packet;
  }

  #region Read

  private void Read(BinaryReader br)
  {
    if (0 == br.ReadByte())
    {
      options = null;
    }
    else
    {
      // A new DisplayOptions is filled field by field; anything not read here keeps what its
      // constructor sets.
      options = new DisplayOptions();

      options.aagk = br.ReadInt32();
      options.aagl = br.ReadBoolean();
      options.aagm = br.ReadBoolean();
      options.aagn = br.ReadBoolean();
      options.aago = br.ReadBoolean();
      options.aagp = br.ReadBoolean();
      options.aagq = br.ReadBoolean();
      options.aagr = br.ReadBoolean();
      options.aags = br.ReadBoolean();
      options.aagt = br.ReadBoolean();
      options.aagu = br.ReadBoolean();
      options.aagv = br.ReadBoolean();
      options.aagw = br.ReadBoolean();
      options.aagx = br.ReadBoolean();
      options.aagy = br.ReadBoolean();
      options.aagz = br.ReadBoolean();
      options.aaha = br.ReadBoolean();
      options.aahb = br.ReadBoolean();
      options.aahc = br.ReadBoolean();
      options.aahd = br.ReadBoolean();
      options.aahe = br.ReadBoolean();
      options.aahf = br.ReadBoolean();
      options.aahg = br.ReadBoolean();
      options.aahh = br.ReadBoolean();
      options.aahi = br.ReadBoolean();
      options.aahj = br.ReadBoolean();
      options.aahk = br.ReadBoolean();
      options.aahl = br.ReadBoolean();
      options.aahm = br.ReadBoolean();
      options.aahn = br.ReadBoolean();
      options.aaho = br.ReadBoolean();
      options.aahp = br.ReadBoolean();
      options.aahq = br.ReadBoolean();
      options.aahr = br.ReadBoolean();
      options.aahs = br.ReadBoolean();
      options.aaht = br.ReadBoolean();
      options.aahu = br.ReadBoolean();
      options.aahv = br.ReadBoolean();
      options.aahw = br.ReadBoolean();
      options.aahx = br.ReadBoolean();
      options.aahy = br.ReadBoolean();
      options.aahz = br.ReadBoolean();
      options.aaia = br.ReadBoolean();
      options.aaib = br.ReadBoolean();
      options.aaic = br.ReadBoolean();
      options.aaid = br.ReadBoolean();
      options.aaie = br.ReadBoolean();
      options.aaif = br.ReadBoolean();
      options.aaig = br.ReadBoolean();
      options.aaih = br.ReadBoolean();
      options.aaii = br.ReadBoolean();
      options.aaij = br.ReadBoolean();
      options.aaik = br.ReadBoolean();
      options.aail = br.ReadBoolean();
      options.aaim = br.ReadBoolean();
      options.aain = br.ReadBoolean();
      options.aaio = br.ReadBoolean();
      options.aaip = br.ReadBoolean();
    }

    // The cast does not check range: an Int32 with no matching ResultCode member still becomes a
    // ResultCode value.
    Mode2 = (ResultCode)br.ReadInt32();

    // Same convention as in Serialize: 0 for null, otherwise a length-prefixed string.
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
