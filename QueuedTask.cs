/*
 * Wraps a TaskObject with its numeric id, the ConnectionScope that owns it, an optional byte
 * payload and a last-touched time. The constructor stamps the time, and Touch can refresh it
 * later.
 */
using System.Threading;
using TortaRo.ExporterLib;

internal sealed class QueuedTask
{
    private TaskObject _task;
    private ulong _taskId;

    /// <summary>
    /// 基底モデルを保持
    /// </summary>
    private ConnectionScope _owner;

    /// <summary>
    /// Holds milliseconds since DateTime's epoch, despite the Ticks name.
    /// </summary>
    private long _lastTouchedTicks;

    /// <summary>
    /// Null until SetPayload is called.
    /// </summary>
    private byte[] _payload;

    public QueuedTask(TaskObject task, ulong taskId, ConnectionScope owner)
    {
        _task = task;
        _taskId = taskId;
        _owner = owner;
        Touch();
    }

    public void Touch()
    {
        System.DateTime now = System.DateTime.Now;
        // DateTime ticks are 100 ns each, so dividing by 10000 gives milliseconds; for example,
        // 25000 ticks become 2 ms.
        long milliseconds = now.Ticks / 10000;
        // The 64-bit store is done with Interlocked.Exchange so that it is written as a single
        // atomic operation.
        Interlocked.Exchange(ref _lastTouchedTicks, milliseconds);
    }

    public TaskObject GetTask()
    {
        return _task;
    }

    public ulong GetTaskId()
    {
        return _taskId;
    }

    public ConnectionScope GetOwner()
    {
        return _owner;
    }

    public long GetLastTouchedTicks()
    {
        return _lastTouchedTicks;
    }

    public byte[] GetPayload()
    {
        return _payload;
    }

    public void SetPayload(byte[] payload)
    {
        _payload = payload;
    }
}
