/*
 * Describes one field as a single item with no content or children, and round-trips only its Mode2
 * and Description through a binary stream; Key, Caption and the other fields are not written or
 * read.
 */
using System;
using System.IO;

namespace DrataTraSpreadsheetApp
{
    internal sealed class FieldDescriptor : ItemBase
    {
        // The field's description as ItemRecord3 carries it.
        internal string Key;
        internal string Caption;
        internal string Format;
        internal FieldKind Kind;
        internal bool IsRequired;
        internal string DefaultValue;
        internal string Mask;
        internal string Comment;

        public FieldDescriptor()
        {
        }

        public FieldDescriptor(ResultCode mode, string description) : base(mode, description)
        {
        }

        /// <summary>
        /// Together with the null Content and Children below, this reports a single item that holds
        /// no value and no child nodes.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialName]
        public override ViewMode2 Cardinality
        { get {
            return ViewMode2.Single;
        } }

        [System.Runtime.CompilerServices.SpecialName]
        public override object Content
        { get {
            return null;
        } }

        [System.Runtime.CompilerServices.SpecialName]
        public override NodeBase[] Children
        { get {
            return null;
        } }

        /// <summary>
        /// Layout is Mode2 as a four-byte int, then a flag byte: 0 ends the record for a null
        /// Description, while 1 is followed by BinaryWriter's length-prefixed string.
        /// </summary>
        public void Serialize(BinaryWriter writer)
        {
            writer.Write((int)Mode2);
            if (Description == null)
            {
                writer.Write((byte)0);
                return;
            }
            writer.Write((byte)1);
            writer.Write(Description);
        }

        /// <summary>
        /// The reader must sit at a record written by Serialize, since fields are read back in that
        /// same order.
        /// </summary>
        public static FieldDescriptor Deserialize(BinaryReader reader)
        {
            FieldDescriptor result = new FieldDescriptor();
            result.ReadFrom(reader);
            return result;
        }

        private void ReadFrom(BinaryReader reader)
        {
            Mode2 = (ResultCode)reader.ReadInt32();
            // Only a zero flag means null; any other byte value is taken as a following string.
            if (reader.ReadByte() == 0)
            {
                Description = null;
                return;
            }
            Description = reader.ReadString();
        }
    }
}
