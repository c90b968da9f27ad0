// Stand-in for DOTween's LoopType (not the real library).
namespace DG.Tweening
{
    /// <summary>
    /// How a looping tween runs its next cycle.
    /// </summary>
    public enum LoopType
    {
        /// <summary>Each cycle plays from the start value again.</summary>
        Restart,

        /// <summary>Cycles go forward and back in turn.</summary>
        Yoyo
    }
}
