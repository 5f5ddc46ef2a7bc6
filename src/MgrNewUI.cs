/*
 * Keeps the registry of UI windows. Init binds each window singleton to its GameObject taken from
 * the WndNewMono, then seeds wndList with the main window. wndList works as a stack in which only
 * the top entry stays active: AddBaseWnd hides everything below a new window, and DeleteBaseWnd
 * re-shows the new top. A separate duplicate-free list tracks windows that are opening, and
 * OpeningWndCount reports its size. InitDown is true only after Init has run to the end;
 * MgrNewMain's OnDestroy clears it.
 */
using System.Collections.Generic;
using UnityEngine;

public class MgrNewUI : BaseMgrSingleton<MgrNewUI>
{

    /// <summary>
    /// Window stack whose first entry after Init is always the main window; the last entry is the
    /// one left active.
    /// </summary>
    public List<BaseWnd> wndList;
    public bool InitDown = false;

    public int wndListOpenCount;
    /// <summary>
    /// Windows currently marked as opening; the Add and Delete methods keep each window here at
    /// most once.
    /// </summary>
    List<BaseWnd> needTickOpeningWndList = new List<BaseWnd>();
    public int OpeningWndCount
    {
        get
        {
            return needTickOpeningWndList.Count;
        }
    }

    /// <summary>
    /// A null argument returns without touching existing state. Otherwise MgrNewMain.instance must
    /// already exist, because its wndMono is read. The stack and opening list are rebuilt empty, so
    /// windows opened before a re-initialisation are forgotten.
    /// </summary>
    public void Init(WndNewMono _wndMono)
    {

        if (_wndMono == null)
        {
            return;
        }

        if (MgrNewMain.instance.wndMono == null)
        {
            MgrNewMain.instance.wndMono = _wndMono;
        }
        // Stays false while the windows initialise, so if any OnInit throws the manager is still
        // reported as not ready.
        InitDown = false;
        wndList = new List<BaseWnd>();
        needTickOpeningWndList.Clear();
        
        BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OnInit(_wndMono.wndNewMainMono.gameObject);
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnInit(_wndMono.wndNewCommonMono.gameObject);
        BaseWndSingleton<WndNewShop, WndNewShopMono>.Instance.OnInit(_wndMono.wndNewShopMono.gameObject);
        BaseWndSingleton<WndNewPurchase, WndNewPurchaseMono>.Instance.OnInit(_wndMono.wndNewPurchaseMono.gameObject);
        BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.OnInit(_wndMono.wndNewSettingMono.gameObject);
        BaseWndSingleton<WndNewRank, WndNewRankMono>.Instance.OnInit(_wndMono.wndNewRankMono.gameObject);
        BaseWndSingleton<WndNewEightDay, WndNewEightDayMono>.Instance.OnInit(_wndMono.wndNewEightDayMono.gameObject);
        BaseWndSingleton<WndNewResult, WndNewResultMono>.Instance.OnInit(_wndMono.wndNewResultMono.gameObject);
        BaseWndSingleton<WndNewResult2, WndNewResultMono>.Instance.OnInit(_wndMono.wndNewResultMono2.gameObject);
        BaseWndSingleton<WndNewChance, WndNewChanceMono>.Instance.OnInit(_wndMono.wndNewChanceMono.gameObject);
        BaseWndSingleton<WndNewChallenge, WndNewChallengeMono>.Instance.OnInit(_wndMono.wndNewChallengeMono.gameObject);
        BaseWndSingleton<WndNewQuest, WndNewQuestMono>.Instance.OnInit(_wndMono.wndNewQuestMono.gameObject);
        BaseWndSingleton<WndNewRankReward, WndNewRankRewardMono>.Instance.OnInit(_wndMono.wndNewRankRewardMono.gameObject);
        BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance.OnInit(_wndMono.wndNewOfflineMono.gameObject);
        BaseWndSingleton<WndNewTimeShop, WndNewTimeShopMono>.Instance.OnInit(_wndMono.wndNewTimeShopMono.gameObject);
        BaseWndSingleton<WndNewLastHero, WndNewLastHeroMono>.Instance.OnInit(_wndMono.wndNewLastHeroMono.gameObject);
        BaseWndSingleton<WndNewConfirmation, WndNewConfirmationMono>.Instance.OnInit(_wndMono.wndNewConfirmationMono.gameObject);
        BaseWndSingleton<WndNewConfirmation2, WndNewConfirmationMono>.Instance.OnInit(_wndMono.wndNewConfirmationMono2.gameObject);
        BaseWndSingleton<WndNewConfirmation3, WndNewConfirmation3Mono>.Instance.OnInit(_wndMono.wndNewConfirmationMono3.gameObject);
        BaseWndSingleton<WndNewChangeName, WndNewChangeNameMono>.Instance.OnInit(_wndMono.wndNewChangeNameMono.gameObject);
        BaseWndSingleton<WndNewTicket, WndNewTicketMono>.Instance.OnInit(_wndMono.wndNewTicketMono.gameObject);
        BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono>.Instance.OnInit(_wndMono.wndNewUpgradeMono.gameObject);
        BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.OnInit(_wndMono.wndNewHintMono.gameObject);
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.OnInit(_wndMono.wndNewWaitMono.gameObject);
        BaseWndSingleton<WndNewWait2, WndNewWaitMono2>.Instance.OnInit(_wndMono.wndNewWaitMono2.gameObject);
        BaseWndSingleton<WndNewWait3, WndNewWaitMono2>.Instance.OnInit(_wndMono.wndNewWaitMono3.gameObject);
        BaseWndSingleton<WndNewWait4, WndNewWaitMono4>.Instance.OnInit(_wndMono.wndNewWaitMono4.gameObject);
        BaseWndSingleton<WndNewSelect, WndNewSelectMono>.Instance.OnInit(_wndMono.wndNewSelectMono.gameObject);
        BaseWndSingleton<WndNewLevelUp, WndNewLevelUpMono>.Instance.OnInit(_wndMono.wndNewLevelUpMono.gameObject);
        BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.OnInit(_wndMono.wndNewUnLockMono.gameObject);
        BaseWndSingleton<WndNewGuidePanel, WndNewGuidePanelMono>.Instance.OnInit(_wndMono.WndNewGuidePanelMono.gameObject);
        BaseWndSingleton<WndNewHandGuide, WndNewHandGuideMono>.Instance.OnInit(_wndMono.WndNewHandGuideMono.gameObject);
        BaseWndSingleton<WndNewFlyGift, WndNewFlyGiftMono>.Instance.OnInit(_wndMono.wndNewFlyGiftMono.gameObject);
        BaseWndSingleton<WndNewFlyGiftShow, WndNewFlyGiftShowMono>.Instance.OnInit(_wndMono.wndNewFlyGiftShowMono.gameObject);
        BaseWndSingleton<WndNewVideoGift, WndNewVideoGiftMono>.Instance.OnInit(_wndMono.wndNewVideoGiftMono.gameObject);
        BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.OnInit(_wndMono.wndNewSpeedUpMono.gameObject);
        BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.OnInit(_wndMono.wndNewbieMono.gameObject);
        BaseWndSingleton<WndNewRewardShow, WndNewRewardShowMono>.Instance.OnInit(_wndMono.wndNewRewardShowMono.gameObject);
        BaseWndSingleton<WndNewWingsSelect, WndNewWingsSelectMono>.Instance.OnInit(_wndMono.wndNewWingsSelectMono.gameObject);
        BaseWndSingleton<WndNewEnergy, WndNewEnergyMono>.Instance.OnInit(_wndMono.wndNewEnergyMono.gameObject);
        BaseWndSingleton<WndNewCapsuleToys, WndNewCapsuleToysMono>.Instance.OnInit(_wndMono.wndNewCapsuleToysMono.gameObject);
        BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.OnInit(_wndMono.wndNewStartBuffMono.gameObject);
        BaseWndSingleton<WndNewCountrySelect, WndNewCountrySelectMono>.Instance.OnInit(_wndMono.wndNewCountrySelectMono.gameObject);

        BaseWndSingleton<WndNewFlyDiamondBox, WndNewFlyDiamondBoxMono>.Instance.OnInit(_wndMono.wndNewFlyDiamondBoxMono.gameObject);
        BaseWndSingleton<WndNewFlyDiamondConfirm, WndNewFlyDiamondConfirmMono>.Instance.OnInit(_wndMono.wndNewFlyDiamondConfirmMono.gameObject);

        BaseWndSingleton<WndNewStartUpgrade, WndNewStartUpgradeMono>.Instance.OnInit(_wndMono.wndNewStartUpgradeMono.gameObject);
        BaseWndSingleton<WndNewAutoCombine, WndNewAutoCombineMono>.Instance.OnInit(_wndMono.wndNewAutoCombineMono.gameObject);

        BaseWndSingleton<WndAdsGold, WndAdsGoldMono>.Instance.OnInit(_wndMono.wndAdsGoldMono.gameObject);

        BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.OnInit(_wndMono.wndNewLottery3Mono.gameObject);
        BaseWndSingleton<WndHatTrick, WndHatTrickMono>.Instance.OnInit(_wndMono.wndHatTrickMono.gameObject);

        // The main window is the only stack entry after Init, so deleting any window opened later
        // brings the main window back.
        wndList.Add(BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance);

        InitDown = true;
    }

