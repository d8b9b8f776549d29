/*
 * Holds an array of product records as a table-shaped item and converts it to and from a binary
 * stream. Serialize writes a count, then each record field by field, with one-byte presence
 * markers before nullable values, then the inherited Mode2 and Description. Read consumes exactly
 * the same sequence in the same order. Deserialize is the reading entry point: it builds an empty
 * instance and fills it through Read. Serialize and Read therefore form a matched pair that must
 * change together.
 */
using System.IO;

internal sealed class ColumnTable : ItemBase
{
    /// <summary>
    /// The records shown by this table. The array may be null or hold null slots, and both states
    /// survive a write and read round trip. Content, Children and GetColumns hand out this array
    /// itself, so a caller that changes an element changes this table.
    /// </summary>
    internal ProductRecord[] Columns;

    /// <summary>
    /// Leaves Columns, Mode2 and Description at their defaults; Deserialize uses this constructor
    /// and then lets Read fill every field.
    /// </summary>
    public ColumnTable()
    {
    }

    public ColumnTable(ResultCode mode, string description) : base(mode, description)
    {
    }

    /// <summary>
    /// Stores the caller's array reference rather than a copy, so later edits through either
    /// reference are seen by both.
    /// </summary>
    public ColumnTable(ResultCode mode, string description, ProductRecord[] columns) : base(mode, description)
    {
        this.Columns = columns;
    }

    /// <summary>
    /// Reports Table in every case, including when Columns is null or empty.
    /// </summary>
    public override ViewMode2 Cardinality
    {
        get
        {
            return ViewMode2.Table;
        }
    }

    public override object Content
    {
        get
        {
            return this.Columns;
        }
    }

    /// <summary>
    /// ProductRecord[] is returned as NodeBase[] through array covariance, so storing an element of
    /// another NodeBase type into the result throws ArrayTypeMismatchException at run time.
    /// </summary>
    public override NodeBase[] Children
    {
        get
        {
            return this.Columns;
        }
    }

    public ProductRecord[] GetColumns()
    {
        return this.Columns;
    }

