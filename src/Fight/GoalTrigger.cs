/*
 * When the ball enters this goal's trigger, reports a goal to the fight manager for the configured
 * player index.
 */
using UnityEngine;

namespace Fight
{
    public class GoalTrigger : MonoBehaviour
    {
        public EPlayerIndex playerIndex;

        void OnTriggerEnter2D(Collider2D collision)
        {
            if (FightCommon.IsBall(collision.name))
            {
                Singleton<FightManager>.Instance.Goal(playerIndex);
            }
        }
    }
}
