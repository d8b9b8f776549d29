/*
 * Holds the top-level NavigationNode rows of a tree together with the inherited Mode2 and
 * Description, and converts the whole node graph to and from a binary stream. WriteTree never
 * writes a node where it is referenced. It writes an id from an ObjectRegistry instead, and later
 * emits one record per registered node as it drains the registry's pending queue, so parents,
 * children and item links that point at each other are each written once. LoadFrom mirrors this
 * with an ItemCache: an id creates a placeholder node when it is first seen, and node records are
 * read into ids 1, 2, 3 and onward. The writer's id order and record order must therefore agree.
 */
using System;
using System.IO;
using System.Data.SqlServerCe;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using VENetStream;

internal sealed class RecordTable : ItemBase
{
  /// <summary>
  /// Top-level nodes only. Their descendants are reached through each node's Children and are
  /// written by id.
  /// </summary>
  internal NavigationNode[] Rows;

  public RecordTable()
  {
  }

  public RecordTable(ResultCode mode, string description, NavigationNode[] rows)
    : base(mode, description)
  {
    this.Rows = rows;
  }

  [SpecialName]
  public override ViewMode2 Cardinality
  { get {
    return ViewMode2.Table;
  } }

  [SpecialName]
  public override object Content
  { get {
    return Rows;
  } }

  [SpecialName]
  public override NodeBase[] Children
  { get {
    return Rows;
  } }

  public NavigationNode[] GetRows()
  {
    return Rows;
  }

