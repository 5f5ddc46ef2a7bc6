/*
 * Hands out video gift boxes: five after a rewarded video, or one when the player closes the
 * window instead. Both paths close the window, trigger the main window's hero effect with the
 * matching count and push that many gifts. Each gift gets a level from
 * GiftThrower.GetVideoGiftLevel and the same visual name.
 */
using UnityEngine;

public class WndNewVideoGift : BaseWndSingleton<WndNewVideoGift, WndNewVideoGiftMono> {

	public WndNewVideoGift() {
	}

	public override void OnInit(GameObject _wnd) {
		base.OnInit(_wnd);
		CommonFunction.SetButtonClick(base.mono.showVideoObj, delegate (GameObject obj) {
			AdsManager.instance.ShowRewardVideo(ADType.NO_7, new Callback(() => {
				BaseWndSingleton<WndNewVideoGift, WndNewVideoGiftMono>.Instance.OnClose();
				BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.Open4HeroEffect(5);
				int currMaxlevel = GameDataManager.PlayerMaxModelId;
				if (currMaxlevel < 3) {
					currMaxlevel = 3;
				}
				GiftThrowerConfig giftThrowerConfig = BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance.refDict[currMaxlevel];
				// Each gift draws its own level, so the five boxes can differ.
				for (int i = 0; i < 5; i++) {
					int _lvl = GiftThrower.instance.GetVideoGiftLevel();
					GiftThrower.instance.PushGift(GiftBoxType.VideoGift, _lvl, 1, "UI_Egg_02");
				}
			}));
		});
		CommonFunction.SetButtonClick(base.mono.closeObj, delegate (GameObject obj) {
			this.OnClose();
			// Declining still yields one gift, matched by an effect count of 1.
			BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.Open4HeroEffect(1);
			int currMaxlevel = GameDataManager.PlayerMaxModelId;
			if (currMaxlevel < 3) {
				currMaxlevel = 3;
			}
			GiftThrowerConfig giftThrowerConfig = BaseRefDataSingleton<RefGiftThrowerConfigList>.Instance.refDict[currMaxlevel];
			int level = GiftThrower.instance.GetVideoGiftLevel();
			GiftThrower.instance.PushGift(GiftBoxType.VideoGift, level, 1, "UI_Egg_02");
		});
	}

	public override void OnOpen() {
		base.OnOpen();
		CommonFunction.SetFadeObj(base.mono.closeObj);
	}

	public override void OnClose() {
		base.OnClose();
	}
}
