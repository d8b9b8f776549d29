using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;

using DocumentFormat.OpenXml;

/// <summary>
/// Record holding a byte buffer, an optional Account and an optional revision, and writing them to
/// a BinaryWriter in a fixed field order that Read must mirror exactly.
/// </summary>
internal sealed class VersionedBlob : ItemBase
{
    internal byte[] Data;
    internal Account Options;

    internal int? Revision;

    public VersionedBlob()
        : base()
    {
    }

    /// <summary>
    /// The base takes the result code and description. The byte array and Account are stored as
    /// given, not copied.
    /// </summary>
    public VersionedBlob(ResultCode cderColumnIndentReason, string visibleValues, byte[] backColor, Account font, int? borders)
        : base(cderColumnIndentReason, visibleValues)
    {
        this.Data = backColor;
        this.Options = font;
        this.Revision = borders;
    }

    #region Overriden Property
    /// <summary>
    /// Always reports a single-valued result, whatever the fields hold.
    /// </summary>
    public override ViewMode2 Cardinality
    { get {
        return ViewMode2.Single;
    } }

    /// <summary>
    /// The content is the raw Data array, so callers see the same instance that Serialize writes.
    /// </summary>
    public override object Content
    { get {
        return Data;
    } }
    #endregion

    #region Public property
    public byte[] GetData()
    {
        return Data;
    }

    public Account GetOptions()
    {
        return Options;
    }

    public int? GetRevision()
    {
        return Revision;
    }
    #endregion

    /// <summary>
    /// Stream layout: Data, an Options presence byte and fields, a Revision presence byte and
    /// value, Mode2, then Description. Adding, removing or reordering a field here without the same
    /// change in Read breaks every stream written before.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1502:AvoidExcessiveComplexity")]
    public void Serialize(BinaryWriter writer)
    {
        // A length of -1 marks null, so null and an empty array stay distinct on reload. For
        // example, a 3-byte array writes 3 and then the three bytes.
        if (this.Data == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Data.Length);
            writer.Write(this.Data, 0, this.Data.Length);
        }

