using System.IO;

/// <summary>
/// Binary payload tagged with one Int32 index.
/// </summary>
internal sealed class IndexedBlob3 : BinaryPayload2
{
    internal int Index;

    public IndexedBlob3()
    {

    }

    public IndexedBlob3(int blobId, byte[] payload, int index) : base(blobId, payload)
    {
        this.Index = index;
    }

    public int GetIndex()
    {
        return this.Index;
    }

    /// <summary>
    /// Layout: Int32 index, Int32 base id, then an Int32 length and the bytes. A length of -1 means
    /// a null payload.
    /// </summary>
    public void WriteTo(BinaryWriter writer)
    {
        writer.Write(this.Index);
        writer.Write(this.revision);
        if (this.payload == null)
        {
            writer.Write(-1);
            return;
        }
        writer.Write(this.payload.Length);
        writer.Write(this.payload, 0, this.payload.Length);
    }

    public static IndexedBlob3 ReadFrom(BinaryReader reader)
    {
        IndexedBlob3 result = new IndexedBlob3();
        result.ReadFields(reader);
        return result;
    }

    /// <summary>
    /// Reads the fields in WriteTo order. Any negative length gives a null payload.
    /// </summary>
    private void ReadFields(BinaryReader reader)
    {
        this.Index = reader.ReadInt32();
        this.revision = reader.ReadInt32();
        int num = reader.ReadInt32();
        if (num < 0)
        {
            this.payload = null;
            return;
        }
        this.payload = new byte[num];
        this.payload = reader.ReadBytes(num);
    }
}
