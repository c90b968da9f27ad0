// Stand-in for DOTween's Tweener (not the real library).
using System;

namespace DG.Tweening
{
    /// <summary>
    /// A tween that moves one value from its start value to an end value.
    /// </summary>
    public class Tweener : Tween
    {
        private readonly UnityEngine.Object _target;
        private readonly Action<float> _apply;

        /// <summary>
        /// Makes a tweener; apply sets the value for a progress from 0 to 1, target is the object
        /// changed (null when none).
        /// </summary>
        internal Tweener(float duration, UnityEngine.Object target, Action<float> apply)
            : base(duration)
        {
            _target = target;
            _apply = apply;
        }

        /// <inheritdoc />
        protected override void Apply(float progress)
        {
            _apply(progress);
        }

        /// <inheritdoc />
        protected override bool IsTargetDestroyed()
        {
            return (object)_target != null && _target == null;
        }
    }
}
