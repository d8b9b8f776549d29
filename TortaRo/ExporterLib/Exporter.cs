using System;

namespace TortaRo.ExporterLib
{
    /// <summary>
    /// The object the application publishes on its IPC channel; the 1C side calls it to take
    /// tasks and to answer them. Every call goes to the implementation set by the application.
    /// </summary>
    public sealed class Exporter : MarshalByRefObject
    {
        private static IExporterImplementation implementation;

        /// <summary>
        /// Sets the application side that serves the calls.
        /// </summary>
        public static void SetExporterImplementation(IExporterImplementation value)
        {
            implementation = value;
        }

        /// <summary>
        /// Hands out the oldest task not yet taken, or null when there is none.
        /// </summary>
        public TaskObject TakeTask(out ulong taskId)
        {
            return implementation.TakeTask(out taskId);
        }

        /// <summary>
        /// Answers the task with the given id.
        /// </summary>
        public void PutResult(ulong taskId, byte[] payload)
        {
            implementation.PutResult(taskId, payload);
        }
    }
}