    public void Clear() { }
    /// <summary>
    /// Every earlier entry is hidden, not just the previous top. For example, [Main, Shop] plus
    /// Purchase hides Main and Shop. The new window's own active state is not changed here.
    /// </summary>
    public void AddBaseWnd(BaseWnd _baseWnd)
    {
        //不让列表太长，仅要 前面一个
        int prevCount = wndList.Count;
        wndList.Add(_baseWnd);
        for (int i = 0; i < prevCount; i++)
        {
            wndList[i].wnd.SetActive(false);
        }
    }

    /// <summary>
    /// Remove drops only the first matching entry, and the new top is then reactivated. For
    /// example, removing Purchase from [Main, Shop, Purchase] shows Shop. An empty list after
    /// removal changes nothing.
    /// </summary>
    public void DeleteBaseWnd(BaseWnd _baseWnd)
    {
        wndList.Remove(_baseWnd);

        //不让列表太长，仅要 后面一个
        int lastIndex = wndList.Count - 1;
        if (lastIndex >= 0)
            wndList[lastIndex].wnd.SetActive(true);
    }

    public void AddOpeningWnd(BaseWnd _baseWnd)
    {
        // The Contains check keeps a window from being listed twice, so OpeningWndCount counts
        // distinct windows.
        if (!needTickOpeningWndList.Contains(_baseWnd))
        {
            needTickOpeningWndList.Add(_baseWnd);
        }
    }

    public void DeleteOpeningWnd(BaseWnd _baseWnd)
    {
        // Removing a window that is not listed is a no-op.
        if (needTickOpeningWndList.Contains(_baseWnd))
        {
            needTickOpeningWndList.Remove(_baseWnd);
        }
    }
}
