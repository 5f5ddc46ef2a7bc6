/*
 * Init fills LastBlockList with the values 0 through 13 and creates an empty
 * WaitForSwitchBlockList, without calling GameModeBase.Init; OnUpdate does nothing.
 */
using System.Collections.Generic;
using static TimerSystem;
using UnityEngine;

public class GameModeBasic : GameModeBase
{
    /// <summary>
    /// AIWponIndex is the cursor that GetAiWpon in subclasses advances through AiWponIndexArr.
    /// </summary>
    protected int AIWponIndex;

    protected int[] AiWponIndexArr;

    protected List<int> LastBlockList;

    protected List<int> WaitForSwitchBlockList;

    public override void Init()
    {
        this.LastBlockList = new List<int>();
        this.WaitForSwitchBlockList = new List<int>();
        this.LastBlockList.Add(0);
        this.LastBlockList.Add(1);
        this.LastBlockList.Add(2);
        this.LastBlockList.Add(3);
        this.LastBlockList.Add(4);
        this.LastBlockList.Add(5);
        this.LastBlockList.Add(6);
        this.LastBlockList.Add(7);
        this.LastBlockList.Add(8);
        this.LastBlockList.Add(9);
        this.LastBlockList.Add(10);
        this.LastBlockList.Add(11);
        this.LastBlockList.Add(12);
        this.LastBlockList.Add(13);
    }

    public override void OnUpdate()
    {
    }
}
