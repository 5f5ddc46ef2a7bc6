using UnityEngine;

/// <summary>
/// Holds the battle's game mode, chosen by the room type when the scene wakes. Start puts a lava
/// mode in Ready, where it waits for the start countdown, and runs its Init; Update runs the mode's
/// OnUpdate every frame.
/// </summary>
public class GameModeManager : MonoBehaviour
{
    public static GameModeManager Instance;

    public GameModeBase GameMode
    {
        get;
        private set;
    }

    /// <summary>
    /// The scene's extension (MyGameMgr_Extensions_Normal, or its LavaGuide subclass in the lava
    /// tutorial), which also carries the WarLockScene.
    /// </summary>
    public MyGameMgr_Extensions_Normal Extension
    {
        get
        {
            return MyGameMgr_Extensions_Normal.instance;
        }
    }

    private void Awake()
    {
        Instance = this;
        switch (GameDataManager.RoomType)
        {
            case RoomType.LavaRank:
                GameMode = gameObject.AddComponent<GameMode_WarlockBattle>();
                break;
            case RoomType.LaveSeason:
                GameMode = gameObject.AddComponent<GameMode_WarlockSeason>();
                break;
            case RoomType.LavaRankDeadFight:
                GameMode = gameObject.AddComponent<GameMode_WarlockInfinity>();
                break;
            case RoomType.LavaGuide:
                GameMode = gameObject.AddComponent<GameMode_WarlockGuide>();
                break;
            default:
                // Bean and team rooms have no start countdown: the plain mode stays in Start.
                GameMode = gameObject.AddComponent<GameModeBase>();
                break;
        }
    }

    private void Start()
    {
        // The lava modes start the round only from Ready (Infinity calls it None): the countdown's
        // end, or the guide's own timer, moves them to Start.
        if (GameMode is GameMode_WarlockBattle)
        {
            GameMode.ModeState1 = GameModeBase.ModeState.Ready;
        }
        GameMode.Init();
    }

    private void Update()
    {
        GameMode.OnUpdate();
    }
}
