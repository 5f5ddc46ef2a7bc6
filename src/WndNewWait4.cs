/*
 * A window singleton for WndNewWaitMono4 that sets the wait label to language entry 1079 on each
 * open; init and close defer to the base.
 */
using UnityEngine;
using UnityEngine.UI;
public class WndNewWait4 : BaseWndSingleton<WndNewWait4, WndNewWaitMono4>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        CommonFunction.SetText(mono.txtWait_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1079));
    }

    public override void OnClose()
    {
        base.OnClose();
    }
}
