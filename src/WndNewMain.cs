using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// The main menu: player name, level, rank and currencies, the buttons to the other windows, the
/// battle start, and the merge board. Pets stand on the board's cells (one per cell, registered in
/// _dicPetItemList by cell id); the board is saved through CommonFunction.SetPlayerModelsData.
/// </summary>
public class WndNewMain : BaseWndSingleton<WndNewMain, WndNewMainMono>
{
    /// <summary>
    /// The pets on the board by cell id (MyBaseItem.itemId).
    /// </summary>
    public Dictionary<int, PetItemBase> _dicPetItemList = new Dictionary<int, PetItemBase>();
    /// <summary>
    /// Battle started by the battle button: 1 ranked (costs energy), 2 endless (costs a ticket).
    /// WndNewBattle sets it.
    /// </summary>
    public int _selectBattleMode = 1;

    private const int BattleEnergy = 5;
    /// <summary>
    /// Player levels that unlock the lottery, the capsule toys and the time shop. Each feature's
    /// guide runs once, in this order, after the newbie guide.
    /// </summary>
    private static readonly int[] _unlockLevels = new int[] { 9, 10, 11 };
    private const string Key_FeatureGuide = "WndNewMain_FeatureGuide";
    private const int EffectShowTime = 2000;

    private int _petIndex;
    private int _bestModelId = 1;
    private TimerSystem.Timer _heroEffectTimer;
    private TimerSystem.Timer _showBuffTimer;

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
        CommonFunction.SetObjActive(mono.objPetItem.gameObject, false);
        BaseWndSingleton<WndNewBattle, WndNewBattleMono>.Instance.OnInit(mono.wndNewBattleMono.gameObject);

