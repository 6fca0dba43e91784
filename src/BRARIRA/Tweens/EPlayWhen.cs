/*
 * Chooses when a tween plays: on Start, on OnEnable, or only when called manually.
 */
using UnityEngine;

namespace BRARIRA.Tweens
{
    public enum EPlayWhen
    {
        Start,
        OnEnable,
        Manual,
    }
}
