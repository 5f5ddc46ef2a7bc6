/*
 * Hand-guide window with no behaviour beyond its base class; WndNewGuidePanel closes it.
 */
using UnityEngine;
public class WndNewHandGuide : BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>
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