        CommonFunction.SetButtonClick(mono.btnBuy, OnClickBuyPetItem);
        CommonFunction.SetButtonClick(mono.btnBattle, OnClickBattle);
        CommonFunction.SetButtonClick(mono.btnMenu, (GameObject go) =>
        {
            OnClickMenu();
        });
        CommonFunction.SetButtonClick(mono.btnTimeShop, OnClickTimeShop);
        CommonFunction.SetButtonClick(mono.btnBattleMode, (GameObject go) =>
        {
            BaseWndSingleton<WndNewBattle, WndNewBattleMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnShop, (GameObject go) =>
        {
            BaseWndSingleton<WndNewShop, WndNewShopMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnSetting, (GameObject go) =>
        {
            BaseWndSingleton<WndNewSetting, WndNewSettingMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnSelect, (GameObject go) =>
        {
            BaseWndSingleton<WndNewSelect, WndNewSelectMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnWings, (GameObject go) =>
        {
            BaseWndSingleton<WndNewWingsSelect, WndNewWingsSelectMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnLottery, (GameObject go) =>
        {
            BaseWndSingleton<WndNewLottery3, WndNewLottery3Mono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnEgg, (GameObject go) =>
        {
            BaseWndSingleton<WndNewCapsuleToys, WndNewCapsuleToysMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnHatTrick, (GameObject go) =>
        {
            BaseWndSingleton<WndHatTrick, WndHatTrickMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnChallenge, (GameObject go) =>
        {
            BaseWndSingleton<WndNewChallenge, WndNewChallengeMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnSpeedUp, (GameObject go) =>
        {
            BaseWndSingleton<WndNewSpeedUp, WndNewSpeedUpMono>.Instance.OnOpen();
        });
        CommonFunction.SetButtonClick(mono.btnAdsGold, (GameObject go) =>
        {
            OnShowAds(false);
            BaseWndSingleton<WndAdsGold, WndAdsGoldMono>.Instance.OnOpen();
        });

        RefreshBuffTimeText();
    }

    #region 玩家数据
    public void SetPlayerName()
    {
        CommonFunction.SetText(mono.txtPlayerName, GameDataManager.PlayerNickname);
    }

    public void SetPlayerRankData()
    {
        RefNewRank _rank = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);
        if (_rank != null)
        {
            CommonFunction.SetText(mono.txtRankName, _rank.GetName());
            CommonFunction.SetIcon(mono.imgRankIcon, _rank.icon);
        }
    }

    /// <summary>
    /// Endless-battle tickets left.
    /// </summary>
    public void SetPlayerBattleRecords()
    {
        CommonFunction.SetText(mono.txtBattleRecords, GameDataManager.PlayerRecordsCount.ToString());
        SetBattleMode();
    }

    /// <summary>
    /// Level and experience bar; a new level may unlock buttons.
    /// </summary>
    public void SetPlayerLevelUp()
    {
        JsonValue _json = JsonUtilityPlus.ToObject(GameDataManager.PlayerLevelUpData);
        int _level = _json.Get("Level").GetInt();
        int _exp = _json.Get("Exp").GetInt();
        GiftThrower.instance.PlayerLvl = _level;
        CommonFunction.SetText(mono.txtPlayerLevel, _level.ToString());
        LevelUpData _data = BaseRefDataSingleton<RefLevelUpList>.Instance.GetDataByID(_level);
        if (_data != null)
        {
            mono.imgPlayerLevelUpFill.fillAmount = (float)_exp / _data.LvlUpExp;
        }
        RefreshBtnActive();
    }

    /// <summary>
    /// All currencies.
    /// </summary>
    public void SetCurrencyCT()
    {
        SetCurrencyCT2();
        SetCurrencyCT3();
    }

    /// <summary>
    /// Gold, and with it the hero the buy button offers.
    /// </summary>
    public void SetCurrencyCT2()
    {
        CommonFunction.SetText(mono.txtGold, GameDataManager.PlayerCurrencyDT);
        SetBestToBuyModelData();
    }

    /// <summary>
    /// Diamonds, and with them the shop's red dot.
    /// </summary>
    public void SetCurrencyCT3()
    {
        CommonFunction.SetText(mono.txtDiamond, GameDataManager.PlayerCurrencyCT.ToString());
        SetRedDot();
    }

    /// <summary>
    /// Shop: a privilege level can be bought. Hero select: a better hero than the chosen one is
    /// unlocked.
    /// </summary>
    public void SetRedDot()
    {
        bool _isShop = false;
        foreach (PrivilegeData _data in BaseRefDataSingleton<RefPrivilegeList>.Instance.GetListSort())
        {
            if (BaseWndSingleton<WndNewShop, WndNewShopMono>.Instance.IsAble(_data))
            {
                _isShop = true;
                break;
            }
        }
        CommonFunction.SetObjActive(mono.objShopRedDot, _isShop);
        CommonFunction.SetObjActive(mono.objSelectRedDot, GameDataManager.PlayerCurrModelId < GameDataManager.PlayerMaxModelId);
    }

    /// <summary>
    /// Something free to take: lottery spins, capsule draws, hat-trick plays.
    /// </summary>
    public void SetRedFree()
    {
        CommonFunction.SetObjActive(mono.objLotteryRedFree, GameDataManager.PlayerAdsRewardCount > 0);
        CommonFunction.SetObjActive(mono.objEggRedFree, GameDataManager.PlayerCapsuleToysRewardCount > 0);
        CommonFunction.SetObjActive(mono.objHatRedFree, WndHatTrick.DailyCount > 0);
    }

    /// <summary>
    /// The income multiplier of the board (speed-ups and the gain privilege).
    /// </summary>
    public void RefreshPlayerRights()
    {
        GiftThrower.instance.ResetSpeedUpState();
        CommonFunction.SetText(mono.txtIncomeRights, "x" + (GiftThrower.IncomeSpeedFloat * GiftThrower.IncomePercentFloat).ToString("0.##"));
    }

    /// <summary>
    /// Speed-up time left (mm:ss, hidden at 0) and the super speed-up mark.
    /// </summary>
    public void RefreshBuffTimeText()
    {
        int _time = WndNewSpeedUp.BuffTime;
        CommonFunction.SetObjActive(mono.txtBuffTime.gameObject, _time > 0);
        CommonFunction.SetText(mono.txtBuffTime, (_time / 60).ToString("D2") + ":" + (_time % 60).ToString("D2"));
        CommonFunction.SetObjActive(mono.objSpeedUp5X, GiftThrower.speedUp5XTime);
    }
    #endregion

    #region 按钮
    /// <summary>
    /// Shows the buttons of the unlocked features. The first time one unlocks after the newbie guide,
    /// its guide runs.
    /// </summary>
    public void RefreshBtnActive()
    {
        int _level = GameDataManager.PlayerLevel;
        CommonFunction.SetObjActive(mono.btnLottery, _level >= _unlockLevels[0]);
        CommonFunction.SetObjActive(mono.btnEgg.transform.parent.gameObject, _level >= _unlockLevels[1]);
        CommonFunction.SetObjActive(mono.btnTimeShop, _level >= _unlockLevels[2]);

        int _done = PlayerPrefs.GetInt(Key_FeatureGuide, 0);
        if (_done >= _unlockLevels.Length || _level < _unlockLevels[_done]
            || GameDataManager.HandGuideLevel < 5 || BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.isOpen)
        {
            return;
        }
        // Counted before the guide opens, because the guides call back into this method.
        PlayerPrefs.SetInt(Key_FeatureGuide, _done + 1);
        if (_done == 0)
        {
            BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.OpenLotteryGuide();
        }
        else if (_done == 1)
        {
            BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.OpenEggGuide();
        }
        else
        {
            BaseWndSingleton<WndNewbiePanel, WndNewbieMono>.Instance.OpenTimeShopGuide();
        }
    }

    public void OnClickMenu()
    {
        CommonFunction.SetObjActive(mono.objMenu, !mono.objMenu.activeSelf);
    }

    public void OnClickTimeShop(GameObject _go)
    {
        CommonFunction.SetObjActive(mono.objMenu, false);
        BaseWndSingleton<WndNewTimeShop, WndNewTimeShopMono>.Instance.OnOpen();
    }

    /// <summary>
    /// After a battle the ad-for-gold offer shows; taking it hides the button again.
    /// </summary>
    public void OnShowAds(bool _isShow)
    {
        CommonFunction.SetObjActive(mono.btnAdsGold, _isShow);
    }

    public void SetBattleMode()
    {
        int _languageId = _selectBattleMode == 2 ? 101204 : 101201;
        CommonFunction.SetText(mono.txtBattle_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(_languageId));
    }

    /// <summary>
    /// Ranked costs BattleEnergy energy (energy window when short), endless a ticket (ticket window
    /// when none). The start-buff offer may come first.
    /// </summary>
    private void OnClickBattle(GameObject _go)
    {
        if (_selectBattleMode == 2)
        {
            if (GameDataManager.PlayerRecordsCount <= 0)
            {
                BaseWndSingleton<WndNewTicket, WndNewTicketMono>.Instance.OnOpen();
                return;
            }
            BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.OpenWithCB(() =>
            {
                GameDataManager.PlayerRecordsCount--;
                MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshBattleRecords);
                LaunchManager.instance.GameStartButton(RoomType.LavaRankDeadFight);
            });
        }
        else
        {
            if (EnergySystem.Ins.Count < BattleEnergy)
            {
                BaseWndSingleton<WndNewEnergy, WndNewEnergyMono>.Instance.OnOpen();
                return;
            }
            BaseWndSingleton<WndNewStartBuff, WndNewStartBuffMono>.Instance.OpenWithCB(() =>
            {
                EnergySystem.Ins.Cast(BattleEnergy);
                LaunchManager.instance.GameStartButton(RoomType.LavaRank);
            });
        }
    }

    /// <summary>
    /// Heroes were given: the effect shows "x" and their count for a moment.
    /// </summary>
    public void Open4HeroEffect(int _count)
    {
        CommonFunction.SetText(mono.txtHeroEffectCount, "x" + _count);
        _heroEffectTimer = ShowEffect(mono.objHeroEffect, _heroEffectTimer);
    }

    /// <summary>
    /// A start buff (1..3) was won: its icon shows for a moment.
    /// </summary>
    public void OpenShowBuff(int _type)
    {
        CommonFunction.SetObjActive(mono.objShowBuff_Icon1, _type == 1);
        CommonFunction.SetObjActive(mono.objShowBuff_Icon2, _type == 2);
        CommonFunction.SetObjActive(mono.objShowBuff_Icon3, _type == 3);
        _showBuffTimer = ShowEffect(mono.objShowBuff, _showBuffTimer);
    }

    private TimerSystem.Timer ShowEffect(GameObject _obj, TimerSystem.Timer _timer)
    {
        if (_timer != null)
        {
            TimerSystem.Inst.Remove(_timer);
        }
        CommonFunction.SetObjActive(_obj, false);
        CommonFunction.SetObjActive(_obj, true);
        return TimerSystem.Inst.AddTimer(EffectShowTime, new Callback(() =>
        {
            CommonFunction.SetObjActive(_obj, false);
        }));
    }
    #endregion

    #region 合成
    /// <summary>
    /// The buy button's hero: the highest unlocked hero (UnLockLvl up to the highest hero reached)
    /// the gold pays for, else hero 1.
    /// </summary>
    public void SetBestToBuyModelData()
    {
        List<ModelData> _list = BaseRefDataSingleton<RefModelList>.Instance.refList;
        _bestModelId = 1;
        for (int i = _list.Count - 1; i >= 0; i--)
        {
            if (_list[i].UnLockLvl <= GameDataManager.PlayerMaxModelId
                && CommonFunction.CanBuyByGD(CommonFunction.GetModelPriceByModelId(_list[i].Id)))
            {
                _bestModelId = _list[i].Id;
                break;
            }
        }
        ModelData _data = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_bestModelId);
        CommonFunction.SetIcon(mono.imgBuyIcon, _data.IconName);
        CommonFunction.SetText(mono.txtBuyLvl, _data.Id.ToString());
        CommonFunction.SetText(mono.txtBuyPrice, CommonFunction.GetModelPriceByModelId(_data.Id));
    }

    /// <summary>
    /// Buys the buy button's hero with gold onto a free cell ("board full" / "not enough gold" hints
    /// otherwise). In guide step 1, the second hero on the board starts the combine guide (level 2).
    /// </summary>
    public void OnClickBuyPetItem(GameObject _go)
    {
        if (CommonFunction.GetAvailableCombine(null, false) == null)
        {
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1012);
            return;
        }
        string _price = CommonFunction.GetModelPriceByModelId(_bestModelId);
        if (!CommonFunction.CanBuyByGD(_price))
        {
            BaseWndSingleton<WndNewHint, WneNewHintMono>.Instance.Show(1010);
            return;
        }
        CommonFunction.ProcessingPlayerGD(_price, false);
        CommonFunction.CanUpgradeHero(_bestModelId, (modelid) =>
        {
            CommonFunction.SetPlayerModelRecordsByModelId(modelid.ToString(), ModelType.GOLD);
            GiftThrower.instance.PushGift(GiftBoxType.ShopGift, modelid, 1, "UI_Egg_03");
            MgrMusic.Instance.PlaySound(Vector3.zero, "BuyHero", 1f, MgrMusic.SoundType.Sound2D);
            if (GameDataManager.HandGuideLevel == 1 && _dicPetItemList.Count >= 2)
            {
                GameDataManager.HandGuideLevel = 2;
            }
            SetBestToBuyModelData();
        });
    }

    /// <summary>
    /// Rebuilds the pets from the saved board.
    /// </summary>
    public void SetCombineData()
    {
        foreach (PetItemBase _pet in _dicPetItemList.Values)
        {
            if (_pet != null)
            {
                Destroy(_pet.gameObject);
            }
        }
        _dicPetItemList.Clear();
        PetItemMoveMono.isCanDrag = -1;
        JsonValue _json = CommonFunction.GetPlayerModelsData();
        foreach (MyBaseItem _item in mono.gridBaseMono._list)
        {
            JsonValue _lvl = _json.Get(_item.itemId.ToString());
            if (_lvl != null && _lvl.GetInt() > 0)
            {
                CreatePetItem(_item, _lvl.GetInt());
            }
        }
        SetModelsData();
    }

    /// <summary>
    /// Puts a new pet of level _lvl on the cell and registers it; its level is saved.
    /// </summary>
    public PetItemMoveMono CreatePetItem(MyBaseItem _item, int _lvl)
    {
        GameObject _obj = CommonFunction.GetItemWnd(_item.itemParent, mono.objPetItem.gameObject);
        _obj.transform.localPosition = Vector3.zero;
        CommonFunction.SetObjActive(_obj, true);
        PetItemMoveMono _pet = _obj.GetComponent<PetItemMoveMono>();
        // Drag-lock ids run 1..998; 999 is the auto-merge's.
        _petIndex = _petIndex % 998 + 1;
        _pet.index = _petIndex;
        _pet.itemType = PetItemType.HERO;
        _pet.itemId = _item.itemId;
        _dicPetItemList[_item.itemId] = _pet;
        _pet.OnRefreshReplace(_lvl);
        return _pet;
    }

    /// <summary>
    /// The board's income.
    /// </summary>
    public void SetModelsData()
    {
        CommonFunction.SetText(mono.txtIncome, CommonFunction.GetModelIncomeGD(false));
    }

    /// <summary>
    /// Leaves a shadow of the pressed pet on its cell while it is dragged.
    /// </summary>
    public void SetCombineShadow(bool _isShow, Vector3 _pos, string _spriteName)
    {
        CommonFunction.SetObjActive(mono.imgCombineShadow.gameObject, _isShow);
        if (_isShow)
        {
            mono.imgCombineShadow.transform.position = _pos;
            CommonFunction.SetIcon(mono.imgCombineShadow, _spriteName);
        }
    }

    /// <summary>
    /// One auto-merge step (AutoSystem, each second of auto time): the first two pets of one level
    /// below the top glide together and merge. Nothing happens while a pet is held.
    /// </summary>
    public void AutoCombine()
    {
        if (PetItemMoveMono.isCanDrag != -1)
        {
            return;
        }
        int _maxLvl = BaseRefDataSingleton<RefModelList>.Instance.refList.Count;
        Dictionary<int, PetItemMoveMono> _byLvl = new Dictionary<int, PetItemMoveMono>();
        foreach (PetItemBase _item in _dicPetItemList.Values)
        {
            PetItemMoveMono _pet = (PetItemMoveMono) _item;
            if (_pet.itemLvl >= _maxLvl)
            {
                continue;
            }
            PetItemMoveMono _target;
            if (!_byLvl.TryGetValue(_pet.itemLvl, out _target))
            {
                _byLvl.Add(_pet.itemLvl, _pet);
                continue;
            }
            _pet.OnAutoDown();
            _pet.transform.DOMove(_target.transform.position, 0.3f).SetEase(Ease.OutQuad).OnComplete(() =>
            {
                if (_target != null)
                {
                    _pet.OnAutoUp(_target.itemId);
                }
                else
                {
                    _pet.AutoReturn();
                }
            });
            return;
        }
    }
    #endregion
}
