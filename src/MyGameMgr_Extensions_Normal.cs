/*
 * Publishes the normal-mode match UI references through a static instance and runs a rank panel
 * that folds open and shut. Awake sets the instance. Start sets RoomDataManager's RankShowCount to
 * 10. If a switch button is assigned, Start then hooks it to PanelSwitch and applies the open
 * state (12 rows, 565 tall) or the closed state (5 rows, 300 tall), as chosen by rankPanelIsOpen.
 * PanelSwitch swaps between those two states, and each time calls RefreshShowData so the list is
 * rebuilt with the new row count.
 */
using System.Collections.Generic;
using UnityEngine;

public class MyGameMgr_Extensions_Normal : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so whichever component wakes last is the one other code reaches.
	/// </summary>
	public static MyGameMgr_Extensions_Normal instance;

	public List<Transform> rebornPosTransList;

	public List<WndPlayerRankMono> rankItemList;
	public List<WndTeamRank> TeamRankList;
	public WndPlayerRankMono rankItemSelf;

	/// <summary>
	/// Starts at the inspector value and from then on holds the panel's current state; only
	/// PanelSwitch changes it.
	/// </summary>
	public bool rankPanelIsOpen;
	public GameObject rankPanelSwitchBtn;
	public GameObject rankPanelSwitchObj_UP;
	public GameObject rankPanelSwitchObj_DOWN;

    public Joystick Joystick;
    public PressIconLogic PressIconLogic;
    public WndReborn WndReborn;

	private void Awake ()
	{
        instance = this;
	}
	
	void Start ()
	{
        // The 10 stays in effect only when no switch button is assigned; otherwise one of the
        // branches below replaces it with 12 or 5.
        RoomDataManager.instance.RankShowCount = 10;

        if (rankPanelSwitchBtn != null)
        {
            CommonFunction.SetButtonClick(rankPanelSwitchBtn, PanelSwitch);
            if (rankPanelIsOpen)
            {
                CommonFunction.SetObjActive(rankPanelSwitchObj_UP, true);
                CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN, false);
                RoomDataManager.instance.RankShowCount = 12;
                // The button's height follows the row count: 565 for 12 rows, 300 for 5.
                rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 565);
                RoomDataManager.instance.RefreshShowData();
            }
            else
            {
                CommonFunction.SetObjActive(rankPanelSwitchObj_UP, false);
                CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN, true);
                RoomDataManager.instance.RankShowCount = 5;
                rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 300);
                RoomDataManager.instance.RefreshShowData();
            }
        }
	}

    /// <summary>
    /// The clicked object is ignored. The flag flips only after the refresh, so each click reverses
    /// whichever state is showing now.
    /// </summary>
    void PanelSwitch(GameObject go)
    {
        if (rankPanelIsOpen)
        {
            CommonFunction.SetObjActive(rankPanelSwitchObj_UP, false);
            CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN, true);
            RoomDataManager.instance.RankShowCount = 5;
            rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 300);
            RoomDataManager.instance.RefreshShowData();
            rankPanelIsOpen = false;
        }
        else
        {
            CommonFunction.SetObjActive(rankPanelSwitchObj_UP, true);
            CommonFunction.SetObjActive(rankPanelSwitchObj_DOWN, false);
            RoomDataManager.instance.RankShowCount = 12;
            rankPanelSwitchBtn.GetComponent<RectTransform>().sizeDelta = new Vector2(360, 565);
            RoomDataManager.instance.RefreshShowData();
            rankPanelIsOpen = true;
        }
    }
}
