using UnityEngine;

/// <summary>
/// A window: its root object in the scene and whether it is open. Windows create and destroy scene
/// objects as scripts do.
/// </summary>
public class BaseWnd
{
    public GameObject wnd;
    public bool isOpen;

    protected static T Instantiate<T>(T original) where T : Object
    {
        return Object.Instantiate(original);
    }

    protected static void Destroy(Object obj)
    {
        Object.Destroy(obj);
    }
}
