/*
 * Sells three time-skip packs for diamonds, each paying the income that 4, 12 or 24 hours would
 * produce. OnData runs on every open and shows each pack's live or gray button according to
 * whether the player's diamonds cover its price. It then fills the gold amounts and caches them in
 * _gold1 to _gold3 for the click handlers' fly effect. When no income comes back for the shortest
 * span, all packs are grayed and show zero.
 */
using UnityEngine;

public class WndNewTimeShop : BaseWndSingleton<WndNewTimeShop, WndNewTimeShopMono> {

	/// <summary>
	/// Prices line up with _secs by index: 80 diamonds buys 14400 seconds, 200 buys 43200 and 360
	/// buys 86400.
	/// </summary>
	private int[] _diamonds = new int[] {80, 200, 360};

	private int[] _secs = new int[] {14400, 43200, 86400};

	/// <summary>
	/// Gold strings computed at open time; the buy handlers pass them unchanged to the fly effect.
	/// </summary>
	private string _gold1 = "0";

	private string _gold2 = "0";

	private string _gold3 = "0";

	public WndNewTimeShop() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		CommonFunction.SetButtonClick(base.mono.objClose, (GameObject _o) => {
			this.OnClose();
		});
		CommonFunction.SetButtonClick(base.mono.objDiamond_1, (GameObject _o) => {
			// The same helper is called with false here and with true on WndNewUnLock's reward
			// paths; closing and the fly effect run inside the callback it is given.
			CommonFunction.ProcessingPlayerCT(_diamonds[0], false, "时间道具", () => {
				this.OnClose();
				CommonFunction.GoldFlyEffect(this._gold1);
			});
		});
		CommonFunction.SetButtonClick(base.mono.objDiamond_2, (GameObject _o) => {
			CommonFunction.ProcessingPlayerCT(_diamonds[1], false, "时间道具", () => {
				this.OnClose();
				CommonFunction.GoldFlyEffect(_gold2);
			});
		});
		CommonFunction.SetButtonClick(base.mono.objDiamond_3, (GameObject _o) => {
			CommonFunction.ProcessingPlayerCT(_diamonds[2], false, "时间道具", () => {
				this.OnClose();
				CommonFunction.GoldFlyEffect(_gold3);
			});
		});
	}

	public override void OnOpen() {
		base.OnOpen();
		this.OnData();
	}

	public override void OnClose() {
		base.OnClose();
	}

	private void OnData() {
		int playerCT = GameDataManager.PlayerCurrencyCT;
		// Hiding both variants first lets each check below turn on exactly one of them.
		CommonFunction.SetObjActive(base.mono.objDiamond_1, false);
		CommonFunction.SetObjActive(base.mono.objDiamond_2, false);
		CommonFunction.SetObjActive(base.mono.objDiamond_3, false);
		CommonFunction.SetObjActive(base.mono.objGray_1, false);
		CommonFunction.SetObjActive(base.mono.objGray_2, false);
		CommonFunction.SetObjActive(base.mono.objGray_3, false);
		CommonFunction.SetText(base.mono.txtDiamonVlue_1, _diamonds[0].ToString());
		CommonFunction.SetText(base.mono.txtDiamonGrayValue_1, _diamonds[0].ToString());
		CommonFunction.SetText(base.mono.txtDiamonVlue_2, _diamonds[1].ToString());
		CommonFunction.SetText(base.mono.txtDiamonGrayValue_2, _diamonds[1].ToString());
		CommonFunction.SetText(base.mono.txtDiamonVlue_3, _diamonds[2].ToString());
		CommonFunction.SetText(base.mono.txtDiamonGrayValue_3, _diamonds[2].ToString());
		// Example: 250 diamonds lights packs 1 and 2 and grays pack 3.
		if (playerCT >= _diamonds[0]) {
			CommonFunction.SetObjActive(base.mono.objDiamond_1, true);
		} else {
			CommonFunction.SetObjActive(base.mono.objGray_1, true);
		}

		if (playerCT >= _diamonds[1]) {
			CommonFunction.SetObjActive(base.mono.objDiamond_2, true);
		} else {
			CommonFunction.SetObjActive(base.mono.objGray_2, true);
		}

		if (playerCT >= _diamonds[2]) {
			CommonFunction.SetObjActive(base.mono.objDiamond_3, true);
		} else {
			CommonFunction.SetObjActive(base.mono.objGray_3, true);
		}

		this._gold1 = CommonFunction.GetIncomeFormLastTimeToNowBak(_secs[0], false);
		// An empty result for the shortest span grays every pack, overriding the affordability
		// checks above; _gold2 and _gold3 keep earlier values, but their buttons stay hidden.
		if (string.IsNullOrEmpty(this._gold1)) {
			CommonFunction.SetText(base.mono.txtGoldValue_1, "0");
			CommonFunction.SetText(base.mono.txtGoldValue_2, "0");
			CommonFunction.SetText(base.mono.txtGoldValue_3, "0");
			CommonFunction.SetObjActive(base.mono.objDiamond_1, false);
			CommonFunction.SetObjActive(base.mono.objDiamond_2, false);
			CommonFunction.SetObjActive(base.mono.objDiamond_3, false);
			CommonFunction.SetObjActive(base.mono.objGray_1, true);
			CommonFunction.SetObjActive(base.mono.objGray_2, true);
			CommonFunction.SetObjActive(base.mono.objGray_3, true);
		} else {
			CommonFunction.SetText(base.mono.txtGoldValue_1, this._gold1);
			this._gold2 = CommonFunction.GetIncomeFormLastTimeToNowBak(_secs[1], false);
			CommonFunction.SetText(base.mono.txtGoldValue_2, this._gold2);
			this._gold3 = CommonFunction.GetIncomeFormLastTimeToNowBak(_secs[2], false);
			CommonFunction.SetText(base.mono.txtGoldValue_3, this._gold3);
		}
	}
}
