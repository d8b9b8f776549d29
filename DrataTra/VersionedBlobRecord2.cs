/*
 * Adds an integer Revision to a binary payload and serializes it. It writes two ints, this
 * Revision and then the base revision, followed by a length-prefixed payload where -1 marks null.
 * ReadFrom reads fields in the same order as WriteBinary, so the two must change together.
 */
using System.IO;

namespace DrataTra {
	internal sealed class VersionedBlobRecord2 : BinaryPayload2 {
		internal int Revision;

		public VersionedBlobRecord2() { }

		public VersionedBlobRecord2(int id, byte[] data, int revision) : base(id, data) {
			Revision = revision;
		}

		public int GetRevision10() {
			return Revision;
		}

		public void WriteBinary(BinaryWriter writer) {
			writer.Write(Revision);
			// Writes the base-class revision right after this class's Revision; ReadFrom reads
			// them back in the same order.
			writer.Write(revision);
			if (payload == null) {
				writer.Write(-1);
				return;
			}
			writer.Write(payload.Length);
			writer.Write(payload, 0, payload.Length);
		}

		public static VersionedBlobRecord2 ReadBinary(BinaryReader reader) {
			VersionedBlobRecord2 record = new VersionedBlobRecord2();
			record.ReadFrom(reader);
			return record;
		}

		private void ReadFrom(BinaryReader reader) {
			Revision = reader.ReadInt32();
			revision = reader.ReadInt32();
			int length = reader.ReadInt32();
			// Any negative length reads back as a null payload. For example, a stored length of 3
			// reads the next three bytes.
			if (length < 0) {
				payload = null;
				return;
			}
			payload = new byte[length];
			payload = reader.ReadBytes(length);
		}
	}
}
