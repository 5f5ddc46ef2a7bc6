/*
 * Confirm dialog showing a hero's icon, name and level, with one callback for OK and another for
 * close or cancel. Each button closes the window before calling its callback.
 */
using UnityEngine;

public class WndNewLastHero : BaseWndSingleton<WndNewLastHero, WndNewLastHeroMono>
{
    System.Action _currAc;
    System.Action _currAc2;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.objClose, delegate (GameObject obj)
        {
            OnClose();
            if (_currAc2 != null)
            {
                _currAc2();
            }
        });
        CommonFunction.SetButtonClick(mono.btnCancel, delegate (GameObject obj)
        {
            OnClose();
            if (_currAc2 != null)
            {
                _currAc2();
            }
        });
        CommonFunction.SetButtonClick(mono.btnOK, delegate (GameObject obj)
        {
            OnClose();
            if (_currAc != null)
            {
                _currAc();
            }
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // OnOpen clears both callbacks, so OnData must call OnOpen before it assigns them.
        _currAc = null;
        _currAc2 = null;
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// _lvl is both the model id looked up in RefModelList and the level shown after "Lv.".
    /// </summary>
    public void OnData(int _lvl, System.Action ac, System.Action ac2)
    {
        OnOpen();
        _currAc = ac;
        _currAc2 = ac2;
        var _dataSelect = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_lvl);
        // If no model matches _lvl, the dialog still opens, but the icon and texts keep whatever
        // was shown before.
        if (_dataSelect != null)
        {
            CommonFunction.SetIcon(mono.imgHeroIcon, _dataSelect.IconName);
            CommonFunction.SetText(mono.txtHeroName, _dataSelect.GetName());
            CommonFunction.SetText(mono.txtHeroLvl, "Lv." + _lvl);
        }
    }
}
