/*
 * Moves the transform's local position from Original to End over Duration.
 */
using UnityEngine;
using DG.Tweening;

namespace BRARIRA.Tweens {
    public class TweenPosition : TweenBase{
        public Vector3 Original = Vector3.zero;
        public Vector3 End = Vector3.zero;

        public override void ResetTween() {
            transform.localPosition = Original;
        }

        public override Tweener Play() {
            // Snapping is off, so in-between positions can be fractional.
            _tweener = transform.DOLocalMove(End, Duration, false);
            return base.Play();
        }
    }
}
