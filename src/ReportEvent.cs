/// <summary>
/// Analytics events sent through EventReportManager.
/// </summary>
public enum ReportEvent
{
    GAME_COIN_STATUS,
    GetGold,
    UserGetCurrency,
    ResCreate,
    IngorItem_Gain,
    CC_7,
    battle_finish,
    Battle_EndlessFinish,
    coin_output_1st,
    游戏中产出_产出行为_解锁新英雄,
}
