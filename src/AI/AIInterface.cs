namespace AI
{
    /// <summary>
    /// One entry of a robot's AI as AIComponent drives it.
    /// </summary>
    public interface AIInterface
    {
        void Init(AIComponent component, AIData dt);
        void Action();
        bool CheckCondition();
        void Destroy();
        void Pause();
        void StartAI();
        void Reset();
    }
}
