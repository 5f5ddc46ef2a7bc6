using UnityEngine;

/// <summary>
/// The game's logger: messages go to the engine log, tagged with their colour.
/// </summary>
public static class DebugGame
{
    public static void Log(string _msg, DebugColor _color = DebugColor.Null)
    {
        Debug.Log(_color == DebugColor.Null ? _msg : "[" + _color + "] " + _msg);
    }

    public static void LogWarning(string _msg, DebugColor _color = DebugColor.Null)
    {
        Debug.LogWarning(_color == DebugColor.Null ? _msg : "[" + _color + "] " + _msg);
    }

    public static void LogError(string _msg)
    {
        Debug.LogError(_msg);
    }

    public static void DrawLine(Vector3 _start, Vector3 _end, Color _color, float _duration)
    {
        Debug.DrawLine(_start, _end, _color, _duration);
    }
}
