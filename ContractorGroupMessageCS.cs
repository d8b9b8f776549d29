/*
 * Carries query results and an error record in a compact binary form. TableResult writes its
 * CacheNode array as a graph: an ObjectRegistry gives each node an integer id, so the top-level
 * array and every link between nodes travel as ids, and each node's body follows once in a
 * trailing section. DeserializeObject rebuilds the graph with an ItemCache that hands out a node
 * per id and then fills node bodies in id order. SingleResult writes one flat ConfigRecord, and
 * ContractorGroupFault pairs a NoteRecord with an error code and exception. Null arrays are
 * written as length -1, and optional values carry a leading 0/1 byte.
 */
using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// Table-shaped result whose items are nodes of a possibly interlinked graph; Serialize and
/// DeserializeObject must keep exactly the same field order or every later read shifts.
/// </summary>
sealed class TableResult : ItemBase {

    /// <summary>
    /// Top-level nodes; a null array is preserved through the round trip as length -1.
    /// </summary>
    internal CacheNode [] Items;

    /// <summary>
    /// Leaves every field at its default so that Deserialize can fill them from the stream.
    /// </summary>
    public TableResult () {
        return;
    }//end of constructor

    public TableResult(ResultCode Prog, String Descr, CacheNode[] Gr)
        : base(Prog, Descr){

            Items = Gr;
        return;
    }//end of constructor sp

    /// <summary>
    /// Content and Children both expose the same Items array, not a copy.
    /// </summary>
    public override object Content { get { return Items; } }//eom

    public override ViewMode2 Cardinality { get { return ViewMode2.Table; } }//eom

    /// <summary>
    /// Returning CacheNode[] as NodeBase[] relies on array covariance, so CacheNode must be a
    /// reference type assignable to NodeBase.
    /// </summary>
    public override NodeBase[] Children { get { return Items; } }//eom

    public CacheNode[] GetItems() { return Items; }//eom


    public void Serialize(BinaryWriter Writer){
        // The registry lives only for this call, so ids are local to one stream and start over on
        // the next Serialize.
        ObjectRegistry<CacheNode> Ops = new ObjectRegistry<CacheNode>();

        // Writes the header first: the item count (or -1 for null), then one id per item rather
        // than the node itself.
        if (Items == null) Writer.Write(-1);
        else {
            Writer.Write(Items.Length);
            for (int j = 0; j < Items.Length; j++)
                Writer.Write(Ops.GetOrAssignId(Items[j]));
        }//if

        // Mode2 is written as its int value and cast back to ResultCode on read.
        Writer.Write((int)Mode2);



        if (Description == null) Writer.Write((byte)0);
        else {
            Writer.Write((byte)1);
            Writer.Write(Description);
        }//if

        // Drains nodes queued by the registry and writes one body per node. Ids handed out inside
        // a body (parent group, subgroups, contractor owners) are expected to join the queue,
        // which keeps the loop running until every reachable node is written. The reader fills
        // bodies for ids 1, 2, 3 and so on in turn, so bodies must come out in id order.
        while (!Ops.HasNoPending()) {
            CacheNode Gr = Ops.DequeuePending();
            // The parent group is written as an id like any other link, so it never nests a copy
            // of another node.
            Writer.Write(Ops.GetOrAssignId(Gr.ConGroup));

            if (Gr.SubGroups == null) Writer.Write(-1);
            else {
                Writer.Write(Gr.SubGroups.Length);
                for (int j = 0; j < Gr.SubGroups.Length; j++)
                    Writer.Write(Ops.GetOrAssignId(Gr.SubGroups[j]));
            }//if

            // Each contractor slot gets a presence byte, so null entries keep their positions in
            // the array.
            if (Gr.Contractors == null) Writer.Write(-1);
            else {
                Writer.Write(Gr.Contractors.Length);
                for (int j = 0; j < Gr.Contractors.Length; j++) {
                    if (Gr.Contractors[j] == null) Writer.Write((byte)0);
                    else {
                        Writer.Write((byte)1);
                        // The owner is a node too: it is written as an id, and its body, if new,
                        // is written later by this same loop.
                        Writer.Write(Ops.GetOrAssignId(Gr.Contractors[j].Owner));
                        Writer.Write(Gr.Contractors[j].EntryId);
                        if (Gr.Contractors[j].Title == null) Writer.Write((byte)0);
                        else {
                            Writer.Write((byte)1);
                            Writer.Write(Gr.Contractors[j].Title);
                        }//if

                        if (Gr.Contractors[j].ParentId.HasValue) {
                            Writer.Write((byte)1);
                            Writer.Write(Gr.Contractors[j].ParentId.Value);
                        } else Writer.Write((byte)0);

                        if (Gr.Contractors[j].Description != null) {
                            Writer.Write((byte)1);
                            Writer.Write(Gr.Contractors[j].Description);
                        } else Writer.Write((byte)0);

                        if (Gr.Contractors[j].Notes != null) {
                            Writer.Write((byte)1);
                            Writer.Write(Gr.Contractors[j].Notes);
                        } else Writer.Write((byte)0);

                        Writer.Write(Gr.Contractors[j].ReadOnlyFlag);
                    }//if
                }//for j
            }//if

            // The node's own scalar fields follow its links, in the same order the reader expects.
            Writer.Write(Gr.id);

            if (Gr.code == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Gr.code);
            }//if

            if (Gr.parentid.HasValue) {
                Writer.Write((byte)1);
                Writer.Write(Gr.parentid.Value);
            } else Writer.Write((byte)0);

            if (Gr.descriptionValue == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Gr.descriptionValue);
            }//if

