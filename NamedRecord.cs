/*
 * Result record that carries a status code, a description, an EmptyResponse2 and an optional
 * label, and can round-trip through a binary stream. The stream holds a presence byte for the
 * EmptyResponse2, then a presence byte and a string for the label, the status as a 32-bit int, and
 * a presence byte and a string for the description.
 */
using System;
using System.IO;

internal sealed class NamedRecord : ItemBase {

    internal EmptyResponse2 accList;
    internal string label;

     public NamedRecord() : base()
    {
    }

     public NamedRecord(
         ResultCode state, string message, EmptyResponse2 av
         ) : base(state, message)
    {
        accList = av;
    }

     public NamedRecord(
         ResultCode state, string message, EmptyResponse2 av,
         string text) : base(state, message) {
         accList = av;
         label = text;
     }


    public string GetLabel() {
        return label;
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    public override object Content {
        get { return accList; }
    }

    public EmptyResponse2 GetPayload() {
        return accList;
    }

    /// <summary>
    /// Serialize object to binary stream
    /// </summary>
    public void WriteNamedRecord(BinaryWriter w) {
        // Only whether accList is set is written, not its contents; reading creates a new
        // EmptyResponse2 in its place.
        if (accList == null) {
            w.Write((byte)0);
        }
        else {
            w.Write((byte)1);
        }

        if (label == null) {
            w.Write((byte)0);
        }
        else {
            w.Write((byte)1);
            w.Write(label);
        }

        // The status is written as its int value and cast back to ResultCode when read.
        w.Write((int)Mode2);
        if (Description == null) {
            w.Write((byte)0);
            return;
        }
        w.Write((byte)1);
        w.Write(Description);
    }

    public static NamedRecord ReadNamedRecord(BinaryReader r) {
        NamedRecord ra = new NamedRecord();
        ra.Deserialize2(r);
        return ra;
    }

    private void Deserialize2(BinaryReader r) {
        // Fields are read in the same order they are written; a zero presence byte means no value
        // follows.
        if (r.ReadByte() == 0) {
            accList = null;
        }
        else {
            accList = new EmptyResponse2();
        }

        if (r.ReadByte() == 0) {
            label = null;
        }
        else {
            label = r.ReadString();
        }

        Mode2 = (ResultCode)r.ReadInt32();
        if (r.ReadByte() == 0) {
            Description = null;
            return;
        }
        Description = r.ReadString();
    }
}
