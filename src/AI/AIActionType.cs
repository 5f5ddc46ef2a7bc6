namespace AI
{
    /// <summary>
    /// AIData.ActionType: which AIAction class an entry runs.
    /// </summary>
    public enum AIActionType
    {
        None = 0,
        Stand = 1,
        Saunter = 2,
        GetScore = 3,
        GoLand = 4,
        GoToSaveLand = 5,
        GoToPos = 6,
        UseSkill = 7,
        UseMoveSkill = 8,
        Expression = 9,
    }
}
