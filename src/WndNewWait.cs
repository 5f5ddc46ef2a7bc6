/*
 * Runs the waiting window shown before a match while players join. OnOpen refills the pool of slot
 * numbers 1 to 10, sets the labels, shows the player slots covered (lava rank and season rooms
 * only), resets the join counter and sets the per-room ad revive allowance. Each Update call for
 * an arriving player takes one random unused slot number, spawns a name entry and reveals the
 * matching slot's icon and name. Update relies on OnOpen having filled _intList; OnClose empties
 * it.
 */
using Photon.Pun;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class WndNewWait : BaseWndSingleton<WndNewWait, WndNewWaitMono>
{
    float _time;
    /// <summary>
    /// Slot numbers not yet handed out; Update removes the one it picks, so two players never get
    /// the same slot.
    /// </summary>
    List<int> _intList = new List<int>();

    public override void OnInit(GameObject _wnd)
    {
        base.OnInit(_wnd);
    }

    public override void OnOpen()
    {
        base.OnOpen();

        // All slots are hidden first; only lava rank and season rooms turn them back on below.
        CommonFunction.SetObjActive(mono.objList, false);

        if (GameDataManager.RoomType == RoomType.LavaRank || GameDataManager.RoomType == RoomType.LaveSeason)
        {
            CommonFunction.SetObjActive(mono.objList, true);

            // Each slot starts covered, with no icon or name, until UpdateInfo reveals it.
            foreach (BattlePersonInfo info in mono._infoList)
            {
                CommonFunction.SetObjActive(info.imgItemIcon.gameObject, false);
                CommonFunction.SetObjActive(info.objCover, true);
                CommonFunction.SetObjActive(info.txtItemName.gameObject, false);
            }
        }

        // Refilled on every open so a reopened window can hand out all ten slot numbers again.
        _intList.Clear();
        _intList.Add(1);
        _intList.Add(2);
        _intList.Add(3);
        _intList.Add(4);
        _intList.Add(5);
        _intList.Add(6);
        _intList.Add(7);
        _intList.Add(8);
        _intList.Add(9);
        _intList.Add(10);

        CommonFunction.SetText(mono.txtWait_Language, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100901));
        CommonFunction.SetText(mono.ReadyTxt, BaseRefDataSingleton<RefLanguageList>.Instance.GetNewLanguage(100902));

        // Reads PhotonNetwork.CurrentRoom directly, so a room must already be joined; the bar
        // starts at 0 of MaxPlayers.
        BaseWndSingleton<WndNewWait, WndNewWaitMono>.Instance.RefreshNum(0, PhotonNetwork.CurrentRoom.MaxPlayers);

        // Allowance of ad revives for this room; WndReborn checks it and takes one per ad revive.
        LaunchManager.instance.gameRoomCanReviveForAdsNum = 3;
    }


    public void Update(int modelId, string nickName, string country)
    {
        // Random.Range with int bounds excludes the upper one, so with 10 numbers left rInd is 0
        // to 9.
        int rInd = UnityEngine.Random.Range(0, _intList.Count);
        int _currIndex = _intList[rInd];
        _intList.RemoveAt(rInd);

        GameObject _itemgo = UnityEngine.Object.Instantiate(mono.ItemPrefab.gameObject, mono.transform);
        WaitItem _item = _itemgo.GetComponent<WaitItem>();
        // Activated explicitly so the copy shows whatever the prefab's own active state.
        _itemgo.SetActive(true);
        _item.Init(nickName);

        UpdateInfo(_currIndex, modelId, nickName, country);
    }

    /// <summary>
    /// Reveals the first slot whose index matches: removes the cover, shows the name, shows the
    /// model icon only when the model ID is found in RefModelList, and hides the flag icon; with no
    /// match nothing changes.
    /// </summary>
    void UpdateInfo(int _index, int _modelId, string _nickName, string flag)
    {
        foreach (BattlePersonInfo info in mono._infoList)
        {
            if (info.index == _index)
            {
                CommonFunction.SetObjActive(info.objCover, false);
                CommonFunction.SetObjActive(info.txtItemName.gameObject, true);

                ModelData currModelData = BaseRefDataSingleton<RefModelList>.Instance.GetDataByID(_modelId);
                if (currModelData != null)
                {
                    CommonFunction.SetObjActive(info.imgItemIcon.gameObject, true);
                    CommonFunction.SetIcon(info.imgItemIcon, currModelData.IconName);
                }
                CommonFunction.SetText(info.txtItemName, _nickName);

                CommonFunction.SetObjActive(info.flagIcon.gameObject, false);
                break;
            }
        }
    }

    public void RefreshNum(int num, int total)
    {
        // The float casts avoid integer division: num 3, total 8 gives fill 0.375 and text 3/8,
        // not 0.
        mono.FillImage.fillAmount = (float)num / (float)total;
        mono.CheckNum.text = num + "/" + total;
    }

    public override void OnClose()
    {
        base.OnClose();

        // Emptied so the next OnOpen starts from a full set of ten.
        _intList.Clear();
    }

    public void ActiveRoot(bool active)
    {
        mono.Root.SetActive(active);
    }

    public void SetTextInfo(string _timesContent)
    {
        CommonFunction.SetText(mono.txtWaitTime, _timesContent);
    }
}
