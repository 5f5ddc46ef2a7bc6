/*
 * Grants one extra battle record per rewarded video, up to two videos per day. Opening resets the
 * daily video count when the stored date differs from today. It then fills the localized texts and
 * picks the live or disabled ad button from the remaining count. The reward path updates both
 * counts, broadcasts a records refresh and closes the window.
 */
using UnityEngine;

public class WndNewTicket : BaseWndSingleton<WndNewTicket, WndNewTicketMono> {
	private const string Key_TicketRecoverDate = "WndNewTicket_TicketRecoverDate";
	/// <summary>
	/// Only displayed, as the diamond price text.
	/// </summary>
	private int _currCT = 10;

	public WndNewTicket() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		CommonFunction.SetButtonClick(this.mono.objClose, delegate (GameObject obj) {
			this.OnClose();
		});

		CommonFunction.SetButtonClick(this.mono.btnAds, delegate (GameObject obj) {
			AdsManager.instance.ShowRewardVideo(ADType.NO_4, new Callback(delegate() {

				// The button state is chosen only in OnData, so after two rewards on one day the
				// next open shows the disabled button.
				GameDataManager.PlayerRecordsCount++;
				GameDataManager.EndlessGameVideoGetCount--;
				MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords, new object[0]);
				this.OnClose();
			}));
		});

		CommonFunction.SetButtonClick(this.mono.btnDiamond, delegate (GameObject obj) {
		});
	}

	public override void OnOpen() {
		base.OnOpen();
		OnData();
	}

	public override void OnClose() {
		base.OnClose();
	}

	private void OnData() {
		string currDateStr = CommonFunction.Getxxxx_xx_xx_Date();
		// The "NULL" default never matches a date, so the very first open also sets the count to
		// two.
		if (PlayerPrefs.GetString(Key_TicketRecoverDate, "NULL") != currDateStr) {
			PlayerPrefs.SetString(Key_TicketRecoverDate, currDateStr);
			GameDataManager.EndlessGameVideoGetCount = 2;
		}
		CommonFunction.SetText(this.mono.txtTitleDesc_Langugae, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1060));
		CommonFunction.SetText(this.mono.txtTitleName_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1059));
		CommonFunction.SetText(this.mono.txtAds_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1061));
		CommonFunction.SetText(this.mono.txtVideoTimes_Langugae, string.Format(BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(1118), GameDataManager.EndlessGameVideoGetCount));
		CommonFunction.SetText(this.mono.txtDiamond, this._currCT.ToString());

		if (GameDataManager.EndlessGameVideoGetCount > 0) {
			CommonFunction.SetObjActive(this.mono.btnAds, true);
			CommonFunction.SetObjActive(this.mono.btnAds_Disable, false);
		} else {
			CommonFunction.SetObjActive(this.mono.btnAds, false);
			CommonFunction.SetObjActive(this.mono.btnAds_Disable, true);
		}
	}
}
