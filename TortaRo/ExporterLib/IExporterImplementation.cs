namespace TortaRo.ExporterLib
{
    /// <summary>
    /// What the application side offers to the 1C side through <see cref="Exporter"/>.
    /// </summary>
    public interface IExporterImplementation
    {
        /// <summary>
        /// Hands out the oldest task not yet taken, or null when there is none.
        /// </summary>
        TaskObject TakeTask(out ulong taskId);

        /// <summary>
        /// Answers the task with the given id with the serialized reply.
        /// </summary>
        void PutResult(ulong taskId, byte[] payload);
    }
}
