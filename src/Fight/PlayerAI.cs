/*
 * Steers player two as a computer opponent by feeding target positions to its PlayerControl each
 * frame. Init caches the ball, the player and its rigidbody, and must run before StartAction or
 * Update. StartAction sets the AI speeds and activates it, and Update then picks a target
 * according to the state. Touching the ball switches to Resting, and a delayed EnoughRest call
 * returns the AI to Active.
 */
using UnityEngine;

namespace Fight
{
    public class PlayerAI : MonoBehaviour
    {
        public enum EAIState
        {
            Idle,
            Resting,
            Searching,
            Active,
        }
        public float[] AIMaxSpeed;
        public float StayY  = 3.6f;
        public float RestTimeAfterKick = 1f;
        public float RestSpeed = 1f;
        private float _playerDefaultSpeed;
        private Rigidbody2D _ball;
        private PlayerControl _player;
        private EAIState _state;
        private Rigidbody2D _playerRig;
        public void Init()
        {
           _ball = Singleton<FightManager>.Instance.Ball;
           _player = Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.Two).pControl;
           _playerRig = _player.GetComponent<Rigidbody2D>();
           _state = EAIState.Idle;
        }

        public void ResetAI()
        {
           _state = EAIState.Idle;
           enabled = false;
        }

        public void StartAction(bool start)
        {
            if (start)
            {
                var levelData = Singleton<FightManager>.Instance.CurLevelData;
                _player.MaxSpeed = levelData.AISpeed;
                _player.WinkSpeed = levelData.AISpeed;
                // Speed rises linearly with player one's score, from AISpeed up to AISpeed plus
                // AIIncrease at score 6; e.g. AISpeed 10, AIIncrease 6 and score 3 give 10 + 6 * 3
                // / 6 = 13.
                float max = levelData.AISpeed + levelData.AIIncrease;
                float cur = _player.MaxSpeed + (max - _player.MaxSpeed) * Singleton<FightManager>.Instance.GetPlayerData(EPlayerIndex.One).Score / 6f;
                _player.MaxSpeed = cur;
                _player.WinkSpeed = cur;

                _state = EAIState.Active;
            }
            else
            {
                // Cancelling the pending EnoughRest keeps it from setting Active again after the
                // AI has been stopped.
                CancelInvoke("EnoughRest");
                _state = EAIState.Idle;
            }
        }

     

        void Update()
        {
            if (_state == EAIState.Idle)
            {
                return;
            }
            // A ball below y 0 overrides Resting with Searching, and once the ball is back up any
            // state but Resting becomes Active, so a ball crossing below can cut a rest short.
            if (_ball.position.y < 0)
            {
                _state = EAIState.Searching;
            }
            else if (_state != EAIState.Resting)
            {
                _state = EAIState.Active;
            }

            if (_state == EAIState.Resting)
            {
                _player.SetTargetPos(new Vector2(0, StayY));
            }
            else if (_state == EAIState.Searching)
            {
                _player.SetTargetPos(new Vector2(_ball.position.x, StayY));
            }
            else
            {
                // Aims half a unit above the ball, then one unit further along the line from the
                // player, so the player drives through the ball; e.g. ball (0,2) and player (0,4)
                // give target (0,1.5).
                var dir = _ball.position + Vector2.up * 0.5f;
                dir += (dir - _playerRig.position).normalized;
                _player.SetTargetPos(dir);
            }
        }

        void EnoughRest()
        {
            _state = EAIState.Active;
        }

        void OnCollisionEnter2D(Collision2D collision)
        {
            if (FightCommon.IsBall(collision.gameObject.name))
            {
                _state = EAIState.Resting;
                Invoke("EnoughRest", RestTimeAfterKick);
            }
        }

        void OnCollisionExit2D(Collision2D collision)
        {
        }
    }
}
