/*
 * Runs the wings picker: a horizontal carousel with one cell per wings level, where the player
 * views, buys and equips wings. OnInit wires the close, equip, gold and diamond buttons; OnOpen
 * registers the scroll broadcast and calls OnData, which builds or reuses cells and selects the
 * equipped level. UpdateSelectWingsModel snaps the selection to the cell nearest objParent after
 * scrolling, and OnSelectData recenters the grid, fills the texts and chooses which action button
 * shows. Owned levels and the ad-watch count live in PlayerPrefs, read and written by the static
 * helpers, while the equipped level lives in GameDataManager.PlayerCurrWingsId.
 */
using System.Collections.Generic;
using UnityEngine;

public class WndNewWingsSelect : BaseWndSingleton<WndNewWingsSelect, WndNewWingsSelectMono>
{
    /// <summary>
    /// Cells reused across opens; OnData appends new ones but never removes any.
    /// </summary>
    List<WndNewWingsSelectItem> list;
    int[] _arr = new int[] { 3, 3, 1 };
    /// <summary>
    /// Level currently highlighted, shared by the button handlers, the scroll handler and
    /// OnSelectData.
    /// </summary>
    public static int _selectLvl = 0;

    /// <summary>
    /// Owned levels are stored as a bar-separated string such as "|1|3|", so a check for "|3|"
    /// cannot match level 13.
    /// </summary>
    public const string WingsKey = "WndNewWings_Gets";
    public const string WingsTryKey = "WndNewWingsTry_Gets";
    /// <summary>
    /// A single ad-watch counter shared by every type 3 and 4 wings, not kept per level.
    /// </summary>
    public const string WingsVideoCountKey = "WndNewWingsVideoCount_Gets";

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        list = new List<WndNewWingsSelectItem>();

        CommonFunction.SetButtonClick(mono.btnClose,
            (obj) =>
            {
                OnClose();
            });

        // Ownership is not rechecked here; OnSelectData shows this button only for owned wings
        // that are not equipped.
        CommonFunction.SetButtonClick(mono.btnSelect,
            (obj) =>
            {
                GameDataManager.PlayerCurrWingsId = _selectLvl;
                OnClose();
            });

        CommonFunction.SetButtonClick(mono.btnVideo,
            (obj) =>
            {
            });

        // Diamond purchase applies only to type 2 wings; the price goes to ProcessingPlayerCT with
        // a callback that records ownership and redraws the buttons.
        CommonFunction.SetButtonClick(mono.btnDiamond,
            (obj) =>
            {
                WingsData currData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(_selectLvl);
                if (currData.GetType == 2)
                {
                    CommonFunction.ProcessingPlayerCT(currData.GetTypeParam, false, "翅膀", () => {
                        SetWings(_selectLvl);
                        BaseWndSingleton<WndNewWingsSelect, WndNewWingsSelectMono>.Instance.OnSelectData(_selectLvl);
                    });
                }
            });

