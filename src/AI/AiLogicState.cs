namespace AI
{
    /// <summary>
    /// State of an AI entry or of its action: Hold (waiting, or moving toward a goal), Running,
    /// Pause and Finished.
    /// </summary>
    public enum AiLogicState
    {
        Hold,
        Running,
        Pause,
        Finished,
    }
}
