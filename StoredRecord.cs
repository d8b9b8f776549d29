/*
 * Holds a record's fields and converts them to and from a binary stream. Serialize writes the
 * fields in a fixed order, then the inherited revision and payload, and Read must consume them in
 * exactly that order, so adding or reordering a field means changing both methods together.
 * Nullable values are written as a one-byte presence flag followed by the value.
 */
using System.IO;

internal sealed class StoredRecord : BinaryPayload2
{
	internal int Number;
	internal string Title;
	internal int? ParentId;
	internal string Description;
	internal bool IsActive;
	internal string Label;
	internal bool IsHidden;
	internal string Tag;
	internal string Owner;
	internal string Target;
	internal string Source;

	public StoredRecord()
	{ }

	public StoredRecord(int id, byte[] data, int number, string title, int? parentId, string description, bool isActive, string label, bool isHidden, string tag, string owner, string target, string source) : base(id, data)
	{
		Number = number;
		Title = title;
		ParentId = parentId;
		Description = description;
		IsActive = isActive;
		Label = label;
		IsHidden = isHidden;
		Tag = tag;
		Owner = owner;
		Target = target;
		Source = source;
	}

	public int GetNumber()
	{
		return Number;
	}

	public string GetTitle()
	{
		return Title;
	}

	public int? GetParentId()
	{
		return ParentId;
	}

	public string GetDescription()
	{
		return Description;
	}

	public bool GetIsActive()
	{
		return IsActive;
	}

	public string GetLabel()
	{
		return Label;
	}

	public bool GetIsHidden()
	{
		return IsHidden;
	}

	public string GetTag()
	{
		return Tag;
	}

	public string GetOwner()
	{
		return Owner;
	}

	public string GetTarget()
	{
		return Target;
	}

	public string GetSource()
	{
		return Source;
	}

	public void Serialize(BinaryWriter writer)
	{
		writer.Write(Number);
		WriteOptional(writer, Title);
		// ParentId uses the same flag scheme as strings: a ParentId of 7 writes byte 1 then int 7,
		// while null writes only byte 0.
		if (ParentId.HasValue)
		{
			writer.Write((byte)1);
			writer.Write(ParentId.Value);
		}
		else
		{
			writer.Write((byte)0);
		}
		WriteOptional(writer, Description);
		writer.Write(IsActive);
		WriteOptional(writer, Label);
		writer.Write(IsHidden);
		WriteOptional(writer, Tag);
		WriteOptional(writer, Owner);
		WriteOptional(writer, Target);
		WriteOptional(writer, Source);
		writer.Write(revision);
		if (payload == null)
		{
			// A length of -1 marks a null payload, keeping it distinct from an empty array, which
			// writes length 0 and no bytes.
			writer.Write(-1);
			return;
		}
		writer.Write(payload.Length);
		writer.Write(payload, 0, payload.Length);
	}

	public static StoredRecord Deserialize(BinaryReader reader)
	{
		StoredRecord item = new StoredRecord();
		item.Read(reader);
		return item;
	}

	private void Read(BinaryReader reader)
	{
		Number = reader.ReadInt32();
		Title = ReadOptional(reader);
		if (reader.ReadByte() != 0)
			ParentId = reader.ReadInt32();
		else
			ParentId = null;
		Description = ReadOptional(reader);
		IsActive = reader.ReadBoolean();
		Label = ReadOptional(reader);
		IsHidden = reader.ReadBoolean();
		Tag = ReadOptional(reader);
		Owner = ReadOptional(reader);
		Target = ReadOptional(reader);
		Source = ReadOptional(reader);
		revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		// Any negative length reads back as null, and a length of zero gives an empty array.
		if (length < 0)
		{
			payload = null;
			return;
		}
		payload = reader.ReadBytes(length);
	}

	private static void WriteOptional(BinaryWriter writer, string value)
	{
		if (value == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
			// BinaryWriter length-prefixes the string so that ReadString can read it back, and an
			// empty string keeps flag 1 and so stays distinct from null.
			writer.Write(value);
		}
	}

	private static string ReadOptional(BinaryReader reader)
	{
		// Any nonzero flag byte counts as present.
		if (reader.ReadByte() == 0)
			return null;
		return reader.ReadString();
	}
}
