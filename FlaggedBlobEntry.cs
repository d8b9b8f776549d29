/// <summary>
/// Adds a boolean flag to a BinaryPayload2 entry and writes and reads it in a fixed binary layout.
/// The layout is the flag, then the base revision as an Int32, then an Int32 length with -1 meaning
/// a null payload, then the bytes.
/// </summary>
internal sealed class FlaggedBlobEntry : BinaryPayload2
{
    
    internal bool flag;
    
    public FlaggedBlobEntry()
    {
    }
    
    public FlaggedBlobEntry(int id, byte[] payload, bool flag) : 
            base(id, payload)
    {
        this.flag = flag;
    }
    
    public bool GetFlag()
    {
        return this.flag;
    }
    
    public static int FlagToInt(bool value)
    {
        if ((value == false))
        {
            return 0;
        }
        else
        {
            return 1;
        }
    }
    
    public int GetFlagAsInt()
    {
        return FlaggedBlobEntry.FlagToInt(this.flag);
    }
    
    public void Serialize(System.IO.BinaryWriter writer)
    {
        writer.Write(this.flag);
        writer.Write(this.revision);
        // -1 marks null so it can be told apart from an empty array, which is written as length 0
        // with no bytes.
        if ((this.payload == null))
        {
            writer.Write(-1);
        }
        else
        {
            writer.Write(this.payload.Length);
            writer.Write(this.payload, 0, this.payload.Length);
        }
    }
    
    public static FlaggedBlobEntry Deserialize(System.IO.BinaryReader reader)
    {
        FlaggedBlobEntry entry = new FlaggedBlobEntry();
        entry.Read(reader);
        return entry;
    }
    
    private void Read(System.IO.BinaryReader reader)
    {
        // Fields are read in the exact order Serialize writes them; changing one side without the
        // other misaligns every later field.
        this.flag = reader.ReadBoolean();
        this.revision = reader.ReadInt32();
        int length = reader.ReadInt32();
        if ((length < 0))
        {
            this.payload = null;
        }
        else
        {
            this.payload = new byte[length];
            this.payload = reader.ReadBytes(length);
        }
    }
}
