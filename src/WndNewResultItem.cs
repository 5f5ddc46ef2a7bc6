/*
 * Fills one row of a ranking list: the rank badge or number, a highlight for the local player, the
 * name and the reward text of the rank's medal tier. SetData picks the reward tier from the player
 * data's own Rank when data is given, otherwise from the row's rank, and leaves the name blank for
 * an empty slot. For other players it also draws a rank id near the given player rank.
 * SetDataRefresh redraws only the name, after drawing the same kind of nearby rank id from the
 * stored player rank.
 */
using UnityEngine;

public class WndNewResultItem : BaseSubWndItem<WndNewResultItemMono>
{
    /// <summary>
    /// Holds the row's rank as last passed to SetData; it starts at 10 until SetData runs.
    /// </summary>
    public int _currPlayerRank = 10;

    public override void Init(GameObject _baseWnd)
    {
        base.Init(_baseWnd);
    }

    public override void Show()
    {
        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Discard()
    {
        base.Discard();
    }

    /// <summary>
    /// _rank is the position in the list (1-based, with 1 to 3 getting badge objects), _ppDt may be
    /// null for an empty slot, and _playerRank is the rank value looked up in RefRankList.
    /// </summary>
    public void SetData(int _rank, PlayerPrivateData _ppDt,int _playerRank)
    {
        this._currPlayerRank = _rank;

        // All rank visuals are hidden first, so a reused row never keeps the badge from an earlier
        // call.
        CommonFunction.SetObjActive(this.mono.objRank_1, false);
        CommonFunction.SetObjActive(this.mono.objRank_2, false);
        CommonFunction.SetObjActive(this.mono.objRank_3, false);
        CommonFunction.SetObjActive(this.mono.txtOtherRankNum.gameObject, false);
        CommonFunction.SetObjActive(this.mono.imgFlag.gameObject, false);

        // The toggle marks the local player's own row.
        if (_ppDt != null && GameDataManager.PlayerID == _ppDt.PlayerID)
        {
            CommonFunction.SetObjActive(this.mono.objToggle, true);
        }
        else
        {
            CommonFunction.SetObjActive(this.mono.objToggle, false);
        }

        // Ranks 1, 2 and 3 each show their own badge object; any other rank, including 0 or
        // negative values, shows the number text.
        if (_rank == 1)
        {
            CommonFunction.SetObjActive(this.mono.objRank_1, true);
        }
        else if (_rank == 2)
        {
            CommonFunction.SetObjActive(this.mono.objRank_2, true);
        }
        else if (_rank == 3)
        {
            CommonFunction.SetObjActive(this.mono.objRank_3, true);
        }
        else
        {
            CommonFunction.SetObjActive(this.mono.txtOtherRankNum.gameObject, true);
            CommonFunction.SetText(this.mono.txtOtherRankNum, _rank.ToString());
        }

        if (_ppDt != null)
        {
            CommonFunction.SetText(this.mono.txtPlayerName, _ppDt.NickName);
            CommonFunction.SetObjActive(this.mono.imgFlag.gameObject, false);
            // With player data, the reward text comes from the medal tier of the player's own Rank
            // field, not from the row position.
            var tempDt = BaseRefDataSingleton<RefMedalRankLevelList>.Instance.GetDtByLevel(_ppDt.Rank);
            if (tempDt != null)
            {
                CommonFunction.SetText(this.mono.txtAddRank, tempDt.rewards);
            }

            if (_ppDt.PlayerID == GameDataManager.PlayerID)
            {
                var currRankDt = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(_playerRank);
                if (currRankDt == null)
                {
                    // When the rank has no matching entry, the last entry of the rank list is
                    // used.
                    currRankDt = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
                }
            }
            else
            {
                var currRankDt = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(_playerRank);

                int tempIDx = 0;
                if (currRankDt == null)
                {
                    currRankDt = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
                    tempIDx = currRankDt.itemId;
                }
                else
                {
                    tempIDx = currRankDt.itemId;
                    // Random.Range with integer bounds excludes the upper bound, so the offset is
                    // -5 to 5. The result is clamped to 1 through the list count; for example item
                    // id 3 with an offset of -5 becomes 1.
                    var tempRandom = UnityEngine.Random.Range(-5, 6);
                    tempIDx += tempRandom;
                    if (tempIDx <= 0)
                        tempIDx = 1;
                    if (tempIDx > BaseRefDataSingleton<RefRankList>.Instance.refList.Count)
                        tempIDx = BaseRefDataSingleton<RefRankList>.Instance.refList.Count;
                    
                    currRankDt = BaseRefDataSingleton<RefRankList>.Instance.GetNewRankByItemId(tempIDx);
                }


            }
   
        }
        else
        {
            // An empty slot uses its row rank to find the medal tier, and its name is cleared.
            var tempDt = BaseRefDataSingleton<RefMedalRankLevelList>.Instance.GetDtByLevel(_rank);
            if (tempDt != null)
            {
                CommonFunction.SetText(this.mono.txtAddRank, tempDt.rewards);
            }

            CommonFunction.SetText(this.mono.txtPlayerName, string.Empty);
        }
    }

    /// <summary>
    /// Only the name text is updated here; the badge and reward text keep the values from the last
    /// SetData call.
    /// </summary>
    public void SetDataRefresh(PlayerPrivateData _ppDt)
    {
        if (_ppDt != null)
        {
            // The rank id is drawn the same way as in SetData, but from the stored
            // GameDataManager.PlayerRank.
            var currRankDt = BaseRefDataSingleton<RefRankList>.Instance.GetCurrRank(GameDataManager.PlayerRank);
             int tempIDx = 0;
            if (currRankDt == null)
            {
                currRankDt = BaseRefDataSingleton<RefRankList>.Instance.refList[BaseRefDataSingleton<RefRankList>.Instance.refList.Count - 1];
                tempIDx = currRankDt.itemId;
            }
            else
            {
                tempIDx = currRankDt.itemId;
                var tempRandom = UnityEngine.Random.Range(-5, 6);
                tempIDx += tempRandom;
                if (tempIDx <= 0)
                    tempIDx = 1;
                if (tempIDx > BaseRefDataSingleton<RefRankList>.Instance.refList.Count)
                    tempIDx = BaseRefDataSingleton<RefRankList>.Instance.refList.Count;
                
                currRankDt = BaseRefDataSingleton<RefRankList>.Instance.GetNewRankByItemId(tempIDx);
            }
            
            CommonFunction.SetText(this.mono.txtPlayerName, _ppDt.NickName);
          
        }
    }
}
