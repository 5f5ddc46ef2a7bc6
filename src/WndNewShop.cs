/*
 * Shop window with two tabs: a hero list built from RefModelList and a privilege list built from
 * RefPrivilegeList. The active tab is held as the string _currSelectType. OnData hides both scroll
 * views and tab highlights, refreshes the red dot, then shows and fills only the selected list.
 * Row wrappers are pooled in heroList and specialList, so rows are created on demand and reused on
 * later refreshes. While open, the window listens for UIRefreshShopItems, which privilege rows
 * send after a purchase, and redraws the privilege list in response.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WndNewShop : BaseWndSingleton<WndNewShop, WndNewShopMono>
{
    /// <summary>
    /// Holds "Hero" or "Special" once the window has been opened. While it is empty, OnData draws
    /// neither list.
    /// </summary>
    public string _currSelectType = string.Empty;

    private List<WndNewShopItem> heroList;
    private List<WndNewShopItem2> specialList;
    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        heroList = new List<WndNewShopItem>();
        specialList = new List<WndNewShopItem2>();
        CommonFunction.SetButtonClick(mono.btnClose, this.OnClickClose);
        // Clicking the tab that is already selected returns early instead of rebuilding the same
        // list.
        CommonFunction.SetButtonClick(mono.objToggle_1, (go) =>
        {
            if (_currSelectType == "Hero")
                return;
            _currSelectType = "Hero";
            OnData();
        });

        CommonFunction.SetButtonClick(mono.objToggle_2, (go) =>
        {
            if (_currSelectType == "Special")
                return;
            _currSelectType = "Special";
            OnData();
        });
    }
    public override void OnOpen()
    {
        base.OnOpen();
        // Registration happens on every open and is undone in OnClose, so the handler runs only
        // while the window is shown. The tab resets to heroes on each open.
        MgrBroadCast.ReginBroadCast(BroadCastType.UIRefreshShopItems, UpdateSpecialList);
        _currSelectType = "Hero";
        OnData();
    }

    public override void OnClose()
    {
        base.OnClose();
        MgrBroadCast.UnReginBroadCast(BroadCastType.UIRefreshShopItems);
    }
    private void OnClickClose(GameObject obj)
    {
        MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1);
        OnClose();
        GiftThrower.instance.CheckWaittingGift();
    }
    private void OnData()
    {
        CommonFunction.SetText(mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1001));
        CommonFunction.SetText(mono.txtHero_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1002));
        CommonFunction.SetText(mono.txtPrivilege_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1003));
        CommonFunction.SetObjActive(mono.objScrollHero, false);
        CommonFunction.SetObjActive(mono.objScrollPrivilege, false);
        CommonFunction.SetObjActive(mono.objToggleBg_1, false);
        CommonFunction.SetObjActive(mono.objToggleBg_2, false);
        // The red dot is hidden first and then set by RefreshRedDot, whichever tab is active.
        CommonFunction.SetObjActive(mono.reddotObj, false);
        RefreshRedDot();
        if (!string.IsNullOrEmpty(_currSelectType))
        {
            if (_currSelectType == "Hero")
            {
                CommonFunction.SetObjActive(mono.objScrollHero, true);
                CommonFunction.SetObjActive(mono.objToggleBg_1, true);
                this.OnSetHerosData();
            }
            else
            {
                CommonFunction.SetObjActive(mono.objScrollPrivilege, true);
                CommonFunction.SetObjActive(mono.objToggleBg_2, true);
                this.OnSetPrivilegeData();
            }
        }
    }

    /// <summary>
    /// Row i is bound to table entry i. With 5 pooled rows and 7 entries, rows 0 to 4 are reused
    /// and two new rows are created from objItemHero. With 7 pooled rows and 5 entries, rows 5 and
    /// 6 are hidden. The records JSON is parsed once, and each row gets the sub-object keyed by its
    /// model Id. The whole block is skipped when the table is empty.
    /// </summary>
    private void OnSetHerosData()
    {
        List<ModelData> _list = BaseRefDataSingleton<RefModelList>.Instance.refList;
        if (_list.Count > 0)
        {
            int _allTimes = _list.Count;
            var _count = heroList.Count;
            var _json = JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords);
            for (var _i = 0; _i < _allTimes; _i++)
            {
                // The pool has no row at this index yet.
                if (_i > _count - 1)
                {
                    GameObject _objWnd = CommonFunction.GetItemWnd(mono.objGridHero.gameObject, mono.objItemHero.gameObject);
                    var _item = new WndNewShopItem();
                    _item.Init(_objWnd);
                    _item.Show();
                    _item.SetData(_list[_i], _json.Get(_list[_i].Id.ToString()));
                    heroList.Add(_item);
                }
                else
                {
                    heroList[_i].Show();
                    heroList[_i].SetData(_list[_i], _json.Get(_list[_i].Id.ToString()));
                }
            }
            for (var _i = _allTimes; _i < _count; _i++)
            {
                heroList[_i].Hide();
            }
        }
        // Shifts the grid toward the player's highest model. Below 8 the offset stays 0, at 8 it
        // is 60, and each step beyond 8 adds 220, so a max id of 10 gives 60 + 2 × 220 = 500.
        float _txtYOffset = 0;
        var _maxId = GameDataManager.PlayerMaxModelId;
        if (_maxId >= 8)
        {
            if (_maxId == 8)
            {
                _txtYOffset = 60f;
            }
            else
            {
                _txtYOffset = 60f + (_maxId - 8) * 220f;
            }
        }
        mono.objGridHero.GetComponent<RectTransform>().anchoredPosition = new Vector2(-430, _txtYOffset);
    }

    private void OnSetPrivilegeData()
    {
        // Uses GetListSort2 for display, while RefreshRedDot scans GetListSort. The rows use the
        // same pooling pattern as the hero rows.
        List<PrivilegeData> _list = BaseRefDataSingleton<RefPrivilegeList>.Instance.GetListSort2();

        if (_list.Count > 0)
        {
            int _allTimes = _list.Count;
            var _count = specialList.Count;
            for (var _i = 0; _i < _allTimes; _i++)
            {
                if (_i > _count - 1)
                {
                    GameObject _objWnd = CommonFunction.GetItemWnd(mono.objGridPrivilege.gameObject, mono.objItemPrivilege.gameObject);
                    var _item = new WndNewShopItem2();
                    _item.Init(_objWnd);
                    _item.Show();
                    _item.SetPrivilegeData(_list[_i]);
                    specialList.Add(_item);
                }
                else
                {
                    specialList[_i].Show();
                    specialList[_i].SetPrivilegeData(_list[_i]);
                }
            }
            for (var _i = _allTimes; _i < _count; _i++)
            {
                specialList[_i].Hide();
            }
        }
    }

    /// <summary>
    /// Broadcast handler that ignores its arguments. Only the privilege rows are rebuilt, even when
    /// the hero tab is showing.
    /// </summary>
    private void UpdateSpecialList(params object[] _temp)
    {
        OnSetPrivilegeData();
    }

    /// <summary>
    /// Shows the red dot when at least one privilege can be bought right now, stopping at the first
    /// match.
    /// </summary>
    public void RefreshRedDot()
    {
        List<PrivilegeData> _list = BaseRefDataSingleton<RefPrivilegeList>.Instance.GetListSort();
        bool isShow = false;
        for (int i = 0; i < _list.Count; i++)
        {
            if (IsAble(_list[i]))
            {
                isShow = true;
                break;
            }
        }
        CommonFunction.SetObjActive(mono.reddotObj, isShow);
    }

    /// <summary>
    /// Mirrors the rule WndNewShopItem2.SetPrivilegeData uses for its buy button. The tier comes
    /// from the id: gain rows (itemType 1) use id % 100 and discount rows (itemType 0) use id %
    /// 200, so id 203 is discount tier 3. A row counts only if the player's level is exactly one
    /// below that tier and PlayerCurrencyCT covers currencyGD. Owned tiers, and tiers two or more
    /// ahead, return false. Other itemType values leave both levels at 0, which counts as owned.
    /// </summary>
    public bool IsAble(PrivilegeData _data)
    {
        int _needLevel = 0;
        int _currLevel = 0;
        if (_data.itemType == 1)
        {
            _needLevel = _data.id % 100;
            _currLevel = GameDataManager.PlayerGainLevel;
        }
        else if (_data.itemType == 0)
        {
            _needLevel = _data.id % 200;
            _currLevel = GameDataManager.PlayerDiscountLevel;
        }
        if (_currLevel >= _needLevel)
        {
            return false;
        }
        else if (_currLevel == _needLevel - 1)
        {
            if (GameDataManager.PlayerCurrencyCT >= _data.currencyGD)
                return true;
        }
        return false;
    }
}
