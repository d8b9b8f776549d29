/*
 * Payload variant that adds an int of flags and writes itself as four parts: Flags, revision, a
 * length, and the payload bytes. The length is -1 for a null payload. Load builds an empty
 * instance and fills it through ReadFrom in the same order.
 */
using System;
using System.IO;

internal sealed class FlaggedPayload2 : BinaryPayload2 {
        internal int Flags;
        public FlaggedPayload2() {
        }
        public FlaggedPayload2(int code, byte[] payload, int flags) : base(code, payload) {
            this.Flags = flags;
        }
        public int GetFlags() {
            return this.Flags;
        }
        public void Save(BinaryWriter writer) {
            writer.Write(this.Flags);
            writer.Write(base.revision);
            if (base.payload == null) {
                // The -1 length tells ReadFrom to restore null, while an empty array writes 0 and
                // reads back empty.
                writer.Write(-1);
                return;
            }
            writer.Write(base.payload.Length);
            writer.Write(base.payload, 0, base.payload.Length);
        }
        public static FlaggedPayload2 Load(BinaryReader reader) {
            FlaggedPayload2 result = new FlaggedPayload2();
            result.ReadFrom(reader);
            return result;
        }
        private void ReadFrom(BinaryReader reader) {
            // Must match Save's order; example: flags 1 and a 3-byte payload take 4+4+4+3 = 15
            // bytes.
            this.Flags = reader.ReadInt32();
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
