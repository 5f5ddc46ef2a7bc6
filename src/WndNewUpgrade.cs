/*
 * Offers to lift a hero's level by up to three, paid with either a rewarded video or 3 diamonds,
 * and hands the resulting level to a caller's callback on close. OnData opens the window, logs an
 * ad-button impression, stores the callback and shows the current and target heroes. Every button
 * sets _currTempLvl to the old or new level before closing, and OnClose passes that value on.
 */
using System;
using UnityEngine;

public class WndNewUpgrade : BaseWndSingleton<WndNewUpgrade, WndNewUpgradeMono> {
	/// <summary>
	/// Invoked by OnClose with the chosen level.
	/// </summary>
	private Action<int> _clickOK;

	/// <summary>
	/// The level handed to _clickOK: _currTempOldLvl when the player declines, _currTempNewLvl when
	/// the player pays.
	/// </summary>
	private int _currTempLvl;

	private int _currTempOldLvl;

	private int _currTempNewLvl;
	/// <summary>
	/// Diamond price of the upgrade, also shown in txtDiamon.
	/// </summary>
	private int _currCT = 3;

	public WndNewUpgrade() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		CommonFunction.SetButtonClick(base.mono.objClose, delegate (GameObject obj) {
			this._currTempLvl = this._currTempOldLvl;
			this.OnClose();
		});
		CommonFunction.SetButtonClick(base.mono.btnAds, delegate (GameObject obj) {
			// The click event is sent before the video and the show event only on reward, with the
			// same fields.
			JsonValue param = JsonValue.Object();
			param.Add("lev", CommonFunction.GetCurrPlayerLvl());
			param.Add("ad_type", "激励视频");
			param.Add("ad_position", "免费升级");
			param.Add("ad_reason", "英雄升级");
			param.Add("ad_reasonid", "英雄升级");
			CommonFunction.SendUserJsonToServer("gt_ad_button_click", param);
			AdsManager.instance.ShowRewardVideo(ADType.NO_2, new Callback(delegate {
				JsonValue showParam = JsonValue.Object();
				showParam.Add("lev", CommonFunction.GetCurrPlayerLvl());
				showParam.Add("ad_type", "激励视频");
				showParam.Add("ad_position", "免费升级");
				showParam.Add("ad_reason", "英雄升级");
				showParam.Add("ad_reasonid", "英雄升级");
				CommonFunction.SendUserJsonToServer("gt_ad_show", showParam);
				this._currTempLvl = this._currTempNewLvl;
				this.OnClose();
			}));
		});
		CommonFunction.SetButtonClick(this.mono.btnDiamond, delegate (GameObject obj) {
			// As on the ad path, only the success callback switches to the new level.
			CommonFunction.ProcessingPlayerCT(_currCT, false, "英雄升级", delegate {
				this._currTempLvl = this._currTempNewLvl;
				this.OnClose();
			});
		});
	}

	public override void OnOpen() {
		base.OnOpen();
	}

	public override void OnClose() {
		base.OnClose();
		if (this._clickOK != null) {
			this._clickOK(this._currTempLvl);
		}
	}

	public void OnData(int _lvl, Action<int> _ac) {
		this.OnOpen();
		JsonValue param = JsonValue.Object();
		param.Add("lev", CommonFunction.GetCurrPlayerLvl());
		param.Add("ad_type", "激励视频");
		param.Add("ad_position", "免费升级");
		param.Add("ad_reason", "英雄升级");
		param.Add("ad_reasonid", "英雄升级");
		CommonFunction.SendUserJsonToServer("gt_ad_button_show", param);
		this._clickOK = _ac;
		CommonFunction.SetText(base.mono.txtTitleDesc_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1063));
		CommonFunction.SetText(base.mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1062));
		CommonFunction.SetText(base.mono.txtAds_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1005));
		CommonFunction.SetText(this.mono.txtDiamon, _currCT.ToString());
		ModelData modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_lvl);
		if (modelData != null) {
			CommonFunction.SetIcon(base.mono.imgHeroIcon_1, modelData.IconName);
			CommonFunction.SetText(base.mono.txtHeroName_1, modelData.GetName());
			CommonFunction.SetText(base.mono.txtHeroLvl_1, "lv." + _lvl);
		}
		// Remembered so the close button can return the unchanged level.
		this._currTempOldLvl = _lvl;
		int maxRaise = 3;
		// Example: level 4 with max model id 6 and 20 models gives 7, capped to 6; the table size
		// cap applies after the max-id cap.
		int newLvl = _lvl + maxRaise;
		if (newLvl > GameDataManager.PlayerMaxModelId) {
			newLvl = GameDataManager.PlayerMaxModelId;
		}
		if (newLvl > BaseRefDataSingleton<RefModelList>.Instance.refList.Count) {
			newLvl = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;
		}
		this._currTempNewLvl = newLvl;
		ModelData newModelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(newLvl);
		if (newModelData != null) {
			CommonFunction.SetIcon(base.mono.imgHeroIcon_2, newModelData.IconName);
			CommonFunction.SetText(base.mono.txtHeroName_2, newModelData.GetName());
			CommonFunction.SetText(base.mono.txtHeroLvl_2, "lv." + newLvl);
		}
		CommonFunction.SetFadeObj(base.mono.objClose);
	}
}
