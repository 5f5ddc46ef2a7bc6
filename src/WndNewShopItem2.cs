/*
 * One privilege row in the shop, for either a gain tier (itemType 1) or a discount tier (itemType
 * 0). SetPrivilegeData stores the row in _currData and picks one of four states: owned, buyable,
 * unaffordable or locked. The buy button set up in Init spends currency and raises the matching
 * player level. After a purchase, the UIRefreshShopItems broadcast makes the open shop redraw
 * every privilege row, so the next tier becomes buyable.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewShopItem2 : BaseSubWndItem<WndNewShopItem2Mono>
{

    private PrivilegeData _currData;
    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.btnGold, (go) =>
        {
            // currencyGD is charged through ProcessingPlayerCT. The level rises by one per
            // purchase, which fits SetPrivilegeData offering only the tier right after the current
            // level.
            if (_currData != null)
            {
                CommonFunction.ProcessingPlayerCT(_currData.currencyGD, false,"特权购买",() =>
                {
                    if (_currData.itemType == 1)
                    {
                        GameDataManager.PlayerGainLevel += 1;
                        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRights);
                        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshShopItems);
                    }
                    else if (_currData.itemType == 0)
                    {
                        GameDataManager.PlayerDiscountLevel += 1;
                        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBestToBuyModelData);
                        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshShopItems);
                    }
                    // The shop's red dot is recomputed here directly, because the broadcast
                    // redraws only the rows.
                    BaseWndSingleton<WndNewShop, WndNewShopMono>.Instance.RefreshRedDot();
                });
            }
        });
    }
    public override void Show()
    {
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();
    }
    public override void Discard()
    {
        base.Discard();
    }

    public void SetPrivilegeData(PrivilegeData _data)
    {
        _currData = _data;
        CommonFunction.SetText(mono.txtGray_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1006));
        CommonFunction.SetText(mono.txtHad_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1009));
        CommonFunction.SetText(mono.txtItemName, _data.GetName());
        string _txtDesc = string.Empty;
        if (_data.itemType == 1)
        {
            _txtDesc = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1007);
        }
        else if (_data.itemType == 0)
        {
            _txtDesc = BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1008);
        }
        // The description is a format string whose placeholder receives the percentage, so an
        // income of 0.25 gives "25%".
        string _txtPercent = (_data.currencyGDIncome * 100) + "%";
        _txtDesc = string.Format(_txtDesc, _txtPercent);
        CommonFunction.SetText(mono.txtItemDesc, _txtDesc);
        CommonFunction.SetText(mono.txtItemIncome, _txtPercent);
        CommonFunction.SetObjActive(mono.btnGold, false);
        CommonFunction.SetObjActive(mono.objGray, false);
        CommonFunction.SetObjActive(mono.objHad, false);
        CommonFunction.SetObjActive(mono.btnGold_Disable, false);
        // Derives the tier from the id as WndNewShop.IsAble does. With PlayerGainLevel 1, gain
        // rows 101, 102 and 103 show owned, buyable and greyed respectively.
        int _needLevel = 0;
        int _currLevel = 0;
        if (_data.itemType == 1)
        {
            _needLevel = _data.id % 100;
            _currLevel = GameDataManager.PlayerGainLevel;
        }else if (_data.itemType == 0)
        {
            _needLevel = _data.id % 200;
            _currLevel = GameDataManager.PlayerDiscountLevel;
        }
        if (_currLevel>=_needLevel)
        {
            CommonFunction.SetObjActive(mono.objHad, true);
        }else if (_currLevel==_needLevel-1)
        {
            CommonFunction.SetObjActive(mono.btnGold, true);
            CommonFunction.SetText(mono.txtGoldPrice, _data.currencyGD.ToString());
            // When PlayerCurrencyCT is short, the active button is swapped for the disabled one
            // carrying the same price.
            if (GameDataManager.PlayerCurrencyCT < _data.currencyGD)
            {
                CommonFunction.SetText(mono.txtGoldPrice_Disable, _data.currencyGD.ToString());
                CommonFunction.SetObjActive(mono.btnGold, false);
                CommonFunction.SetObjActive(mono.btnGold_Disable, true);
            }
        }
        else
        {
            CommonFunction.SetObjActive(mono.objGray, true);
        }
    }

}
