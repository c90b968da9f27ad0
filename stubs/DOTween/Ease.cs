// Stand-in for DOTween's Ease (not the real library).
namespace DG.Tweening
{
    /// <summary>
    /// How a tween's progress is shaped over a cycle.
    /// </summary>
    public enum Ease
    {
        /// <summary>Even progress.</summary>
        Linear
    }
}
