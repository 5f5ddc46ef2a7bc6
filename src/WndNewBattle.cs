/*
 * Lets the player pick a battle mode. Each mode button stores 1 or 2 in
 * WndNewMain.Instance._selectBattleMode and closes. Back closes without changing the mode, and the
 * question button opens the guide panel over this window. Every close runs
 * WndNewMain.Instance.SetBattleMode, so the main window applies whatever mode is stored. OnOpen
 * fills both mode cards with language texts and tips.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewBattle : BaseWndSingleton<WndNewBattle, WndNewBattleMono>
{
    #region Init

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.objBtn_Back, (GameObject obj) =>
        {
            MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
            OnClose();
        });

        CommonFunction.SetButtonClick(mono.objBtn_Question, (GameObject obj) =>
        {
            MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
            WndNewGuidePanel.Instance.OnOpen();
        });

        CommonFunction.SetButtonClick(mono.objBtn_1, (GameObject obj) =>
        {
            MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
            // The mode is stored before OnClose, so the SetBattleMode call inside it already sees
            // the new value.
            WndNewMain.Instance._selectBattleMode = 1;
            OnClose();
        });

        CommonFunction.SetButtonClick(mono.objBtn_2, (GameObject obj) =>
        {
            MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
            WndNewMain.Instance._selectBattleMode = 2;
            OnClose();
        });
    }
    #endregion

    #region 用户逻辑
    #region 生命周期
    public override void OnOpen()
    {
        base.OnOpen();

        OnData();
    }
    public override void OnClose()
    {
        base.OnClose();

        // Also runs after back, which applies the stored mode again unchanged.
        WndNewMain.Instance.SetBattleMode();
    }
    #endregion

    #region 自定义API
    private void OnData()
    {
        CommonFunction.SetText(mono.txtBtn_Name_1_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101201));
        // Both cards share entry 101202 for their button label; only the names and tips differ.
        CommonFunction.SetText(mono.txtBtn_1_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101202));
        CommonFunction.SetText(mono.txtBtn_Desc_1_Language, CommonFunction.GetBattleTips_1());

        CommonFunction.SetText(mono.txtBtn_Name_2_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101204));
        CommonFunction.SetText(mono.txtBtn_2_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(101202));
        // The second card uses GetBattleTips_3, not a second tip.
        CommonFunction.SetText(mono.txtBtn_Desc_2_Language, CommonFunction.GetBattleTips_3());
    }
    #endregion
    #endregion
}
