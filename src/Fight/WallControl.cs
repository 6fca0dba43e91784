/*
 * Speeds up the ball each time it hits this wall.
 */
using UnityEngine;
using Kernel;
namespace Fight
{
    public class WallControl : MonoBehaviour
    {

        public EEffectColorIndex WallCollor;

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (FightCommon.IsBall(collision.gameObject.name))
            {
                // Each hit scales the velocity by 1.1, so speed compounds: 10 becomes 11, then
                // 12.1.
                collision.rigidbody.velocity = collision.rigidbody.velocity * 1.1f;
            }
        }

        public void Clear()
        {

        }
    }
}