  public void WriteTree(BinaryWriter writer)
  {
    // The registry lives for a single call, so ids start afresh for every stream and have meaning
    // only within that stream.
    ObjectRegistry<NavigationNode> registry = new ObjectRegistry<NavigationNode>();
    if (this.Rows == null)
    {
      // A null Rows array is written as -1 and nothing is registered, so no node records follow.
      // An empty array writes 0 and has the same effect.
      writer.Write(-1);
    }
    else
    {
      writer.Write(this.Rows.Length);
      for (int index = 0; index < this.Rows.Length; index++)
      {
        // Rows are written as ids only. Registering a node also queues it, so its record is
        // emitted by the loop below.
        writer.Write(registry.GetOrAssignId(this.Rows[index]));
      }
    }
    // The mode and the description sit between the row ids and the node records, and the reader
    // reads them at the same point.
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
    // Draining the queue walks the whole reachable graph, because writing one record can register
    // new nodes (children, parent, item links) that then get records of their own. Example: Rows
    // holds A, whose child is B, and B's parent is A. A gets id 1 from the header, A's record
    // registers B as id 2, and B's record writes its parent as id 1 again, so A is not written a
    // second time.
    while (!registry.HasNoPending())
    {
      NavigationNode node = registry.DequeuePending();
      // The parent is stored as a reference id rather than as its record, so a child and a parent
      // that point at each other do not recurse.
      writer.Write(registry.GetOrAssignId(node.Parent));
      if (node.Children == null)
      {
        // -1 marks a null Children array, which the reader restores as null. A count of 0 gives an
        // empty array.
        writer.Write(-1);
      }
      else
      {
        writer.Write(node.Children.Length);
        for (int childIndex = 0; childIndex < node.Children.Length; childIndex++)
        {
          writer.Write(registry.GetOrAssignId(node.Children[childIndex]));
        }
      }
      if (node.Items == null)
      {
        writer.Write(-1);
      }
      else
      {
        writer.Write(node.Items.Length);
        for (int itemIndex = 0; itemIndex < node.Items.Length; itemIndex++)
        {
          // Each item starts with a presence byte, and a null item writes only that 0.
          if (node.Items[itemIndex] == null)
          {
            writer.Write((byte) 0);
          }
          else
          {
            writer.Write((byte) 1);
            // node is another node. It is written by id and queued like any other reference.
            writer.Write(registry.GetOrAssignId(node.Items[itemIndex].node));
            writer.Write(node.Items[itemIndex].id);
            // Every string field below uses a presence byte, either a lone 0 for null or 1
            // followed by the length-prefixed string, so null and empty strings stay apart.
            if (node.Items[itemIndex].name == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].name);
            }
            if (node.Items[itemIndex].groupId.HasValue)
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].groupId.Value);
            }
            else
            {
              writer.Write((byte) 0);
            }
            if (node.Items[itemIndex].groupName == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].groupName);
            }
            if (node.Items[itemIndex].fullName == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].fullName);
            }
            if (node.Items[itemIndex].inn == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].inn);
            }
            if (node.Items[itemIndex].kpp == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].kpp);
            }
            if (node.Items[itemIndex].address == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].address);
            }
            if (node.Items[itemIndex].bank == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].bank);
            }
            if (node.Items[itemIndex].bik == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].bik);
            }
            if (node.Items[itemIndex].settlementAccount == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].settlementAccount);
            }
            if (node.Items[itemIndex].correspondentAccount == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].correspondentAccount);
            }
            if (node.Items[itemIndex].comment == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].comment);
            }
            if (node.Items[itemIndex].code == null)
            {
              writer.Write((byte) 0);
            }
            else
            {
              writer.Write((byte) 1);
              writer.Write(node.Items[itemIndex].code);
            }
            // The two booleans take one byte each and have no presence byte.
            writer.Write(node.Items[itemIndex].inHolding);
            writer.Write(node.Items[itemIndex].isHidden);
          }
        }
      }
      // The node's own scalar fields come after its child and item lists. Id here is a stored
      // value, separate from the registry id used for references.
      writer.Write(node.Id);
      if (node.Title == null)
      {
        writer.Write((byte) 0);
      }
      else
      {
        writer.Write((byte) 1);
        writer.Write(node.Title);
      }
      if (node.ParentId.HasValue)
      {
        writer.Write((byte) 1);
        writer.Write(node.ParentId.Value);
      }
      else
      {
        writer.Write((byte) 0);
      }
      if (node.Label == null)
      {
        writer.Write((byte) 0);
      }
      else
      {
        writer.Write((byte) 1);
        writer.Write(node.Label);
      }
      if (node.Url == null)
      {
        writer.Write((byte) 0);
      }
      else
      {
        writer.Write((byte) 1);
        writer.Write(node.Url);
      }
      // IsExpanded closes the node record, and the reader expects the next record, if any, to
      // begin with a parent id straight after it.
      writer.Write(node.IsExpanded);
    }
  }

  /// <summary>
  /// Builds an empty table and fills it from a stream in the layout WriteTree produces.
  /// </summary>
  public static RecordTable ReadTree(BinaryReader reader)
  {
    RecordTable table = new RecordTable();
    table.LoadFrom(reader);
    return table;
  }

  private void LoadFrom(BinaryReader reader)
  {
    // The cache maps stream ids to node instances. An id not yet seen yields a placeholder that a
    // later record fills in.
    ItemCache<NavigationNode> cache = new ItemCache<NavigationNode>();
    int count = reader.ReadInt32();
    if (count < 0)
    {
      this.Rows = null;
    }
    else
    {
      this.Rows = new NavigationNode[count];
      for (int index = 0; index < count; index++)
      {
        // Rows receive placeholders now, and their contents arrive in the node records after the
        // description.
        this.Rows[index] = cache.GetOrCreate(reader.ReadInt32());
      }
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
    // GetMaxKey is evaluated again on every pass, so ids first seen inside a record (a child, a
    // parent or an item link) extend the loop. In the A and B example, the header creates id 1,
    // A's record mentions id 2 and raises the bound to 2, and the loop then reads B's record into
    // that same placeholder.
    for (int id = 1; id <= cache.GetMaxKey(); id++)
    {
      NavigationNode node = cache.GetOrCreate(id);
      // Parent references go through the cache like all other references, so a parent whose record
      // comes later is still linked to the instance that record will fill.
      node.Parent = cache.GetOrCreate(reader.ReadInt32());
      int childCount = reader.ReadInt32();
      if (childCount < 0)
      {
        node.Children = null;
      }
      else
      {
        node.Children = new NavigationNode[childCount];
        for (int childIndex = 0; childIndex < childCount; childIndex++)
        {
          node.Children[childIndex] = cache.GetOrCreate(reader.ReadInt32());
        }
      }
      int itemCount = reader.ReadInt32();
      if (itemCount < 0)
      {
        node.Items = null;
      }
      else
      {
        // Items are rebuilt as new AccountChoice objects. Only their node link goes through the
        // cache; every other field is a plain value.
        node.Items = new AccountChoice[itemCount];
        for (int itemIndex = 0; itemIndex < itemCount; itemIndex++)
        {
          if (reader.ReadByte() == (byte) 0)
          {
            node.Items[itemIndex] = null;
          }
          else
          {
            node.Items[itemIndex] = new AccountChoice();
            // An item link may name any node, including one not yet read, and then becomes a cache
            // entry that the outer loop will fill.
            node.Items[itemIndex].node = cache.GetOrCreate(reader.ReadInt32());
            node.Items[itemIndex].id = reader.ReadInt32();
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].name = null;
            }
            else
            {
              node.Items[itemIndex].name = reader.ReadString();
            }
            if (reader.ReadByte() != (byte) 0)
            {
              node.Items[itemIndex].groupId = new Nullable<int>(reader.ReadInt32());
            }
            else
            {
              node.Items[itemIndex].groupId = default(Nullable<int>);
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].groupName = null;
            }
            else
            {
              node.Items[itemIndex].groupName = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].fullName = null;
            }
            else
            {
              node.Items[itemIndex].fullName = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].inn = null;
            }
            else
            {
              node.Items[itemIndex].inn = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].kpp = null;
            }
            else
            {
              node.Items[itemIndex].kpp = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].address = null;
            }
            else
            {
              node.Items[itemIndex].address = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].bank = null;
            }
            else
            {
              node.Items[itemIndex].bank = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].bik = null;
            }
            else
            {
              node.Items[itemIndex].bik = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].settlementAccount = null;
            }
            else
            {
              node.Items[itemIndex].settlementAccount = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].correspondentAccount = null;
            }
            else
            {
              node.Items[itemIndex].correspondentAccount = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].comment = null;
            }
            else
            {
              node.Items[itemIndex].comment = reader.ReadString();
            }
            if (reader.ReadByte() == (byte) 0)
            {
              node.Items[itemIndex].code = null;
            }
            else
            {
              node.Items[itemIndex].code = reader.ReadString();
            }
            node.Items[itemIndex].inHolding = reader.ReadBoolean();
            node.Items[itemIndex].isHidden = reader.ReadBoolean();
          }
        }
      }
      // Node fields are read in the writer's order: Id, Title, the optional ParentId, Label, Url,
      // then IsExpanded. Any change must be made on both sides.
      node.Id = reader.ReadInt32();
      if (reader.ReadByte() == (byte) 0)
      {
        node.Title = null;
      }
      else
      {
        node.Title = reader.ReadString();
      }
      // A nonzero presence byte means ParentId has a value. This stored number is kept apart from
      // the Parent link read above.
      if (reader.ReadByte() != (byte) 0)
      {
        node.ParentId = new Nullable<int>(reader.ReadInt32());
      }
      else
      {
        node.ParentId = default(Nullable<int>);
      }
      if (reader.ReadByte() == (byte) 0)
      {
        node.Label = null;
      }
      else
      {
        node.Label = reader.ReadString();
      }
      if (reader.ReadByte() == (byte) 0)
      {
        node.Url = null;
      }
      else
      {
        node.Url = reader.ReadString();
      }
      node.IsExpanded = reader.ReadBoolean();
    }
  }
}
