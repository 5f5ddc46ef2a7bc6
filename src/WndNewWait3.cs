/*
 * A second window singleton on the same WndNewWaitMono2 type, adding nothing beyond the base init,
 * open and close.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewWait3 : BaseWndSingleton<WndNewWait3, WndNewWaitMono2>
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
