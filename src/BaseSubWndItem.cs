using UnityEngine;

/// <summary>
/// An item inside a window (a list row, a tier, a slot) bound to its object and mono.
/// </summary>
public class BaseSubWndItem<TMono> where TMono : Component
{
    public GameObject wnd;
    public TMono mono;

    public virtual void Init(GameObject _wnd)
    {
        wnd = _wnd;
        mono = _wnd.GetComponent<TMono>();
    }

    public virtual void Show()
    {
        wnd.SetActive(true);
    }

    public virtual void Hide()
    {
        wnd.SetActive(false);
    }

    public virtual void Discard()
    {
        Object.Destroy(wnd);
    }
}
