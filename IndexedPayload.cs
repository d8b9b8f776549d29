/*
 * Payload variant that adds an int index and writes Index, revision, a length and the payload
 * bytes in that order. A null payload is written as length -1. Load creates a blank instance and
 * reads the same layout back through ReadFrom.
 */
using System;
using System.IO;

internal sealed class IndexedPayload : BinaryPayload2 {
        internal int Index;
        public IndexedPayload() {
        }
        public IndexedPayload(int code, byte[] payload, int index) : base(code, payload) {
            this.Index = index;
        }
        public int GetIndex() {
            return this.Index;
        }
        public void Save(BinaryWriter writer) {
            writer.Write(this.Index);
            writer.Write(base.revision);
            if (base.payload == null) {
                // Writes no bytes after the -1, so ReadFrom stops after the length and sets
                // payload to null.
                writer.Write(-1);
                return;
            }
            writer.Write(base.payload.Length);
            writer.Write(base.payload, 0, base.payload.Length);
        }
        public static IndexedPayload Load(BinaryReader reader) {
            IndexedPayload result = new IndexedPayload();
            result.ReadFrom(reader);
            return result;
        }
        private void ReadFrom(BinaryReader reader) {
            // Order mirrors Save; example: a 10-byte payload takes 4+4+4+10 = 22 bytes.
            this.Index = reader.ReadInt32();
            base.revision = reader.ReadInt32();
            int length = reader.ReadInt32();
            if (length < 0) {
                base.payload = null;
                return;
            }
            base.payload = new byte[length];
            base.payload = reader.ReadBytes(length);
        }
    }
