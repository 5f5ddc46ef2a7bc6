/*
 * Runs a horizontally scrolled picker of hero models. On opening, OnData creates or reuses one
 * WndNewSelectItem per level, including slots around the real model ids, and selects a level. A
 * broadcast triggers UpdateSelectHeroModel, which picks the level whose icon is nearest the anchor
 * object. OnSelectData then moves the grid, fills the stats and buttons, and rescales every item.
 * The select button saves the chosen level as the current model, and closing unregisters the
 * broadcast and shows the common window's model again.
 */
using System.Collections.Generic;
using UnityEngine;

public class WndNewSelect : BaseWndSingleton<WndNewSelect, WndNewSelectMono>
{
    /// <summary>
    /// Item views are created only once and reused on later openings; items are never removed from
    /// this list.
    /// </summary>
    private List<WndNewSelectItem> list;

    /// <summary>
    /// Selected level; 0 means none yet, and OnData replaces it with the current model id. Any
    /// other value is kept between openings.
    /// </summary>
    int _selectLvl = 0;
    /// <summary>
    /// Per-level percentage factors for the three stat texts in OnSelectData.
    /// </summary>
    int[] _arr = new int[] { 3, 3, 1 };

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        list = new List<WndNewSelectItem>();

        CommonFunction.SetButtonClick(mono.btnClose, (obj) => { OnClose(); });
        CommonFunction.SetButtonClick(mono.btnSelect, (obj) =>
        {
            // Saves the selection as the current model and broadcasts the change before closing;
            // OnSelectData only shows this button for an unlocked level that is not already
            // current.
            GameDataManager.PlayerCurrModelId = _selectLvl;
            MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonHero);
            this.OnClose();
            BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnTrigger();
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(false);
        // The handler is registered on every open and unregistered in OnClose, so it is active
        // only while the window is shown.
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshHeroSelect, this.UpdateSelectHeroModel);
        OnData();
    }

    public override void OnClose()
    {
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshHeroSelect);
        // Closing also resets GiftThrower's trigger timer to 0.
        GiftThrower.instance.onTriggerSecTimer = 0;
        base.OnClose();
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.SetCatchwordObjActive();
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnShowModel(true);
    }

    private void OnData()
    {
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1027));
        CommonFunction.SetText(mono.txtDesc, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1028));
        CommonFunction.SetText(mono.txtSelect_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1029));
        CommonFunction.SetText(mono.txtGray_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1029));
        CommonFunction.SetText(mono.txtDesc2, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1030));
        
        // The loop runs for i from 0 through refList.Count + 1 inclusive, which is refList.Count +
        // 2 passes; with 5 models, items 0 to 6 exist. Levels without model data are drawn blank
        // by WndNewSelectItem.SetData.
        int modelCount = BaseRefDataSingleton<RefModelList>.Instance.refList.Count + 1;
        int showCount = list.Count;

        for (int i = 0; i <= modelCount; i++)
        {
            // Missing items are instantiated from the template; existing ones are shown and given
            // their level again.
            if (i > showCount - 1)
            {
                GameObject objItem =
                    CommonFunction.GetItemWnd(this.mono.objGrid.gameObject, this.mono.objItem.gameObject);
                WndNewSelectItem item = new WndNewSelectItem();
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

        if (this._selectLvl == 0)
        {
            this._selectLvl = GameDataManager.PlayerCurrModelId;
        }
        this.OnSelectData(this._selectLvl);
    }
    
    /// <summary>
    /// Only items with a real level (1 to the model count) are measured, by 2D distance from the
    /// anchor object to their icon. The dictionary keeps one distance per level.
    /// </summary>
    private void UpdateSelectHeroModel(params object[] _temp)
    {
        var tempDt = new Dictionary<int, float>();

        WndNewSelectItem currItem = null;

        foreach (var item in list)
        {
            if (item._currLvl < 1 || item._currLvl > BaseRefDataSingleton<RefModelList>.Instance.refList.Count)
                continue;
            
            var tempObjV = this.mono.objParent.transform.position;

            var tempInt = item._currLvl;

            if (_selectLvl == item._currLvl)
            {
                currItem = item;
            }

            var tempObjV2 = item.mono.imgHeroIcon.gameObject.transform.position;

            var tempFloat = CommonFunction.GetDistance(tempObjV.x,tempObjV.y, tempObjV2.x, tempObjV2.y);
               
            if (!tempDt.ContainsKey(tempInt))
            {
                tempDt.Add(tempInt,tempFloat);
            }
        }

        var tempIndex = 0;
        var tempValue = 0f;
        
        foreach (var kv in tempDt)
        {
            // Level 1 seeds the search, and any other level replaces the current best only when
            // its distance is smaller.
            if (kv.Key == 1)
            {
                tempIndex = kv.Key;
                tempValue = kv.Value;
                continue;
            }

            if (tempValue > kv.Value)
            {
                tempValue = kv.Value;
                tempIndex = kv.Key;
            }
        }

        // When the nearest level is already the selected one, a horizontal offset beyond 5 units
        // steps the selection: an icon right of the anchor moves down one level, one left of it
        // moves up one level.
        if (_selectLvl == tempIndex && currItem != null)
        {
            var pos2 = currItem.mono.imgHeroIcon.gameObject.transform.position;
            var pos1 = this.mono.objParent.transform.position;

            var tempx = pos2.x - pos1.x;

            if (tempx > 5)
            {
                tempIndex = Mathf.Clamp(tempIndex - 1, 1, list.Count);
            }
            else if (tempx < -5)
            {
                tempIndex = Mathf.Clamp(tempIndex + 1, 1, list.Count - 2);
            }
        }

        this._selectLvl = tempIndex;
        this.OnSelectData(tempIndex);
    }

    private void OnSelectData(int _lvl)
    {
        // Moves the grid left by 512 per level: level 1 gives x -100 and level 3 gives -1124, with
        // y fixed at 155.
        var tempPos = -100 + (_lvl - 1) * -512;
        this.mono.objGrid.GetComponent<RectTransform>().anchoredPosition = new Vector2(tempPos, 155);
        
        var tempDt = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_lvl);
        
        if (tempDt != null)
        {
            CommonFunction.SetText(mono.txtHeroDesc, tempDt.GetDesc());
            CommonFunction.SetText(mono.txtHeroName, tempDt.GetName());
            // The stats are the factor times the level; level 4 shows 12%, 12% and 4%.
            CommonFunction.SetText(this.mono.txtParams_1, _arr[0]*_lvl + "%");
            CommonFunction.SetText(this.mono.txtParams_2, _arr[1]*_lvl + "%");
            CommonFunction.SetText(this.mono.txtParams_3, _arr[2]*_lvl + "%");
        }
        
        // Both descriptions and both buttons are hidden first, then enabled by the rules below.
        CommonFunction.SetObjActive(this.mono.txtDesc.gameObject, false);
        CommonFunction.SetObjActive(this.mono.txtDesc2.gameObject, false);
        CommonFunction.SetObjActive(this.mono.btnGray, false);
        CommonFunction.SetObjActive(this.mono.btnSelect, false);
        
        var effectMax = GameDataManager.PlayerMaxModelId;
        var effectCurr = GameDataManager.PlayerCurrModelId;
        
        // Levels above the highest unlocked model show the locked description.
        if (_lvl > effectMax)
        {
            CommonFunction.SetObjActive(this.mono.txtDesc2.gameObject, true);
        }

        if (_lvl == effectCurr)
        {
            CommonFunction.SetObjActive(this.mono.txtDesc.gameObject, true);
        }
        // Select is offered only for an unlocked level other than the current one; every other
        // case shows the grey button.
        if (effectMax >= _lvl && _lvl != GameDataManager.PlayerCurrModelId)
        {
            CommonFunction.SetObjActive(this.mono.btnSelect, true);
        }
        else
        {
            CommonFunction.SetObjActive(this.mono.btnGray, true);
        }

        // Every item is rescaled so that only the chosen level appears enlarged.
        foreach (var tempitem in list)
        {
            tempitem.RefreshData(_lvl);
        }

    }
}
