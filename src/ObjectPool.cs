using System;
using System.Collections.Generic;

/// <summary>
/// Pool of plain objects: reuses pushed items, creating new ones when empty.
/// </summary>
public class ObjectPool<T>
{
    private readonly Stack<T> _items = new Stack<T>();
    private readonly Func<T> _factory;
    private readonly Action<T> _reset;

    /// <summary>
    /// Creates a pool with the item factory and the reset run on every pushed item.
    /// </summary>
    public ObjectPool(Func<T> factory, Action<T> reset)
    {
        _factory = factory;
        _reset = reset;
    }

    /// <summary>
    /// A pooled item, or a new one when the pool is empty.
    /// </summary>
    public T Get()
    {
        return _items.Count > 0 ? _items.Pop() : _factory();
    }

    /// <summary>
    /// Resets the item and keeps it for reuse.
    /// </summary>
    public void Push(T item)
    {
        _reset(item);
        _items.Push(item);
    }
}
