/*
 * Tappable air-drop marker: a click ends GiftThrower's fly show and opens the WndNewFlyGift offer
 * without closing this window.
 */
using UnityEngine;

public class WndNewFlyGiftShow : BaseWndSingleton<WndNewFlyGiftShow, WndNewFlyGiftShowMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.clickObj, delegate (GameObject obj)
        {
            GiftThrower.instance.FlyShowClose();
            BaseWndSingleton<WndNewFlyGift, WndNewFlyGiftMono>.Instance.OnOpen();
        });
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
