/*
 * Extends BinaryPayload2 with an index and a selected flag, and serialises them ahead of the
 * inherited revision and byte payload. Serialize writes the index, the selected flag, the
 * revision, then a length and the payload bytes, using -1 for a null payload. Read takes the same
 * fields back in that order and rebuilds the payload in chunks.
 */
using System;
using System.IO;

internal sealed class FlagRecord2 : BinaryPayload2
{
    internal bool Selected;
    /// <summary>
    /// -1 is the value kept by a record built without arguments and never read.
    /// </summary>
    internal int Index = -1;

    public FlagRecord2()
    {
    }

    public FlagRecord2(int jgi, byte[] rb, int index, bool selected)
    : base(jgi, rb)
    {
        this.Index = index;
        this.Selected = selected;
    }

    public int GetIndex()
    {
        return this.Index;
    }

    public bool GetSelected()
    {
        return this.Selected;
    }

    public void Serialize(BinaryWriter w)
    {
        w.Write(this.Index);
        w.Write(this.Selected);
        w.Write(this.revision);
        if (this.payload == null)
        {
            w.Write(-1);
            return;
        }
        w.Write(this.payload.Length);
        w.Write(this.payload, 0, this.payload.Length);
    }

    public static FlagRecord2 Deserialize(BinaryReader r)
    {
        FlagRecord2 cp = new FlagRecord2();
        cp.Read(r);
        return cp;
    }

    private void Read(BinaryReader r)
    {
        this.Index = r.ReadInt32();
        this.Selected = r.ReadBoolean();
        this.revision = r.ReadInt32();
        int length = r.ReadInt32();
        // A negative length means null; zero reads nothing and gives an empty array.
        if (length < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = ReadPayload(r, length);
    }

    /// <summary>
    /// Reads at most 4096 bytes per call, so a length of 10000 is read as 4096, 4096 and 1808. If
    /// the stream ends first the loop stops and the array is shorter than length.
    /// </summary>
    private static byte[] ReadPayload(BinaryReader r, int length)
    {
        using (MemoryStream buffer = new MemoryStream())
        {
            int remaining = length;
            while (remaining > 0)
            {
                byte[] chunk = r.ReadBytes(Math.Min(remaining, 4096));
                if (chunk.Length == 0)
                {
                    break;
                }
                buffer.Write(chunk, 0, chunk.Length);
                remaining -= chunk.Length;
            }
            return buffer.ToArray();
        }
    }
}