        if (this.Options == null)
        {
            // A presence byte of 0 means no Options, and Read then skips every Account field.
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            // The uhn bytes use the same -1-for-null length prefix as Data.
            if (this.Options.uhn == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.uhn.Length);
                writer.Write(this.Options.uhn, 0, this.Options.uhn.Length);
            }
            writer.Write(this.Options.zgt);
            // Nullable strings get a presence byte before the string, because
            // BinaryWriter.Write(string) cannot encode null.
            if (this.Options.zgu == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Options.zgu);
            }
            writer.Write(this.Options.zgv);
            if (this.Options.zgw == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Options.zgw);
            }
            if (this.Options.zgx == null)
            {
                writer.Write((byte)0);
            }
            else
            {
                writer.Write((byte)1);
                writer.Write(this.Options.zgx);
            }
            writer.Write(this.Options.zgy);
            writer.Write(this.Options.zgz);
            writer.Write(this.Options.zha);
            writer.Write(this.Options.zhb);
            writer.Write(this.Options.zhc);
            writer.Write(this.Options.zhd);
            writer.Write(this.Options.zhe);
            writer.Write(this.Options.zhf);
            writer.Write(this.Options.zhg);
            // Enum fields are written as Int32, so changing an enum's numeric values changes how
            // old streams read back.
            writer.Write((int)this.Options.zhh);
            writer.Write((bool)this.Options.zhi);
            writer.Write((int)this.Options.zhj);
            writer.Write((bool)this.Options.zhk);
            writer.Write((int)this.Options.zhl);
            writer.Write((int)this.Options.zhm);
            writer.Write((int)this.Options.zhn);
            // Each element of the arrays of objects carries its own presence byte, so null entries
            // survive the round trip. For example, two entries with the second null write 2, then
            // 1 and three ints, then 0.
            if (this.Options.zho == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zho.Length);
                for (int i = 0; i < this.Options.zho.Length; i++)
                {
                    if (this.Options.zho[i] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write((int)this.Options.zho[i].Index);
                        writer.Write((int)this.Options.zho[i].Start);
                        writer.Write((int)this.Options.zho[i].End);
                    }
                }
            }
            writer.Write((int)this.Options.zhp);
            if (this.Options.zhq == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zhq.Length);
                for (int i = 0; i < this.Options.zhq.Length; i++)
                {
                    if (this.Options.zhq[i] == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Options.zhq[i].zqu);
                        writer.Write(this.Options.zhq[i].zqv);
                    }
                }
            }
            writer.Write(this.Options.zhr);
            writer.Write(this.Options.zhs);
            writer.Write(this.Options.zht);
            writer.Write(this.Options.zhu);
            writer.Write(this.Options.zhv);
            writer.Write(this.Options.zhw);
            writer.Write(this.Options.zhx);
            writer.Write(this.Options.zhy);
            writer.Write(this.Options.zhz);
            writer.Write(this.Options.zia);
            writer.Write(this.Options.zib);
            writer.Write(this.Options.zic);
            writer.Write(this.Options.zid);
            writer.Write(this.Options.zie);
            writer.Write(this.Options.zif);
            writer.Write(this.Options.zig);
            writer.Write(this.Options.zih);
            writer.Write(this.Options.zii);
            writer.Write(this.Options.zij);
            writer.Write(this.Options.zik);
            writer.Write(this.Options.zil);
            writer.Write(this.Options.zim);
            // The int arrays use the same -1 length marker with no per-item flag, because their
            // elements cannot be null.
            if (this.Options.zin == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zin.Length);
                for (int i = 0; i < this.Options.zin.Length; i++)
                {
                    writer.Write((int)this.Options.zin[i]);
                }
            }
            if (this.Options.zio == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zio.Length);
                for (int i = 0; i < this.Options.zio.Length; i++)
                {
                    writer.Write((int)this.Options.zio[i]);
                }
            }
            if (this.Options.zip == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zip.Length);
                for (int i = 0; i < this.Options.zip.Length; i++)
                {
                    writer.Write((int)this.Options.zip[i]);
                }
            }
            if (this.Options.ziq == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.ziq.Length);
                for (int i = 0; i < this.Options.ziq.Length; i++)
                {
                    writer.Write((int)this.Options.ziq[i]);
                }
            }
            if (this.Options.zir == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zir.Length);
                for (int i = 0; i < this.Options.zir.Length; i++)
                {
                    writer.Write((int)this.Options.zir[i]);
                }
            }
            if (this.Options.zis == null)
            {
                writer.Write(-1);
            }
            else
            {
                writer.Write(this.Options.zis.Length);
                for (int i = 0; i < this.Options.zis.Length; i++)
                {
                    writer.Write((int)this.Options.zis[i]);
                }
            }
        }

        // Revision is written with a presence byte and the value only when it is set.
        if (this.Revision.HasValue)
        {
            writer.Write((byte)1);
            writer.Write(this.Revision.Value);
        }
        else
        {
            writer.Write((byte)0);
        }

        // Mode2 and Description come from the base type and are written last, after all of this
        // type's own fields.
        writer.Write((int)this.Mode2);
        if (this.Description == null)
        {
            writer.Write((byte)0);
        }
        else
        {
            writer.Write((byte)1);
            writer.Write(this.Description);
        }
    }

    /// <summary>
    /// Builds an empty instance and fills it from the stream. The reader must be positioned at the
    /// start of a record written by Serialize.
    /// </summary>
    public static VersionedBlob Deserialize(BinaryReader reader)
    {
        VersionedBlob condition = new VersionedBlob();

        condition.Read(reader);

        return condition;
    }

    /// <summary>
    /// Mirrors Serialize field by field. Any negative length or count is read as null, not just -1.
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1502:AvoidExcessiveComplexity")]
    private void Read(BinaryReader reader)
    {
        int backColorLen = reader.ReadInt32();
        if (backColorLen < 0)
        {
            this.Data = null;
        }
        else
        {
            this.Data = new byte[backColorLen];

            // ReadBytes returns fewer bytes at end of stream, so a truncated stream yields a
            // shorter array instead of throwing.
            this.Data = reader.ReadBytes(backColorLen);
        }

        if (reader.ReadByte() == 0)
        {
            this.Options = null;
        }
        else
        {
            this.Options = new Account();
            int _uhnLen = reader.ReadInt32();
            if (_uhnLen < 0)
            {
                this.Options.uhn = null;
            }
            else
            {
                this.Options.uhn = new byte[_uhnLen];

                this.Options.uhn = reader.ReadBytes(_uhnLen);
            }
            this.Options.zgt = reader.ReadBoolean();
            if (reader.ReadByte() == 0)
            {
                this.Options.zgu = null;
            }
            else
            {
                this.Options.zgu = reader.ReadString();
            }
            this.Options.zgv = reader.ReadInt32();
            if (reader.ReadByte() == 0)
            {
                this.Options.zgw = null;
            }
            else
            {
                this.Options.zgw = reader.ReadString();
            }
            if (reader.ReadByte() == 0)
            {
                this.Options.zgx = null;
            }
            else
            {
                this.Options.zgx = reader.ReadString();
            }
            this.Options.zgy = reader.ReadBoolean();
            this.Options.zgz = reader.ReadBoolean();
            this.Options.zha = reader.ReadBoolean();
            this.Options.zhb = reader.ReadBoolean();
            this.Options.zhc = reader.ReadBoolean();
            this.Options.zhd = reader.ReadBoolean();
            this.Options.zhe = reader.ReadBoolean();
            this.Options.zhf = reader.ReadBoolean();
            this.Options.zhg = reader.ReadBoolean();
            // Enum values are cast from Int32 without range checks, so unknown values pass through
            // unchanged.
            this.Options.zhh = (ViewMode)reader.ReadInt32();
            this.Options.zhi = reader.ReadBoolean();
            this.Options.zhj = (ViewMode)reader.ReadInt32();
            this.Options.zhk = reader.ReadBoolean();
            this.Options.zhl = (EditMode2)reader.ReadInt32();
            this.Options.zhm = (EditMode2)reader.ReadInt32();
            this.Options.zhn = (ViewMode)reader.ReadInt32();
            int _zhoSize = reader.ReadInt32();
            if (_zhoSize < 0)
            {
                this.Options.zho = null;
            }
            else
            {
                this.Options.zho = new SlotRange[_zhoSize];
                for (int i = 0; i < _zhoSize; i++)
                {
                    if (reader.ReadByte() == 0)
                    {
                        this.Options.zho[i] = null;
                    }
                    else
                    {
                        this.Options.zho[i] = new SlotRange();
                        this.Options.zho[i].Index = reader.ReadInt32();
                        this.Options.zho[i].Start = (EditMode2)reader.ReadInt32();
                        this.Options.zho[i].End = (EditMode2)reader.ReadInt32();
                    }
                }
            }
            this.Options.zhp = (ViewMode)reader.ReadInt32();
            // This count belongs to the zhq array, despite the local variable's name.
            int _zhrSize = reader.ReadInt32();
            if (_zhrSize < 0)
            {
                this.Options.zhq = null;
            }
            else
            {
                this.Options.zhq = new FlagRecord[_zhrSize];
                for (int i = 0; i < _zhrSize; i++)
                {
                    if (reader.ReadByte() == 0)
                    {
                        this.Options.zhq[i] = null;
                    }
                    else
                    {
                        this.Options.zhq[i] = new FlagRecord();
                        this.Options.zhq[i].zqu = reader.ReadInt32();
                        this.Options.zhq[i].zqv = reader.ReadBoolean();
                    }
                }
            }
            this.Options.zhr = reader.ReadBoolean();
            this.Options.zhs = reader.ReadBoolean();
            this.Options.zht = reader.ReadBoolean();
            this.Options.zhu = reader.ReadBoolean();
            this.Options.zhv = reader.ReadBoolean();
            this.Options.zhw = reader.ReadBoolean();
            this.Options.zhx = reader.ReadBoolean();
            this.Options.zhy = reader.ReadBoolean();
            this.Options.zhz = reader.ReadBoolean();
            this.Options.zia = reader.ReadBoolean();
            this.Options.zib = reader.ReadBoolean();
            this.Options.zic = reader.ReadBoolean();
            this.Options.zid = reader.ReadBoolean();
            this.Options.zie = reader.ReadBoolean();
            this.Options.zif = reader.ReadBoolean();
            this.Options.zig = reader.ReadBoolean();
            this.Options.zih = reader.ReadBoolean();
            this.Options.zii = reader.ReadBoolean();
            this.Options.zij = reader.ReadBoolean();
            this.Options.zik = reader.ReadBoolean();
            this.Options.zil = reader.ReadBoolean();
            this.Options.zim = reader.ReadBoolean();
            int _zinSize = reader.ReadInt32();
            if (_zinSize < 0)
            {
                this.Options.zin = null;
            }
            else
            {
                this.Options.zin = new int[_zinSize];
                for (int i = 0; i < _zinSize; i++)
                {
                    this.Options.zin[i] = reader.ReadInt32();
                }
            }
            int _zioSize = reader.ReadInt32();
            if (_zioSize < 0)
            {
                this.Options.zio = null;
            }
            else
            {
                this.Options.zio = new int[_zioSize];
                for (int i = 0; i < _zioSize; i++)
                {
                    this.Options.zio[i] = reader.ReadInt32();
                }
            }
            int _zipSize = reader.ReadInt32();
            if (_zipSize < 0)
            {
                this.Options.zip = null;
            }
            else
            {
                this.Options.zip = new int[_zipSize];
                for (int i = 0; i < _zipSize; i++)
                {
                    this.Options.zip[i] = reader.ReadInt32();
                }
            }
            int _ziqSize = reader.ReadInt32();
            if (_ziqSize < 0)
            {
                this.Options.ziq = null;
            }
            else
            {
                this.Options.ziq = new int[_ziqSize];
                for (int i = 0; i < _ziqSize; i++)
                {
                    this.Options.ziq[i] = reader.ReadInt32();
                }
            }
            int _zirSize = reader.ReadInt32();
            if (_zirSize < 0)
            {
                this.Options.zir = null;
            }
            else
            {
                this.Options.zir = new int[_zirSize];
                for (int i = 0; i < _zirSize; i++)
                {
                    this.Options.zir[i] = reader.ReadInt32();
                }
            }
            int _zisSize = reader.ReadInt32();
            if (_zisSize < 0)
            {
                this.Options.zis = null;
            }
            else
            {
                this.Options.zis = new int[_zisSize];
                for (int i = 0; i < _zisSize; i++)
                {
                    this.Options.zis[i] = reader.ReadInt32();
                }
            }
        }

        if (reader.ReadByte() == 0)
        {
            this.Revision = null;
        }
        else
        {
            this.Revision = (int?)reader.ReadInt32();
        }
        // Mode2 is read back as ResultCode, from the int written by Serialize.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
        }
        else
        {
            this.Description = reader.ReadString();
        }
    }
}
