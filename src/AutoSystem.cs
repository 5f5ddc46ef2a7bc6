using UnityEngine;

/// <summary>
/// Auto-merge time bought by a video: while it lasts the board merges pairs by itself. Each second
/// it counts down and refreshes the top bar's timer.
/// </summary>
public class AutoSystem : MonoBehaviour
{
    public const int BuySeconds = 300;
    public static int AutoTime;

    private static AutoSystem _ins;
    private float _secTimer;

    public static AutoSystem Ins
    {
        get
        {
            if (_ins == null)
            {
                GameObject go = new GameObject("AutoSystem");
                DontDestroyOnLoad(go);
                _ins = go.AddComponent<AutoSystem>();
            }
            return _ins;
        }
    }

    public void BuyTime()
    {
        AutoTime += BuySeconds;
        BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.RefreshAutoTimeUI();
    }

    private void Update()
    {
        _secTimer += Time.deltaTime;
        if (_secTimer < 1f)
        {
            return;
        }
        _secTimer -= 1f;
        if (AutoTime > 0)
        {
            AutoTime--;
            BaseWndSingleton<WndNewCommon, WndNewCommonMono>.Instance.RefreshAutoTimeUI();
            if (LaunchManager.nowLevel == 0)
            {
                BaseWndSingleton<WndNewMain, WndNewMainMono>.Instance.AutoCombine();
            }
        }
    }
}
