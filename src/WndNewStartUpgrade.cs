/*
 * Offers, for one rewarded video, to raise the ad upgrade level to two above the player's highest
 * model id, capped at the model table size. If the player already reaches the last model of the
 * table, OpenWithCB runs the caller's callback at once. Otherwise it opens the window, fills the
 * preview and holds the callback until OnClose runs it once.
 */
using System;
using UnityEngine;

public class WndNewStartUpgrade : BaseWndSingleton<WndNewStartUpgrade, WndNewStartUpgradeMono> {

	private Callback cb;

	private int nowlvl;

	public WndNewStartUpgrade() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		this.cb = null;
		CommonFunction.SetButtonClick(base.mono.objClose, (GameObject _o) => {
			this.OnClose();
		});
		CommonFunction.SetButtonClick(base.mono.objAds, (GameObject _o) => {
			AdsManager.instance.ShowRewardVideo(ADType.NO_13, new Callback(() => {
				// A nonzero level here makes WndNewStartBuff.OpenWithCB skip its pop-ups from then
				// on.
				LaunchManager.instance.adsUpgradeLevel = this.nowlvl;
				this.OnClose();
			}));
		});
	}

	public override void OnOpen() {
		base.OnOpen();
	}

	public void OpenWithCB(Callback action) {
		this.nowlvl = 0;
		// Example: max id 5 with 20 models gives nowlvl 7 and texts +21%, +21% and +7%; max id 19
		// gives 21, capped to 20.
		if (GameDataManager.PlayerMaxModelId < BaseRefDataSingleton<RefModelList>.Instance.refList.Count) {
			this.nowlvl = GameDataManager.PlayerMaxModelId;
			this.cb = action;
			this.OnOpen();
			this.nowlvl += 2;
			if (this.nowlvl > BaseRefDataSingleton<RefModelList>.Instance.refList.Count) {
				this.nowlvl = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;
			}

			ModelData modelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(this.nowlvl);
			if (modelData != null) {
				CommonFunction.SetIcon(base.mono.heroIcon, modelData.IconName);
				CommonFunction.SetText(base.mono.heroName, modelData.GetName());
				CommonFunction.SetText(base.mono.herolvl, "lv." + this.nowlvl);
				CommonFunction.SetText(base.mono.heroPercent_1, "+" + this.nowlvl * 3 + "%");
				CommonFunction.SetText(base.mono.heroPercent_2, "+" + this.nowlvl * 3 + "%");
				CommonFunction.SetText(base.mono.heroPercent_3, "+" + this.nowlvl + "%");
			}
		} else {
			action();
		}
	}

	public override void OnClose() {
		base.OnClose();
		if (this.cb != null) {
			this.cb();
			this.cb = null;
		}
	}
}
