// The scenes the host registers: each builds its objects the way the scene file would hold them.
using System.Reflection;
using System.Text.RegularExpressions;
using Photon.Pun;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace Play
{
    public static class Scenes
    {
        /// <summary>
        /// Main's startup script loads this name, and Register binds the menu builder to it.
        /// </summary>
        public const string Menu = "Scene_Ui_New";

        /// <summary>
        /// The counts must be in place before any scene is built, because SceneBuilder reads them
        /// while filling fields.
        /// </summary>
        public static void Register()
        {
            // Twelve board cells fill BuildBoard's 4-by-3 grid: i % 4 gives columns 0 to 3 and i /
            // 4 gives rows 0 to 2.
            SceneBuilder.Counts["GridBaseMono._list"] = 12;
            SceneBuilder.Counts["WndHatTrickMono.wndItems"] = 3;
            SceneBuilder.Counts["WndNewLottery3Mono.lstLineImg"] = 5;
            SceneBuilder.Counts["WndNewLottery3Mono.lstRewardRecv"] = 5;
            // goRewards and txtRewards must have the same count, because ChestPanels pairs them by
            // index.
            SceneBuilder.Counts["WndNewLottery3Mono.goRewards"] = 6;
            SceneBuilder.Counts["WndNewLottery3Mono.txtRewards"] = 6;
            SceneBuilder.Counts["WndNewLottery3Mono.spriteMultiple"] = 3;
            SceneBuilder.Counts["WndNewRewardShowMono.showImageList"] = 6;
            SceneBuilder.Counts["WndNewRewardShowMono.showTextList"] = 6;
            // Ten wait rows, which SetInspectorValues numbers from 1 to 10.
            SceneBuilder.Counts["WndNewWaitMono._infoList"] = 10;
            SceneManager.RegisterScene(Menu, BuildMenu);
            BattleScene.Register();
        }

        /// <summary>The main menu: the canvas with every window (closed but the main window and the top bar), MgrNewMain and LaunchManager.</summary>
        public static void BuildMenu()
        {
            Host.BuildScene(() =>
            {
                // The canvas and Ui_Offline get RectTransforms, so every child SceneBuilder makes
                // beneath them gets one too.
                GameObject canvas = new GameObject("Canvas");
                canvas.AddComponent<RectTransform>();
                canvas.AddComponent<Canvas>();
                GameObject offline = new GameObject("Ui_Offline");
                offline.AddComponent<RectTransform>();
                offline.transform.SetParent(canvas.transform, false);
                // Builds every window as a child object of Ui_Offline, following WndNewMono's
                // serialized fields.
                WndNewMono wndMono = (WndNewMono)SceneBuilder.Fill(offline, typeof(WndNewMono));
                // GetFields() lists only public instance fields. Every window found there except
                // the main window and the common bar is deactivated.
                foreach (FieldInfo f in typeof(WndNewMono).GetFields())
                {
                    Component window = f.GetValue(wndMono) as Component;
                    if (window != null && window != wndMono.wndNewMainMono && window != wndMono.wndNewCommonMono) window.gameObject.SetActive(false);
                }
                BuildBoard(wndMono.wndNewMainMono);
                SetInspectorValues(wndMono);

                new GameObject("MgrNewMain").AddComponent<MgrNewMain>().wndMono = wndMono;
                GameObject launch = new GameObject("LaunchManager");
                launch.AddComponent<PhotonView>();
                // The PhotonView is added before LaunchManager, so it is already on the object
                // when LaunchManager is added.
                launch.AddComponent<LaunchManager>();
            });
        }

        /// <summary>The numbers the scene file sets on the windows' rows: calendar days (only days 3 and 7 carry the wing mask), challenge tiers (only 3 to 5 pay), odds rows.</summary>
        static void SetInspectorValues(WndNewMono wndMono)
        {
            WndNewEightDayItemMono[] days = { wndMono.wndNewEightDayMono.dayItem_1, wndMono.wndNewEightDayMono.dayItem_2, wndMono.wndNewEightDayMono.dayItem_3,
                wndMono.wndNewEightDayMono.dayItem_4, wndMono.wndNewEightDayMono.dayItem_5, wndMono.wndNewEightDayMono.dayItem_6, wndMono.wndNewEightDayMono.dayItem_7 };
            // Days are numbered 1 to 7. Indexes 2 and 6 (days 3 and 7) skip the hiding below and
            // keep their mask, wing and name mask active.
            for (int i = 0; i < days.Length; i++)
            {
                days[i].itemId = i + 1;
                if (i == 2 || i == 6) continue;
                days[i].objMask.SetActive(false);
                days[i].objWing.SetActive(false);
                days[i].objMask_Name.SetActive(false);
            }
            WndNewChallengeItemMono[] tiers = { wndMono.wndNewChallengeMono.item_1, wndMono.wndNewChallengeMono.item_2, wndMono.wndNewChallengeMono.item_3,
                wndMono.wndNewChallengeMono.item_4, wndMono.wndNewChallengeMono.item_5 };
            for (int i = 0; i < tiers.Length; i++)
            {
                tiers[i].itemIndex = i + 1;
                // Tiers 1 and 2 get 0; the rest get 10 times their tier number: tier 3 gets 30,
                // tier 4 gets 40, tier 5 gets 50.
                tiers[i].itemValue = i < 2 ? 0 : 10 * (i + 1);
            }
            WndNewChanceItemMono[] odds = { wndMono.wndNewChanceMono.item_1, wndMono.wndNewChanceMono.item_2, wndMono.wndNewChanceMono.item_3,
                wndMono.wndNewChanceMono.item_4, wndMono.wndNewChanceMono.item_5, wndMono.wndNewChanceMono.item_6 };
            // The id and value arrays are paired with the six odds rows by index, so all three
            // must stay the same length.
            int[] oddsIds = { 1051, 1052, 1053, 1054, 1055, 1002 };
            int[] oddsValues = { 8, 30, 2, 9, 50, 1 };
            for (int i = 0; i < odds.Length; i++)
            {
                odds[i].itemId = oddsIds[i];
                odds[i].itemValue = oddsValues[i];
            }
            WndHatTrickMono hat = wndMono.wndHatTrickMono;
            // The three hat buttons are moved under the btns container.
            foreach (GameObject b in new[] { hat.btnPlay, hat.btnAds, hat.btnDisable }) b.transform.SetParent(hat.btns.transform, false);
            // There are three hat items, set by the count in Register; each has its effect hidden.
            foreach (WndItemHat item in hat.wndItems) item.goFx.SetActive(false);
            // The wait list rows are numbered 1 to 10, in list order.
            for (int i = 0; i < wndMono.wndNewWaitMono._infoList.Count; i++) wndMono.wndNewWaitMono._infoList[i].index = i + 1;
            Template(wndMono.wndNewWaitMono.ItemPrefab, typeof(WaitItem));
            // The score number objects get a MeshRenderer added.
            foreach (GameObject wheel in new[] { wndMono.wndNewResultMono2.scorNum_01, wndMono.wndNewResultMono2.scorNum_02, wndMono.wndNewResultMono2.scorNum_03 }) wheel.AddComponent<MeshRenderer>();
            wndMono.wndNewResultMono.scorNum_01.AddComponent<MeshRenderer>();
            Template(wndMono.wndNewShopMono.objItemHero, typeof(WndNewShopItemMono));
            Template(wndMono.wndNewShopMono.objItemPrivilege, typeof(WndNewShopItem2Mono));
            Template(wndMono.wndNewSelectMono.objItem, typeof(WndNewSelectItemMono));
            Template(wndMono.wndNewWingsSelectMono.objItem, typeof(WndNewWingsSelectItemMono));
            Carousel(wndMono.wndNewSelectMono.objGrid, wndMono.wndNewSelectMono.objParent);
            Carousel(wndMono.wndNewWingsSelectMono.objGrid, wndMono.wndNewWingsSelectMono.objParent);
            GuideSteps(wndMono.wndNewbieMono);
            // The time shop button goes inside objMenu, which is hidden on the next line, so the
            // button is hidden along with the menu.
            wndMono.wndNewMainMono.btnTimeShop.transform.SetParent(wndMono.wndNewMainMono.objMenu.transform, false);
            wndMono.wndNewMainMono.objMenu.SetActive(false);
            wndMono.wndNewMainMono.wndNewBattleMono.gameObject.SetActive(false);
            wndMono.wndNewMainMono.btnAdsGold.SetActive(false);
            wndMono.WndNewGuidePanelMono.ExitBtn.SetActive(false);
            wndMono.wndNewCommonMono.autoCombineText.transform.SetParent(wndMono.wndNewCommonMono.autoCombineText_Root.transform, false);
            ChestPanels(wndMono.wndNewLottery3Mono);
            Template(wndMono.wndNewResultMono.objItem, typeof(WndNewResultItemMono));
            Template(wndMono.wndNewResultMono2.objItem, typeof(WndNewResultItemMono));
            // The country list's template is a new child "Subitem" of the country window. It is
            // filled with its item component, hidden, and registered as the scroll view's item
            // prefab.
            GameObject flag = new GameObject("Subitem");
            flag.transform.SetParent(wndMono.wndNewCountrySelectMono.transform, false);
            Template(flag, typeof(WndNewCountrySelectItemMono));
            wndMono.wndNewCountrySelectMono.LoopScrollView.ItemPrefabDataList.Add(new SuperScrollView.GridViewItemPrefabConfData { mItemPrefab = flag });
        }

        /// <summary>The lottery's chest preview and chest prize panels, each holding its rows (the multiplier's image and text, the gold, the diamonds),
        /// and the prize window (hidden until a prize shows) holding its claim button, the wheel's prizes and the chest panel.</summary>
        static void ChestPanels(WndNewLottery3Mono lottery)
        {
            // The order matters: the rows built on the first two lines are moved under goChestInfo
            // on the third.
            Row(lottery.goChestInfoMultiple, lottery.imgChestMultiple, lottery.txtChestMultipleDesc);
            Row(lottery.goChestInfoDiamond, lottery.txtChestDiamond);
            Row(lottery.goChestInfo, lottery.goChestPoint.transform, lottery.goChestInfoMultiple.transform, lottery.txtChestGold, lottery.goChestInfoDiamond.transform);
            Row(new GameObject("goChestMultiple2"), lottery.imgChestMultiple2, lottery.txtChestMultipleDesc2);
            Row(new GameObject("goChestDiamond2"), lottery.txtChestDiamond2);
            Row(lottery.goChestPanel, lottery.imgChestMultiple2.transform.parent, lottery.txtChestGold2, lottery.txtChestDiamond2.transform.parent);
            // Each prize object gets the text with the same index; this relies on the equal counts
            // set in Register.
            for (int i = 0; i < lottery.goRewards.Count; i++) Row(lottery.goRewards[i], lottery.txtRewards[i]);
            foreach (GameObject prize in lottery.goRewards) prize.transform.SetParent(lottery.goRewardPanel.transform, false);
            Row(lottery.btnRewardClose, lottery.txtRewardClose);
            // goRewardShow ends up holding the close button, the prize panel and the chest panel,
            // so hiding it hides all three.
            Row(lottery.goRewardShow, lottery.btnRewardClose.transform, lottery.goRewardPanel.transform, lottery.goChestPanel.transform);
            Row(lottery.goMultiple, lottery.txtMultiple);
            lottery.goRewardShow.SetActive(false);
        }

        /// <summary>
        /// Moves each part under the row, keeping the part's local position, rotation and scale.
        /// </summary>
        static void Row(GameObject row, params Component[] parts)
        {
            foreach (Component c in parts) c.transform.SetParent(row.transform, false);
        }

        /// <summary>A picker's strip: items 100 wide and 412 apart, so the window's 512 a step from -100 brings item N onto the centre marker.</summary>
        static void Carousel(GameObject grid, GameObject centre)
        {
            // With 100-wide items, a spacing of 412 gives a pitch of 512 from one item to the
            // next.
            grid.AddComponent<HorizontalLayoutGroup>().spacing = 412;
            centre.transform.localPosition = new Vector3(462, 155, 0);
        }

        /// <summary>The guide's steps, hidden until the guide shows one; each holds its button, texts and animation (the buy price in step 2, the player card in step 3).</summary>
        static void GuideSteps(WndNewbieMono guide)
        {
            // Index n - 1 holds StepN, so a number in a child's name must be from 1 to 12.
            GameObject[] steps = { guide.Step1, guide.Step2, guide.Step3, guide.Step4, guide.Step5, guide.Step6, guide.Step7, guide.Step8, guide.Step9, guide.Step10, guide.Step11, guide.Step12 };
            // Runs backwards because SetParent takes children out of the guide, which would shift
            // the indexes of children not yet visited.
            for (int i = guide.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = guide.transform.GetChild(i);
                // Matches names that start with Step or Anim, then a number, then an optional
                // suffix with no digits: "Anim3" and "Step12Text" match and go under Step3 and
                // Step12. The step objects themselves, such as "Step3", are excluded and stay
                // where they are.
                Match m = Regex.Match(child.name, "^(?:Step|Anim)(\\d+)\\D*$");
                if (m.Success && child.name != "Step" + m.Groups[1].Value) child.SetParent(steps[int.Parse(m.Groups[1].Value) - 1].transform, false);
            }
            foreach (Component c in new Component[] { guide.BuyPrice, guide.BuyIcon }) c.transform.SetParent(guide.Step2.transform, false);
            foreach (Component c in new Component[] { guide.txtRankName, guide.txtPlayerName, guide.txtPlayerLevelUpFill, guide.imgRankBg, guide.imgRankIcon, guide.imgPlayerLevelUpFill })
                c.transform.SetParent(guide.Step3.transform, false);
            // The steps are hidden only after their children have been moved into them.
            foreach (GameObject step in steps) step.SetActive(false);
        }

        /// <summary>A list row's template: its mono filled, hidden until copies of it are shown.</summary>
        static void Template(Component template, System.Type mono)
        {
            Template(template.gameObject, mono);
        }

        static void Template(GameObject template, System.Type mono)
        {
            // The component is filled first and the object hidden after.
            SceneBuilder.Fill(template, mono);
            template.SetActive(false);
        }

        /// <summary>The merge board's cells (numbered, each with its highlight, laid out 4 by 3, 40 apart), the bin below them, the pet template and the board's helpers.</summary>
        static void BuildBoard(WndNewMainMono main)
        {
            for (int i = 0; i < main.gridBaseMono._list.Count; i++)
            {
                MyBaseItem cell = main.gridBaseMono._list[i];
                cell.itemId = i + 1;
                // i = 5 gives column 1 and row 1, so x = -60 + 40 = -20 and y = 40 - 40 = 0. The
                // cells span x from -60 to 60 and y from 40 to -40.
                cell.transform.localPosition = new Vector3(-60 + 40 * (i % 4), 40 - 40 * (i / 4), 0);
                // Each cell's itemObj gets an empty "highlight" child.
                new GameObject("highlight").transform.SetParent(cell.itemObj.transform, false);
            }
            // Both delete buttons share (100, -80), below the lowest row at y -40.
            main.btnDelete.transform.localPosition = main.btnDeleteSelect.transform.localPosition = new Vector3(100, -80, 0);
            GameObject pet = main.objPetItem.gameObject;
            pet.AddComponent<RectTransform>();
            pet.AddComponent<Image>();
            pet.AddComponent<CustomDepth>();
            // The egg button is wrapped in a new btnEggRoot object under the main window.
            GameObject eggRoot = new GameObject("btnEggRoot");
            eggRoot.transform.SetParent(main.transform, false);
            main.btnEgg.transform.SetParent(eggRoot.transform, false);
            ((CombineGuideLogic)SceneBuilder.Fill(main.gameObject, typeof(CombineGuideLogic))).ImageMask.SetActive(false);
            SceneBuilder.Fill(main.btnDeleteSelect, typeof(BtnScaleMono));
            main.btnDeleteSelect.SetActive(false);
            main.imgCombineShadow.gameObject.SetActive(false);
        }
    }
}
