namespace AI
{
    /// <summary>
    /// Whether a fighter was hit within the last second.
    /// </summary>
    public enum AIFightState
    {
        Normal,
        BeAttack,
    }
}
