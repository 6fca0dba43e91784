/*
 * Provides the shared lifecycle of pickups placed on the field. SetData stores the effect values,
 * schedules EndLife after a positive lifetime and sets mStartWork, which subclass triggers check
 * before acting; EndLife stops work and asks the container to remove the prop. PropBase_OnePos
 * adds random placement within the first rect, a scale-up on appear and a fade-out on clear, after
 * which the object is hidden and its scale restored for reuse.
 */
using UnityEngine;
using DG.Tweening;

namespace Fight.Props
{
    public class PropBase : MonoBehaviour
    {
        [HideInInspector]
        public int ID;
        public EPropType PropType;
        [HideInInspector]
        public bool IsForever = false;
        protected float mEffectValue;
        protected float mEffectDuration;
        protected float mLifeTime;
        protected PropContainer mContainer;
        protected bool mStartWork;

        public virtual void SetData(PropContainer container, bool isforever, float effectValue, float duration, float lifeTime, Rect pos1, Rect pos2)
        {
            mContainer = container;
            IsForever = isforever;
            mEffectValue = effectValue;
            mEffectDuration = duration;
            mLifeTime = lifeTime;

            // A lifetime of zero or less schedules nothing, so the prop stays until it is
            // triggered or cleared.
            if (mLifeTime > 0)
            {
                mContainer.Updater.AddTimer(mLifeTime, false, EndLife);
            }
            StartWork();
        }
        protected virtual void StartWork()
        {
            mStartWork = true;
        }

        protected virtual void StopWork()
        {
            mStartWork = false;
        }

        public virtual void Clear(System.Action callback)
        {
            if (mLifeTime > 0)
            {
                // Removing the lifetime timer keeps a cleared prop from running EndLife later.
                mContainer.Updater.RemoveTimer(EndLife);
            }
            StopWork();
            if(callback != null)
                callback();

        }

        protected void EndLife()
        {
            StopWork();
            mContainer.RemoveProp(this);
        }

        protected void SetPos(Transform trans, Rect pos)
        {
            float x = Random.Range(pos.xMin, pos.width);
            float y = Random.Range(pos.yMin, pos.height);

            trans.localPosition = new Vector3(x, y, 0f);
        }
        protected Tweener PropAppear(Transform trans, float toScale)
        {
            // Starting from zero scale and then activating makes the prop grow from nothing over
            // 0.2 s.
            trans.localScale = Vector3.zero;
            trans.gameObject.SetActive(true);
            return trans.DOScale(toScale, 0.2f).SetEase(Ease.Linear);
        }

        protected Tweener PropDisappear(Transform trans)
        {
            return trans.DOScale(0f, 0.2f).SetEase(Ease.Linear);
        }

        protected Tweener PropDisappear(SpriteRenderer trans)
        {
            return trans.DOFade(0f, 0.1f).SetEase(Ease.Linear);
        }
    }

    public class PropBase_OnePos : PropBase
    {
        protected Tweener mTweener;
        /// <summary>
        /// Values below -100 mean the base scale has not been recorded yet.
        /// </summary>
        protected float mOriginalScale = -999f;
        protected SpriteRenderer mSpriteRenderer;
        public override void SetData(PropContainer container, bool isforever, float effectValue, float duration, float lifeTime, Rect pos1, Rect pos2)
        {
            base.SetData(container, isforever, effectValue, duration, lifeTime, pos1, pos2);
            if (mSpriteRenderer == null)
            {
                mSpriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            }
            SetPos(transform, pos1);
            AppearAnimEntity();
        }
        public override void Clear(System.Action callback)
        {
            // Work stops at once, so the fading prop no longer triggers; base clear, and the
            // caller's callback, run only after the fade-out finishes.
            StopWork();
            DisappearAnimEntity(delegate
            {
                base.Clear(callback);
            });
        }

        void AppearAnimEntity()
        {
            // The base scale is read once, before the first appear tween sets it to zero, so later
            // reuses do not record a zero or mid-tween scale.
            if(mOriginalScale < -100)
                mOriginalScale = transform.localScale.x;
            // Resetting to opaque white undoes the alpha left at zero by an earlier fade-out.
            mSpriteRenderer.color = Color.white;
            mTweener = PropAppear(transform, mOriginalScale);
        }

        void DisappearAnimEntity( System.Action callback)
        {
            // A still-running appear tween is killed so it does not keep scaling the prop during
            // the fade.
            if (mTweener != null && mTweener.IsPlaying())
            {
                mTweener.Kill();
            }

            mTweener =  PropDisappear(mSpriteRenderer);

            mTweener.OnComplete(() =>
            {
                gameObject.SetActive(false);
                transform.localScale = Vector3.one * mOriginalScale;
                callback();
            });
        }


    }
}
