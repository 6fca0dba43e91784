/*
 * Drives a player's rigidbody toward a target set from outside, and handles freezing, scaling and
 * resetting to a start position. SetTargetPos clamps the target and arms movement; FixedUpdate
 * then sets the velocity until the body is within 0.01 units, snaps it there and disarms. Freezing
 * stops motion and blocks FixedUpdate until another state is set.
 */
using UnityEngine;

namespace Fight
{
    public class PlayerControl : MonoBehaviour
    {
        public EPlayerIndex PlayerIndex;
        public EEffectColorIndex PlayerCollor;
        public Vector3 OriPosUp = new Vector3(0f, 3.2f, 0f);
        public Vector3 OriPosDown = new Vector3(0f, -3.2f, 0f);
        [HideInInspector]
        public EPlayerBlockState PlayerBlockState;
        [HideInInspector]
        public Vector2 TargetPos;
        public float WinkSpeed = 20f;
        public float MaxSpeed = 50f;
        public float MaxDistace = 6.5f;
        private Rigidbody2D player;
        private bool startMove = false;
        private float _origScale;
        private SpriteRenderer FreezingEffect;
        private float _radius = 1f;
        void Start()
        {
            Application.targetFrameRate = 60;
            // The rigidbody, _radius and the freezing sprite are set during Start, so
            // ResetPosition, SetPlayerBlockState and the scale calls need Start to have run.
            player = gameObject.GetComponent<Rigidbody2D>();
            _radius = GetComponent<CircleCollider2D>().radius;
            SetOriginalAttrs();
        }

        void FixedUpdate()
        {
            if(PlayerBlockState == EPlayerBlockState.Freezing)
                return;
            
            if(!startMove)
                return;

            // Velocity is proportional to the remaining offset, so the body slows as it closes in;
            // e.g. 2 units away with MaxSpeed 50 gives 100 units per second, and beyond 3 units
            // WinkSpeed is used instead.
            if (Vector3.Distance(TargetPos, player.position) > 3)
            {
                player.drag = 0;
                player.velocity = (TargetPos - player.position) * WinkSpeed;
            }
            else if (Vector3.Distance(TargetPos, player.position) > 0.01f)
            {
                player.drag = 0;
                player.velocity = (TargetPos - player.position) * MaxSpeed;
            }
            else
            {
                player.MovePosition(TargetPos);
                player.velocity = Vector2.zero;
                player.drag = 50;
                startMove = false;
            }
        }

        public void ResetPosition()
        {
            if (PlayerIndex == EPlayerIndex.One)
            {
                transform.localPosition = OriPosDown;
                player.velocity = Vector2.zero;
                player.drag = 50;
            }
            else
            {
                transform.localPosition = OriPosUp;
                player.velocity = Vector2.zero;
                player.drag = 50;
                //单人 或者关卡，由于关卡角度问题，AI会左右抖动
                if(FightCommon.IsSingleOrStage(Singleton<FightManager>.Instance.GameType))
                    transform.localPosition += Vector3.right * 0.01f;
            }
        }

        public void SetTargetPos(Vector2 pos)
        {
            // A target with x above 900 is ignored, leaving the current target and move state as
            // they were.
            if (pos.x > 900)
                return;

            TargetPos = FixTargetPos(pos);
            startMove = true;
        }

        public void SetOriginalAttrs()
        {
            // The x scale recorded here is the base for ChangeScale and RecoverScale; a child
            // named Freezing with a SpriteRenderer must exist.
            _origScale = transform.localScale.x;
            FreezingEffect = transform.Find("Freezing").GetComponent<SpriteRenderer>();
        }

        public void SetPlayerBlockState(EPlayerBlockState state)
        {
            PlayerBlockState = state;
            if (state == EPlayerBlockState.Freezing)
            {
                player.velocity = Vector2.zero;
                player.drag = 50;
                // startMove is cleared, so after unfreezing the player stays put until a new
                // target is set.
                startMove = false;

                FreezingEffect.enabled = true;
            }
            else 
            {
                FreezingEffect.enabled = false;
            }
        }

        public void ChangeScale(float scaleFactor)
        {
            // Scales from the recorded base rather than from the current scale, so repeated calls
            // do not compound: factor 0.5 applied twice still gives half size.
            transform.localScale = Vector3.one * _origScale * scaleFactor;
        }
        public void RecoverScale(float scaleFactor)
        {
            transform.localScale = Vector3.one * _origScale;
        }


        private Vector2 FixTargetPos(Vector2 pos)
        {
            // Passes the collider radius times the current x scale, so the border check uses the
            // player's present size.
            return Singleton<FightManager>.Instance.GetBorderPositions(pos, _radius * transform.localScale.x);
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (FightCommon.IsBall(collision.gameObject.name))
            {
                Singleton<FightManager>.Instance.SetHitIndex(PlayerIndex);
            }
        }


    }
}
