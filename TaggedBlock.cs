/*
 * Serializes a BinaryPayload2 together with two indices and three flags to a BinaryWriter, and
 * reads it back. Save writes the five extra fields first, then the inherited revision and a
 * length-prefixed payload. Load builds an empty block and LoadFrom reads the same sequence, with
 * ReadPayload pulling the bytes in bounded chunks.
 */
using System;
using System.IO;

#region MainLogicExtraction
internal sealed class TaggedBlock : BinaryPayload2
{
    internal        bool                    IsCompressed;
    internal        bool                    IsEncrypted;
    internal        bool                    IsSigned; 
    /// <summary>
    /// Both indices default to -1 under the parameterless constructor, and LoadFrom overwrites them
    /// from the stream.
    /// </summary>
    internal        int                     FirstIndex = -1;
    internal        int                     SecondIndex = -1;

    public TaggedBlock ()
    {

    }

    public TaggedBlock ( int code , byte [] data , int firstIndex , int secondIndex , bool isCompressed, bool isEncrypted , bool isSigned ) : base ( code , data )
    {
        this.FirstIndex = firstIndex;
        this.SecondIndex = secondIndex;
        this.IsCompressed = isCompressed;
        this.IsEncrypted = isEncrypted;
        this.IsSigned = isSigned;
    }

    public bool GetCompressed ()
    {
        return this.IsCompressed;
    }

    public int GetFirstIndex ()
    {
        return this.FirstIndex;
    }

    public int GetSecondIndex ()
    {
        return this.SecondIndex;
    }

    public bool GetEncrypted ()
    {
        return this.IsEncrypted;
    }

    public bool GetSigned ()
    {
        return this.IsSigned;
    }

    /// <summary>
    /// The layout is FirstIndex and SecondIndex as Int32, three boolean bytes, the revision, then
    /// the payload length (-1 for null) and the raw bytes. Changing this order requires the same
    /// change in LoadFrom.
    /// </summary>
    public void Save ( BinaryWriter writer )
    {
        writer.Write ( this.FirstIndex );
        writer.Write ( this.SecondIndex );
        writer.Write ( this.IsCompressed );
        writer.Write ( this.IsEncrypted );
        writer.Write ( this.IsSigned );
        writer.Write ( this.revision );
        if ( this.payload == null )
        {
            writer.Write ( -1 );
            return;
        }
        writer.Write ( this.payload.Length );
        writer.Write ( this.payload , 0 , this.payload.Length );
    }

    public static TaggedBlock Load ( BinaryReader reader )
    {
        TaggedBlock block = new TaggedBlock ();
        block.LoadFrom ( reader );
        return block;
    }

    private void LoadFrom ( BinaryReader reader )
    {
        this.FirstIndex = reader.ReadInt32 ();
        this.SecondIndex = reader.ReadInt32 ();
        this.IsCompressed = reader.ReadBoolean ();
        this.IsEncrypted = reader.ReadBoolean ();
        this.IsSigned = reader.ReadBoolean ();
        this.revision = reader.ReadInt32 ();
        int length = reader.ReadInt32 ();
        // Any negative length gives a null payload; a length of 0 gives an empty array.
        this.payload = length < 0 ? null : ReadPayload ( reader , length );
    }

    /// <summary>
    /// Reads chunks of at most 81920 bytes. An empty chunk means the stream has ended, so the loop
    /// stops and returns what was read, which may be fewer than length bytes. A length of 100000 is
    /// read as 81920 then 18080.
    /// </summary>
    private static byte[] ReadPayload ( BinaryReader reader , int length )
    {
        using ( MemoryStream buffer = new MemoryStream () )
        {
            while ( length > 0 )
            {
                byte[] chunk = reader.ReadBytes ( Math.Min ( length , 81920 ) );
                if ( chunk.Length == 0 )
                {
                    break;
                }
                buffer.Write ( chunk , 0 , chunk.Length );
                length -= chunk.Length;
            }
            return buffer.ToArray ();
        }
    }
}
#endregion
