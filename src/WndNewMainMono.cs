using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Inspector references of the main menu (WndNewMain) that other scripts read: the delete button, the
/// egg button and the merge effects. The same object carries the CombineGuideLogic component.
/// </summary>
public class WndNewMainMono : BaseMono
{
    public GameObject btnDelete;
    public GameObject btnDeleteSelect;
    public GameObject deleteModelEffect;
    public GameObject objDeleteParentEffect;
    public GameObject UpAniResultSHine;
    public GameObject btnEgg;

    public UpAniMono upAniMono;

    // The merge board, the pet every cell's hero is cloned from, and the shadow left on the cell of a
    // pressed pet.
    public GridBaseMono gridBaseMono;
    public PetItemMoveMono objPetItem;
    public Image imgCombineShadow;

    // Buttons. btnEgg (above) opens the capsule toys; its parent shows once that feature is unlocked.
    public GameObject btnBuy;
    public GameObject btnBattle;
    public GameObject btnBattleMode;
    public GameObject btnShop;
    public GameObject btnSetting;
    public GameObject btnSelect;
    public GameObject btnWings;
    public GameObject btnLottery;
    public GameObject btnHatTrick;
    public GameObject btnChallenge;
    public GameObject btnSpeedUp;
    public GameObject btnAdsGold;
    public GameObject btnMenu;
    public GameObject btnTimeShop;
    public GameObject objMenu;
    // The battle-mode picker (WndNewBattle) lives in this window.
    public WndNewBattleMono wndNewBattleMono;

    // Red dots.
    public GameObject objShopRedDot;
    public GameObject objSelectRedDot;
    public GameObject objLotteryRedFree;
    public GameObject objEggRedFree;
    public GameObject objHatRedFree;

    // Short effects: heroes given, start buff won.
    public GameObject objHeroEffect;
    public GameObject objShowBuff;
    public GameObject objShowBuff_Icon1;
    public GameObject objShowBuff_Icon2;
    public GameObject objShowBuff_Icon3;
    public GameObject objSpeedUp5X;

    public Text txtPlayerName;
    public Text txtPlayerLevel;
    public Text txtRankName;
    public Text txtGold;
    public Text txtDiamond;
    public Text txtIncome;
    public Text txtIncomeRights;
    public Text txtBuyPrice;
    public Text txtBuyLvl;
    public Text txtBattle_Language;
    public Text txtBattleRecords;
    public Text txtBuffTime;
    public Text txtHeroEffectCount;

    public Image imgPlayerLevelUpFill;
    public Image imgRankIcon;
    public Image imgBuyIcon;
}
