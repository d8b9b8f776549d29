/*
 * Holds an optional CodeHolder together with a result code and a description as a single-item
 * result, and writes or reads those three values in a fixed binary layout. Read creates an empty
 * instance and fills it through ReadFrom, which consumes the fields in the same order that Write
 * emits them.
 */
using System;
using System.IO;


sealed class SerializedValue : ItemBase {
    internal CodeHolder CodeValue;
    #region Constructor
    /// <summary>
    /// Constructor
    /// </summary>
    public SerializedValue() {
        // NOP
    }

    public SerializedValue(ResultCode mode, string description, CodeHolder value)
    : base(mode, description) {
        this.CodeValue = value;
    }
    #endregion

    public override ViewMode2 Cardinality { get {
        return ViewMode2.Single;
    } }

    public override object Content { get {
        return this.CodeValue;
    } }

    /// <summary>
    /// Data object
    /// </summary>
    public CodeHolder GetValue() {
        return this.CodeValue;
    }

    public void Write(BinaryWriter writer) {
        // Layout: a presence byte (0 or 1), then the Int32 code only when present, then the mode
        // as Int32, then a second presence byte followed by the length-prefixed description
        // string.
        if (this.CodeValue == null) {
            writer.Write((byte)(0));
        } else {
            writer.Write((byte)(1));
            writer.Write(this.CodeValue.Code);
        }
        writer.Write((int)(this.Mode2));
        if (this.Description == null) {
            writer.Write((byte)(0));
        } else {
            writer.Write((byte)(1));
            writer.Write(this.Description);
        }
    }

    public static SerializedValue Read(BinaryReader reader) {
        SerializedValue value = new SerializedValue();
        value.ReadFrom(reader);
        return value;
    }

    private void ReadFrom(BinaryReader reader) {
        // Only a zero byte means absent; any other value counts as present.
        if (reader.ReadByte() == (byte)(0)) {
            this.CodeValue = null;
        } else {
            this.CodeValue = new CodeHolder();
            this.CodeValue.Code = reader.ReadInt32();
        }

        this.Mode2 = (ResultCode)reader.ReadInt32();

        if (reader.ReadByte() == (byte)(0)) {
            this.Description = null;
        } else {
            this.Description = reader.ReadString();
        }
    }
}
