/*
 * Result record that pairs a status and a description with an optional IndexHolder. The holder is
 * written and read as a presence byte followed by its Index.
 */
using System;
using System.IO;

internal sealed class ObjectRecord2 : ItemBase {

    internal IndexHolder target;

    public ObjectRecord2() : base()
    {
    }

    public ObjectRecord2(ResultCode state, string message, IndexHolder def) : base(state, message)
    {
        target = def;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return target; }
    }

    public IndexHolder GetTarget() {
        return target;
    }

    /// <summary>
    /// Serialize object to binary stream
    /// </summary>
    public void WriteRecord(BinaryWriter w) {
        // Stream order: a presence byte, the index when present, the status as a 32-bit int, then
        // a presence byte and the description string.
        if (target == null) {
            w.Write((byte)0);
        }
        else {
            w.Write((byte)1);
            w.Write(target.Index);
        }

        w.Write((int)Mode2);
        if (Description == null) {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)1);
        w.Write(Description);
    }

    public static ObjectRecord2 ReadRecord(BinaryReader r) {
        ObjectRecord2 ra = new ObjectRecord2();
        ra.Deserialize2(r);
        return ra;
    }

    private void Deserialize2(BinaryReader r) {
        if (r.ReadByte() == 0) {
            target = null;
        }
        else {
            // Reading creates a new IndexHolder and restores only its Index.
            target = new IndexHolder();
            target.Index = r.ReadInt32();
        }

        Mode2 = (ResultCode)r.ReadInt32();
        if (r.ReadByte() == 0) {
            Description = null;
            return;
        }
        Description = r.ReadString();
    }
}
