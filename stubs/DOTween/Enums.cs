// Stand-in for DOTween's option enums (Ease, LoopType, RotateMode, UpdateType), with the members the game names.
namespace DG.Tweening
{
    /// <summary>The easing curves the game uses; each is evaluated by EaseCurves with its standard equation.</summary>
    public enum Ease
    {
        Linear,
        OutQuad,
        OutQuart,
        OutExpo,
        InOutCirc,
        OutBack,
        InOutElastic
    }

    /// <summary>How a looping tween starts each new cycle.</summary>
    public enum LoopType
    {
        /// <summary>Each cycle starts again from the start value.</summary>
        Restart,
        /// <summary>Odd cycles go forward, even cycles play the forward cycle backwards.</summary>
        Yoyo
    }

    /// <summary>How DORotate goes from the current angles to the end angles.</summary>
    public enum RotateMode
    {
        /// <summary>The shortest way on each axis, never more than 180 degrees.</summary>
        Fast,
        /// <summary>Straight from the current Euler angles to the given ones, keeping every full turn.</summary>
        FastBeyond360
    }

    /// <summary>Which loop of the engine advances a tween.</summary>
    public enum UpdateType
    {
        Normal,
        Fixed
    }
}
