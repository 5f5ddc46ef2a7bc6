using System;

/// <summary>
/// Event bus keyed by a ushort event id: handlers are added per id and a broadcast calls those of
/// its id whose argument types match. Battle modes use lowercase add, the lava guide mode Add; both
/// register the same way.
/// </summary>
public interface INotify
{
    void add(ushort id, Action handler);

    void add<T>(ushort id, Action<T> handler);

    void add<T1, T2>(ushort id, Action<T1, T2> handler);

    void Add(ushort id, Action handler);

    void Add<T>(ushort id, Action<T> handler);

    void broadcast(ushort id);

    void broadcast<T>(ushort id, T arg);

    void broadcast<T1, T2>(ushort id, T1 arg1, T2 arg2);

    /// <summary>
    /// Drops every handler of every id.
    /// </summary>
    void CleanUp();
}
