/*
 * Drives a newbie guide overlay. One panel holds objects Step1..Step12, each with a button that
 * performs the real action in another window and then moves to another step or closes the panel.
 * CheckGuide fills in texts and picks Step1–Step4 from GameDataManager.HandGuideLevel values 0–4;
 * any other value changes nothing. Steps 5–12 are side guides opened by OpenLotteryGuide,
 * OpenEggGuide and OpenTimeShopGuide, which first hide every step through CloseAllGuide.
 * ChangeName sets HandGuideLevel to 4 and ClickBattle2 sets it to 5, which moves later CheckGuide
 * calls forward.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WndNewbiePanel : BaseWndSingleton<WndNewbiePanel, WndNewbieMono>
{
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.Step1Btn, ShowGuideGame);
        CommonFunction.SetButtonClick(mono.Step2Btn, BuyHero);
        CommonFunction.SetButtonClick(mono.Step3Btn, ChangeName);
        CommonFunction.SetButtonClick(mono.Step4Btn, ClickBattle2);
        // Step5 opens the lottery and goes straight to Step8. Step6 leads to Step7, which leads to
        // Step8, and Step8 runs a free draw with a null sender and closes the panel.
        CommonFunction.SetButtonClick(mono.Step5_btn, (go) =>
        {
            BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.OnOpen();
            CommonFunction.SetObjActive(mono.Step5, false);
            CommonFunction.SetObjActive(mono.Step8, true);
        });
        CommonFunction.SetButtonClick(mono.Step6_btn, (go) =>
        {
            BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.PlayOnClick(go);
            CommonFunction.SetObjActive(mono.Step6, false);
            CommonFunction.SetObjActive(mono.Step7, true);
        });
        CommonFunction.SetButtonClick(mono.Step7_btn, (go) =>
        {
            WndNewLottery2Multiple.UpdateLevel();
            BaseWndSingleton<WndNewLottery2Multiple, WndNewLottery2MultipleMono>.Instance.Refresh();
            BaseWndSingleton<WndNewLottery2, WndNewLottery2Mono>.Instance.RefreshLight();
            BaseWndSingleton<WndNewLottery2Multiple, WndNewLottery2MultipleMono>.Instance.OnClose();

            CommonFunction.SetObjActive(mono.Step7, false);
            CommonFunction.SetObjActive(mono.Step8, true);
        });
        CommonFunction.SetButtonClick(mono.Step8_btn, (go) =>
        {
            BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.FreeOnClick(null);
            CommonFunction.SetObjActive(mono.Step8, false);
            OnClose();
        });

        // Step10 calls the capsule window's OnClickFree, a real free draw that records today's
        // free use, so the window must already be open from Step9.
        CommonFunction.SetButtonClick(mono.Step9_btn, (go) =>
        {
            BaseWndSingleton<WndNewCapsuleToys, WndNewCapsuleToysMono>.Instance.OnOpen();
            CommonFunction.SetObjActive(mono.Step9, false);
            CommonFunction.SetObjActive(mono.Step10, true);
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshBtnActive();
        });
        CommonFunction.SetButtonClick(mono.Step10_btn, (go) =>
        {
            BaseWndSingleton<WndNewCapsuleToys, WndNewCapsuleToysMono>.Instance.OnClickFree(null);
            CommonFunction.SetObjActive(mono.Step10, false);
            OnClose();
        });

        // Step11 opens the main menu and shows Step12. Step12 closes the panel and opens the time
        // shop.
        CommonFunction.SetButtonClick(mono.Step11_btn, (go) =>
        {
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnClickMenu();
            CommonFunction.SetObjActive(mono.Step12, true);
            CommonFunction.SetObjActive(mono.Step11, false);
        });
        CommonFunction.SetButtonClick(mono.Step12_btn, (go) =>
        {
            CommonFunction.SetObjActive(mono.Step12, true);
            OnClose();
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnClickTimeShop(null);
        });
    }
    /// <summary>
    /// Fills step texts, the rank name and the buy icon/price, then shows the step for the current
    /// HandGuideLevel. Levels 0, 1 and 3 open the panel. Level 2 opens nothing here.
    /// </summary>
    public void CheckGuide()
    {

        #region
        //翻语言
        mono.Step1StartTxt.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1023);
        mono.Step1Tips.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1048);
        mono.Step2Tips.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1049);
        mono.Step4StartTxt.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1022);
        mono.Step4Records.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1026);
        mono.Step4Tips.text = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1108);

        //当前段位
        RefNewRank rank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);
        if (rank != null)
        {
            CommonFunction.SetText(mono.RankTxt, rank.GetName());
        }

        //绘制前往购买Item的Icon和文字。
        JsonValue PlayerModelRecords = JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords);
        JsonValue value = PlayerModelRecords.Get("1");   //stage 1种龙类型ID
        string buyPrice = value.Get("GDPrice").GetString(); // get key GDPrice require string , no ignore case
        ModelData md = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(1); //1种龙id
        CommonFunction.SetIcon(mono.BuyIcon, md.IconName);
        CommonFunction.SetText(mono.BuyPrice, buyPrice);

        #endregion

        // Level 0 also sends analytics guide_id "1" when Step1 is shown.
        if (GameDataManager.HandGuideLevel == 0)
        {
            OnOpen();
            JsonValue msg = JsonValue.Object();
            msg.Add("lev", CommonFunction.GetCurrPlayerLvl());
            msg.Add("guide_id", "1");
            msg.Add("guide_name", "点击开始战斗引起按钮");
            CommonFunction.SendUserJsonToServer("gt_guide", msg);
            CommonFunction.SetObjActive(mono.Step1, true);
            CommonFunction.SetObjActive(mono.Step2, false);
            CommonFunction.SetObjActive(mono.Step3, false);
            CommonFunction.SetObjActive(mono.Step4, false);
            mono.Anim1.Play("newbie1");
        }
        else if (GameDataManager.HandGuideLevel == 1)
        {
            OnOpen();
            CommonFunction.SetObjActive(mono.Step1, false);
            CommonFunction.SetObjActive(mono.Step2, true);
            CommonFunction.SetObjActive(mono.Step3, false);
            CommonFunction.SetObjActive(mono.Step4, false);
            mono.Anim2.Play("newbie2");
        }
        else if (GameDataManager.HandGuideLevel == 2)
        {
            // Level 2 hands off to the combine guide on the main window instead of this panel.
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.GetComponent<CombineGuideLogic>().Show();
        }
        else if (GameDataManager.HandGuideLevel == 3)
        {
            if (rank != null)
            {
                CommonFunction.SetText(mono.txtRankName, rank.GetName());
                mono.imgRankBg.enabled = false;
                CommonFunction.SetIcon(mono.imgRankIcon, rank.icon);
            }

            CommonFunction.SetText(mono.txtPlayerName, GameDataManager.PlayerNickname);

            // Fill is exp divided by the level's LvlUpExp; for example, 30/120 gives 0.25. The bar
            // is left unchanged when no level data exists.
            JsonValue jsonLevelUpData = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
            int level = jsonLevelUpData.Get("Level").GetInt();
            int exp = jsonLevelUpData.Get("Exp").GetInt();
            CommonFunction.SetText(mono.txtPlayerLevelUpFill, level.ToString());
            LevelUpData levelUpData = BaseRefDataSingleton<RefLevelUpList>.Instance.GetDataByID(level);
            if (levelUpData != null)
            {
                float fill = (float)exp / levelUpData.LvlUpExp;
                mono.imgPlayerLevelUpFill.fillAmount = fill;
            }

            Android2Unity.instance.AppLog_UmengReport("Guide_CombetEnd");
            OnOpen();
            CommonFunction.SetObjActive(mono.Step1, false);
            CommonFunction.SetObjActive(mono.Step2, false);
            CommonFunction.SetObjActive(mono.Step3, true);
            CommonFunction.SetObjActive(mono.Step4, false);
            mono.Anim3.Play("newbie2");
        }
        else if (GameDataManager.HandGuideLevel == 4)
        {
            // Step4 shows only once the player level is 8 or more. Level 7, for example, closes
            // the panel.
            int MaxLevel = 8;
            JsonValue jsonLevelUpData = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
            int level = jsonLevelUpData.Get("Level").GetInt();

            if (level >= MaxLevel)
            {
                OnOpen();
                CommonFunction.SetObjActive(mono.Step1, false);
                CommonFunction.SetObjActive(mono.Step2, false);
                CommonFunction.SetObjActive(mono.Step3, false);
                CommonFunction.SetObjActive(mono.Step4, true);
                mono.Anim4.Play("newbie1");
            }
            else
            {
                OnClose();
            }
        }
    }
    void ShowGuideGame(GameObject go)
    {
        OnClose();
        Android2Unity.instance.AppLog_UmengReport("Guide_CombatGuide");
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.OnOpen();
    }
    /// <summary>
    /// Setting level 5 before the launch means any later CheckGuide matches no branch.
    /// </summary>
    void ClickBattle2(GameObject go)
    {
        //manually set guide level
        GameDataManager.HandGuideLevel = 5;

        JsonValue msg = JsonValue.Object();
        msg.Add("lev", CommonFunction.GetCurrPlayerLvl());
        msg.Add("guide_id", "8");
        msg.Add("guide_name", "点击开始战斗开始新的模式(无尽模式)");
        CommonFunction.SendUserJsonToServer("gt_guide", msg);
        LaunchManager.instance.GameStartButton(RoomType.LavaRankDeadFight);
        OnClose();
    }
    /// <summary>
    /// HandGuideLevel is read after the purchase call. Step2 closes and the combine guide starts
    /// only if the level is 2 at that point.
    /// </summary>
    void BuyHero(GameObject go)
    {
        Android2Unity.instance.AppLog_UmengReport("Guide_HeroPurchase");

        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnClickBuyPetItem(go);
        if (GameDataManager.HandGuideLevel == 2)
        {
            CommonFunction.SetObjActive(mono.Step2, false);
            OnClose();
            BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.GetComponent<CombineGuideLogic>().Show();
        }
    }
    /// <summary>
    /// The name window's callback opens the eight-day window. Level 4 is set right away, before any
    /// name is confirmed.
    /// </summary>
    void ChangeName(GameObject go)
    {
        BaseWndSingleton<WndNewChangeName, WndNewChangeNameMono>.Instance.OnOpen();
        BaseWndSingleton<WndNewChangeName, WndNewChangeNameMono>.Instance.SetCB(() => {
            BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>.Instance.OnOpen();
        });
        OnClose();
        GameDataManager.HandGuideLevel = 4;
    }

    #region TakePartGuide
    /// <summary>
    /// The main buttons are refreshed before Step5 is shown over them.
    /// </summary>
    public void OpenLotteryGuide()
    {
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.RefreshBtnActive();
        OnOpen();
        CloseAllGuide();
        CommonFunction.SetObjActive(mono.Step5, true);
    }
    void CloseAllGuide()
    {
        CommonFunction.SetObjActive(mono.Step1, false);
        CommonFunction.SetObjActive(mono.Step2, false);
        CommonFunction.SetObjActive(mono.Step3, false);
        CommonFunction.SetObjActive(mono.Step4, false);
        CommonFunction.SetObjActive(mono.Step5, false);
        CommonFunction.SetObjActive(mono.Step6, false);
        CommonFunction.SetObjActive(mono.Step7, false);
        CommonFunction.SetObjActive(mono.Step8, false);
        CommonFunction.SetObjActive(mono.Step9, false);
        CommonFunction.SetObjActive(mono.Step10, false);
        CommonFunction.SetObjActive(mono.Step11, false);
        CommonFunction.SetObjActive(mono.Step12, false);
    }

    public void OpenEggGuide()
    {
        // The parent of the main window's egg button is hidden before Step9 is shown. Step9's
        // handler later calls RefreshBtnActive.
        CommonFunction.SetObjActive(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.mono.btnEgg.transform.parent.gameObject, false);

        OnOpen();
        CloseAllGuide();
        CommonFunction.SetObjActive(mono.Step9, true);
    }

    public void OpenTimeShopGuide()
    {
        OnOpen();
        CloseAllGuide();
        CommonFunction.SetObjActive(mono.Step11, true);
    }
    #endregion
}
