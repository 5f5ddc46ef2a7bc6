/*
 * Runs the guided first battle. OnOpen disables the main UI listener, sets the room type to
 * LavaGuide, creates that room and starts its data coroutine on the mono. While HandGuideLevel is
 * 0, an exit button appears after a delay and a countdown hides the close button. Close marks the
 * guide done, ends the guide game, spends 5 energy and starts a LavaRank game. ErrorClose does the
 * same teardown without spending energy or starting a game, and asks WndNewbiePanel to check the
 * guide again.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WndNewGuidePanel : BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetButtonClick(mono.CloseBtn, Close);
        CommonFunction.SetButtonClick(mono.ExitBtn, Close);
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // Nothing in this class turns the main UI listener back on.
        MgrNewMain.instance.wndMono.UIListener.enabled = false;
        mono.CloseBtnTxt.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewStartCombat);
        mono.GuideTxtObj.SetActive(true);
        mono.TitleTxt.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage((int)LanguageEnum.NewSingleBattle);
        // The room type is stored first because CreateRoomWithMyOptions reads it from
        // GameDataManager.
        GameDataManager.RoomType = RoomType.LavaGuide;
        LaunchManager.instance.CreateRoomWithMyOptions(GameDataManager.RoomType);
        mono.StartCoroutine(LaunchManager.instance.PrepareRoomDataForLavaRank(0));
        // Only a player who has not finished the guide gets the exit button, after a 5 * 1000
        // timer delay.
        if (GameDataManager.HandGuideLevel == 0)
        {
            TimerSystem.Inst.AddTimer(5 * 1000, delegate ()
            {
                BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.ExitBtn.SetActive(true);
            });
        }
    }

    public void SetGuideTxtStep(int step)
    {
        CommonFunction.SetText(mono.TipsTxt, CommonFunction.GetMovieGuideString(step));
    }

    /// <summary>
    /// First-time players see the countdown number with the close button hidden; returning players
    /// go straight to the buttons through ShowBtn.
    /// </summary>
    public void ShowCountDownTxt(int txt)
    {
        if (GameDataManager.HandGuideLevel == 0)
        {
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.TxtCountDownTime.text = txt.ToString();
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CountDownObj.SetActive(true);
            BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CloseBtn.SetActive(false);
        }
        else
        {
            ShowBtn();
        }
    }

    public void ShowBtn()
    {
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.ExitBtn.SetActive(false);
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CountDownObj.SetActive(false);
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.mono.CloseBtn.SetActive(true);
        mono.TipsObj.SetActive(false);
    }

    public override void OnClose()
    {
        base.OnClose();
    }

    /// <summary>
    /// Both buttons run this handler. HandGuideLevel is set to 1 first, so the delayed exit button
    /// and the countdown are skipped from then on.
    /// </summary>
    void Close(GameObject go)
    {
        GameDataManager.HandGuideLevel = 1;
        mono.CountDownObj.SetActive(false);
        mono.ExitBtn.SetActive(false);
        mono.CloseBtn.SetActive(false);
        mono.GuideTxtObj.SetActive(false);
        GameModeManager.Instance.GameMode.Notify.broadcast((ushort)GameNotifyEvent.ExitGame);
        BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.OnClose();
        Android2Unity.instance.AppLog_UmengReport("Guide_CombatStart");
        // Five energy is spent here, and only on this path, before the ranked game starts.
        EnergySystem.Ins.Cast(5);
        LaunchManager.instance.GameStartButton(RoomType.LavaRank);
        OnClose();
    }

    /// <summary>
    /// Teardown after a failure: the guide level, energy and ranked start are left untouched, and
    /// CheckGuide runs only after this window has closed.
    /// </summary>
    public void ErrorClose()
    {
        mono.ExitBtn.SetActive(false);
        mono.CountDownObj.SetActive(false);
        mono.CloseBtn.SetActive(false);
        mono.GuideTxtObj.SetActive(false);
        GameModeManager.Instance.GameMode.Notify.broadcast((ushort)GameNotifyEvent.ExitGame);
        BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.OnClose();
        OnClose();
        BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.CheckGuide();
    }
}
