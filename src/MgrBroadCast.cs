using System;
using System.Collections.Generic;

/// <summary>
/// The UI event bus: handlers registered per broadcast type, all called on each send.
/// </summary>
public static class MgrBroadCast
{
    private static Dictionary<BroadCastType, List<Action<object[]>>> _handlers = new Dictionary<BroadCastType, List<Action<object[]>>>();

    public static void ReginBroadCast(BroadCastType _type, Action<object[]> _handler)
    {
        List<Action<object[]>> list;
        if (!_handlers.TryGetValue(_type, out list))
        {
            list = new List<Action<object[]>>();
            _handlers[_type] = list;
        }
        list.Add(_handler);
    }

    /// <summary>
    /// Removes every handler of the type.
    /// </summary>
    public static void UnReginBroadCast(BroadCastType _type)
    {
        _handlers.Remove(_type);
    }

    public static void SendBroadCast(BroadCastType _type, params object[] _args)
    {
        List<Action<object[]>> list;
        if (!_handlers.TryGetValue(_type, out list))
        {
            return;
        }
        foreach (Action<object[]> handler in list.ToArray())
        {
            handler(_args);
        }
    }
}
