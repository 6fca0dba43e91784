/*
 * Places a prop that uses only the shared placement, lifetime and animation, with no trigger
 * effect of its own.
 */
using UnityEngine;

namespace Fight.Props
{
    public class Obstacle : PropBase_OnePos
    {
        public override void SetData(PropContainer container, bool    isforever, float effectValue, float duration, float lifeTime, Rect pos1, Rect pos2)
        {
            base.SetData(container, isforever, effectValue, duration, lifeTime, pos1, pos2);
        }

    }
}