        // Gold purchase applies only to type 1 wings: the price is turned into a gold string, hint
        // 1010 shows when CanBuyByGD fails, and otherwise gold is charged, ownership recorded and
        // the view redrawn.
        CommonFunction.SetButtonClick(mono.btnGold,
          (obj) =>
          {
              WingsData currData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(_selectLvl);
              if (currData.GetType == 1)
              {
                  string needGoldStr = CommonFunction.GoldIntToString(currData.GetTypeParam);
                  bool needGold = CommonFunction.CanBuyByGD(needGoldStr);
                  if (!needGold)
                  {
                      BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);
                  }
                  else
                  {
                      CommonFunction.ProcessingPlayerGD(needGoldStr, false);
                      SetWings(_selectLvl);
                      BaseWndSingleton<WndNewWingsSelect, WndNewWingsSelectMono>.Instance.OnSelectData(_selectLvl);
                  }
              }
          });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        // The shared hero model is hidden while this window is open; OnClose shows it again.
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(false);

        // Paired with the UnReginBroadCast in OnClose so the handler is not left registered after
        // closing.
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshWingsSelect, UpdateSelectWingsModel);
        OnData();
    }

    public override void OnClose()
    {
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshWingsSelect);

        // Listeners of UIRefreshCommonHero are told before the base close, since the equipped
        // wings may have changed.
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonHero);
        base.OnClose();
        GiftThrower.instance.onTriggerSecTimer = 0;

        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.SetCatchwordObjActive();
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(true);
    }

    private void OnData()
    {
        // The loop runs from 0 to row count + 1 inclusive, so 6 table rows give 8 cells (0 to 7);
        // only 1 to the row count are ever picked when scrolling.
        int dataCount = BaseRefDataSingleton<RefWingsList>.Instance.refList.Count + 1;
        int itemCount = list.Count;
        for (int i = 0; i <= dataCount; i++)
        {
            // Existing cells are reused; new ones are created only past the end of the list.
            if (i > itemCount - 1)
            {
                GameObject objItem = CommonFunction.GetItemWnd(mono.objGrid.gameObject, mono.objItem.gameObject);
                WndNewWingsSelectItem item = new WndNewWingsSelectItem();
                item.Init(objItem);
                item.Show();
                item.SetData(i);
                list.Add(item);
            }
            else
            {
                list[i].Show();
                list[i].SetData(i);
            }
        }

        {
            // 0 means no wings equipped (DeleteAllWings sets it), so the picker opens on level 1
            // instead.
            _selectLvl = GameDataManager.PlayerCurrWingsId;
            if (_selectLvl == 0)
            {
                _selectLvl = 1;
            }
            OnSelectData(_selectLvl);
        }
    }

    /// <summary>
    /// Handles the scroll broadcast. It measures each real cell's icon distance to objParent, takes
    /// the closest level, and if that is already the selected level it uses the horizontal offset
    /// to step to a neighbour.
    /// </summary>
    private void UpdateSelectWingsModel(params object[] _temp)
    {
        Dictionary<int, float> dic = new Dictionary<int, float>();
        WndNewWingsSelectItem currItem = null;

        foreach (WndNewWingsSelectItem item in list)
        {
            // The padding cells at both ends are skipped, so only levels 1 to the row count can be
            // selected.
            if (item._currLvl >= 1 && item._currLvl <= BaseRefDataSingleton<RefWingsList>.Instance.refList.Count)
            {
                Vector3 parPos = mono.objParent.transform.position;
                int lvl = item._currLvl;
                if (_selectLvl == item._currLvl)
                {
                    currItem = item;
                }
                Vector3 itemPos = item.mono.imgHeroIcon.gameObject.transform.position;
                float dis = CommonFunction.GetDistance(parPos.x, parPos.y, itemPos.x, itemPos.y);
                // If a level appears twice, the first measured distance is kept.
                if (!dic.ContainsKey(lvl))
                    dic.Add(lvl, dis);
            }
        }

        int nearestLvl = 0;
        float nearestDis = 0;

        // Level 1 seeds the search; any other level replaces the pick only when strictly closer,
        // so ties keep the earlier pick.
        foreach (KeyValuePair<int, float> kvp in dic)
        {
            if (kvp.Key == 1)
            {
                nearestLvl = kvp.Key;
                nearestDis = kvp.Value;
                continue;
            }

            if (nearestDis > kvp.Value)
            {
                nearestDis = kvp.Value;
                nearestLvl = kvp.Key;
            }
        }

        // The scroll did not leave the current cell, so an offset over 5 units steps one level.
        // With the icon 8 units right of objParent, level 3 becomes 2; with it left, level 3
        // becomes 4. With 8 cells the upper clamp list.Count - 2 is 6, the last real level.
        if (_selectLvl == nearestLvl && currItem != null)
        {
            Vector3 localPos = currItem.mono.imgHeroIcon.gameObject.transform.position;
            Vector3 parPos = mono.objParent.transform.position;
            float dis = localPos.x - parPos.x;
            if (dis > 5f)
            {
                nearestLvl = Mathf.Clamp(nearestLvl - 1, 1, list.Count);
            }
            else if (dis < -5f)
            {
                nearestLvl = Mathf.Clamp(nearestLvl + 1, 1, list.Count - 2);
            }
        }

        _selectLvl = nearestLvl;
        OnSelectData(nearestLvl);
    }

    public void OnSelectData(int _lvl)
    {
        // Zero or negative levels clamp to 1, matching the padding cell at index 0.
        if (_lvl <= 0)
            _lvl = 1;

        // Every action button is hidden first; at most one is turned back on further down.
        CommonFunction.SetObjActive(mono.btnSelect, false);
        CommonFunction.SetObjActive(mono.btnSelect_Disable, false);
        CommonFunction.SetObjActive(mono.btnVideo, false);
        CommonFunction.SetObjActive(mono.btnGold, false);
        CommonFunction.SetObjActive(mono.btnDiamond, false);
        CommonFunction.SetObjActive(mono.inUseTextObj, false);

        // The grid shifts 512 units left per level: level 1 sits at x -100, level 3 at -100 + 2 *
        // -512 = -1124.
        float offestX = -100 + (_lvl - 1) * -512;
        mono.objGrid.GetComponent<RectTransform>().anchoredPosition = new Vector2(offestX, 155);

        WingsData currData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(_lvl);
        if (currData != null)
        {
            CommonFunction.SetText(mono.wingsNameText, currData.GetWingsName());
            CommonFunction.SetText(mono.wingsBuffText, currData.GetWingsDes());
            // Default "|" means nothing owned.
            string wingsValue = PlayerPrefs.GetString(WingsKey, "|");

            switch (currData.GetType)
            {
                // Type 1 is bought with gold; owned wings show language entry 1115, others show
                // the condition with the gold price.
                case 1:
                    {
                        if (wingsValue.Contains("|" + _lvl + "|"))
                        {
                            CommonFunction.SetText(mono.conditionText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1115));
                        }
                        else
                        {
                            string needGoldStr = CommonFunction.GoldIntToString(currData.GetTypeParam);
                            CommonFunction.SetText(mono.conditionText, string.Format(currData.GetConditionDes(), needGoldStr));
                        }
                        CommonFunction.SetText(mono.wingsCoinText, CommonFunction.GoldIntToString(currData.GetTypeParam));
                    }
                    break;
                // Type 2 is bought with diamonds; the price is shown as a plain number.
                case 2:
                    {
                        if (wingsValue.Contains("|" + _lvl + "|"))
                        {
                            CommonFunction.SetText(mono.conditionText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1115));
                        }
                        else
                        {
                            CommonFunction.SetText(mono.conditionText, string.Format(currData.GetConditionDes(), currData.GetTypeParam));
                        }
                        CommonFunction.SetText(mono.wingsDiamondText, currData.GetTypeParam.ToString());
                    }
                    break;
                // Types 3 and 4 unlock through the shared ad counter. Once it reaches the
                // parameter, the wings are granted right here on display; with parameter 5 and 3
                // ads watched, the text ends in " (3/5)".
                case 3:
                case 4:
                    {
                        if (wingsValue.Contains("|" + _lvl + "|"))
                        {
                            CommonFunction.SetText(mono.conditionText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1115));
                        }
                        else
                        {
                            int _cellNum = PlayerPrefs.GetInt(WingsVideoCountKey, 0);
                            if (_cellNum >= currData.GetTypeParam)
                            {
                                SetWings(_lvl);
                                CommonFunction.SetText(mono.conditionText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1115));
                            }
                            else
                            {
                                CommonFunction.SetText(mono.conditionText, string.Format(currData.GetConditionDes(), currData.GetTypeParam) + string.Format(" ({0}/{1})", _cellNum, currData.GetTypeParam));
                            }
                        }
                    }
                    break;
                // Type 5 only shows its condition text; nothing here unlocks it.
                case 5:
                    {
                        if (wingsValue.Contains("|" + _lvl + "|"))
                        {
                            CommonFunction.SetText(mono.conditionText, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1115));
                        }
                        else
                        {
                            CommonFunction.SetText(mono.conditionText, currData.GetConditionDes());
                        }
                    }
                    break;
            }

            // Read again because the type 3 and 4 branch above may just have added this level.
            wingsValue = PlayerPrefs.GetString(WingsKey, "|");
            if (_lvl != GameDataManager.PlayerCurrWingsId)
            {
                if (wingsValue.Contains("|" + _lvl + "|"))
                {
                    CommonFunction.SetObjActive(mono.btnSelect, true);
                }
                else
                {
                    switch (currData.GetType)
                    {
                        case 1:
                            CommonFunction.SetObjActive(mono.btnGold, true);
                            break;
                        case 2:
                            CommonFunction.SetObjActive(mono.btnDiamond, true);
                            break;
                        case 3:
                        case 4:
                        case 5:
                            // Types 3 to 5 cannot be bought here, so unowned ones show only the
                            // disabled select button.
                            CommonFunction.SetObjActive(mono.btnSelect_Disable, true);
                            break;
                        default:
                            break;
                    }
                }
            }
            else
            {
                // The equipped wings show the in-use label instead of any button.
                CommonFunction.SetObjActive(mono.inUseTextObj, true);
                CommonFunction.SetObjActive(mono.btnSelect_Disable, false);
            }
        }

        // Every cell rescales, so only the selected one appears enlarged.
        foreach (WndNewWingsSelectItem item in list)
        {
            item.RefreshData(_lvl);
        }
    }

    public static void SetTryWings()
    {

    }

    public static void RemoveTryWings(int tarLvl)
    {

    }

    /// <summary>
    /// Appends the level and a closing bar, for example "|1|" with level 3 becomes "|1|3|"; a level
    /// already present is not added twice.
    /// </summary>
    public static void SetWings(int tarLvl)
    {
        string wingsValue = PlayerPrefs.GetString(WingsKey, "|");
        if (!wingsValue.Contains("|" + tarLvl + "|"))
        {
            PlayerPrefs.SetString(WingsKey, wingsValue + tarLvl.ToString() + "|");
        }
    }

    public static void DeleteAllWings()
    {
        PlayerPrefs.DeleteKey(WingsKey);
        // 0 unequips, and the next OnData then shows level 1.
        GameDataManager.PlayerCurrWingsId = 0;
    }

    public static bool HasWings(int tarLvl)
    {
        string wingsValue = PlayerPrefs.GetString(WingsKey, "|");
        return wingsValue.Contains("|" + tarLvl + "|");
    }

    /// <summary>
    /// Raises the one shared counter that the type 3 and 4 unlocks compare against.
    /// </summary>
    public static void AddAdCount()
    {
        int Count = PlayerPrefs.GetInt(WingsVideoCountKey, 0);
        Count++;
        PlayerPrefs.SetInt(WingsVideoCountKey, Count);
    }

    /// <summary>
    /// Grants levels 1 to 6 whatever the table's row count.
    /// </summary>
    public static void AddAllWings()
    {
        for (int i = 1; i <= 6; i++)
        {
            SetWings(i);
        }
    }

    /// <summary>
    /// Buff1Type 1 gives an offline multiplier: Buff1Param 20 returns 1.2, and anything else
    /// returns 1.
    /// </summary>
    public static float GetWingsOfflineGain()
    {
        WingsData wingData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(GameDataManager.PlayerCurrWingsId);
        if (wingData != null && wingData.Buff1Type == 1)
        {
            return 1f + wingData.Buff1Param * 0.01f;
        }
        return 1f;
    }

    /// <summary>
    /// Same formula as the offline gain, but for Buff1Type 2, so Buff1Param 15 returns 1.15.
    /// </summary>
    public static float GetWingsFightGain()
    {
        WingsData wingData = BaseRefDataSingleton<RefWingsList>.Instance.GetDataByID(GameDataManager.PlayerCurrWingsId);
        if (wingData != null && wingData.Buff1Type == 2)
        {
            return 1f + wingData.Buff1Param * 0.01f;
        }
        return 1f;
    }
}
