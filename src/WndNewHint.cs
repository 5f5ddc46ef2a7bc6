/*
 * Short message popup that closes itself one timer interval (1000) after it opens. Both Show
 * overloads set the text and then call OnOpen. Any pending timer is removed first, so a new
 * message restarts the delay.
 */
using System.Collections.Generic;
using UnityEngine;

public class WndNewHint : BaseWndSingleton<WndNewHint, WneNewHintMono>
{
    bool _isWindow = false;
    TimerSystem.Timer _thisTimer;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Opening again while shown removes the old timer, so an earlier timer cannot close a
        // newer message early.
        if (_thisTimer != null)
        {
            TimerSystem.Inst.Remove(_thisTimer);
        }
        _thisTimer = TimerSystem.Inst.AddTimer(1000, delegate ()
        {
            OnClose();
        });
    }

    public override void OnClose()
    {
        base.OnClose();
        if (_thisTimer != null)
        {
            TimerSystem.Inst.Remove(_thisTimer);
        }
    }

    public void Show(int languageId)
    {
        CommonFunction.SetText(mono.txtMessage, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(languageId));
        OnOpen();
    }

    public void Show(string _msg)
    {
        CommonFunction.SetText(mono.txtMessage, _msg);
        OnOpen();
    }
}
