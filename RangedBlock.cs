/// <summary>
/// Payload block with an offset and length. Both are -1 when it is built without arguments;
/// otherwise the code and payload go to the base and both values are stored.
/// </summary>
internal sealed class RangedBlock : BinaryPayload2 {

        internal int Offset = -1;
        internal int Length = -1;
        
        public RangedBlock() {
            
        }

        public RangedBlock(int code, byte[] payload, int offset, int length) : base(code, payload) {
            this.Offset = offset;
            this.Length = length;
        }

        public int GetOffset() {
            return this.Offset;
        }

        public int GetLength() {
            return this.Length;
        }
    }
