/*
 * Moves a document between processes as a fixed binary layout: three arrays of line items, payment
 * lines and delete requests, then scalar header fields, then the inherited revision and raw
 * payload bytes. Serialize writes the fields in one fixed order and DeserializeObject reads them
 * back in that same order, so a change to one side must be made to the other. Arrays use -1 for
 * null and a per-element presence byte for null entries, and optional fields use a leading 0/1
 * byte. ReadBlock pulls the payload in bounded chunks.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The inherited kind and data are passed on by the full constructor; revision and payload, also
/// inherited, are written at the end of the stream.
/// </summary>
sealed class DocumentPayload : BinaryPayload2 {

    internal LineItem [] Entries;
    internal PaymentDetails [] Lines;
    internal DeleteRequest3 [] Tags;
    internal String Title;
    internal Nullable<int> Code;
    internal String Note;
    /// <summary>
    /// Starts at -1, the value a payload built with the parameterless constructor has until Level
    /// is read from the stream.
    /// </summary>
    internal int Level = -1;

    public DocumentPayload () {
        return;
    }//end of constructor

    /// <summary>
    /// Stores the arrays as given; the arrays and their elements are shared with the caller.
    /// </summary>
    public DocumentPayload(int Kind, byte[] Data, LineItem[] Ent, PaymentDetails[] Lns, DeleteRequest3[] Tg,
                           int Lvl, String Ttl, Nullable<int> Cd, String Nt)
        : base(Kind, Data){

            Entries = Ent;
            Lines = Lns;
            Tags = Tg;
            Level = Lvl;
            Title = Ttl;
            Code = Cd;
            Note = Nt;
        return;
    }//end of constructor sp

    public LineItem[] GetEntries() { return Entries; }//eom

    public PaymentDetails[] GetLines() { return Lines; }//eom

    public DeleteRequest3[] GetTags() { return Tags; }//eom

    public int GetLevel() { return Level; }//eom

    public String GetTitle() { return Title; }//eom

    public Nullable<int> GetCode() { return Code; }//eom

    public String GetNote() { return Note; }//eom


    /// <summary>
    /// The element layout for each array must mirror the matching block in DeserializeObject field
    /// by field.
    /// </summary>
    public void Serialize(BinaryWriter Writer){

        if (Entries == null) Writer.Write(-1);
        else {
            Writer.Write(Entries.Length);
            for (int j = 0; j < Entries.Length; j++) {
                LineItem It = Entries[j];
                // A null entry writes only its zero byte and skips to the next element, so the
                // array length and positions are kept.
                if (It == null) { Writer.Write((byte)0); continue; }
                Writer.Write((byte)1);

                if (It.GroupId.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(It.GroupId.Value);
                } else Writer.Write((byte)0);

                Writer.Write(It.LineId);

                if (It.AccountId.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(It.AccountId.Value);
                } else Writer.Write((byte)0);

                // Amount and Balance are decimals, so BinaryWriter writes 16 bytes each with no
                // presence byte.
                Writer.Write(It.Amount);
                Writer.Write(It.Balance);

                if (It.Code == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(It.Code);
                }//if

                if (It.Title == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(It.Title);
                }//if

                if (It.Description == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(It.Description);
                }//if

                Writer.Write(It.IsActive);

                if (It.Sequence.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(It.Sequence.Value);
                } else Writer.Write((byte)0);

                if (It.Offset.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(It.Offset.Value);
                } else Writer.Write((byte)0);

                Writer.Write(It.IsSelected);
                // Kind is the last field of an entry; the next entry's presence byte or the Lines
                // count follows at once.
                Writer.Write(It.Kind);
            }//for j
        }//if

        if (Lines == null) Writer.Write(-1);
        else {
            Writer.Write(Lines.Length);
            for (int j = 0; j < Lines.Length; j++) {
                PaymentDetails Ln = Lines[j];
                if (Ln == null) { Writer.Write((byte)0); continue; }
                Writer.Write((byte)1);

                Writer.Write(Ln.Id);

                if (Ln.ParentId.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.ParentId.Value);
                } else Writer.Write((byte)0);

                Writer.Write(Ln.Index);

                if (Ln.Sequence.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.Sequence.Value);
                } else Writer.Write((byte)0);

                if (Ln.Limit.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.Limit.Value);
                } else Writer.Write((byte)0);

                Writer.Write(Ln.Amount);
                Writer.Write(Ln.Fee);

                if (Ln.Code == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.Code);
                }//if

                if (Ln.Title == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.Title);
                }//if

                if (Ln.Description == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.Description);
                }//if

                Writer.Write(Ln.IsActive);

                if (Ln.Offset.HasValue) {
                    Writer.Write((byte)1);
                    Writer.Write(Ln.Offset.Value);
                } else Writer.Write((byte)0);

                Writer.Write(Ln.IsSelected);
                Writer.Write(Ln.Kind);
            }//for j
        }//if

        // Only the id of each delete request crosses the wire; its other fields are left at their
        // defaults after reading.
        if (Tags == null) Writer.Write(-1);
        else {
            Writer.Write(Tags.Length);
            for (int j = 0; j < Tags.Length; j++) {
                if (Tags[j] == null) Writer.Write((byte)0);
                else {
                    Writer.Write((byte)1);
                    Writer.Write(Tags[j].id);
                }//if
            }//for j
        }//if

        Writer.Write(Level);

        if (Title == null) Writer.Write((byte)0);
        else {
            Writer.Write((byte)1);
            Writer.Write(Title);
        }//if

        if (Code.HasValue) {
            Writer.Write((byte)1);
            Writer.Write(Code.Value);
        } else Writer.Write((byte)0);

        if (Note == null) Writer.Write((byte)0);
        else {
            Writer.Write((byte)1);
            Writer.Write(Note);
        }//if

        // Revision and payload come from the base class and close the stream layout.
        Writer.Write(revision);

        // The byte array is written as a length prefix followed by the raw bytes; -1 keeps null
        // apart from an empty array.
        if (payload == null) Writer.Write(-1);
        else {
            Writer.Write(payload.Length);
            Writer.Write(payload, 0, payload.Length);
        }//if
    }//eom

    /// <summary>
    /// Builds an empty payload and fills it from the stream in write order.
    /// </summary>
    public static DocumentPayload Deserialize(BinaryReader Reader){
        DocumentPayload Payload = new DocumentPayload();
        Payload.DeserializeObject(Reader);
        return Payload;
    }//eom


    private void DeserializeObject(BinaryReader Reader){

        // A negative count means the array was null; zero gives an empty array.
        int NEnt = Reader.ReadInt32();
        if (NEnt < 0) Entries = null;
        else {
            List<LineItem> Ent = new List<LineItem>();
            for (int j = 0; j < NEnt; j++) {
                // A zero presence byte adds a null placeholder and skips the rest of the element
                // so the next read lines up.
                if (Reader.ReadByte() == 0) { Ent.Add(null); continue; }
                LineItem It = new LineItem();
                Ent.Add(It);

                if (Reader.ReadByte() != 0) It.GroupId = new Nullable<int>(Reader.ReadInt32());
                else It.GroupId = null;

                It.LineId = Reader.ReadInt32();

                if (Reader.ReadByte() != 0) It.AccountId = new Nullable<int>(Reader.ReadInt32());
                else It.AccountId = null;

                // Decimals are read without a flag, matching the unconditional writes in
                // Serialize.
                It.Amount = Reader.ReadDecimal();
                It.Balance = Reader.ReadDecimal();

                if (Reader.ReadByte() == 0) It.Code = null;
                else It.Code = Reader.ReadString();

                if (Reader.ReadByte() == 0) It.Title = null;
                else It.Title = Reader.ReadString();

                if (Reader.ReadByte() == 0) It.Description = null;
                else It.Description = Reader.ReadString();

                It.IsActive = Reader.ReadBoolean();

                if (Reader.ReadByte() != 0) It.Sequence = new Nullable<int>(Reader.ReadInt32());
                else It.Sequence = null;

                if (Reader.ReadByte() != 0) It.Offset = new Nullable<int>(Reader.ReadInt32());
                else It.Offset = null;

                It.IsSelected = Reader.ReadBoolean();
                It.Kind = Reader.ReadInt32();
            }//for j
            Entries = Ent.ToArray();
        }//if

        int NLn = Reader.ReadInt32();
        if (NLn < 0) Lines = null;
        else {
            List<PaymentDetails> Lns = new List<PaymentDetails>();
            for (int j = 0; j < NLn; j++) {
                if (Reader.ReadByte() == 0) { Lns.Add(null); continue; }
                PaymentDetails Ln = new PaymentDetails();
                Lns.Add(Ln);

                Ln.Id = Reader.ReadInt32();

                if (Reader.ReadByte() != 0) Ln.ParentId = new Nullable<int>(Reader.ReadInt32());
                else Ln.ParentId = null;

                Ln.Index = Reader.ReadInt32();

                if (Reader.ReadByte() != 0) Ln.Sequence = new Nullable<int>(Reader.ReadInt32());
                else Ln.Sequence = null;

                if (Reader.ReadByte() != 0) Ln.Limit = new Nullable<int>(Reader.ReadInt32());
                else Ln.Limit = null;

                Ln.Amount = Reader.ReadDecimal();
                Ln.Fee = Reader.ReadDecimal();

                if (Reader.ReadByte() == 0) Ln.Code = null;
                else Ln.Code = Reader.ReadString();

                if (Reader.ReadByte() == 0) Ln.Title = null;
                else Ln.Title = Reader.ReadString();

                if (Reader.ReadByte() == 0) Ln.Description = null;
                else Ln.Description = Reader.ReadString();

                Ln.IsActive = Reader.ReadBoolean();

                if (Reader.ReadByte() != 0) Ln.Offset = new Nullable<int>(Reader.ReadInt32());
                else Ln.Offset = null;

                Ln.IsSelected = Reader.ReadBoolean();
                Ln.Kind = Reader.ReadInt32();
            }//for j
            Lines = Lns.ToArray();
        }//if

        int NTg = Reader.ReadInt32();
        if (NTg < 0) Tags = null;
        else {
            List<DeleteRequest3> Tg = new List<DeleteRequest3>();
            for (int j = 0; j < NTg; j++) {
                if (Reader.ReadByte() == 0) Tg.Add(null);
                else {
                    DeleteRequest3 T = new DeleteRequest3();
                    // Restores only the id; every other field keeps its default value.
                    T.id = Reader.ReadInt32();
                    Tg.Add(T);
                }//if
            }//for j
            Tags = Tg.ToArray();
        }//if

        // Overwrites the -1 default with the value that was written.
        Level = Reader.ReadInt32();

        if (Reader.ReadByte() == 0) Title = null;
        else Title = Reader.ReadString();

        if (Reader.ReadByte() != 0) Code = new Nullable<int>(Reader.ReadInt32());
        else Code = null;

        if (Reader.ReadByte() == 0) Note = null;
        else Note = Reader.ReadString();

        revision = Reader.ReadInt32();

        // A negative length restores a null payload; otherwise exactly that many bytes are asked
        // for.
        int NBytes = Reader.ReadInt32();
        if (NBytes < 0) payload = null;
        else payload = ReadBlock(Reader, NBytes);

        return;
    }//eom

    /// <summary>
    /// Reads Count bytes in chunks of at most 81920 each. Example: Count 200000 gives reads of
    /// 81920, 81920 and 36160 bytes. If the stream ends early, a read returns nothing and the loop
    /// stops, so the array returned is shorter than Count.
    /// </summary>
    private static byte[] ReadBlock(BinaryReader Reader, int Count){
        using (MemoryStream Buffer = new MemoryStream()) {
            int Left = Count;
            while (Left > 0) {
                byte[] Chunk = Reader.ReadBytes(Math.Min(Left, 81920));
                // An empty chunk means the stream has ended; without this check Left would never
                // drop and the loop would not end.
                if (Chunk.Length == 0) break;
                Buffer.Write(Chunk, 0, Chunk.Length);
                Left -= Chunk.Length;
            }//loop
            return Buffer.ToArray();
        }//using
    }//eom


}//end of DocumentPayload
