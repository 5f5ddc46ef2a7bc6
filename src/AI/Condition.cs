namespace AI
{
    /// <summary>
    /// AIData condition ids (Conditional1/Conditional2) with the meaning of their parameter.
    /// </summary>
    public enum Condition
    {
        /// <summary>
        /// No condition.
        /// </summary>
        None = 0,
        /// <summary>
        /// Param "1": standing on lava; "0": not.
        /// </summary>
        InUnsafeArea = 1,
        /// <summary>
        /// Param skill id: that skill is out of cooldown.
        /// </summary>
        SkillReady = 2,
        /// <summary>
        /// Param number: the AI component's ReceiveGuideMsg equals it.
        /// </summary>
        GuideMsg = 3,
    }
}
