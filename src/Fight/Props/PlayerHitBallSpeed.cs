/*
 * A pickup that gives the ball's last hitter a timed hit-speed effect, using the prop's value as
 * the factor and its duration, then ends its own life.
 */
using UnityEngine;

namespace Fight.Props
{
    public class PlayerHitBallSpeed : PropBase_OnePos
    {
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
                // If nobody has hit the ball yet, the pickup ignores it and stays active.
                if (Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.None)
                    return;

                Singleton<FightManager>.Instance.PropContainer.AddCommand(new HitBallSpeedCommand(Singleton<FightManager>.Instance.LastHitBallPlayer, collision.GetComponent<BallControl>(), mEffectValue, mEffectDuration));

                EndLife();
            }
        }
    }
}
