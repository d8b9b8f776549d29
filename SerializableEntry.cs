using System;

/// <summary>
/// Entry with a hand-written binary layout; WriteTo and ReadFields must stay in exactly the same
/// order.
/// </summary>
internal sealed class SerializableEntry:BinaryPayload2
{

	internal int revision;

	public int GetRevision9()
	{
		return revision;
	}

	internal System.String name;

	public System.String GetName()
	{
		return name;
	}

	internal System.Nullable<int> optionalCode;

	public System.Nullable<int> GetOptionalCode()
	{
		return optionalCode;
	}

	internal bool isLocked;

	public bool GetIsLocked()
	{
		return isLocked;
	}

	internal System.String comment;

	public System.String GetComment()
	{
		return comment;
	}
	public SerializableEntry()
	{
	}

	public SerializableEntry(int id, System.Byte[] payload, int revision, System.String name, System.Nullable<int> optionalCode, bool isLocked, System.String comment):base(id, payload)
	{
		this.revision = revision;
		this.name = name;
		this.optionalCode = optionalCode;
		this.isLocked = isLocked;
		this.comment = comment;
	}

	public void WriteTo(System.IO.BinaryWriter writer)
	{
		writer.Write(revision);
		// Each nullable value is written with a one-byte presence flag, 0 for null and 1 for
		// present, before the value itself.
		if (name == null)
		{
			writer.Write((System.Byte) 0);
		}
		else
		{
			writer.Write((System.Byte) 1);
			writer.Write(name);
		}
		if (optionalCode != null)
		{
			writer.Write((System.Byte) 1);
			writer.Write(optionalCode.Value);
		}
		else
		{
			writer.Write((System.Byte) 0);
		}
		writer.Write(isLocked);
		if (comment == null)
		{
			writer.Write((System.Byte) 0);
		}
		else
		{
			writer.Write((System.Byte) 1);
			writer.Write(comment);
		}
		// The base id and payload come last; a null payload is written as length -1, which the
		// reader maps back to null. An empty array has length 0 and stays empty.
		writer.Write(base.revision);
		if (payload == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(payload.Length);
			writer.Write(payload, 0, payload.Length);
		}
	}

	public static SerializableEntry ReadFrom(System.IO.BinaryReader reader)
	{
		SerializableEntry entry = new SerializableEntry();
		entry.ReadFields(reader);
		return entry;
	}

	private void  ReadFields(System.IO.BinaryReader reader)
	{
		revision = reader.ReadInt32();
		if (reader.ReadByte() == 0)
		{
			name = null;
		}
		else
		{
			name = reader.ReadString();
		}
		if (reader.ReadByte() != 0)
		{
			optionalCode = reader.ReadInt32();
		}
		else
		{
			optionalCode = null;
		}
		isLocked = reader.ReadBoolean();
		if (reader.ReadByte() == 0)
		{
			comment = null;
		}
		else
		{
			comment = reader.ReadString();
		}
		base.revision = reader.ReadInt32();
		int length = reader.ReadInt32();
		// Any negative length reads as a null payload.
		if (length < 0)
		{
			payload = null;
		}
		else
		{
			payload = new System.Byte[length];
			// ReadBytes returns a new array, shorter if the stream ends early, so the array
			// allocated above is replaced.
			payload = reader.ReadBytes(length);
		}
	}
}
