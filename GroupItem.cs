/*
 * Item holding one dimension group, reported as single-valued, with a binary Write and Read that
 * must keep the same field order.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class GroupItem : ItemBase
{
	internal DimensionGroup Group;

	public GroupItem()
	{
	}

	public GroupItem(ResultCode mode, string description, DimensionGroup group) : base(mode, description)
	{
		this.Group = group;
	}

	public override ViewMode2 Cardinality
	{
		get
		{
			return ViewMode2.Single;
		}
	}

	public override object Content
	{
		get
		{
			return this.Group;
		}
	}

	public DimensionGroup GetGroup()
	{
		return this.Group;
	}

	public void Write(BinaryWriter writer)
	{
		// Only a presence flag is written for Group, not its contents; Load turns a nonzero flag
		// into a new default DimensionGroup.
		if (this.Group == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
		}
		writer.Write((int)this.Mode2);
		// Description gets its own presence byte because BinaryWriter cannot write a null string.
		if (this.Description == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		writer.Write(this.Description);
	}

	public static GroupItem Read(BinaryReader reader)
	{
		GroupItem item = new GroupItem();
		item.Load(reader);
		return item;
	}

	private void Load(BinaryReader reader)
	{
		if (reader.ReadByte() == 0)
		{
			this.Group = null;
		}
		else
		{
			this.Group = new DimensionGroup();
		}
		this.Mode2 = (ResultCode)reader.ReadInt32();
		if (reader.ReadByte() == 0)
		{
			this.Description = null;
			return;
		}
		this.Description = reader.ReadString();
	}
}
