/*
 * Runs the season warlock mode, which behaves like GameMode_WarlockBattle except for AI levels.
 * ChooseAILevel picks one row of AINewListArr from the player's season AI tier, and each GetAI
 * call hands out the next level from that row.
 */
using Photon.Pun;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameMode_WarlockSeason : GameMode_WarlockBattle
{
    private int _gameSecond = 0;
    private int _curAIIndex;
    /// <summary>
    /// Five rows of 11 levels each; within every row the levels never decrease.
    /// </summary>
    public List<int>[] AINewListArr = new List<int>[]
        {
    new List<int> {1,1,1,1,1,2,2,2,2,2,2},
    new List<int> {2,2,2,2,2,3,3,3,3,3,3},
    new List<int> {3,3,3,3,3,4,4,4,4,4,4},
    new List<int> {4,4,4,4,4,5,5,5,5,5,5},
    new List<int> {4,4,4,5,5,5,5,5,5,5,5}
        };
    private List<int> _curAILevels;
    public override void Init()
    {
        base.Init();
    }
    public override int GetAI()
    {
        int _level = 1;
        // When no row is chosen or the row is used up, GetAI returns level 1. With row 0, calls
        // 1–5 give 1, calls 6–11 give 2, and call 12 gives 1 again.
        if(_curAILevels != null && _curAIIndex < _curAILevels.Count)
        {
            _level =  _curAILevels[_curAIIndex];
            _curAIIndex++;
        }
        return _level;
    }
    protected override void ChooseAILevel()
    {
        // The tier selects the row, read from its first entry. The tier must be 0–4.
        _curAIIndex = 0;
        _curAILevels = AINewListArr[GameDataManager.PlayerSeasonAiLevel]; 
    }
    /// <summary>
    /// The remaining overrides only forward to the base class.
    /// </summary>
    protected override void AddNotify()
    {
        base.AddNotify();
    }

    protected override void InitShow()
    {
        base.InitShow();
    }
    public override int GetAiWpon()
    {
        return base.GetAiWpon();
    }
    protected override void GameStart(object[] data)
    {
        base.GameStart(data);
    }

    protected override void StartCountDown()
    {
        base.StartCountDown();
    }

    protected override void CountDownOver()
    {
        base.CountDownOver();
    }
    protected override void RpcLogic()
    {
        base.RpcLogic();
    }

    protected override void PlayerDie(string playerId)
    {
        base.PlayerDie(playerId);

    }
    public override void OnUpdate()
    {
        base.OnUpdate();
    }
    public override void GameOver()
    {
        base.GameOver();
    }

    public override void CalculateRank()
    {
        base.CalculateRank();

    }
    public override void Clear()
    {
        base.Clear();
    }

    public override void GameCountDownEverySec(int nowTime)
    {
        base.GameCountDownEverySec(nowTime);
    }

}
