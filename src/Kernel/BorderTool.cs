/*
 * Computes the play rectangle once from the four walls' positions and BoxCollider2D sizes, then
 * clamps points so that a circle of the given radius stays inside it.
 */
using UnityEngine;

namespace Kernel
{
    /// <summary>
    /// The play area is inside the inner faces of the Border's walls Left, Right, Top1 and Bottom1.
    /// </summary>
    public class BorderTool
    {
        private Vector2 _min;
        private Vector2 _max;

        public BorderTool(Transform border)
        {
            Transform left = border.Find("Left"), right = border.Find("Right");
            Transform top = border.Find("Top1"), bottom = border.Find("Bottom1");
            _min = new Vector2(left.position.x + HalfSize(left).x, bottom.position.y + HalfSize(bottom).y);
            // Each inner face is the wall's centre plus or minus half its collider size: a Left
            // wall at x -3 with width 1 gives a left edge at -2.5.
            _max = new Vector2(right.position.x - HalfSize(right).x, top.position.y - HalfSize(top).y);
        }

        private static Vector2 HalfSize(Transform wall)
        {
            return wall.GetComponent<BoxCollider2D>().size * 0.5f;
        }

        public Vector2 GetBorderPositions(Vector2 pos, float radius)
        {
            // With edges at -2.5 and 2.5 and a radius of 0.5, x 4 becomes 2 and x -1 is kept.
            return new Vector2(Mathf.Clamp(pos.x, _min.x + radius, _max.x - radius),
                Mathf.Clamp(pos.y, _min.y + radius, _max.y - radius));
        }
    }
}
