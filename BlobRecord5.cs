using System.IO;
using TortaRo;
using TortaRo.Common;

internal sealed class BlobRecord5 : BinaryPayload2
{
	public BlobRecord5(): base() { }

	public BlobRecord5(int _Count, byte[] _Bits): base(_Count, _Bits) { }

	public void WriteBlob(BinaryWriter w)
	{
		w.Write(revision);
		if (payload == null)
		{
			w.Write(-1);
			return;
		}
		w.Write(payload.Length);
		w.Write(payload, 0, payload.Length);
	}

	public static BlobRecord5 ReadBlob(BinaryReader r)
	{
		BlobRecord5 b = new BlobRecord5();
		b.Read(r);
		return b;
	}

	private void Read(BinaryReader r)
	{
		revision = r.ReadInt32();
		int l = r.ReadInt32();
		if (l < 0)
			payload = null;
		else
		{
			payload = new byte[l];
			payload = r.ReadBytes(l);
		}
	}
}
