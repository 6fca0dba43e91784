/*
 * A pickup that, once the ball passes through it while working, queues a ball speed command with
 * the prop's effect value and duration, then ends its own life so it fires once.
 */
using UnityEngine;

namespace Fight.Props
{
    public class Accelerator : PropBase_OnePos
    {
        BallControl rig;
        public override void SetData(PropContainer container, bool isforever, float effectValue, float duration, float lifeTime, Rect pos1, Rect pos2)
        {
            base.SetData(container, isforever, effectValue, duration, lifeTime, pos1, pos2);
        }

        void OnTriggerEnter2D(Collider2D collision)
        {
            if(!mStartWork)
                return;
            
            if (FightCommon.IsBall(collision.name))
            {
                rig = collision.GetComponent<BallControl>();
                mContainer.AddCommand(new AcceleratorCommand(rig, mEffectValue, mEffectDuration));
                EndLife();
            }
        }
    }
}