            Writer.Write(Gr.active);
        }//loop




    }//eom

    /// <summary>
    /// Builds an empty result and lets the private reader fill it in wire order.
    /// </summary>
    public static TableResult Deserialize(BinaryReader Reader){
        TableResult Request = new TableResult();
        Request.DeserializeObject(Reader);
        return Request;
    }//eom


    private void DeserializeObject(BinaryReader Reader){
        // Maps wire ids to node objects; asking for an id not seen yet makes a blank node that
        // gets its body later in the loop below.
        ItemCache<CacheNode> Dops = new ItemCache<CacheNode>();

        int NGr = Reader.ReadInt32();
        if (NGr < 0) Items = null;
        else {
            List<CacheNode> Grs = new List<CacheNode>();
            // The header yields only placeholder nodes here; their fields stay empty until the
            // body loop reaches their ids.
            for (int j = 0; j < NGr; j++) Grs.Add(Dops.GetOrCreate(Reader.ReadInt32()));
            Items = Grs.ToArray();
        }//if

        Mode2 = (ResultCode)Reader.ReadInt32();

        if (Reader.ReadByte() == 0) Description = null;
        else Description = Reader.ReadString();


        int I;
        // GetMaxKey is checked again on each pass, so ids first met inside a body extend the loop.
        // Example: the header names ids 1 and 2, and the body of node 1 links to id 3, so the
        // bound grows to 3 and node 3's body is read next.
        for (I = 1; I <= Dops.GetMaxKey(); I++) {
            CacheNode Grp = Dops.GetOrCreate(I);
            Grp.ConGroup = Dops.GetOrCreate(Reader.ReadInt32());

            int NSub = Reader.ReadInt32();
            if (NSub < 0) Grp.SubGroups = null;
            else {
                List<CacheNode> Subs = new List<CacheNode>();
                for (int j = 0; j < NSub; j++) Subs.Add(Dops.GetOrCreate(Reader.ReadInt32()));
                Grp.SubGroups = Subs.ToArray();
            }//if

            int NCon = Reader.ReadInt32();
            if (NCon < 0) Grp.Contractors = null;
            else {
                List<RecordEntry2> Cons = new List<RecordEntry2>();
                for (int j = 0; j < NCon; j++) {
                    // A zero byte restores a null contractor slot at the same position.
                    if (Reader.ReadByte() == 0) Cons.Add(null);
                    else {
                        RecordEntry2 Con = new RecordEntry2();
                        Cons.Add(Con);
                        // The owner resolves to the shared node for that id, so several
                        // contractors pointing at one group end up with one object.
                        Con.Owner = Dops.GetOrCreate(Reader.ReadInt32());
                        Con.EntryId = Reader.ReadInt32();

                        if (Reader.ReadByte() == 0) Con.Title = null;
                        else Con.Title = Reader.ReadString();

                        if (Reader.ReadByte() != 0) Con.ParentId = new Nullable<int>(Reader.ReadInt32());
                        else Con.ParentId = null;

                        if (Reader.ReadByte() == 0) Con.Description = null;
                        else Con.Description = Reader.ReadString();

                        if (Reader.ReadByte() == 0) Con.Notes = null;
                        else Con.Notes = Reader.ReadString();

                        Con.ReadOnlyFlag = Reader.ReadBoolean();
                    }//if
                }//for j
                // A contractor count of zero gives an empty array, not null; only a negative count
                // gives null.
                Grp.Contractors = Cons.ToArray();
            }//if

            Grp.id = Reader.ReadInt32();

            if (Reader.ReadByte() == 0) Grp.code = null;
            else Grp.code = Reader.ReadString();

            if (Reader.ReadByte() != 0) Grp.parentid = new Nullable<int>(Reader.ReadInt32());
            else Grp.parentid = null;

            if (Reader.ReadByte() == 0) Grp.descriptionValue = null;
            else Grp.descriptionValue = Reader.ReadString();

            Grp.active = Reader.ReadBoolean();
        }//for k

        return;
    }//eom


}//end of TableResult

/// <summary>
/// Single-record result; the layout is the record with a presence byte, then Mode2, then
/// Description.
/// </summary>
sealed class SingleResult : ItemBase {

    internal ConfigRecord Value;

    public SingleResult() {
        return;
    }//end of constructor

    public SingleResult(ResultCode Prog, String Descr, ConfigRecord Grp) :
        base(Prog, Descr){
            Value = Grp;
        return;
    }//end of constructor sp

