/*
 * Holds the mode state and notification hub that the game modes share, and tunes the local
 * player's fire rate as the match goes on. Init resets the state to Start and rewrites LaunchFreq
 * from the stored skillNum preference. After that, each GameCountDownEverySec call picks a
 * LaunchFreq entry from LaunchManager's GameTime and sets the local weapon's FireInterval from it.
 * State changes reach listeners through NotifyModeState, which broadcasts on the INotify instance
 * that the Notify property exposes. The remaining virtual methods are empty or default hooks for
 * subclasses to override.
 */
using CustomInput;
using Photon.Pun;
using System;
using System.Collections.Generic;
using static TimerSystem;
using UnityEngine;

public class GameModeBase : MonoBehaviourPun
{
    /// <summary>
    /// None shares Ready's underlying value 0, so the two compare equal and default(ModeState) is
    /// Ready.
    /// </summary>
    public enum ModeState
    {
        Ready,
        Start,
        Pause,
        End,
        None = Ready
    }

    /// <summary>
    /// Plain holder of five values; the constructor takes followWeaponResID before followWeaponId,
    /// the reverse of the property order.
    /// </summary>
    protected class LockPlayerWeapn
    {
        public int LastActionId
        {
            get;
            set;
        }

        public int WeaponId
        {
            get;
            set;
        }

        public int FollowWeaponId
        {
            get;
            set;
        }

        public int FollowWeaponResID
        {
            get;
            set;
        }

        public bool FollowUpdate
        {
            get;
            set;
        }

        public LockPlayerWeapn(int lastActionId, int weaponId, int followWeaponResID, int followWeaponId, bool followUpdate)
        {
            this.LastActionId = lastActionId;
            this.WeaponId = weaponId;
            this.FollowWeaponResID = followWeaponResID;
            this.FollowWeaponId = followWeaponId;
            this.FollowUpdate = followUpdate;
        }
    }

    protected List<GameModeBase.LockPlayerWeapn> LockedWeaponList;

    public static List<int> gameModelAIWeaponMinList = new List<int>
{
        6034,
        6029,
        6037,
        6149,
        6148,
        6028,
        6045,
        6030,
        6146,
        6013,
        6027,
        6026,
        6087,
        6033,
        6086
};

    public static List<int> gameModelAIWeaponMaxList = new List<int>
{
        6035,
        6150,
        6046
};

    public static List<int> gameModelPlayerWeaponMinList = new List<int>
{
        60016,
        60015,
        60014,
        60013,
        60012,
        60011,
        60010,
        60009,
        60008,
        60007,
        60006,
        60005,
        60004,
        60003,
        60002,
        60001
};

    public static List<int> gameModelPlayerWeaponMaxList = new List<int>
{
        6056,
        60017,
        60018,
        60007,
        60035,
        60036,
        60037,
        60038,
        60039,
        60040,
        60041,
        60042,
        60043,
        60044,
        60045,
        60046,
        60047,
        60048,
        60049,
        60050,
        60051,
        60052,
        60053,
        60054,
        60055,
        60056,
        60057,
        60058,
        60059,
        60060,
        60061,
        60062,
        60063,
        60064,
        60065,
        60066,
        60067,
        60068,
        60069,
        60070,
        60071,
        60072,
        60073,
        60074,
        60075,
        60076,
        60077,
        60078,
        60079,
        60080,
        60081,
        60082,
        60083,
        60084,
        60085,
        60086,
        60087,
        60089,
        60091,
        60092,
        60093,
        60094,
        60095,
        60097,
        60098,
        60099,
        60106,
        60107,
        60108,
        60109,
        60110,
        60115,
        60116,
        60117,
        60118,
        60119,
        60120,
        60121,
        60122,
        60123,
        60124,
        60125,
        60126,
        60127,
        60128,
        60129,
        60130,
        60139,
        60141,
        60143,
        60145,
        60146,
        60147,
        60094
};

    /// <summary>
    /// Starts as Start, and Init sets Start again; subclasses move it through Ready, Pause and End.
    /// </summary>
    protected GameModeBase.ModeState _modeState = GameModeBase.ModeState.Start;

    protected List<Action<int, int>> IDMSGList;

    /// <summary>
    /// Holds only the callback from the latest GetBuffAni call; SendID detaches this one from the
    /// input event.
    /// </summary>
    protected Action<int, int> IDMSGCallBackList;

    protected INotify _notify = new Notify();

    protected Timer _gameTime;

    public List<LavaGround> LavaGroundArr;

    public List<LavaGround> LavaBuffGroundArr;

    public List<int> dropList;

    /// <summary>
    /// Shots per second, one entry per time step; DealLowFpsBySkillNum overwrites these starting
    /// values during Init.
    /// </summary>
    protected int[] LaunchFreq = new int[]
{
        4,
        2,
        2,
        2,
        2
};

    protected bool IsInBuffArea;

