using UnityEngine;
using Fight;

namespace Kernel
{
    /// <summary>
    /// Shows the effect at the goal the scorer hit and hides it after ShowTime seconds.
    /// </summary>
    public class GoalEffect : MonoBehaviour, IGoalEffect
    {
        public GameObject PlayerOneGoal;
        public GameObject PlayerTwoGoal;
        public float ShowTime = 1f;

        public void PlayEffect(EPlayerIndex index)
        {
            PlayerOneGoal.SetActive(index == EPlayerIndex.One);
            PlayerTwoGoal.SetActive(index == EPlayerIndex.Two);
            CancelInvoke("HideEffect");
            Invoke("HideEffect", ShowTime);
        }

        void HideEffect()
        {
            PlayerOneGoal.SetActive(false);
            PlayerTwoGoal.SetActive(false);
        }
    }
}