    /// <summary>
    /// Content returns the same ConfigRecord held in Value.
    /// </summary>
    public override object Content { get { return Value; } }//eom

    public override ViewMode2 Cardinality { get { return ViewMode2.Single; } }//eom

    public ConfigRecord GetValue() { return Value; }//eom

    public void Serialize(BinaryWriter Writer){

        // A zero presence byte stands for a null Value, and then none of its fields are written.
        if (Value == null) Writer.Write((byte)0);
        else {
            Writer.Write((byte)1);
            // value0 is written as a plain field with no presence byte, so it is always present
            // when Value is.
            Writer.Write(Value.value0);

            if (Value.value1 == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Value.value1);
            }//if

            Writer.Write(Value.id);

            if (Value.title == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Value.title);
            }//if

            if (Value.groupId.HasValue) {
                Writer.Write((byte)1);
                Writer.Write(Value.groupId.Value);
            } else Writer.Write((byte)0);

            if (Value.groupName == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Value.groupName);
            }//if

            if (Value.contractorId.HasValue) {
                Writer.Write((byte)1);
                Writer.Write(Value.contractorId.Value);
            } else Writer.Write((byte)0);

            if (Value.contractorName == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Value.contractorName);
            }//if

            if (Value.notes == null) Writer.Write((byte)0);
            else {
                Writer.Write((byte)1);
                Writer.Write(Value.notes);
            }//if
        }//if

        // Mode2 and Description come after the record, the same order TableResult uses after its
        // items.
        Writer.Write((int)Mode2);

        if (Description == null) Writer.Write((byte)0);
        else {
            Writer.Write((byte)1);
            Writer.Write(Description);
        }//if

    }//eom

    public static SingleResult Deserialize(BinaryReader Reader){
        SingleResult Response = new SingleResult();
        Response.DeserializeObject(Reader);
        return Response;
    }//eom

    private void DeserializeObject(BinaryReader Reader){

        // Any nonzero presence byte is taken as present; only 0 means null.
        if (Reader.ReadByte() == 0) Value = null;
        else {
            Value = new ConfigRecord();
            Value.value0 = Reader.ReadBoolean();

            if (Reader.ReadByte() == 0) Value.value1 = null;
            else Value.value1 = Reader.ReadString();

            Value.id = Reader.ReadInt32();

            if (Reader.ReadByte() == 0) Value.title = null;
            else Value.title = Reader.ReadString();


            // Assigns the int straight into the nullable field through the implicit conversion.
            if (Reader.ReadByte() == 0) Value.groupId = null;
            else Value.groupId = Reader.ReadInt32();

            if (Reader.ReadByte() == 0) Value.groupName = null;
            else Value.groupName = Reader.ReadString();


            if (Reader.ReadByte() == 0) Value.contractorId = null;
            else Value.contractorId = Reader.ReadInt32();

            if (Reader.ReadByte() == 0) Value.contractorName = null;
            else Value.contractorName = Reader.ReadString();

            if (Reader.ReadByte() == 0) Value.notes = null;
            else Value.notes = Reader.ReadString();
        }//if

        Mode2 = (ResultCode)Reader.ReadInt32();

        if (Reader.ReadByte() == 0) Description = null;
        else Description = Reader.ReadString();

        return;
    }//eom


}//end of SingleResult


/// <summary>
/// Result wrapper around an optional NoteRecord plus the error code and exception held by
/// ResultBase.
/// </summary>
sealed class ContractorGroupFault : ResultBase {


    private NoteRecord ConGroup;

    /// <summary>
    /// Error-only form with no record attached.
    /// </summary>
    public ContractorGroupFault(DatabaseErrorCode E, Exception Ex) :
        base(E, Ex){
            ConGroup = null;
        return;
    }//end of constructor sp

    /// <summary>
    /// Success form: the error code is NoError and there is no exception.
    /// </summary>
    public ContractorGroupFault (NoteRecord G) :
        base (DatabaseErrorCode.NoError, null) {
            ConGroup = G;
            return;
    }//end of constructor sp

    /// <summary>
    /// Keeps both the record and the error details, for example when a record is returned alongside
    /// a failure.
    /// </summary>
    public ContractorGroupFault (NoteRecord G, DatabaseErrorCode E, Exception Ex) :
        base (E, Ex){
            ConGroup = G;
        return;
    }//end of constructor sp

    public NoteRecord GetContractorGroup () { return ConGroup; }//eom



    /// <summary>
    /// GetData returns the same NoteRecord as GetContractorGroup, or null in the error-only form.
    /// </summary>
    public override object GetData() { return ConGroup; }//eom

    public override object[] GetParameters() { return null; }//eom

    public override ViewMode2 GetViewMode() { return ViewMode2.Single; }//eom

    /// <summary>
    /// Reports a fixed permission and change scope, whichever constructor was used.
    /// </summary>
    public override AccessPermission GetOperation() { return AccessPermission.ContractorGroupRequestEdit; }//eom

    public override PermissionTarget GetChangeScope() { return PermissionTarget.ContractorGroupEdit; }//eom

}//end of ContractorGroupFault