    public Vector3 GetValue
    {
        get
        {
            return CubeInput.GetAxisDir(2f);
        }
    }

    public GameModeBase.ModeState ModeState1
    {
        get { return this._modeState; }
        set { this._modeState = value; }
    }

    public INotify Notify
    {
        get { return this._notify; }
    }

    protected void NotifyModeState()
    {
        this._notify.broadcast((ushort)GameNotifyEvent.ModeStateChanged, this._modeState);
    }

    public virtual void Init()
    {
        this._modeState = GameModeBase.ModeState.Start;
        this.LockedWeaponList = new List<GameModeBase.LockPlayerWeapn>();
        this.DealLowFpsBySkillNum();
    }

    /// <summary>
    /// Indices up to and including skillNum become 4 and the rest become 2. With the default
    /// skillNum of 3 the array becomes {4, 4, 4, 4, 2}, a skillNum of 0 gives {4, 2, 2, 2, 2}, and
    /// any value of 4 or more makes every entry 4.
    /// </summary>
    private void DealLowFpsBySkillNum()
    {
        int skillNum = PlayerPrefs.GetInt("skillNum", 3);
        for (int i = 0; i < this.LaunchFreq.Length; i++)
        {
            if (i <= skillNum)
            {
                this.LaunchFreq[i] = 4;
            }
            else
            {
                this.LaunchFreq[i] = 2;
            }
        }
    }

    protected virtual void GameStart(object[] data)
    {
    }

    public virtual void OnUpdate()
    {
    }

    public virtual void GameOver()
    {
    }

    public virtual void CalculateRank()
    {
    }

    public virtual void Clear()
    {
    }

    /// <summary>
    /// Each call allocates a new SendID delegate, appends it to IDMSGList and overwrites
    /// IDMSGCallBackList, so repeated calls grow the list while the field keeps only the last
    /// delegate. The id argument is not used here.
    /// </summary>
    public void GetBuffAni(int id)
    {
        if (this.IDMSGList == null)
        {
            this.IDMSGList = new List<Action<int, int>>();
        }
        this.IDMSGCallBackList = new Action<int, int>(this.SendID);
        this.IDMSGList.Add(this.IDMSGCallBackList);
    }

    /// <summary>
    /// Maps a == 0 to 2 and any other value to 3, and sends that value both to every client's
    /// DisplayButtonAnim RPC and to TriggerInputMSG with id. It resets the local weapon's timer
    /// first and finally unsubscribes the stored callback.
    /// </summary>
    private void SendID(int a, int id)
    {
        PlayerCtrl.LocalPlayerInstance.weaponCtrl.ResetTime();
        PlayerCtrl.LocalPlayerInstance.photonView.RPC("DisplayButtonAnim", RpcTarget.All, new object[]
        {
            (a == 0) ? 2 : 3
        });
        InputModule.instance.TriggerInputMSG((a == 0) ? 2 : 3, id);
        InputModule.NotifyInputMSGListEvent -= this.IDMSGCallBackList;
    }

    /// <summary>
    /// Ignores deltaTime and pins the local weapon's CoolTimeDown to 1 on every call.
    /// </summary>
    public virtual void OnBuffUdpate(long deltaTime)
    {
        PlayerCtrl.LocalPlayerInstance.weaponCtrl.CoolTimeDown = 1f;
    }

    public virtual void GameCountDownEverySec(int nowTime)
    {
        if (PlayerCtrl.LocalPlayerInstance != null && this.LaunchFreq != null)
        {
            // Every 50 units of GameTime move one step along LaunchFreq, so GameTime 120 gives
            // step 2.
            this.RefreshRecoverFreq((int)(LaunchManager.instance.GameTime / 50f));
        }
    }

    /// <summary>
    /// Clamps the step to the last index, so GameTime 260 (step 5) uses LaunchFreq[4]. FireInterval
    /// is the reciprocal of the frequency: 4 gives 0.25 and 2 gives 0.5.
    /// </summary>
    private void RefreshRecoverFreq(int fastNum)
    {
        if (fastNum >= this.LaunchFreq.Length)
        {
            fastNum = this.LaunchFreq.Length - 1;
        }
        float fireInterval = 1f / this.LaunchFreq[fastNum];
        PlayerCtrl.LocalPlayerInstance.weaponCtrl.FireInterval = fireInterval;
    }

    /// <summary>
    /// Per-frame pseudo-random gate: it multiplies frameCount by prime, keeps the last two digits
    /// and returns true when they are at least percent * 100. For frameCount 3 and prime 71, 213 %
    /// 100 is 13, so percent 0.1 passes (13 &gt;= 10) and percent 0.2 fails.
    /// </summary>
    public static bool InValueArrFlag(int frameCount, float percent, int prime = 71)
    {
        int num = frameCount * prime % 100;
        return num >= 100f * percent;
    }

    public virtual int GetMaxHurtDelay()
    {
        return 1000;
    }
}
