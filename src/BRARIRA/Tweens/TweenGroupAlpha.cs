/*
 * Fades a CanvasGroup's alpha from Original to End; the group is cached in Awake and snapped back
 * by ResetTween.
 */
using UnityEngine;
using DG.Tweening;

namespace BRARIRA.Tweens {
    [RequireComponent(typeof(CanvasGroup))]
    public class TweenGroupAlpha : TweenBase{
        public float Original;
        private CanvasGroup _group;
        public float End = 1.0f;

        void Awake() {
            _group = GetComponent<CanvasGroup>();
        }

        public override void ResetTween() {
            if (_group != null) {
                _group.alpha = Original;
            }
        }

        public override Tweener Play() {
            // The fade starts from the current alpha, not from Original, unless ResetTween ran
            // first.
            _tweener = _group.DOFade(End, Duration);
            return base.Play();
        }
    }
}
