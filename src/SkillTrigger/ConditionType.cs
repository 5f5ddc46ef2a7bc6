namespace SkillTrigger
{
    /// <summary>
    /// What happened, for the passive skills that trigger on it.
    /// </summary>
    public enum ConditionType
    {
        /// <summary>
        /// The local player came back to life.
        /// </summary>
        Reborn,
        /// <summary>
        /// Entered (true) or left (false) grass or lava.
        /// </summary>
        InGrassOrLava,
    }
}
