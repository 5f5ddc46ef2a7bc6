/*
 * Runs a short guided warlock round. GameStart hides every drop area's effects, resets the game
 * clock and starts GuideStart. After two seconds GuideStart switches the mode to Start and shows
 * step 1 of the guide. Each second, GameCountDownEverySec advances the clock against the 17-second
 * ModeTime set in InitShow and shows the time left until TimeOver shows the button and the final
 * text. GameOver leaves the room and destroys the guide plane.
 */
using Photon.Pun;
using System.Collections;
using UnityEngine;

public class GameMode_WarlockGuide : GameMode_WarlockBattle
{
    /// <summary>
    /// Registers its own handlers instead of calling the base, and caches the WarLockScene that
    /// GameStart walks through.
    /// </summary>
    protected override void AddNotify()
    {
        _notify.Add(LavaModeEventCommand.CountDownOver, CountDownOver);
        _notify.Add<string>((ushort)MessageType.OnPlayerDeath, PlayerDie);
        _warlockScene = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>();
        _notify.Add((ushort)GameNotifyEvent.ExitGame, GameOver);
    }
    protected override void GameStart(object[] data)
    {
        LaunchManager.instance.GameTime = 0;
        for (int i = 0; i < _warlockScene.DropAreaList.Count; i++)
        {
            LavaGround ground = _warlockScene.DropAreaList[i];
            ground.FxGround.SetActive(false);
            ground.RedGround.SetActive(false);
        }
        _planStrs = planList;
        // Only the master client resets the plan index.
        if (PhotonNetwork.IsMasterClient)
        {
            _planIndex = 0;
        }
        MyGameManager.Instance.ReadyTxt.gameObject.SetActive(false);
        MyGameManager.Instance.countDownText.gameObject.SetActive(false);
        GameModeManager.Instance.StartCoroutine(GuideStart());
        LaunchManager.instance.GameTime = 0;
    }
    public override void GameCountDownEverySec(int nowTime)
    {
        LaunchManager.instance.GameTime++;
        // With ModeTime 17, GameTime 1 shows 16 and GameTime 17 shows 0. From GameTime 18 on,
        // TimeOver runs on every tick.
        if (LaunchManager.instance.GameTime > ModeTime)
        {
            TimeOver();
        }
        else
        {
            //倒计时技能弹窗
            WndNewGuidePanel.Instance.ShowCountDownTxt((int)(ModeTime - LaunchManager.instance.GameTime));
        }
    }
    IEnumerator GuideStart()
    {
        yield return new WaitForSeconds(2);
        _modeState = ModeState.Start;
        NotifyModeState();
        MyGameManager.Instance.countDownText.gameObject.SetActive(false);
        //设置指导界面
        WndNewHandGuide.Instance.mono.gameObject.SetActive(true);
        (GameModeManager.Instance.Extension as MyGameMgr_Extensions_LavaGuide).SetStep(1);
        WndNewGuidePanel.Instance.SetGuideTxtStep(1);
    }
    private void TimeOver()
    {
        WndNewGuidePanel.Instance.ShowBtn();
        //显示最终倒计时
        MyGameManager.Instance.countDownText.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(200301);
        MyGameManager.Instance.countDownText.gameObject.SetActive(true);
    }

    /// <summary>
    /// Left empty so the base countdown-end handling does not run in the guide.
    /// </summary>
    protected override void CountDownOver()
    {
        //不管
    }

    protected override void InitShow()
    {
        ModeTime = 17;
        _warlockScene = MyGameMgr_Extensions_Normal.instance.GetComponent<WarLockScene>();
    }

    protected override void PlayerDie(string playerId)
    {

    }

    public override int GetAiWpon()
    {
        return BaseRefDataSingleton<RefWeaponList>.Instance.refList[0].Id;
    }

    public override void GameOver()
    {
        PhotonNetwork.LeaveRoom(true);
        TimerSystem.Inst.RemoveAllModeList();
        Object.Destroy(LaunchManager.instance.GuidePlane);

    }
}
