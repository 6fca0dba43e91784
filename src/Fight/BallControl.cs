/*
 * Scales the ball's velocity and size by a factor and undoes each. Speed is divided back, so 3
 * becomes 6 and returns to 3 with factor 2 only if the velocity did not change in between. Scale
 * is always restored to the size read in Awake.
 */
using UnityEngine;

namespace Fight
{
    public class BallControl : MonoBehaviour
    {
        private Rigidbody2D _rig;
        private Vector3 _origScale;

        void Awake()
        {
            _rig = GetComponent<Rigidbody2D>();
            _origScale = transform.localScale;
        }

        public void ChangeSpeed(float factor)
        {
            _rig.velocity = _rig.velocity * factor;
        }

        public void RecoverSpeed(float factor)
        {
            _rig.velocity = _rig.velocity / factor;
        }

        public void ChangeScale(float factor)
        {
            transform.localScale = _origScale * factor;
        }

        public void RecoverScale(float factor)
        {
            transform.localScale = _origScale;
        }
    }
}
