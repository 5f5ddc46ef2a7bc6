// Stand-in for SuperScrollView's optional InitGridView parameters (the game passes null for both).
namespace SuperScrollView
{
    /// <summary>Optional grid settings; none are used, the grid's serialized settings apply.</summary>
    public class LoopGridViewSettingParam
    {
    }

    /// <summary>Optional start parameters; none are used.</summary>
    public class LoopGridViewInitParam
    {
    }
}
