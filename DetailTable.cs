/*
 * Holds a table of ItemRecord2 rows together with the inherited Mode2 and Description, and exposes
 * the rows both as content and as child nodes. WriteTable writes the row count, then each row
 * field by field, then the mode and the description. ReadTable creates an empty table, and
 * LoadFrom reads the same fields back in exactly that order. Every optional value is preceded by a
 * presence byte, so a field that is added, removed or moved must be changed in both methods at
 * once.
 */
using System;
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VENetStream;

internal sealed class DetailTable : ItemBase
{
  /// <summary>
  /// Rows of the table. The array may be null, which the stream records as a count of -1, and
  /// single entries may also be null.
  /// </summary>
  internal ItemRecord2[] Items;

  public DetailTable()
  {
  }

  public DetailTable(ResultCode mode, string description, ItemRecord2[] items)
    : base(mode, description)
  {
    this.Items = items;
  }

  public ItemRecord2[] GetItems()
  {
    return Items;
  }

  [SpecialName]
  public override object Content
  { get {
    return Items;
  } }

  /// <summary>
  /// Returns the same array as Content, seen as NodeBase[] through array covariance, so callers get
  /// the rows as child nodes.
  /// </summary>
  [SpecialName]
  public override NodeBase[] Children
  { get {
    return Items;
  } }

  [SpecialName]
  public override ViewMode2 Cardinality
  { get {
    return ViewMode2.Table;
  } }

  public void WriteTable(BinaryWriter writer)
  {
    // A null array is written as count -1 so the reader can restore null. An empty array writes 0
    // and reads back as an empty array.
    if (this.Items == null)
    {
      writer.Write(-1);
    }
    else
    {
      writer.Write(this.Items.Length);
      for (int index = 0; index < this.Items.Length; index++)
      {
        if (this.Items[index] == null)
        {
          // Each row starts with a presence byte. A null row is written as a single 0, with none
          // of its fields after it.
          writer.Write((byte) 0);
        }
        else
        {
          writer.Write((byte) 1);
          writer.Write(this.Items[index].number);
          writer.Write(this.Items[index].version);
          // Only the year, month and day are stored, so any time of day is lost. A timestamp at
          // noon comes back at midnight of the same day, and DateTime.MinValue round-trips as 1,
          // 1, 1.
          writer.Write(this.Items[index].timestamp.Year);
          writer.Write(this.Items[index].timestamp.Month);
          writer.Write(this.Items[index].timestamp.Day);
          // A nullable int is written as a presence byte, followed by the value only when one is
          // present.
          if (this.Items[index].limit.HasValue)
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].limit.Value);
          }
          else
          {
            writer.Write((byte) 0);
          }
          if (this.Items[index].name == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].name);
          }
          // Decimals are written in their fixed BinaryWriter form with no presence byte, because
          // they cannot be null.
          writer.Write(this.Items[index].amount);
          writer.Write(this.Items[index].balance);
          if (this.Items[index].label == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].label);
          }
          if (this.Items[index].reference == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].reference);
          }
          if (this.Items[index].status == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].status);
          }
          if (this.Items[index].groupId.HasValue)
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].groupId.Value);
          }
          else
          {
            writer.Write((byte) 0);
          }
          if (this.Items[index].key == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].key);
          }
          writer.Write(this.Items[index].count);
          if (this.Items[index].kind == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            writer.Write(this.Items[index].kind);
          }
        }
      }
    }
    // The mode and the description follow the last row, and LoadFrom expects them only at that
    // point.
    writer.Write((int) this.Mode2);
    if (this.Description == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      writer.Write((byte) 1);
      writer.Write(this.Description);
    }
  }

  public static DetailTable ReadTable(BinaryReader reader)
  {
    DetailTable table = new DetailTable();
    table.LoadFrom(reader);
    return table;
  }

  private void LoadFrom(BinaryReader reader)
  {
    int count = reader.ReadInt32();
    if (count < 0)
    {
      this.Items = null;
    }
    else
    {
      // Rows are rebuilt as plain ItemRecord2 objects, so only the fields read below come back. A
      // subclass instance that was written returns as its base type.
      this.Items = new ItemRecord2[count];
      for (int index = 0; index < count; index++)
      {
        if (reader.ReadByte() == (byte) 0)
        {
          this.Items[index] = null;
        }
        else
        {
          this.Items[index] = new ItemRecord2();
          this.Items[index].number = reader.ReadInt32();
          this.Items[index].version = reader.ReadInt32();
          int year = reader.ReadInt32();
          int month = reader.ReadInt32();
          int day = reader.ReadInt32();
          // A stored date that DateTime rejects, such as month 13 or day 0, is turned into an
          // IOException, the same as other malformed stream data.
          try
          {
            this.Items[index].timestamp = new DateTime(year, month, day);
          }
          catch (ArgumentOutOfRangeException)
          {
            throw new IOException();
          }
          // For nullable ints, any nonzero presence byte counts as present, which matches the 1
          // the writer emits.
          if (reader.ReadByte() != (byte) 0)
          {
            this.Items[index].limit = new Nullable<int>(reader.ReadInt32());
          }
          else
          {
            this.Items[index].limit = default(Nullable<int>);
          }
          if (reader.ReadByte() == (byte) 0)
          {
            this.Items[index].name = null;
          }
          else
          {
            this.Items[index].name = reader.ReadString();
          }
          this.Items[index].amount = reader.ReadDecimal();
          this.Items[index].balance = reader.ReadDecimal();
          if (reader.ReadByte() == (byte) 0)
          {
            this.Items[index].label = null;
          }
          else
          {
            this.Items[index].label = reader.ReadString();
          }
          if (reader.ReadByte() == (byte) 0)
          {
            this.Items[index].reference = null;
          }
          else
          {
            this.Items[index].reference = reader.ReadString();
          }
          if (reader.ReadByte() == (byte) 0)
          {
            this.Items[index].status = null;
          }
          else
          {
            this.Items[index].status = reader.ReadString();
          }
          if (reader.ReadByte() != (byte) 0)
          {
            this.Items[index].groupId = new Nullable<int>(reader.ReadInt32());
          }
          else
          {
            this.Items[index].groupId = default(Nullable<int>);
          }
          if (reader.ReadByte() == (byte) 0)
          {
            this.Items[index].key = null;
          }
          else
          {
            this.Items[index].key = reader.ReadString();
          }
          this.Items[index].count = reader.ReadInt32();
          if (reader.ReadByte() == (byte) 0)
          {
            this.Items[index].kind = null;
          }
          else
          {
            this.Items[index].kind = reader.ReadString();
          }
        }
      }
    }
    // The stored int is cast straight back to ResultCode, so a value with no named member is kept
    // as it is.
    this.Mode2 = (ResultCode) reader.ReadInt32();
    if (reader.ReadByte() == (byte) 0)
    {
      this.Description = null;
    }
    else
    {
      this.Description = reader.ReadString();
    }
  }
}
