using System;
using System.Collections.Generic;
using System.Threading;
using TortaRo.ExporterLib;

/// <summary>
/// The application side of the 1C exchange. A call queues its task and waits; the 1C side takes
/// the task over the IPC channel (through <see cref="Exporter"/>) and puts its answer back, which
/// ends the wait. A task left untouched for longer than the time-out ends the wait with no answer.
/// </summary>
internal sealed class ExporterImplementation : IExporterImplementation
{
    /// <summary>
    /// How long a task may go untouched (not taken since it was queued, or not answered since it
    /// was taken) before its caller stops waiting.
    /// </summary>
    private const long TaskTimeoutMilliseconds = 10000;

    private readonly object syncRoot = new object();
    private readonly List<QueuedTask> waitingTasks = new List<QueuedTask>();
    private readonly Dictionary<ulong, QueuedTask> takenTasks = new Dictionary<ulong, QueuedTask>();
    private ulong lastTaskId;
    private RecordService recordService;

    /// <summary>
    /// Takes the service whose log the messages go to; the other settings are ExporterBridge's own.
    /// </summary>
    public ExporterImplementation(RecordService service, IReportingService reporting, bool secure, bool restrictDacl, string key)
    {
        recordService = service;
    }

    /// <summary>
    /// Queues the task for the 1C side and waits for its answer. With no answer in time the
    /// reply holds neither an error text nor a payload.
    /// </summary>
    public NamedBytes ExecuteTask(TaskObject task, ConnectionScope scope)
    {
        lock (syncRoot)
        {
            lastTaskId++;
            QueuedTask entry = new QueuedTask(task, lastTaskId, scope);
            waitingTasks.Add(entry);
            while (waitingTasks.Contains(entry) || takenTasks.ContainsKey(entry.GetTaskId()))
            {
                long idle = DateTime.Now.Ticks / 10000 - entry.GetLastTouchedTicks();
                if (idle >= TaskTimeoutMilliseconds)
                {
                    waitingTasks.Remove(entry);
                    takenTasks.Remove(entry.GetTaskId());
                    return new NamedBytes(null, null);
                }
                Monitor.Wait(syncRoot, TimeSpan.FromMilliseconds(TaskTimeoutMilliseconds - idle));
            }
            return new NamedBytes(null, entry.GetPayload());
        }
    }

    /// <summary>
    /// Writes the message to the service's log.
    /// </summary>
    public void LogMessage(string message)
    {
        recordService.LogMessage(message);
    }

    /// <summary>
    /// Hands the oldest waiting task to the 1C side, or null when none waits.
    /// </summary>
    public TaskObject TakeTask(out ulong taskId)
    {
        lock (syncRoot)
        {
            taskId = 0;
            if (waitingTasks.Count == 0)
                return null;
            QueuedTask entry = waitingTasks[0];
            waitingTasks.RemoveAt(0);
            entry.Touch();
            takenTasks[entry.GetTaskId()] = entry;
            taskId = entry.GetTaskId();
            return entry.GetTask();
        }
    }

    /// <summary>
    /// Takes the 1C side's answer to a task and wakes its caller. An answer to a task whose
    /// caller has stopped waiting is dropped.
    /// </summary>
    public void PutResult(ulong taskId, byte[] payload)
    {
        lock (syncRoot)
        {
            QueuedTask entry;
            if (!takenTasks.TryGetValue(taskId, out entry))
                return;
            entry.SetPayload(payload);
            takenTasks.Remove(taskId);
            Monitor.PulseAll(syncRoot);
        }
    }
}
