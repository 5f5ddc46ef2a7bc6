using UnityEngine;

/// <summary>
/// Window singleton bound to its root object and that object's mono. OnOpen shows the window and
/// counts it as opening; OnClose hides it. A window the scene does not hold is never bound: it has
/// nothing to show or hide.
/// </summary>
public class BaseWndSingleton<TWnd, TMono> : BaseWnd where TWnd : BaseWndSingleton<TWnd, TMono>, new() where TMono : Component
{
    private static TWnd _instance;

    public static TWnd Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TWnd();
            }
            return _instance;
        }
    }

    public TMono mono;

    public virtual void OnInit(GameObject _wnd)
    {
        wnd = _wnd;
        mono = _wnd.GetComponent<TMono>();
        isOpen = _wnd.activeSelf;
    }

    public virtual void OnOpen()
    {
        isOpen = true;
        if (wnd != null) wnd.SetActive(true);
        BaseMgrSingleton<MgrNewUI>.Instance.AddOpeningWnd(this);
    }

    public virtual void OnClose()
    {
        isOpen = false;
        if (wnd != null) wnd.SetActive(false);
        BaseMgrSingleton<MgrNewUI>.Instance.DeleteOpeningWnd(this);
    }
}
