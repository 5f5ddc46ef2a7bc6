/*
 * Offers one random starting battle buff, shown as one of three icons, that the player claims by
 * watching a rewarded video. Claims are limited by a daily allowance and a ten-second lockout
 * after each claim. OpenWithCB decides whether to show this window, hand off to the upgrade
 * pop-up, or run the caller's callback at once. A stored callback runs once when the window
 * closes. AllRefresh and RefreshCountDown read the day-reset count from GetTodayCount and the last
 * claim time, then switch between the live ad button and its disabled twin with a countdown.
 */
using System;
using UnityEngine;

public class WndNewStartBuff : BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono> {

	private Callback cb;

	/// <summary>
	/// Shown as the diamond amount beside the ad button while claims remain.
	/// </summary>
	private int _diamond = 40;

	/// <summary>
	/// Holds 0 or the rolled buff, 1 to 3; 0 means a new roll is due, and the icon shown matches
	/// this value.
	/// </summary>
	public int randomBuffInt;

	public const string Key_RecordDays = "WndNewStartBuff_RecordDays";

	public WndNewStartBuff() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		this.cb = null;
		// Rolls once at init, so the same buff stays on offer across opens until a claim zeroes
		// it.
		this.RefreshRandomBuff();
		CommonFunction.SetButtonClick(base.mono.objClose, (GameObject obj) => {
			this.OnClose();
		});
		CommonFunction.SetButtonClick(base.mono.objAds, (GameObject obj) => {
			Android2Unity.instance.AppLog_UmengReport("StartBuff_ADS_Before", null, 0);
			// On reward, the offered buff is saved before randomBuffInt is zeroed and rerolled, so
			// the player gets the buff they saw and the next open offers a fresh one.
			AdsManager.instance.ShowRewardVideo(ADType.NO_13, new Callback(() => {
				GameDataManager.PlayerBattleBuffType = randomBuffInt;
				GameDataManager.PlayerTodayStartBuffCount--;
				randomBuffInt = 0;
				RefreshRandomBuff();
				// With the claim time stamped as now, the AllRefresh below shows the disabled
				// button with "00:10", because zero seconds have passed.
				GameDataManager.PlayerLastStartBuffTime = CommonFunction.GetIntTime(DateTime.Now);
				BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.RefreshStartBuffUI();
				AllRefresh();
				Android2Unity.instance.AppLog_UmengReport("StartBuff_ADS", null, 0);
				// Closing runs any stored callback before the buff pop-up opens.
				OnClose();
				BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.OpenShowBuff(GameDataManager.PlayerBattleBuffType);
				Android2Unity.instance.AppLog_UmengReport("Potion_Reward_Ads", null, 0);
			}));
		});
	}

	public override void OnOpen() {
		base.OnOpen();
		this.AllRefresh();
	}

	public void OpenWithCB(Callback c) {
		// A player who already holds a battle buff or an ad upgrade level goes straight to the
		// callback, with no pop-up.
		if (GameDataManager.PlayerBattleBuffType > 0 || LaunchManager.instance.adsUpgradeLevel > 0) {
			c();
		} else {
			// Range(int, int) excludes the upper bound, so roll is 0 or 1. That gives an even split
			// between the upgrade pop-up and this one.
			int roll = UnityEngine.Random.Range(0, 2);
			if (roll < 1) {
				BaseWndSingleton<WndNewStartUpgrade, WndNewStartUpgradeMono>.Instance.OpenWithCB(c);
			} else {
				// The callback is held until OnClose, which runs it once and clears it.
				cb = c;
				this.OnOpen();
			}
		}
	}

	private void AllRefresh() {
		// Reading the count first also applies the daily reset before the button state is chosen.
		int todayCount = WndNewStartBuff.GetTodayCount();
		CommonFunction.SetObjActive(base.mono.TimesText.gameObject, false);
		this.RefreshUI();
		if (todayCount > 0) {
			CommonFunction.SetObjActive(base.mono.objAds, true);
			CommonFunction.SetObjActive(base.mono.objAds_Disable, false);
			CommonFunction.SetText(base.mono.txtGetDiamondCount, this._diamond.ToString());
			this.RefreshCountDown();
		} else {
			CommonFunction.SetObjActive(base.mono.objAds, false);
			CommonFunction.SetObjActive(base.mono.objAds_Disable, true);
			CommonFunction.SetText(base.mono.objAds_Disable_CountDown, "00:00");
		}
	}

	public override void OnClose() {
		base.OnClose();
		// Clearing the callback after the call keeps a second close from repeating the caller's
		// step.
		if (cb != null) {
			cb();
			cb = null;
		}
	}

	private void RefreshRandomBuff() {
		if (this.randomBuffInt == 0) {
			// Range with int bounds excludes the upper one, so the roll is 1, 2 or 3, matching the
			// three icons.
			this.randomBuffInt = UnityEngine.Random.Range(1, 4);
			this.RefreshUI();
		}
	}

	private void RefreshUI() {
		CommonFunction.SetObjActive(base.mono.startbuff_01_icon, this.randomBuffInt == 1);
		CommonFunction.SetObjActive(base.mono.startbuff_02_icon, this.randomBuffInt == 2);
		CommonFunction.SetObjActive(base.mono.startbuff_03_icon, this.randomBuffInt == 3);
	}

	public void RefreshCountDown() {
		if (WndNewStartBuff.GetTodayCount() <= 0) {
			CommonFunction.SetObjActive(base.mono.objAds, false);
			CommonFunction.SetObjActive(base.mono.objAds_Disable, true);
			CommonFunction.SetText(base.mono.objAds_Disable_CountDown, "00:00");
		} else {
			int IntTime = GameDataManager.PlayerLastStartBuffTime;
			// Example: last ad at 100 and now 104 gives seconds 4, so 6 seconds remain and the text
			// reads "00:06".
			int seconds = CommonFunction.GetIntTime(DateTime.Now) - IntTime;
			// A claim time later than now makes seconds negative and the countdown longer; for
			// example, -5 gives 15 and shows "00:15".
			if (seconds < 10) {
				seconds = 10 - seconds;
				CommonFunction.SetObjActive(base.mono.objAds_Disable, true);
				CommonFunction.SetObjActive(base.mono.objAds, false);
				CommonFunction.SetText(base.mono.objAds_Disable_CountDown, (seconds / 60).ToString("D2") + ":" + (seconds % 60).ToString("D2"));
			} else {
				CommonFunction.SetObjActive(base.mono.objAds, true);
				CommonFunction.SetObjActive(base.mono.objAds_Disable, false);
			}
		}
	}

	public static int GetTodayCount() {
		string s = CommonFunction.Getxxxx_xx_xx_Date();
		// The "NULL" default never equals a real date, so the very first call also resets; the key
		// string has the same value as Key_RecordDays.
		if (PlayerPrefs.GetString("WndNewStartBuff_RecordDays", "NULL") != s) {
			// Each new day restores the allowance to 999 claims, which the ad reward then
			// decrements.
			GameDataManager.PlayerTodayStartBuffCount = 999;
			PlayerPrefs.SetString("WndNewStartBuff_RecordDays", s);
		}
		return GameDataManager.PlayerTodayStartBuffCount;
	}
}
