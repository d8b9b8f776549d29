/*
 * Holds at most one ItemData alongside the inherited Mode2 and Description, and converts them to
 * and from a binary stream. WriteState and LoadFrom use the same order: the item's presence byte,
 * then the mode, then the optional description.
 */
using System;
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VENetStream;

internal sealed class SingleItemEntry : ItemBase
{
  internal ItemData Item;

  public SingleItemEntry()
  {
  }

  public SingleItemEntry(ResultCode mode, string description, ItemData item)
    : base(mode, description)
  {
    this.Item = item;
  }

  [SpecialName]
  public override ViewMode2 Cardinality
  { get {
    return ViewMode2.Single;
  } }

  [SpecialName]
  public override object Content
  { get {
    return Item;
  } }

  public ItemData GetItem()
  {
    return Item;
  }

  public void WriteState(BinaryWriter writer)
  {
    if (this.Item == null)
    {
      writer.Write((byte) 0);
    }
    else
    {
      // Only the item's presence is recorded. ItemData and NodeBase declare no fields, so there is
      // nothing else to write.
      writer.Write((byte) 1);
    }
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

  public static SingleItemEntry ReadState(BinaryReader reader)
  {
    SingleItemEntry entry = new SingleItemEntry();
    entry.LoadFrom(reader);
    return entry;
  }

  private void LoadFrom(BinaryReader reader)
  {
    // This byte decides only whether an item exists. No item data follows it in the stream.
    if (reader.ReadByte() == (byte) 0)
    {
      this.Item = null;
    }
    else
    {
      // A present item comes back as a new ItemData, not as the instance that was written.
      this.Item = new ItemData();
    }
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
