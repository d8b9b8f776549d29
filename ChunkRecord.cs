using System.IO;

#region Classe ChunkRecord

/// <summary>
/// Enregistrement binaire associé à un index de bloc
/// </summary>
internal sealed class ChunkRecord : BinaryPayload2
{
    /// <summary>
    /// This is written first and read first in the stream layout.
    /// </summary>
    internal int ChunkIndex;                                                    // index du bloc

    ///Constructeur par défaut
    public ChunkRecord() { }

    /// <summary>
    /// Constructeur
    /// </summary>
    /// <param name="iditem"></param>
    /// <param name="iddoc"></param>
    /// <param name="idcolumn"></param>
    public ChunkRecord(int iditem, byte[] iddoc, int idcolumn) : base(iditem, iddoc) { ChunkIndex = idcolumn; }

    public int GetChunkIndex() { return ChunkIndex; }

    #region Sérialisation

    /// <summary>
    /// Ecriture sur le flux
    /// </summary>
    /// <param name="writestream"></param>
    public void WriteTo(BinaryWriter writestream)
    {
        // The layout is Int32 index, Int32 id, Int32 length, then the bytes. For example, a 3-byte
        // payload takes 12 + 3 = 15 bytes. A length of -1 marks a null payload, so null and an
        // empty array round-trip differently.
        writestream.Write(this.ChunkIndex);                                    // index du bloc
        writestream.Write(this.revision);                                        // identifiant
        if (this.payload == null)
        {
            writestream.Write(-1);                                             // -1 si pas de données
        }
        else
        {
            writestream.Write(this.payload.Length);
            writestream.Write(this.payload, 0, this.payload.Length);
        }
    }

    /// <summary>
    /// Lecture d'un enregistrement depuis le flux
    /// </summary>
    /// <param name="readstream"></param>
    /// <returns></returns>
    public static ChunkRecord ReadFrom(BinaryReader readstream)
    {
        // Fields are read in the same order WriteTo writes them.
        ChunkRecord cur_item = new ChunkRecord();
        cur_item.Read(readstream);
        return cur_item;
    }

    /// <summary>
    /// Lecture des champs depuis le flux
    /// </summary>
    /// <param name="readstream"></param>
    private void Read(BinaryReader readstream)
    {
        this.ChunkIndex = readstream.ReadInt32();                              // index du bloc
        this.revision = readstream.ReadInt32();                                  // identifiant
        int icount = readstream.ReadInt32();                                   // taille

        // Any negative length is read as a null payload, not just -1.
        if (icount < 0)
        {
            this.payload = null;                                               // pas de données
            return;
        }

        this.payload = new byte[icount];
        // At the end of the stream ReadBytes can return fewer than icount bytes without throwing.
        this.payload = readstream.ReadBytes(icount);                           // données
    }

    #endregion
}

#endregion
