/*
 * Tests the merge board of the main menu window by driving it with simulated clicks and drags.
 * Each test checks both the pets held in the window's cell dictionary and the board string saved
 * under "PlayerModelsData". Every test first saves a board as JSON, mapping cell numbers to pet
 * levels, then starts the menu, so the window builds its pets from that string. Helpers find a pet
 * by its cell, give the screen points of a cell and of the delete button, and perform a drag
 * followed by simulated time. Gold is stored as a string, so tests parse it or compare it as text.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace Game.Tests
{
    public class BoardTests : EngineTest
    {
        /// <summary>
        /// The getter asks the singleton again on every access, so after the menu is restarted it
        /// returns the newly built window.
        /// </summary>
        static WndNewMain Main { get { return BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance; } }

        /// <summary>The menu started past the newbie guide with the saved board {"cell": level}.</summary>
        static void StartBoard(string board)
        {
            // This is set before StartMenu so the menu starts with it. The merge-guide test lowers
            // it only after the start and then shows the guide itself.
            GameDataManager.HandGuideLevel = 5;
            // Keys are cell numbers counted from 1 and values are levels: {"1":3} is a level-3 pet
            // on cell 1. It is stored before the menu starts so the board is built from it.
            PlayerPrefs.SetString("PlayerModelsData", board);
            MenuTests.StartMenu();
        }

        /// <summary>
        /// Returns null for an empty cell, which lets tests assert that a cell was emptied. An
        /// occupied cell's pet is cast to PetItemMoveMono, the draggable kind.
        /// </summary>
        static PetItemMoveMono Pet(int cell)
        {
            PetItemBase pet;
            return Main._dicPetItemList.TryGetValue(cell, out pet) ? (PetItemMoveMono)pet : null;
        }

        /// <summary>
        /// Cells are numbered from 1 but the grid list is zero-based, so cell 7 is _list[6]. Only x
        /// and y of the world position are kept as the 2D drag point.
        /// </summary>
        static Vector2 CellPos(int cell)
        {
            Vector3 p = Main.mono.gridBaseMono._list[cell - 1].transform.position;
            return new Vector2(p.x, p.y);
        }

        /// <summary>
        /// The delete button's position, used as the drop point that removes a pet.
        /// </summary>
        static Vector2 BinPos
        {
            get { Vector3 p = Main.mono.btnDelete.transform.position; return new Vector2(p.x, p.y); }
        }

        /// <summary>The player drags the pet of the cell to the point and lets go; a second passes.</summary>
        static void Drag(int cell, Vector2 to)
        {
            // The drag begins at the pet's own cell position, so the pet is picked up where it
            // stands. The second of simulated time that follows lets a move, merge or glide back
            // finish before the caller asserts.
            HostInput.Drag(Pet(cell).gameObject, CellPos(cell), to, 5);
            Host.RunFor(1f);
        }

        /// <summary>
        /// Reads the saved string itself, so assertions check what the game persisted rather than
        /// what the window shows.
        /// </summary>
        static string Board { get { return PlayerPrefs.GetString("PlayerModelsData"); } }

        [Fact]
        public void BuyingPutsALevelOneHeroOnTheFirstFreeCellAndAFullBoardRefuses()
        {
            // A single pet on cell 1 leaves cell 2 as the first free cell, which is where the
            // bought hero must land.
            StartBoard("{\"1\":3}");
            int gold = int.Parse(GameDataManager.PlayerCurrencyDT);

            HostInput.Click(Main.mono.btnBuy);
            // The extra half second lets the purchase finish and be saved before the checks run.
            Host.RunFor(1.5f);

            Assert.Equal(1, Pet(2).itemLvl);
            Assert.Equal("1", Pet(2).txtLvl.text);
            Assert.Equal("{\"1\":3,\"2\":1}", Board);
            // A purchase costs 100 gold: with 1000 gold beforehand, the string must read "900".
            Assert.Equal((gold - 100).ToString(), GameDataManager.PlayerCurrencyDT);

            // Ten level-one eggs fill the remaining ten cells (3 to 12), so the board holds twelve
            // pets and the next purchase has nowhere to go.
            GiftThrower.instance.PushGift(GiftBoxType.FreeGift, 1, 10, "UI_Egg_01");
            HostInput.Click(Main.mono.btnBuy);
            // The count stays at twelve and the gold is unchanged, so the refused purchase adds
            // nothing and charges nothing; the hint window shows why.
            Assert.Equal(12, Main._dicPetItemList.Count);
            Assert.Equal((gold - 100).ToString(), GameDataManager.PlayerCurrencyDT);
            Assert.Equal("The board is full", BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.mono.txtMessage.text);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void DraggingOntoAPetOfTheSameLevelMergesAndANewTopHeroOpensTheUnlock()
        {
            // The top model id starts at 2. Merging two level-2 pets into level 3 therefore makes
            // a new highest hero, which must raise the id to 3 and open the unlock window.
            GameDataManager.PlayerMaxModelId = 2;
            StartBoard("{\"1\":2,\"2\":2}");

            // Cell 2's pet is dropped on cell 1: the dragged pet disappears and the target holds
            // the merged level.
            Drag(2, CellPos(1));

            Assert.Null(Pet(2));
            Assert.Equal(3, Pet(1).itemLvl);
            Assert.Equal("3", Pet(1).txtLvl.text);
            // The emptied cell is dropped from the saved board entirely rather than being stored
            // with a zero.
            Assert.Equal("{\"1\":3}", Board);
            Assert.Equal(3, GameDataManager.PlayerMaxModelId);
            Assert.True(BaseWndSingleton<WndNewUnLock, WndNewUnLockMono>.Instance.isOpen);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void DraggingOntoAnotherLevelSwapsAndOntoAnEmptyCellMoves()
        {
            StartBoard("{\"1\":1,\"2\":4}");

            // Levels 1 and 4 differ, so the two pets swap cells, both in the window and in the
            // saved string.
            Drag(1, CellPos(2));
            Assert.Equal(4, Pet(1).itemLvl);
            Assert.Equal(1, Pet(2).itemLvl);
            Assert.Equal("{\"1\":4,\"2\":1}", Board);

            // Cell 7 is empty, so the pet moves there. It must be reparented under that cell's
            // itemParent at local origin, which centres it in the new cell.
            Drag(2, CellPos(7));
            Assert.Null(Pet(2));
            Assert.Equal(1, Pet(7).itemLvl);
            Assert.Same(Main.mono.gridBaseMono._list[6].itemParent.transform, Pet(7).transform.parent);
            Assert.Equal(Vector3.zero, Pet(7).transform.localPosition);
            Assert.Equal("{\"1\":4,\"7\":1}", Board);
        }

        [Fact]
        public void DroppingOnTheBinDeletesAndTheLastPetIsOnlyDeletedOnceConfirmed()
        {
            // Two pets are on the board, so deleting cell 2's pet does not empty it and needs no
            // confirmation.
            StartBoard("{\"1\":1,\"2\":2}");
            WndNewLastHero lastHero = BaseWndSingleton<WndNewLastHero, WndNewLastHeroMono>.Instance;

            Drag(2, BinPos);
            Assert.Null(Pet(2));
            Assert.False(lastHero.isOpen);
            Assert.Equal("{\"1\":1}", Board);

            // Dropping the last pet on the bin opens the last-hero window showing that pet's level
            // instead of deleting it.
            Drag(1, BinPos);
            Assert.True(lastHero.isOpen);
            Assert.Equal("Lv.1", lastHero.mono.txtHeroLvl.text);
            // Cancel sends the pet back to its cell (local position zero after half a second) and
            // leaves the save untouched.
            HostInput.Click(lastHero.mono.btnCancel);
            Host.RunFor(0.5f);
            Assert.Equal(Vector3.zero, Pet(1).transform.localPosition);
            Assert.Equal("{\"1\":1}", Board);

            // Confirming deletes the pet; a single frame is enough for both the dictionary and the
            // saved "{}".
            Drag(1, BinPos);
            HostInput.Click(lastHero.mono.btnOK);
            Host.Frame();
            Assert.Empty(Main._dicPetItemList);
            Assert.Equal("{}", Board);
            Assert.Empty(Host.Exceptions);
        }

        [Fact]
        public void StandingPetsCollectTheirIncome()
        {
            StartBoard("{\"1\":1,\"2\":1}");
            // Moving the last income time back 60 seconds makes the game owe a minute of income at
            // its next collection.
            GameDataManager.PlayerLastIncomeTimeStamp -= 60;

            Host.RunFor(5f);

            // Each standing pet shows the amount it collected as a popup.
            Assert.Equal("+10", Pet(1).txtGdIncome.text);
            // 2 gold a second for each of the two, over the minute (and the second or so the run takes)
            double gold = double.Parse(GameDataManager.PlayerCurrencyDT);
            Assert.InRange(gold, 740, 752);
            // The gold label must match the stored string exactly, which shows that the label is
            // refreshed after the collection.
            Assert.Equal(GameDataManager.PlayerCurrencyDT, Main.mono.txtGold.text);
        }

        [Fact]
        public void ARestartAfterFiveMinutesRebuildsTheBoardAndOffersTheOfflineIncome()
        {
            // The level-3 pet sits on cell 5 (list index 4), so the rebuild is checked away from
            // the first cell.
            StartBoard("{\"1\":1,\"5\":3}");
            // Host.Reset restarts the engine. The board must come back from the saved string
            // alone.
            Host.Reset();
            // 1000 seconds is more than the five minutes in the test's name, so the offline window
            // should open on the next start.
            GameDataManager.PlayerLastIncomeTimeStamp -= 1000;

            MenuTests.StartMenu();

            Assert.Equal(1, Pet(1).itemLvl);
            Assert.Equal(3, Pet(5).itemLvl);
            Assert.Same(Main.mono.gridBaseMono._list[4].itemParent.transform, Pet(5).transform.parent);
            WndNewOffline offline = BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance;
            Assert.True(offline.isOpen);
            // The time text reads h:m:s. Only minutes and seconds are added up, because 1000 s is
            // under an hour; the range allows for the time the start itself takes.
            string[] hms = offline.mono.txtTime.text.Split(':');
            int seconds = int.Parse(hms[1]) * 60 + int.Parse(hms[2]);
            Assert.InRange(seconds, 1000, 1002);
            // 2 + 8 gold a second
            Assert.Equal((seconds / 100.0).ToString("0.##") + "k", offline.mono.txtGold.text);
            // With gold set to zero, after collecting the currency must equal exactly the amount
            // the window showed.
            GameDataManager.PlayerCurrencyDT = "0";
            HostInput.Click(offline.mono.btnGet);
            Assert.False(offline.isOpen);
            Assert.Equal(offline.mono.txtGold.text, GameDataManager.PlayerCurrencyDT);
        }

        [Fact]
        public void TheEquippedWingsOfflineGainRaisesTheOfflineIncomeAndItsDouble()
        {
            // Wing 1 is owned and equipped before the menu starts, so its offline gain applies to
            // the offline income.
            WndNewWingsSelect.SetWings(1);
            GameDataManager.PlayerCurrWingsId = 1;
            StartBoard("{\"1\":1,\"5\":3}");
            Host.Reset();
            GameDataManager.PlayerLastIncomeTimeStamp -= 1000;

            MenuTests.StartMenu();

            WndNewOffline offline = BaseWndSingleton<WndNewOffline, WndNewOfflineMono>.Instance;
            string[] hms = offline.mono.txtTime.text.Split(':');
            int seconds = int.Parse(hms[1]) * 60 + int.Parse(hms[2]);
            // 10 gold a second, +5 % for wing 1
            Assert.Equal((seconds * 10.5 / 1000).ToString("0.##") + "k", offline.mono.txtGold.text);
            GameDataManager.PlayerCurrencyDT = "0";
            HostInput.Click(offline.mono.btnDoubleGet);
            // Double collection pays twice the raised rate: 1000 s at 21 gold a second gives
            // "21k".
            Assert.Equal((seconds * 21.0 / 1000).ToString("0.##") + "k", GameDataManager.PlayerCurrencyDT);
        }

        [Fact]
        public void BoughtAutoMergeMergesPairsEachSecondUntilItsTimeRunsOut()
        {
            // With the top id already 4, merging up to level 4 does not create a new highest hero.
            GameDataManager.PlayerMaxModelId = 4;
            StartBoard("{\"1\":1,\"2\":1,\"3\":2,\"4\":3}");
            WndNewCommonMono top = BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.mono;

            // Buying auto-merge starts its timer. After 4 s it reads 296, so it started from 300,
            // shown as "04:56".
            HostInput.Click(top.autoCombineBtn);
            try
            {
                Host.RunFor(4f);
                // Trace: 1+1 on cells 1 and 2 gives 2, then 2+2 gives 3, then 3+3 gives 4, one
                // merge each second, leaving only {"1":4}.
                Assert.Equal("{\"1\":4}", Board);
                Assert.Equal(296, AutoSystem.AutoTime);
                Assert.Equal("04:56", top.autoCombineText.text);

                // With one second left, the timer runs out during the next three seconds. The two
                // new level-1 eggs land on cells 2 and 3 and merge once, so the level 2 may end on
                // either cell.
                AutoSystem.AutoTime = 1;
                GiftThrower.instance.PushGift(GiftBoxType.FreeGift, 1, 2, "UI_Egg_01");
                Host.RunFor(3f);
                Assert.Matches("^\\{\"1\":4,\"[23]\":2\\}$", Board);
                Assert.True(top.autoCombineName_Root.activeSelf);
                Assert.False(top.autoCombineText.gameObject.activeInHierarchy);
            }
            finally
            {
                // AutoTime is static, so it is zeroed in finally; otherwise auto-merge would keep
                // running into later tests even if an assertion failed.
                AutoSystem.AutoTime = 0;
            }
        }

        [Fact]
        public void PushedEggsHatchOnFreeCellsAndWaitWhileTheBoardIsFull()
        {
            // Eleven pets leave cell 12 as the only free cell.
            StartBoard("{\"1\":1,\"2\":1,\"3\":1,\"4\":1,\"5\":1,\"6\":1,\"7\":1,\"8\":1,\"9\":1,\"10\":1,\"11\":1}");

            // Two level-3 eggs: one goes to cell 12 as an egg sprite and hatches after about a
            // second, while the other has to wait.
            GiftThrower.instance.PushGift(GiftBoxType.FreeGift, 3, 2, "UI_Egg_01");
            Assert.Equal("UI_Egg_01", Pet(12).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Host.RunFor(1.1f);
            Assert.Equal("Icon_Hero_3", Pet(12).GetComponent<UnityEngine.UI.Image>().sprite.name);
            Assert.Equal(3, Pet(12).itemLvl);

            // Deleting cell 1's pet frees a cell, and the waiting egg takes it during the drag's
            // second, so the count stays at twelve.
            Drag(1, BinPos);
            Assert.Equal(3, Pet(1).itemLvl);
            Assert.Equal(12, Main._dicPetItemList.Count);
        }

        [Fact]
        public void TopLevelPetsSwapInsteadOfMerging()
        {
            // Level 40 is the top level. Two top pets swap instead of merging, and because their
            // levels are equal the saved string is unchanged.
            StartBoard("{\"1\":40,\"2\":40}");

            Drag(2, CellPos(1));

            Assert.Equal(40, Pet(1).itemLvl);
            Assert.Equal(40, Pet(2).itemLvl);
            Assert.Equal("{\"1\":40,\"2\":40}", Board);
        }

        [Fact]
        public void ADropAwayFromPetsCellsAndTheBinGlidesBack()
        {
            StartBoard("{\"1\":1,\"2\":1}");

            // (-40, 20) is neither a cell nor the bin, so the pet glides back to cell 1's origin.
            // The static isCanDrag, shared by every pet, must read -1 again afterwards.
            Drag(1, new Vector2(-40, 20));

            Assert.Same(Main.mono.gridBaseMono._list[0].itemParent.transform, Pet(1).transform.parent);
            Assert.Equal(Vector3.zero, Pet(1).transform.localPosition);
            Assert.Equal(-1, PetItemMoveMono.isCanDrag);
            Assert.Equal("{\"1\":1,\"2\":1}", Board);
        }

        [Fact]
        public void WhileTheMergeGuideIsUpAPetCannotBeDeletedOrMovedToAnEmptyCell()
        {
            StartBoard("{\"1\":1,\"2\":1}");
            // Lowering the guide level and showing the guide after the start puts up the merge
            // guide over a running board.
            GameDataManager.HandGuideLevel = 2;
            Main.mono.GetComponent<CombineGuideLogic>().Show();

            // Neither the delete nor the move to empty cell 7 may change the saved board while the
            // guide is up.
            Drag(1, BinPos);
            Drag(1, CellPos(7));
            Assert.Equal("{\"1\":1,\"2\":1}", Board);

            // The merge the guide asks for is allowed. It closes the guide mask and advances the
            // guide level to 3.
            Drag(2, CellPos(1));
            Assert.Equal("{\"1\":2}", Board);
            Assert.False(Main.mono.GetComponent<CombineGuideLogic>().ImageMask.activeSelf);
            Assert.Equal(3, GameDataManager.HandGuideLevel);
        }
    }
}
