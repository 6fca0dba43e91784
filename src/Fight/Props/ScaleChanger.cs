/*
 * A pickup that, once the ball passes through it while working, queues a ball scale command with
 * the prop's effect value and duration, then ends its own life so it fires once.
 */
using UnityEngine;

namespace Fight.Props
{
    public class ScaleChanger : PropBase_OnePos
    {
        BallControl control;
        public override void SetData(PropContainer container, bool    isforever, float effectValue, float duration, float lifeTime, Rect pos1, Rect pos2)
        {
            base.SetData(container, isforever, effectValue, duration, lifeTime, pos1, pos2);
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (!mStartWork)
                return;

            if (FightCommon.IsBall(collision.name))
            {
                control = collision.GetComponent<BallControl>();
                mContainer.AddCommand(new ScaleChangeCommand(control, mEffectValue, mEffectDuration));
                EndLife();
            }
        }
    }
}
