using System;

namespace TortaRo.ExporterLib
{
    /// <summary>
    /// A task for the 1C side: its kind and the serialized header, request and extra data.
    /// Crosses the IPC channel by value.
    /// </summary>
    [Serializable]
    public sealed class TaskObject
    {
        private TaskKinds _kind;
        private byte[] _header;
        private byte[] _payload;
        private byte[] _extra;

        /// <summary>
        /// Creates the task from its kind and its serialized parts.
        /// </summary>
        public TaskObject(TaskKinds kind, byte[] header, byte[] payload, byte[] extra)
        {
            _kind = kind;
            _header = header;
            _payload = payload;
            _extra = extra;
        }

        /// <summary>
        /// What the task asks for.
        /// </summary>
        public TaskKinds GetKind()
        {
            return _kind;
        }

        /// <summary>
        /// The serialized save record of the caller, or null.
        /// </summary>
        public byte[] GetHeader()
        {
            return _header;
        }

        /// <summary>
        /// The serialized request.
        /// </summary>
        public byte[] GetPayload()
        {
            return _payload;
        }

        /// <summary>
        /// Further serialized data of the request, or null.
        /// </summary>
        public byte[] GetExtra()
        {
            return _extra;
        }
    }
}
