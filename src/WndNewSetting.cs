/*
 * Settings window that keeps two sound toggles and three mutually exclusive language toggles in
 * step with string settings stored in GameDataManager. OnInit wires the close buttons and toggle
 * listeners once. Each listener writes the new setting and then calls OnData, which rebuilds every
 * toggle and label from the stored values. Language changes also go through OnRefreshLanguage,
 * which broadcasts refresh events so other windows redraw their text. OnOpen re-reads the
 * settings, so the toggles show the current values each time the window appears.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewSetting : BaseWndSingleton<WndNewSetting, WndNewSettingMono>
{
    /// <summary>
    /// Becomes true only at the end of OnInit, once every listener is attached.
    /// </summary>
    public bool InitDown = false;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        // Both the close button and the background route through OnClose, so the click sound plays
        // either way.
        CommonFunction.SetButtonClick(mono.objClose, (go) =>
        {
            this.OnClose();
        });
        CommonFunction.SetButtonClick(mono.objCloseBg, (go) =>
        {
            this.OnClose();
        });
        // Stores "1" or "0". OnData compares against "1", so any other stored value reads as off.
        // The click sound is requested only when switching on. After ResetIsOn, the main BGM is
        // paused or restarted to match the new state.
        mono.objToggleMusic.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
                GameDataManager.SystemMusic = "1";
            }
            else
            {
                GameDataManager.SystemMusic = "0";
            }
            MgrMusic.Instance.ResetIsOn();
            if (!isOn)
            {
                MgrMusic.Instance.BGMPause();
            }
            else
            {
                MgrMusic.Instance.BGMPlay((long)BgmBase.Main, 1);
            }
            this.OnData();
        });

        // Uses the same storage scheme as the music toggle, but only ResetIsOn is called and the
        // BGM is neither paused nor restarted.
        mono.objToggleMusicBg.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
                GameDataManager.SystemMusicBg = "1";
            }
            else
            {
                GameDataManager.SystemMusicBg = "0";
            }
            MgrMusic.Instance.ResetIsOn();
            this.OnData();
        });

        // Turning one language on forces the other two off. Unity invokes their listeners with
        // false, and those skip straight to OnRefreshLanguage. Selecting the language already
        // stored returns early, which skips the sound and the refresh.
        mono.objToggleChinese.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                mono.objToggleChinese.isOn = true;
                mono.objToggleEnglish.isOn = false;
                mono.objToggleChinese2.isOn = false;
                if (GameDataManager.SystemLanguage == "Chinese")
                    return;
                MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
                GameDataManager.SystemLanguage = "Chinese";
            }
            OnRefreshLanguage();
        });

        mono.objToggleEnglish.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                mono.objToggleEnglish.isOn = true;
                mono.objToggleChinese.isOn = false;
                mono.objToggleChinese2.isOn = false;
                if (GameDataManager.SystemLanguage == "English")
                    return;
                MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
                GameDataManager.SystemLanguage = "English";
            }
            OnRefreshLanguage();
        });

        mono.objToggleChinese2.onValueChanged.AddListener((isOn) =>
        {
            if (isOn)
            {
                mono.objToggleChinese2.isOn = true;
                mono.objToggleChinese.isOn = false;
                mono.objToggleEnglish.isOn = false;
                if (GameDataManager.SystemLanguage == "Chinese2")
                    return;
                MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
                GameDataManager.SystemLanguage = "Chinese2";
            }
            OnRefreshLanguage();
        });
        InitDown = true;
    }
    /// <summary>
    /// OnData redraws this window's own labels first. The broadcasts then ask other windows to
    /// redraw their language-dependent data, and each object in needUpdateLanguageObj_List is
    /// passed to SetObjRe_Active.
    /// </summary>
    private void OnRefreshLanguage()
    {
        OnData();
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshPlayerRankData);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRights);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonLanguage);
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonHero);
        for (int i = 0; i < mono.needUpdateLanguageObj_List.Count; i++)
        {
            CommonFunction.SetObjRe_Active(mono.needUpdateLanguageObj_List[i]);
        }
    }
    public override void OnOpen()
    {
        base.OnOpen();
        this.OnData();
    }

    public override void OnClose()
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
        base.OnClose();
    }
    /// <summary>
    /// Setting isOn to a value it already holds fires no listener. Because of that, calling this
    /// from inside the sound toggle listeners does not re-enter them.
    /// </summary>
    private void OnData()
    {
        mono.objToggleMusic.isOn = GameDataManager.SystemMusic == "1" ? true : false;
        mono.objToggleMusicBg.isOn = GameDataManager.SystemMusicBg == "1" ? true : false;
        mono.objToggleChinese.isOn = GameDataManager.SystemLanguage == "Chinese" ? true : false;
        mono.objToggleEnglish.isOn = GameDataManager.SystemLanguage == "English" ? true : false;
        mono.objToggleChinese2.isOn = GameDataManager.SystemLanguage == "Chinese2" ? true : false;
        CommonFunction.SetText(mono.txtMusic_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100301));
        CommonFunction.SetText(mono.txtMusicBg_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100302));
        //暂时用不到
        CommonFunction.SetText(mono.txtBuy_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100303));
        // The purchase entry stays hidden here, whatever its label holds.
        CommonFunction.SetObjActive(mono.objBuy, false);
    }


}
