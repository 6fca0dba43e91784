/*
 * Base component for DOTween animations on UI and transforms. A subclass's Play override creates
 * _tweener and then calls base.Play, which applies ease, delay, infinite looping and the
 * completion action. TweenWhen picks auto-start in OnEnable or Start, or manual calls; in OnEnable
 * mode, disabling the object kills the tween and resets it to its start state.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace BRARIRA.Tweens {
    public class TweenBase : MonoBehaviour {
        public EPlayWhen TweenWhen = EPlayWhen.Manual;
        public Ease EaseType = Ease.Linear;
        public float Duration = 1.0f;
        public Action OnCompleted;
        public float Delay;
        public bool IsLoop;
        public LoopType LoopType = LoopType.Yoyo;

        /// <summary>
        /// Created by subclass Play overrides; the base only configures and kills it.
        /// </summary>
        protected Tweener _tweener;
        public Tweener Tweener {
            get { return _tweener; }
        }

        private void OnEnable() {
            if (TweenWhen == EPlayWhen.OnEnable) {
                ResetToPlay();
            }
        }

        private void OnDisable() {
            // OnDisable 执行时，gameobject将变为未激活状态，动画对象也会跟着激活某些引擎内的组建，可能报错，需要先恢复动画到最早开始状态。
            if (TweenWhen == EPlayWhen.OnEnable) {
                Stop();
                ResetTween();
            }
        }

        void Start() {
            // OnStart 中激活动画，路径动画等的起始状态将无法预先设定。
            if (TweenWhen == EPlayWhen.Start) {
                ResetToPlay();
            }
        }

        /// <summary>
        /// Snaps to the start state first, so a replay always begins from Original rather than from
        /// wherever a previous tween stopped.
        /// </summary>
        public virtual void ResetToPlay() {
            ResetTween();
            Play();
        }

        public virtual void ResetTween() {

        }

        public virtual Tweener Play() {
            ControlPlay();
            return _tweener;
        }

        /// <summary>
        /// Settings are applied right after the subclass creates the tween, before DOTween starts
        /// it.
        /// </summary>
        protected virtual void ControlPlay() {
            if (_tweener != null) {
                _tweener.SetEase(EaseType);
                if (Delay > 0) {
                    _tweener.SetDelay(Delay);
                }
                if (IsLoop) {
                    // A count of -1 loops forever, and DOTween does not raise OnComplete for an
                    // infinite loop, so OnCompleted never fires when IsLoop is set.
                    _tweener.SetLoops(-1, LoopType);
                }
                if (OnCompleted != null) {
                    _tweener.OnComplete(() => {
                        OnCompleted.Invoke();
                    });
                }
            }
        }

        /// <summary>
        /// Kills without completing, so OnCompleted does not run; the killed tween reference stays
        /// in _tweener.
        /// </summary>
        public virtual void Stop() {
            if (_tweener != null) {
                _tweener.Kill();
            }
        }
    }
}
