/*
 * Only holds Inspector-assigned references, filled on the prefab and read by other code. It has no
 * logic, so a field left unassigned stays null.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The root canvas of the main menu ("Canvas/Ui_Offline"): the mono of every window that MgrNewUI.Init
/// binds, and the canvas raycaster. Switching UIListener off stops touches on the whole menu (the guide
/// battle does this while its room is being prepared).
/// </summary>
public class WndNewMono : BaseMono
{
    public GraphicRaycaster UIListener;

    /// <summary>
    /// Each field points at one window's mono component. Unity stores these references by field
    /// name, so renaming a field loses its link unless FormerlySerializedAs is added.
    /// </summary>
    public WndNewMainMono wndNewMainMono;
    public WndNewCommonMono wndNewCommonMono;
    public WndNewShopMono wndNewShopMono;
    public WndNewPurchaseMono wndNewPurchaseMono;
    public WndNewSettingMono wndNewSettingMono;
    public WndNewRankMono wndNewRankMono;
    public WndNewEightDayMono wndNewEightDayMono;
    public WndNewResultMono wndNewResultMono;
    /// <summary>
    /// wndNewResultMono and wndNewResultMono2 share a type, so they can reference two separate
    /// result windows; the type alone does not say which one a caller should use.
    /// </summary>
    public WndNewResultMono wndNewResultMono2;
    public WndNewChanceMono wndNewChanceMono;
    public WndNewChallengeMono wndNewChallengeMono;
    public WndNewQuestMono wndNewQuestMono;
    public WndNewRankRewardMono wndNewRankRewardMono;
    public WndNewOfflineMono wndNewOfflineMono;
    public WndNewTimeShopMono wndNewTimeShopMono;
    public WndNewLastHeroMono wndNewLastHeroMono;
    public WndNewConfirmationMono wndNewConfirmationMono;
    public WndNewConfirmationMono wndNewConfirmationMono2;
    /// <summary>
    /// wndNewConfirmationMono3 has its own type, WndNewConfirmation3Mono, unlike the two
    /// confirmation fields above it.
    /// </summary>
    public WndNewConfirmation3Mono wndNewConfirmationMono3;
    public WndNewChangeNameMono wndNewChangeNameMono;
    public WndNewTicketMono wndNewTicketMono;
    public WndNewUpgradeMono wndNewUpgradeMono;
    /// <summary>
    /// The field's type is spelled WneNewHintMono, unlike the field name.
    /// </summary>
    public WneNewHintMono wndNewHintMono;
    public WndNewWaitMono wndNewWaitMono;
    public WndNewWaitMono2 wndNewWaitMono2;
    /// <summary>
    /// wndNewWaitMono3 is typed WndNewWaitMono2, like the field above it.
    /// </summary>
    public WndNewWaitMono2 wndNewWaitMono3;
    public WndNewWaitMono4 wndNewWaitMono4;
    public WndNewSelectMono wndNewSelectMono;
    public WndNewLevelUpMono wndNewLevelUpMono;
    public WndNewUnLockMono wndNewUnLockMono;
    /// <summary>
    /// These two fields begin with a capital W, unlike the rest, and code must use that exact
    /// spelling.
    /// </summary>
    public WndNewGuidePanelMono WndNewGuidePanelMono;
    public WndNewHandGuideMono WndNewHandGuideMono;
    public WndNewFlyGiftMono wndNewFlyGiftMono;
    public WndNewFlyGiftShowMono wndNewFlyGiftShowMono;
    public WndNewVideoGiftMono wndNewVideoGiftMono;
    public WndNewSpeedUpMono wndNewSpeedUpMono;
    public WndNewbieMono wndNewbieMono;
    public WndNewRewardShowMono wndNewRewardShowMono;
    public WndNewWingsSelectMono wndNewWingsSelectMono;
    public WndNewEnergyMono wndNewEnergyMono;
    public WndNewCapsuleToysMono wndNewCapsuleToysMono;
    public WndNewStartBuffMono wndNewStartBuffMono;
    public WndNewCountrySelectMono wndNewCountrySelectMono;
    public WndNewFlyDiamondBoxMono wndNewFlyDiamondBoxMono;
    public WndNewFlyDiamondConfirmMono wndNewFlyDiamondConfirmMono;
    public WndNewStartUpgradeMono wndNewStartUpgradeMono;
    public WndNewAutoCombineMono wndNewAutoCombineMono;
    public WndAdsGoldMono wndAdsGoldMono;
    public WndNewLottery3Mono wndNewLottery3Mono;
    public WndHatTrickMono wndHatTrickMono;
}
