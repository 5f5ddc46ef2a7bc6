/*
 * Holds the inspector references that the lottery window reads and writes: wheel labels, buttons,
 * progress bars and chests, the chest info popup and the shared reward popup. It declares no
 * methods, and WndNewLottery3 reaches every field through mono.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndNewLottery3Mono : BaseMono
{
    #region Input
    
    //转盘 面板
    public GameObject objLottery;
    //转盘 文字
    public Text txtReward1_Language;
    public Text txtReward2_Language;
    public Text txtReward3_Language;
    public Text txtReward4_Language;
    public Text txtReward5_Language;
    public Text txtReward6_Language;

    public Text txtTips_1_Language;
    //返回按钮
    public GameObject returnObj;
    public Text returnText;
    public GameObject castObj;
    public Text castText;
    public GameObject vedioObj;
    public Text vedioText;
    public GameObject disableObj;
    public Text disableText;


    //翻倍数
    public GameObject goMultiple;
    public Text txtMultiple;

    [Space] 
    public Text txtTips_2_Language;
    public Text txtTips_3_Language;
    //进度条宝箱
    public Text txtAccumulated;
    public GameObject goReward1;
    public GameObject goReward2;
    public GameObject goReward3;
    public GameObject goReward4;
    public GameObject goReward5;
    /// <summary>
    /// One bar per ten spins; bar i is full once 10 × (i + 1) spins have been made today.
    /// </summary>
    public List<Image> lstLineImg;
    /// <summary>
    /// One received marker per bar, sharing lstLineImg's index and shown when that bar is full, so
    /// this list must be at least as long.
    /// </summary>
    public List<GameObject> lstRewardRecv;

    [Space]
    public GameObject goChestInfo;
    public GameObject goChestPoint;
    public GameObject goChestInfoMultiple;
    public Image imgChestMultiple;

    public Text txtChestMultipleDesc;
    public Text txtChestGold;
    public GameObject goChestInfoDiamond;
    public Text txtChestDiamond;
    [Space]
    //奖励界面
    public GameObject goRewardShow;
    public GameObject btnRewardClose;
    public Text txtRewardClose;
    public GameObject goRewardPanel;
    /// <summary>
    /// Prize views in wheel order, where entry i belongs to prize i + 1; txtRewards follows the
    /// same order.
    /// </summary>
    public List<GameObject> goRewards;
    public List<Text> txtRewards;
    public GameObject goChestPanel;
    public Image imgChestMultiple2;
    public Text txtChestMultipleDesc2;
    public Text txtChestGold2;
    public Text txtChestDiamond2;
    /// <summary>
    /// Multiplier badges indexed by multiplier − 2, so ×2, ×3 and ×4 use entries 0, 1 and 2.
    /// </summary>
    [Space]
    public List<Sprite> spriteMultiple;

    #endregion

}
