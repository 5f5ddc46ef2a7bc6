/*
 * Announces a newly unlocked hero, shows its stats and a 3D copy of its model, and grants a
 * diamond reward. The reward is the base amount on OK, or three times it after a rewarded video.
 * OnSetData opens the window, lights a time-limited new-hero effect on the common window and fills
 * the texts for the given level. OnOpen hides the common window's hero holder and OnClose restores
 * it. Closing also makes the highest model current, refreshes the common hero and, for levels up
 * to 2, checks the newbie guide.
 */
using System.Collections.Generic;
using System;
using GH_JSON;
using UnityEngine;

public class WndNewUnLock : BaseWndSingleton<WndNewUnLock, WndNewUnLockMono> {
	private GameObject model;

	/// <summary>
	/// Timer that hides the new-hero effect; it is kept so a later unlock can cancel it.
	/// </summary>
	private TimerSystem.Timer _currNewHero;

	/// <summary>
	/// Set by OnSetData and read by OnClose to decide on the guide check.
	/// </summary>
	private int currLevel = 1;

	private ModelData currDataInfo;

	/// <summary>
	/// Multipliers of the model id for the three percent texts, in order.
	/// </summary>
	private int[] _paramArr = new int[] {
	3,
	3,
	1
};

	public WndNewUnLock() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		CommonFunction.SetButtonClick(base.mono.objOK, delegate (GameObject obj) {
			Android2Unity.instance.AppLog_UmengReport("NewHero_NoAds", null, 0);
			// With no model row for the level, neither button grants a reward.
			if (this.currDataInfo != null) {
				// From max model id 8 upward, the same base reward is also followed by an
				// interstitial video with an empty callback.
				if (GameDataManager.PlayerMaxModelId >= 8) {
					CommonFunction.ProcessingPlayerCT(this.currDataInfo.RewardCT, true, "解锁新英雄", delegate {
						this.OnClose();
					});
					EventReportManager.Ins.Report(ReportEvent.游戏中产出_产出行为_解锁新英雄, new JSONObject {
					{
						"coin_type",
						"钻石"
					},
					{
						"method",
						"解锁新英雄"
					},
					{
						"coin_num",
						this.currDataInfo.RewardCT
					}
				});
					AdsManager.instance.ShowIttVideo(IttADType.NO_1, new Callback(() => {
						
					}));
				} else {
					CommonFunction.ProcessingPlayerCT(this.currDataInfo.RewardCT, true, "解锁新英雄", delegate {
						this.OnClose();
					});
					EventReportManager.Ins.Report(ReportEvent.游戏中产出_产出行为_解锁新英雄, new JSONObject {
					{
						"coin_type",
						"钻石"
					},
					{
						"method",
						"解锁新英雄"
					},
					{
						"coin_num",
						this.currDataInfo.RewardCT
					}
				});
				}
			}
		});
		CommonFunction.SetButtonClick(base.mono.objAds, delegate (GameObject obj) {
			Android2Unity.instance.AppLog_UmengReport("NewHero_Ads_Before", null, 0);
			AdsManager.instance.ShowRewardVideo(ADType.NO_3, new Callback(() => {
				Android2Unity.instance.AppLog_UmengReport("NewHero_Ads", null, 0);
				if (this.currDataInfo != null) {
					// The tripled grant is reported as two events, the base amount and the doubled
					// extra: a reward of 50 grants 150, reported as 50 and 100.
					CommonFunction.ProcessingPlayerCT(this.currDataInfo.RewardCT * 3, true, "解锁新英雄", delegate {
						this.OnClose();
					});
					EventReportManager.Ins.Report(ReportEvent.游戏中产出_产出行为_解锁新英雄, new JSONObject {
					{
						"coin_type",
						"钻石"
					},
					{
						"method",
						"解锁新英雄"
					},
					{
						"coin_num",
						this.currDataInfo.RewardCT
					}
				});
					EventReportManager.Ins.Report(ReportEvent.游戏中产出_产出行为_解锁新英雄, new JSONObject {
					{
						"coin_type",
						"钻石"
					},
					{
						"method",
						"解锁新英雄广告加倍"
					},
					{
						"coin_num",
						this.currDataInfo.RewardCT * 2
					}
				});
				}
			}));
		});
	}

	public override void OnOpen() {
		base.OnOpen();
		CommonFunction.SetObjActive(BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.mono.objHeroParanct, false);
	}

	public override void OnClose() {
		// Set before the broadcast so listeners refreshing the common hero read the newly unlocked
		// model.
		GameDataManager.PlayerCurrModelId = GameDataManager.PlayerMaxModelId;
		MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshCommonHero, new object[0]);
		MgrMusic.Instance.SoundPlayShot((long)BgmBase.Click, 1f);
		base.OnClose();
		CommonFunction.SetObjActive(BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.mono.objHeroParanct, true);
		BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.OnTrigger();
		if (this.currLevel <= 2) {
			BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.CheckGuide();
		}
	}

	public void OnSetData(int lvl) {
		Android2Unity.instance.AppLog_UpdateLevel(lvl);
		// Cancelling the previous timer keeps it from hiding the effect early during a second
		// unlock.
		if (this._currNewHero != null) {
			TimerSystem.Inst.Remove(this._currNewHero);
		}
		CommonFunction.SetObjActive(BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.mono.objNewHeroEffect, true);
		this._currNewHero = TimerSystem.Inst.AddTimer(15000, new Callback (() => {
			CommonFunction.SetObjActive(BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.mono.objNewHeroEffect, false);
		}));
		GameDataManager.BattleLevel = -5;
		this.OnOpen();
		// Assigned before any close can happen, so OnClose sees this unlock's level.
		this.currLevel = lvl;
		CommonFunction.SetText(base.mono.txtTitleName, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1013));
		CommonFunction.SetText(base.mono.txtOK_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1014));
		ModelData modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(lvl);
		this.currDataInfo = modelData;
		if (modelData != null) {
			CommonFunction.SetText(base.mono.txtItemName, modelData.GetName());
			CommonFunction.SetText(base.mono.txtItemDesc, modelData.GetDesc());
			// Example: model id 4 shows 12%, 12% and 4%.
			CommonFunction.SetText(base.mono.txtItemParam_1, modelData.Id * this._paramArr[0] + "%");
			CommonFunction.SetText(base.mono.txtItemParam_2, modelData.Id * this._paramArr[1] + "%");
			CommonFunction.SetText(base.mono.txtItemParam_3, modelData.Id * this._paramArr[2] + "%");
			CommonFunction.SetText(base.mono.txtAdsReward, modelData.RewardCT.ToString());
			this.UpdateHeroModel(modelData.ModelName);
		}
		CommonFunction.SetFadeObj(base.mono.objOK);
	}

	private void UpdateHeroModel(string _modelName) {
		// The previous hero copy is dropped before a new one is built, so repeated unlocks don't
		// stack models under objParent.
		UnityEngine.Object.Destroy(this.model);
		BaseMgrSingleton<MgrModel>.Instance.GetModelObj(_modelName, delegate(UiModelItem item) {
			this.model = UnityEngine.Object.Instantiate<GameObject>(item.obj);
			// The clone is stripped of its movement, physics and network components so that it
			// only displays.
			this.model = this.RemoveAllComponent(this.model);
			this.model.transform.SetParent(base.mono.objParent.transform);
			List<Transform> list = new List<Transform>();
			// The true argument includes inactive children, and the root is in the list too, so
			// every part moves to layer 5, Unity's built-in UI layer.
			foreach (Transform transform in this.model.GetComponentsInChildren<Transform>(true)) {
				list.Add(transform);
			}
			foreach (Transform child in list) {
				child.gameObject.layer = 5;
			}
			this.model.transform.localPosition = new Vector3(0f, 100f, -200f);
			this.model.transform.localRotation = new Quaternion(0f, 180f, 0f, 0f);
			this.model.transform.localScale = Vector3.one * 350f;
		});
	}

	private GameObject RemoveAllComponent(GameObject obj) {
		List<Component> list = new List<Component>();
		// Components are looked up by type or by name; one that is absent yields null in the list.
		list.Add(obj.GetComponent<CharacterController>());
		list.Add(obj.GetComponent("PlayerCtrl"));
		list.Add(obj.GetComponent<Rigidbody>());
		list.Add(obj.GetComponent("PhotonTransformView"));
		list.Add(obj.GetComponent("PhotonView"));
		list.Add(obj.GetComponent("PhotonReceive"));
		foreach (Component component in list) {
			UnityEngine.Object.Destroy(component);
		}
		return obj;
	}
}
