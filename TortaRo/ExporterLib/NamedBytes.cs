using System;

namespace TortaRo.ExporterLib
{
    /// <summary>
    /// The answer to a task: an error text from the 1C side (null when there is none) and the
    /// serialized reply (null when none came).
    /// </summary>
    [Serializable]
    public sealed class NamedBytes
    {
        private string _label;
        private byte[] _payload;

        /// <summary>
        /// Creates the answer from the error text and the serialized reply.
        /// </summary>
        public NamedBytes(string label, byte[] payload)
        {
            _label = label;
            _payload = payload;
        }

        /// <summary>
        /// The error text from the 1C side, or null.
        /// </summary>
        public string GetLabel()
        {
            return _label;
        }

        /// <summary>
        /// The serialized reply, or null.
        /// </summary>
        public byte[] GetPayload()
        {
            return _payload;
        }
    }
}
