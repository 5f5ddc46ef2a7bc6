using UnityEngine;

/// <summary>
/// On-screen log panel of the debug console (the type of MyConsole.logUI).
/// </summary>
public class LogUI : MonoBehaviour
{
}