    /// <summary>
    /// Writes count, per-record fields, Mode2 and Description in a fixed order that Read mirrors. A
    /// null array is written as count -1, which is distinct from 0 for an empty array. Example:
    /// null Columns with a null Description gives 4 bytes for -1, 4 for Mode2 and one marker byte,
    /// 9 bytes in all.
    /// </summary>
    public void Serialize(BinaryWriter writer)
    {
        if (this.Columns == null)
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.Columns.Length);
            int index = 0;
            while (index < this.Columns.Length)
            {
                // Each slot starts with a presence byte: 0 for a null record with nothing after
                // it, or 1 followed by the record's fields.
                if (this.Columns[index] == null)
                {
                    writer.Write((byte)0);
                }
                else
                {
                    writer.Write((byte)1);
                    // Every string field gets its own 0/1 marker before the value, because
                    // BinaryWriter.Write(string) throws on null.
                    if (this.Columns[index].Code == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Code);
                    }
                    if (this.Columns[index].Name == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Name);
                    }
                    if (this.Columns[index].Category == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Category);
                    }
                    if (this.Columns[index].Description == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Description);
                    }
                    if (this.Columns[index].Unit == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Unit);
                    }
                    // Price, Cost and Discount carry no marker and are written for every record;
                    // Read takes them back with ReadDecimal, so their written width must match a
                    // decimal.
                    writer.Write(this.Columns[index].Price);
                    writer.Write(this.Columns[index].Cost);
                    writer.Write(this.Columns[index].Discount);
                    if (this.Columns[index].Notes == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Notes);
                    }
                    // The nullable quantities test HasValue, so the branch order is the reverse of
                    // the string fields, but the encoding is the same: 1 then the Int32 value, or
                    // a lone 0.
                    if (this.Columns[index].MinQuantity.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].MinQuantity.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    if (this.Columns[index].MaxQuantity.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].MaxQuantity.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    if (this.Columns[index].ReorderLevel.HasValue)
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].ReorderLevel.Value);
                    }
                    else
                    {
                        writer.Write((byte)0);
                    }
                    // Rank, IsActive and Level are plain values with no marker; their positions
                    // around Tag must match Read exactly.
                    writer.Write(this.Columns[index].Rank);
                    if (this.Columns[index].Tag == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Tag);
                    }
                    writer.Write(this.Columns[index].IsActive);
                    writer.Write(this.Columns[index].Level);
                    if (this.Columns[index].Reference == null)
                    {
                        writer.Write((byte)0);
                    }
                    else
                    {
                        writer.Write((byte)1);
                        writer.Write(this.Columns[index].Reference);
                    }
                }
                index++;
            }
        }
        // Mode2 is stored as its Int32 value and cast back in Read, so renumbering ResultCode
        // members changes what existing streams decode to.
        writer.Write((int)this.Mode2);
        // A null Description writes only its 0 marker and returns early.
        if (this.Description == null)
        {
            writer.Write((byte)0);
            return;
        }
        writer.Write((byte)1);
        writer.Write(this.Description);
    }

    /// <summary>
    /// Reads one table from the reader's current position and leaves the reader just after the
    /// Description. A truncated stream makes BinaryReader throw EndOfStreamException partway
    /// through, and then no table is returned.
    /// </summary>
    public static ColumnTable Deserialize(BinaryReader reader)
    {
        ColumnTable table = new ColumnTable();
        table.Read(reader);
        return table;
    }

    private void Read(BinaryReader reader)
    {
        // Any negative count is read as a null array, not only -1; a count of zero gives an empty
        // array rather than null.
        int count = reader.ReadInt32();
        if (count < 0)
        {
            this.Columns = null;
        }
        else
        {
            this.Columns = new ProductRecord[count];
            int index = 0;
            while (index < count)
            {
                // Any non-zero presence byte counts as present, although Serialize writes only 0
                // or 1.
                if (reader.ReadByte() == 0)
                {
                    this.Columns[index] = null;
                }
                else
                {
                    // A new ProductRecord is filled field by field in the Serialize order. Reading
                    // any field out of order would misalign every byte after it.
                    this.Columns[index] = new ProductRecord();
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Code = null;
                    }
                    else
                    {
                        this.Columns[index].Code = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Name = null;
                    }
                    else
                    {
                        this.Columns[index].Name = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Category = null;
                    }
                    else
                    {
                        this.Columns[index].Category = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Description = null;
                    }
                    else
                    {
                        this.Columns[index].Description = reader.ReadString();
                    }
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Unit = null;
                    }
                    else
                    {
                        this.Columns[index].Unit = reader.ReadString();
                    }
                    this.Columns[index].Price = reader.ReadDecimal();
                    this.Columns[index].Cost = reader.ReadDecimal();
                    this.Columns[index].Discount = reader.ReadDecimal();
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Notes = null;
                    }
                    else
                    {
                        this.Columns[index].Notes = reader.ReadString();
                    }
                    // The test here is != 0 rather than == 0, but it selects the same cases: an
                    // Int32 follows only a non-zero marker.
                    if (reader.ReadByte() != 0)
                    {
                        this.Columns[index].MinQuantity = new int?(reader.ReadInt32());
                    }
                    else
                    {
                        this.Columns[index].MinQuantity = default(int?);
                    }
                    if (reader.ReadByte() != 0)
                    {
                        this.Columns[index].MaxQuantity = new int?(reader.ReadInt32());
                    }
                    else
                    {
                        this.Columns[index].MaxQuantity = default(int?);
                    }
                    if (reader.ReadByte() != 0)
                    {
                        this.Columns[index].ReorderLevel = new int?(reader.ReadInt32());
                    }
                    else
                    {
                        this.Columns[index].ReorderLevel = default(int?);
                    }
                    this.Columns[index].Rank = reader.ReadInt32();
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Tag = null;
                    }
                    else
                    {
                        this.Columns[index].Tag = reader.ReadString();
                    }
                    this.Columns[index].IsActive = reader.ReadBoolean();
                    this.Columns[index].Level = reader.ReadInt32();
                    if (reader.ReadByte() == 0)
                    {
                        this.Columns[index].Reference = null;
                    }
                    else
                    {
                        this.Columns[index].Reference = reader.ReadString();
                    }
                }
                index++;
            }
        }
        // The cast does no range check, so Mode2 takes whatever Int32 was stored, even one that
        // names no ResultCode member.
        this.Mode2 = (ResultCode)reader.ReadInt32();
        if (reader.ReadByte() == 0)
        {
            this.Description = null;
            return;
        }
        this.Description = reader.ReadString();
    }
}
