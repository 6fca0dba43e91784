/*
 * A pickup that, when the ball passes through it while working, freezes the opponent of whichever
 * player last hit the ball for the prop's effect duration, then ends its own life.
 */
using UnityEngine;

namespace Fight.Props
{
    public class PlayerFreezing : PropBase_OnePos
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
                }else if(Singleton<FightManager>.Instance.LastHitBallPlayer == EPlayerIndex.Two)
                {
                    target = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).pControl;
                }
                else
                {
                    // With no last hitter recorded nothing is queued and the prop stays, still
                    // able to trigger.
                    return;
                }
                // The command goes through the manager's PropContainer rather than mContainer.
                Singleton<FightManager>.Instance.PropContainer.AddCommand(new PlayerFreezingCommand(target, mEffectDuration));

                EndLife();
            }
        }
    }
}
