/*
 * Carries an optional field description alongside the base class's revision and payload bytes, and
 * converts it to and from a binary stream. WriteTo and fromStreamObject visit the descriptor's
 * members in the same fixed order through a pair of helpers that prefix each string with a
 * presence byte. They then write or read the shared revision and payload trailer. Read is the
 * decoding entry point.
 */
using System.IO;

sealed class ItemRecord3 : BinaryPayload2
{
    internal FieldDescriptor attachment;

    public ItemRecord3()
    {
    }

    public ItemRecord3(int ID, byte[] Payload, FieldDescriptor attachment)
      : base(ID, Payload)
    {
        this.attachment = attachment;
    }

    public FieldDescriptor GetAttachment() => attachment;

    /// <summary>
    /// The field the request describes: key, caption, format, kind, required flag, default value,
    /// mask and comment, written in this order.
    /// </summary>
    internal sealed class FieldDescriptor
    {
        internal string Key;
        internal string Caption;
        internal string Format;
        internal FieldKind Kind;
        internal bool IsRequired;
        internal string DefaultValue;
        internal string Mask;
        internal string Comment;

        /// <summary>
        /// Returns the kind of the field.
        /// </summary>
        public FieldKind GetKind()
        {
            return Kind;
        }
    }

    #region Запись в поток
    /// <summary>
    /// A present descriptor writes marker 1, then its six strings, the kind as a 4-byte int and the
    /// required flag; an absent one writes only 0.
    /// </summary>
    public void WriteTo(BinaryWriter p_Writer)
    {
        if (attachment == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            WriteNullableString(p_Writer, attachment.Key);
            WriteNullableString(p_Writer, attachment.Caption);
            WriteNullableString(p_Writer, attachment.Format);
            // The enum is stored as its underlying int, so renumbering FieldKind members changes
            // what existing streams decode to.
            p_Writer.Write((int)attachment.Kind);
            p_Writer.Write(attachment.IsRequired);
            WriteNullableString(p_Writer, attachment.DefaultValue);
            WriteNullableString(p_Writer, attachment.Mask);
            WriteNullableString(p_Writer, attachment.Comment);
        }

        p_Writer.Write(revision);
        if (payload == null)
        {
            // -1 stands for a null payload, while an empty array is written as length 0.
            p_Writer.Write(-1);
            return;
        }
        p_Writer.Write(payload.Length);
        p_Writer.Write(payload, 0, payload.Length);
    }

    public static ItemRecord3 Read(BinaryReader p_Reader)
    {
        ItemRecord3 l_Result = new ItemRecord3();
        l_Result.fromStreamObject(p_Reader);
        return l_Result;
    }

    void fromStreamObject(BinaryReader p_Reader)
    {
        // Zero means there is no descriptor, and none of its members follow in the stream.
        if (p_Reader.ReadByte() == 0)
        {
            attachment = null;
        }
        else
        {
            attachment = new FieldDescriptor();
            attachment.Key = ReadNullableString(p_Reader);
            attachment.Caption = ReadNullableString(p_Reader);
            attachment.Format = ReadNullableString(p_Reader);
            // The cast does not check the value, so an int that names no FieldKind member is kept
            // as is.
            attachment.Kind = (FieldKind)p_Reader.ReadInt32();
            attachment.IsRequired = p_Reader.ReadBoolean();
            attachment.DefaultValue = ReadNullableString(p_Reader);
            attachment.Mask = ReadNullableString(p_Reader);
            attachment.Comment = ReadNullableString(p_Reader);
        }

        revision = p_Reader.ReadInt32();
        int l_Count = p_Reader.ReadInt32();
        // Any negative count yields a null payload.
        if (l_Count < 0)
        {
            payload = null;
            return;
        }
        payload = p_Reader.ReadBytes(l_Count);
    }

    /// <summary>
    /// Writes 0 for null, or 1 followed by the length-prefixed string; ReadNullableString reverses
    /// this.
    /// </summary>
    static void WriteNullableString(BinaryWriter p_Writer, string p_Value)
    {
        if (p_Value == null)
        {
            p_Writer.Write((byte)0);
        }
        else
        {
            p_Writer.Write((byte)1);
            p_Writer.Write(p_Value);
        }
    }

    /// <summary>
    /// Any nonzero marker is taken as present.
    /// </summary>
    static string ReadNullableString(BinaryReader p_Reader)
    {
        if (p_Reader.ReadByte() == 0)
        {
            return null;
        }
        return p_Reader.ReadString();
    }
    #endregion
}
