/// <summary>
/// How the player got a hero, for its purchase record (CommonFunction.SetPlayerModelRecordsByModelId).
/// </summary>
public enum ModelType
{
    ADS,
    GOLD,
    DIAMOND,
    SYNTHESIS,
}
