/*
 * Shows the given player's win marker and hides the other one; it stays until HideEffect, since it
 * has no timer of its own. Any other index hides both.
 */
using UnityEngine;
using Fight;

namespace Kernel
{
    public class WinEffect : MonoBehaviour, IWinEffect
    {
        public GameObject PlayerOneWin;
        public GameObject PlayerTwoWin;

        public void PlayEffect(EPlayerIndex index)
        {
            PlayerOneWin.SetActive(index == EPlayerIndex.One);
            PlayerTwoWin.SetActive(index == EPlayerIndex.Two);
        }

        public void HideEffect()
        {
            PlayerOneWin.SetActive(false);
            PlayerTwoWin.SetActive(false);
        }
    }
}
