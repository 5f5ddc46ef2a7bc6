using UnityEngine;

/// <summary>
/// Base of every window mono: the component on a window's root object that holds its inspector
/// references. Windows reach it as BaseWndSingleton.mono and run their coroutines on it.
/// </summary>
public class BaseMono : MonoBehaviour
{
}
