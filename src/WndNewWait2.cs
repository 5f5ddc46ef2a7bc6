/*
 * A window singleton bound to WndNewWaitMono2 whose init, open and close only defer to the base
 * window.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewWait2 : BaseWndSingleton<WndNewWait2, WndNewWaitMono2>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}
