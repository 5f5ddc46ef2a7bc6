/*
 * Offers gold for watching a rewarded video. OnOpen prices the model whose UnLockLvl equals
 * PlayerMaxModelId and shows that amount. The ad's reward callback flies the same stored string as
 * gold and then closes the window, so the amount shown is the amount given.
 */
using System.Collections.Generic;
using UnityEngine;

public class WndAdsGold : BaseWndSingleton<WndAdsGold, WndAdsGoldMono>
{
    /// <summary>
    /// Set on each open; the ad callback reads it later, after the video ends.
    /// </summary>
    string gold;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);

        CommonFunction.SetButtonClick(mono.btnClose, (GameObject obj) =>
        {
            OnClose();
        });

        CommonFunction.SetButtonClick(mono.btnAds, (GameObject obj) =>
        {
            AdsManager.instance.ShowRewardVideo(ADType.NO_23, () =>
            {
                CommonFunction.GoldFlyEffect(gold);
                OnClose();
            });
        });
    }

    public override void OnOpen()
    {
        base.OnOpen();

        this.gold = GetLastHeroPrice();
        CommonFunction.SetText(mono.textNum, gold);
    }

    string GetLastHeroPrice()
    {
        int _nowLvl = GameDataManager.PlayerMaxModelId;
        List<ModelData> list = BaseRefDataSingleton<RefModelList>.Instance.refList;
        // FindLast takes the last matching entry in list order. If no model matches, model id 1 is
        // used.
        ModelData lastModel = list.FindLast(i => i.UnLockLvl == _nowLvl);
        if (lastModel == null)
        {
            lastModel = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(1);
        }

        string record = GameDataManager.PlayerModelRecords;
        JsonValue json = record.ToObject();
        JsonValue recordValue = json.Get(lastModel.Id.ToString());

        // Price comes from the chosen model's entry in the player's stored model-records JSON.
        return CommonFunction.GetModelPriceByModelJson(lastModel.Id, recordValue);
    }
}
