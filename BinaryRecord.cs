/*
 * Serializes a record as Revision and revision (two 32-bit integers), then the payload length and
 * bytes, writing -1 as the length when payload is null. Deserialize builds an empty record and has
 * Read consume the fields in that same order.
 */
using System.IO;

/// <summary>
///	リビジョン付きのバイナリデータを読み書きするレコード
/// </summary>
internal sealed class BinaryRecord : BinaryPayload2 {

	internal int Revision;

	public BinaryRecord() {
	}

	public BinaryRecord(int kind, byte[] data, int revision) : base(kind, data) {
		Revision = revision;
	}

	public int GetRevision7() {
		return Revision;
	}

	public void Serialize(BinaryWriter sw) {

		/// データを書き込む順番は
		/// 読み込み方に倣う事

		sw.Write(Revision);
		sw.Write(revision);

		if (payload == null) {
			sw.Write(-1);
			return;
		}

		sw.Write(payload.Length);
		sw.Write(payload, 0, payload.Length);

	}

	public static BinaryRecord Deserialize(BinaryReader sr) {
		BinaryRecord ret = new BinaryRecord();
		ret.Read(sr);
		return ret;
	}

	private void Read(BinaryReader sr) {

		/// データを読み込む順番は
		/// 書き込み方に倣う事

		Revision	= sr.ReadInt32();
		revision		= sr.ReadInt32();

		int slen = sr.ReadInt32();
		// Any negative length, not only the -1 that Serialize writes, reads back as a null
		// payload.
		if (slen < 0) {
			payload = null;
			return;
		}

		payload = new byte[slen];
		payload	= sr.ReadBytes(slen);

	}

}
