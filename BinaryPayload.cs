/*
 * Writes a payload record to a BinaryWriter and rebuilds it from a BinaryReader. The layout is two
 * int32 revisions, then a byte array prefixed with its length, where a length of -1 means null.
 * Read must consume the fields in the same order Save writes them.
 */
using System;

	internal sealed class BinaryPayload : BinaryPayload2
	{
		internal int Revision;

		public BinaryPayload()
		{
		}

		public BinaryPayload(int id, byte[] data, int revision)
			: base(id, data)
		{
			Revision = revision;
		}

		public int GetRevision6()
		{
			return Revision;
		}

		#region New Code
		public void Save(System.IO.BinaryWriter writer)
		{
			writer.Write(Revision);
			writer.Write(revision);
			if (payload == null)
				writer.Write((Int32)(-1));
			else
			{
				writer.Write((Int32)payload.Length);
				writer.Write(payload, 0, payload.Length);
			}
		}

		public static BinaryPayload Load(System.IO.BinaryReader reader)
		{
			BinaryPayload item = new BinaryPayload();
			item.Read(reader);
			return item;
		}

		private void Read(System.IO.BinaryReader reader)
		{
			int count;

			Revision = reader.ReadInt32();
			revision = reader.ReadInt32();

			count = reader.ReadInt32();
			// Any negative count restores null, and a count of zero gives an empty array, not
			// null.
			if (count < 0)
				payload = null;
			else
			{
				payload = new byte[count];
				payload = reader.ReadBytes((Int32)(count));
			}
		}
		#endregion
	}
