using System;
using System.Collections.Generic;

/// <summary>
/// INotify that keeps its handlers in a list per event id, in the order they were added. A broadcast
/// calls, in that order, each handler of the id that takes exactly the broadcast's arguments (a
/// handler added as Action&lt;string&gt; is not called by a broadcast without arguments). Handlers
/// added or removed while a broadcast runs take effect from the next broadcast.
/// </summary>
public class Notify : INotify
{
    private Dictionary<ushort, List<Delegate>> _handlers = new Dictionary<ushort, List<Delegate>>();

    public void add(ushort id, Action handler)
    {
        AddHandler(id, handler);
    }

    public void add<T>(ushort id, Action<T> handler)
    {
        AddHandler(id, handler);
    }

    public void add<T1, T2>(ushort id, Action<T1, T2> handler)
    {
        AddHandler(id, handler);
    }

    public void Add(ushort id, Action handler)
    {
        AddHandler(id, handler);
    }

    public void Add<T>(ushort id, Action<T> handler)
    {
        AddHandler(id, handler);
    }

    public void broadcast(ushort id)
    {
        foreach (Delegate handler in GetHandlers(id))
        {
            Action action = handler as Action;
            if (action != null)
            {
                action();
            }
        }
    }

    public void broadcast<T>(ushort id, T arg)
    {
        foreach (Delegate handler in GetHandlers(id))
        {
            Action<T> action = handler as Action<T>;
            if (action != null)
            {
                action(arg);
            }
        }
    }

    public void broadcast<T1, T2>(ushort id, T1 arg1, T2 arg2)
    {
        foreach (Delegate handler in GetHandlers(id))
        {
            Action<T1, T2> action = handler as Action<T1, T2>;
            if (action != null)
            {
                action(arg1, arg2);
            }
        }
    }

    public void CleanUp()
    {
        _handlers.Clear();
    }

    private void AddHandler(ushort id, Delegate handler)
    {
        List<Delegate> list;
        if (!_handlers.TryGetValue(id, out list))
        {
            list = new List<Delegate>();
            _handlers[id] = list;
        }
        list.Add(handler);
    }

    /// <summary>
    /// A copy of the id's handlers, so a handler may add or clean up while the broadcast runs.
    /// </summary>
    private Delegate[] GetHandlers(ushort id)
    {
        List<Delegate> list;
        if (!_handlers.TryGetValue(id, out list))
        {
            return new Delegate[0];
        }
        return list.ToArray();
    }
}
