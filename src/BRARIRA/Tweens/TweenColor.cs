/*
 * Tweens a Graphic's color from Original to End; Awake caches the Graphic, and ResetTween snaps it
 * back to Original.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace BRARIRA.Tweens {
    public class TweenColor : TweenBase{
        private Graphic _graphic;
        public Color Original = Color.white;
        public Color End = Color.white;

        void Awake() {
            _graphic = GetComponent<Graphic>();
        }

        public override void ResetTween() {
            if (_graphic != null) {
                _graphic.color = Original;
            }
        }

        public override Tweener Play() {
            // DOColor starts from the current color, so ResetToPlay is needed to begin from
            // Original.
            _tweener = _graphic.DOColor(End, Duration);
            return base.Play();
        }
    }
}
