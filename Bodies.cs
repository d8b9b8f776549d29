/*
 * Three small records: an empty NodeBase, a SaltedKey whose KeyOffset is a fixed constant, and a
 * single-item ItemBase result carrying an EmptyMessage.
 */
using System;

internal sealed class BasicRecord : NodeBase
{
	public BasicRecord()
	{
	}
}

internal sealed class MaxSizeLimit : SaltedKey
{
	public MaxSizeLimit(int value) : base(value)
	{
	}

	public override int KeyOffset()
	{
		return 30000000;
	}
}

internal sealed class DataHolder : ItemBase
{
	internal EmptyMessage Item;

	public DataHolder()
	{
	}

	public DataHolder(ResultCode mode, string description, EmptyMessage item) : base(mode, description)
	{
		Item = item;
	}

	public override ViewMode2 Cardinality
	{
		get { return ViewMode2.Single; }
	}

	/// <summary>
	/// Content and GetItem both return the same Item field.
	/// </summary>
	public override object Content
	{
		get { return Item; }
	}

	public EmptyMessage GetItem()
	{
		return Item;
	}
}
