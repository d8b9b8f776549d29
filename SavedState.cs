/*
 * Round-trips a result code and an optional description through a binary stream; Write emits the
 * code as a 32-bit integer, a flag byte, then the string, and Read must consume them in that same
 * order.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlServerCe;
using System.IO;


sealed class SavedState : ItemBase {

    public SavedState() { }

    public SavedState(ResultCode Mode, string Description) : base(Mode, Description) {
    }


    public override Object Content {
        get { return null; }
    }

    public override ViewMode2 Cardinality {
        get { return ViewMode2.Single; }
    }

    /// <summary>
    /// Binary save in field order (Mode2, Description).
    /// </summary>
    /// <param name="bw"></param>
    public void Write(System.IO.BinaryWriter bw) {
        bw.Write((Int32) Mode2);
        // The flag byte lets a null description survive the round trip, since BinaryWriter cannot
        // write a null string.
        if (Description == null) {
            bw.Write((byte) 0);
        } else {
            bw.Write((byte) 1);
            bw.Write(Description);
        }
    }

    public static SavedState Read(System.IO.BinaryReader br) {
        SavedState CPP = new SavedState();
        CPP.ReadContents(br);
        return CPP;
    }

    private void ReadContents(System.IO.BinaryReader br) {
        Mode2 = (ResultCode)br.ReadInt32();
        // Any nonzero flag means a string follows.
        if (br.ReadByte() == 0) {
            Description = null;
            return;
        }
        Description = (string)br.ReadString();
    }
}
