/*
 * Gives each distinct non-null item a sequential id starting at 1 and queues it once for later
 * processing. Equal items get their first id back, and null maps to 0.
 */
using System;
using System.Collections.Generic;

internal sealed class ObjectRegistry<T> where T : class
{
    private Int32 _lastId;
    private Dictionary<T, Int32> _ids = new Dictionary<T, Int32>();
    private Queue<T> _pending = new Queue<T>();

    public ObjectRegistry()
    {

    }

    public Int32 GetOrAssignId(T item)
    {
        if (item == null)
            return 0;

        Int32 id;

        if (_ids.TryGetValue(item, out id))
            return id;

        _lastId += 1;
        _ids.Add(item, _lastId);
        _pending.Enqueue(item);
        return _lastId;
    }

    public Boolean HasNoPending()
    {
        return _pending.Count == 0;
    }

    public T DequeuePending()
    {
        // Queue.Dequeue throws InvalidOperationException on an empty queue, so check HasNoPending
        // first.
        return _pending.Dequeue();
    }
}
