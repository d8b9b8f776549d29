/*
 * Writes a record of three integer fields, an optional integer array and the inherited revision
 * and payload to a binary stream, and reads it back. Write and Load must agree on field order, and
 * Read builds an empty record and fills it through Load.
 */
using System;
using System.IO;
using System.Windows.Forms;
using TortaRo.Common;

internal sealed class CodedRecord : BinaryPayload2
{
	internal int Code;

	internal int Level;

	internal int Flags;

	internal int[] Values;

	public CodedRecord()
	{
	}

	public CodedRecord(int recordId, byte[] payload, int code, int level, int flags, int[] values) : base(recordId, payload)
	{
		this.Code = code;
		this.Level = level;
		this.Flags = flags;
		this.Values = values;
	}

	public int GetCode()
	{
		return this.Code;
	}

	public int GetLevel()
	{
		return this.Level;
	}

	public int GetFlags()
	{
		return this.Flags;
	}

	public int[] GetValues()
	{
		return this.Values;
	}

	public void Write(BinaryWriter writer)
	{
		writer.Write(this.Code);
		writer.Write(this.Level);
		writer.Write(this.Flags);
		// A null array is written as count -1 so Load can give back null rather than an empty
		// array; for example, {5, 6} writes count 2, then 5 and 6.
		if (this.Values == null)
		{
			writer.Write(-1);
		}
		else
		{
			writer.Write(this.Values.Length);
			for (int i = 0; i < this.Values.Length; i++)
			{
				writer.Write(this.Values[i]);
			}
		}
		writer.Write(this.revision);
		if (this.payload == null)
		{
			writer.Write(-1);
			return;
		}
		writer.Write(this.payload.Length);
		writer.Write(this.payload, 0, this.payload.Length);
	}

	public static CodedRecord Read(BinaryReader reader)
	{
		CodedRecord record = new CodedRecord();
		record.Load(reader);
		return record;
	}

	private void Load(BinaryReader reader)
	{
		this.Code = reader.ReadInt32();
		this.Level = reader.ReadInt32();
		this.Flags = reader.ReadInt32();
		int count = reader.ReadInt32();
		int i;
		// Any negative count, not only -1, is read back as a null array.
		if (count < 0)
		{
			this.Values = null;
		}
		else
		{
			this.Values = new int[count];
			for (i = 0; i < count; i++)
			{
				this.Values[i] = reader.ReadInt32();
			}
		}
		this.revision = reader.ReadInt32();
		int payloadLength = reader.ReadInt32();
		if (payloadLength < 0)
		{
			this.payload = null;
			return;
		}
		this.payload = new byte[payloadLength];
		this.payload = reader.ReadBytes(payloadLength);
	}
}
