/*
 * Wraps an optional EmptyNode payload as a single-cardinality item and serializes it with
 * BinaryWriter/BinaryReader. Only a presence byte stands for the payload. Read builds an empty
 * entry, then ReadFields fills the payload, Mode2 and Description in the same order that Write
 * emits them.
 */
using System;
using System.IO;

internal sealed class BinaryPayloadEntry : ItemBase
{
	internal EmptyNode Payload;

	public BinaryPayloadEntry()
	{
		Payload = null;
	}

	public BinaryPayloadEntry(ResultCode mode, string description, EmptyNode payload) : base(mode, description)
	{
		Payload = payload;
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
			return Payload;
		}
	}

	public EmptyNode GetPayload()
	{
		return Payload;
	}

	/// <summary>
	/// Writes a payload flag byte, then Mode2 as a four-byte int, then a description flag byte and,
	/// if present, the length-prefixed string. For example, a payload with description "x" takes
	/// 1+4+1+2 = 8 bytes, while no payload and no description take 6.
	/// </summary>
	public void Write(BinaryWriter writer)
	{
		if (Payload == null)
		{
			writer.Write((byte)0);
		}
		else
		{
			writer.Write((byte)1);
		}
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

	public static BinaryPayloadEntry Read(BinaryReader reader)
	{
		BinaryPayloadEntry entry = new BinaryPayloadEntry();
		entry.ReadFields(reader);
		return entry;
	}

	private void ReadFields(BinaryReader reader)
	{
		// Any nonzero flag counts as present, and a new EmptyNode replaces the written one.
		if (reader.ReadByte() == 0)
		{
			Payload = null;
		}
		else
		{
			Payload = new EmptyNode();
		}
		Mode2 = (ResultCode)reader.ReadInt32();
		// Fields must be read in the written order, or the int and the string would be decoded
		// from the wrong bytes.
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
