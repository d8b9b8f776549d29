/*
 * Item holding one EmptyContext segment, reported as single-valued. Write and Read use the same
 * order: a presence byte, then the mode, then a description flag and the text.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class SegmentItem : ItemBase
{
	internal EmptyContext Segment;

	public SegmentItem()
	{
	}

	public SegmentItem(ResultCode mode, string description, EmptyContext segment) : base(mode, description)
	{
		this.Segment = segment;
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
			return this.Segment;
		}
	}

	public EmptyContext GetSegment()
	{
		return this.Segment;
	}

	public void Write(BinaryWriter writer)
	{
		// The segment's contents are not written; Load creates a new EmptyContext whenever the
		// presence byte is nonzero.
		if (this.Segment == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
		}
		writer.Write((int)this.Mode2);
		if (this.Description == null)
		{
			writer.Write((byte)0);
			return;
		}
		writer.Write((byte)1);
		writer.Write(this.Description);
	}

	public static SegmentItem Read(BinaryReader reader)
	{
		SegmentItem item = new SegmentItem();
		item.Load(reader);
		return item;
	}

	private void Load(BinaryReader reader)
	{
		if (reader.ReadByte() == 0)
		{
			this.Segment = null;
		}
		else
		{
			this.Segment = new EmptyContext();
		}
		this.Mode2 = (ResultCode)reader.ReadInt32();
		// A zero byte means no description follows, so no string is read and Description stays
		// null.
		if (reader.ReadByte() == 0)
		{
			this.Description = null;
			return;
		}
		this.Description = reader.ReadString();
	}
}
