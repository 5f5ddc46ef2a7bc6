/*
 * One hero row in the shop, showing a model's icon, name and price and offering an ad, gold or
 * diamond purchase depending on the player's progress. SetData stores the model row and its
 * purchase-record JSON in currDataInfo and currJson. The button handlers set up in Init read those
 * fields later, so SetData must run before any button is clicked. Each handler first needs a free
 * slot from GetAvailableCombine, then pays or watches a video. It then records the purchase type,
 * places the model and pushes a shop gift, and calls SetData again so buttons and prices reflect
 * the new state.
 */
using UnityEngine;
using UnityEngine.UI;

public class WndNewShopItem : BaseSubWndItem<WndNewShopItemMono>
{
    private ModelData currDataInfo;
    private JsonValue currJson;
    public const string Key_DiamondCastCount = "WNSI_DiamondCastCount";

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
        CommonFunction.SetButtonClick(mono.btnAds, (go) =>
        {
            // Without a free slot, hint 1012 is shown and nothing is spent or watched.
            MyBaseItem _baseItem = CommonFunction.GetAvailableCombine(null, false);
            if (_baseItem == null)
            {
                BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1012);
                return;
            }
            Android2Unity.instance.AppLog_UmengReport("Shop_FreeHero_BeforeAds", null, 0);
            AdsManager.instance.ShowRewardVideo(ADType.NO_11, () =>
            {
                Android2Unity.instance.AppLog_UmengReport("Shop_FreeHero", null, 0);
                if (currDataInfo != null)
                {
                    // The network time becomes the new ad reward time. SetData then finds the
                    // cooldown running and shows the gold button in place of the ad button.
                    MgrNewMain.instance.OnGetNetWebTimeStamp(actiton =>
                    {
                        GameDataManager.SystemAdsRewardDate = actiton;
                        SetData(currDataInfo, currJson);
                        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshRedFree);
                    }, false);
                    // The id that CanUpgradeHero passes back, not the row's Id, is what gets
                    // recorded and placed.
                    CommonFunction.CanUpgradeHero(currDataInfo.Id, (modelid) =>
                    {
                        CommonFunction.SetPlayerModelRecordsByModelId(modelid.ToString(), ModelType.ADS);
                        CommonFunction.SetPlayerModelsData(_baseItem.itemId, modelid, true);
                        GiftThrower.instance.PushGift(GiftBoxType.ShopGift, modelid, 1, "UI_Egg_03");
                    });
                }
            });
        });
        CommonFunction.SetButtonClick(mono.btnGold, (go) =>
        {
            MyBaseItem _baseItem = CommonFunction.GetAvailableCombine(null, false);
            if (_baseItem == null)
            {
                BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1012);
                return;
            }

            // The price comes from the model id alone. The gold is deducted before CanUpgradeHero
            // runs.
            var gateGDBuyModel = CommonFunction.GetModelPriceByModelId(currDataInfo.Id);
            var canBuyModelByGD = CommonFunction.CanBuyByGD(gateGDBuyModel);
            if (canBuyModelByGD == false)
            {
                BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);
                return;
            }
            CommonFunction.ProcessingPlayerGD(gateGDBuyModel, false);
            CommonFunction.CanUpgradeHero(currDataInfo.Id, (modelid) =>
            {
                CommonFunction.SetPlayerModelRecordsByModelId(modelid.ToString(), ModelType.GOLD);
                CommonFunction.SetPlayerModelsData(_baseItem.itemId, modelid, true);
                GiftThrower.instance.PushGift(GiftBoxType.ShopGift, modelid, 1, "UI_Egg_03");
                // currJson is reloaded from the stored records before redrawing, so the row does
                // not keep its pre-purchase data.
                currJson = CommonFunction.GetModelJsonByModelId(currDataInfo.Id.ToString());
                SetData(currDataInfo, currJson);
            });
        });
        CommonFunction.SetButtonClick(mono.btnDiamond, (go) =>
        {
            MyBaseItem _baseItem = CommonFunction.GetAvailableCombine(null, false);
            if (_baseItem == null)
            {
                BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1012);
                return;
            }
            // The diamond price depends on how often this model has been bought (see
            // GetDiamondCast). The success callback grants the row's own Id directly, without
            // CanUpgradeHero, and rereads PlayerModelRecords before redrawing.
            CommonFunction.ProcessingPlayerCT(GetDiamondCast(currDataInfo, currJson), false,"商店",() =>
            {
                CommonFunction.SetPlayerModelRecordsByModelId(currDataInfo.Id.ToString(), ModelType.DIAMOND);
                CommonFunction.SetPlayerModelsData(_baseItem.itemId, currDataInfo.Id, true);
                GiftThrower.instance.PushGift(GiftBoxType.ShopGift, currDataInfo.Id, 1, "UI_Egg_03");
                var _json = JsonUtilityPlus.ToObject(GameDataManager.PlayerModelRecords);
                SetData(currDataInfo, _json.Get(currDataInfo.Id.ToString()));
            });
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

    /// <summary>
    /// Resets every button and overlay to hidden, then turns on the one that applies. The discount
    /// label uses privilege row 200 + PlayerDiscountLevel, so level 2 reads row 202, and a
    /// currencyGDIncome of 0.5 shows as 50%. The discount overlay appears only together with the
    /// gold button.
    /// </summary>
    public void SetData(ModelData _data, JsonValue _json)
    {
        currDataInfo = _data;
        currJson = _json;

        CommonFunction.SetText(mono.txtGray_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1006));

        CommonFunction.SetText(mono.txtDiscountDesc, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1004));
        CommonFunction.SetObjActive(mono.objDiscount, false);
        if (GameDataManager.PlayerDiscountLevel > 0)
        {
            var _dataDiscount = BaseRefDataSingleton<RefPrivilegeList>.Instance.GetDataByID(200 + GameDataManager.PlayerDiscountLevel);
            if (_dataDiscount != null)
            {
                CommonFunction.SetText(mono.txtDiscountPrice, (_dataDiscount.currencyGDIncome * 100) + "%");
            }
        }
        CommonFunction.SetText(mono.txtItemLvl, _data.Id.ToString());
        CommonFunction.SetIcon(mono.imgItemIcon, _data.IconName);
        CommonFunction.SetText(mono.txtItemName, _data.GetName());
        CommonFunction.SetObjActive(mono.btnAds, false);
        CommonFunction.SetObjActive(mono.btnDiamond, false);
        CommonFunction.SetObjActive(mono.btnGold, false);
        CommonFunction.SetObjActive(mono.objGray, false);
        #region 按钮的显示
        var _currMaxId = GameDataManager.PlayerMaxModelId;
        var _openLevel = _data.UnLockLvl;
        // Models up to the player's highest one show the icon in full colour. Later models are
        // drawn black.
        if (_currMaxId >= _data.Id)
        {
            mono.imgItemIcon.color = new Color(255, 255, 255, 255);
        }
        else
        {
            mono.imgItemIcon.color = new Color(0, 0, 0, 255);
        }
        // For a row that is still locked, a diamond purchase is offered only when the player's
        // best model is at least 6 and this row is two or three below it. With a best model of 9,
        // locked rows 7 and 6 get the diamond button, and every other locked row is greyed.
        if (_currMaxId < _openLevel)
        {
            if (_openLevel > 0 && _currMaxId >= 6)
            {
                if (_currMaxId - 2 == _data.Id || _currMaxId - 3 == _data.Id)
                {
                    CommonFunction.SetObjActive(mono.btnDiamond, true);
                    CommonFunction.SetText(mono.txtDiamondPrice, GetDiamondCast(_data, currJson).ToString());
                }
                else
                {
                    CommonFunction.SetObjActive(mono.objGray, true);
                }
            }
            else
            {
                CommonFunction.SetObjActive(mono.objGray, true);
            }

        }
        else
        {
            // Unlocked rows sell for gold. The exception is the free model named by the player's
            // best model row, which switches between the ad button and gold.
            int _id = 0;
            var _dataArray = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(GameDataManager.PlayerMaxModelId);
            if (_dataArray != null)
            {
                _id = _dataArray.FreeModelId;
            }
            if (_id == _data.Id)
            {
                // This check runs when the network time arrives, after SetData has returned. The
                // ad button appears once more than 180 has passed since SystemAdsRewardDate; until
                // then the model sells for gold.
                MgrNewMain.instance.OnGetNetWebTimeStamp(action =>
                {
                    long _time = GameDataManager.SystemAdsRewardDate;
                    long change = action;
                    if (_time + 180 < change)
                    {
                        CommonFunction.SetObjActive(mono.btnAds, true);
                    }
                    else
                    {
                        CommonFunction.SetObjActive(mono.btnGold, true);
                        CommonFunction.SetObjActive(mono.objDiscount, true);
                        CommonFunction.SetText(mono.txtGoldPrice, CommonFunction.GetModelPriceByModelJson(_data.Id, _json));

                    }
                },false);
            }
            else
            {
                CommonFunction.SetObjActive(mono.btnGold, true);
                CommonFunction.SetObjActive(mono.objDiscount, true);
                CommonFunction.SetText(mono.txtGoldPrice, CommonFunction.GetModelPriceByModelJson(_data.Id, _json));
            }
        }
        #endregion
    }

    /// <summary>
    /// The price grows geometrically with past purchases: ceil(ProgParams ^ AllBuyCount ×
    /// CurrencyCT). With ProgParams 1.5, two purchases and CurrencyCT 10, this is 2.25 × 10 = 22.5,
    /// shown as 23. With no purchases, it is CurrencyCT itself.
    /// </summary>
    public int GetDiamondCast(ModelData data, JsonValue _json)
    {
        int _buyCount = _json.Get("AllBuyCount").GetInt();
        float _castCount = Mathf.Pow(data.ProgParams, _buyCount);
        return Mathf.CeilToInt(_castCount * data.CurrencyCT);
    }

}
