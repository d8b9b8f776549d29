/*
 * Represents a leaf item with single cardinality and no content or children, and writes it to a
 * binary stream as its int mode, a flag byte and an optional description, then rebuilds it from
 * the same layout.
 */
using System.IO;

internal sealed class TypedValue : ItemBase
{
	public TypedValue()
	{
	}

	public TypedValue(ResultCode mode, string description) : base(mode, description)
	{
	}

	public override ViewMode2 Cardinality
	{
		get { return ViewMode2.Single; }
	}

	public override object Content
	{
		get { return null; }
	}

	public override NodeBase[] Children
	{
		get { return null; }
	}

	public void WriteTo(BinaryWriter writer)
	{
		writer.Write((int)Mode2);
		if (Description == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			writer.Write(Description);
		}
	}

	public static TypedValue ReadFrom(BinaryReader reader)
	{
		TypedValue value = new TypedValue();
		value.ReadContents(reader);
		return value;
	}

	private void ReadContents(BinaryReader reader)
	{
		Mode2 = (ResultCode)reader.ReadInt32();
		// A zero flag gives back a null description; fields must be read in the order WriteTo
		// writes them.
		if (reader.ReadByte() == 0)
		{
			Description = null;
		}
		else
		{
			Description = reader.ReadString();
		}
	}
}
