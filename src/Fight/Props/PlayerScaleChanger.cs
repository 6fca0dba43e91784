/*
 * A pickup that rescales the opponent of the player who last hit the ball, by the prop's effect
 * value and for its duration, once the ball passes through it while working.
 */
using UnityEngine;

namespace Fight.Props
{
    public class PlayerScaleChanger : PropBase_OnePos
    {
        PlayerControl target;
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
                if (Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.One)
                {
                    target = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.Two).pControl;
                }
                else if (Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.Two)
                {
                    target = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).pControl;
                }
                else
                {
                    // With no last hitter nothing happens and the prop stays, still able to
                    // trigger.
                    return;
                }

                // Duration comes before the factor here, matching this command's constructor.
                mContainer.AddCommand(new PlayerScaleChangeCommand(target, mEffectDuration, mEffectValue));

                EndLife();
            }
        }
    }
}
