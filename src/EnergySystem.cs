/*
 * Keeps the energy count and the refill countdown in PlayerPrefs, so both survive restarts and are
 * read fresh on every access. A lazily created singleton that persists across scenes counts down
 * once per accumulated second and broadcasts after every change.
 */
using UnityEngine;

/// <summary>
/// Battle energy: a kept count that refills by one every RecoverSeconds while under the maximum.
/// Each second it tells the top bar (UIRefreshEnergy: seconds to the next point, count, maximum).
/// </summary>
public class EnergySystem : MonoBehaviour
{
    public const int MaxEnergy = 30;
    public const int RecoverSeconds = 300;
    private const string Key_Count = "EnergySystem_Count";
    private const string Key_RestSec = "EnergySystem_RestSec";

    private static EnergySystem _ins;
    private float _secTimer;

    public static EnergySystem Ins
    {
        get
        {
            if (_ins == null)
            {
                GameObject go = new GameObject("EnergySystem");
                DontDestroyOnLoad(go);
                _ins = go.AddComponent<EnergySystem>();
            }
            return _ins;
        }
    }

    public int Count
    {
        // A missing key reads as MaxEnergy, so a first run starts full.
        get { return PlayerPrefs.GetInt(Key_Count, MaxEnergy); }
        private set { PlayerPrefs.SetInt(Key_Count, value); }
    }

    public int RestSec
    {
        get { return PlayerPrefs.GetInt(Key_RestSec, RecoverSeconds); }
        private set { PlayerPrefs.SetInt(Key_RestSec, value); }
    }

    public void Add(int _num)
    {
        // Add does not cap at MaxEnergy, so the count can go above 30; Update then stops refilling
        // until it drops below.
        Count += _num;
        Notify();
    }

    public void Cast(int _num)
    {
        Count = Mathf.Max(0, Count - _num);
        Notify();
    }

    private void Update()
    {
        _secTimer += Time.deltaTime;
        if (_secTimer < 1f)
        {
            return;
        }
        // Subtracting 1 instead of resetting to zero keeps the leftover fraction of a second. A
        // 2.5-second frame runs one tick now and the rest over the next frames.
        _secTimer -= 1f;
        if (Count < MaxEnergy)
        {
            int rest = RestSec - 1;
            // With RestSec at 1, rest becomes 0: Count goes up by 1 and the countdown starts again
            // at 300. While the count is full, RestSec keeps its last value.
            if (rest <= 0)
            {
                Count += 1;
                rest = RecoverSeconds;
            }
            RestSec = rest;
        }
        Notify();
    }

    private void Notify()
    {
        MgrBroadCast.SendBroadCast(BroadCastType.UIRefreshEnergy, RestSec, Count, MaxEnergy);
    }
}
