/*
 * Defines timed effects that props queue on a PropContainer. Execute applies the effect, and for
 * every kind except TransGateCommand it schedules Completed on the container's FightUpdater after
 * Duration; Completed ends the effect and removes the command from the container. Clear cancels
 * the pending timer before calling Completed, so an effect cleared early does not end a second
 * time. The transport command instead runs two fades and completes from the tween.
 */
using UnityEngine;
using DG.Tweening;

namespace Fight.Props
{
    /// <summary>
    /// mContainer must be set through SetContainer before Execute, Completed or Clear runs, since
    /// each of them uses it.
    /// </summary>
    public abstract class PropCommandBase
    {
        protected PropContainer mContainer;
        public EPropType PropType;
        public EPropEffectTarget EffectTarget;
        public int ID;
        public PropCommandBase(EPropType propType, EPropEffectTarget target)
        {
            this.PropType = propType;
            this.EffectTarget = target;
        }
        public abstract void Execute();
        public abstract void Completed();
        public abstract void Clear();
        /// <summary>
        /// Two commands are the same kind when both the prop type and the affected target match;
        /// the player commands derive the target from the player index, so the same effect on each
        /// player counts as two different kinds.
        /// </summary>
        public bool IsSameKindCommand(EPropType propType, EPropEffectTarget target)
        {
            if (PropType != propType)
                return false;

            if (EffectTarget != target)
                return false;

            return true;
        }

        public void SetContainer(PropContainer pc)
        {
            mContainer = pc;
        }
    }

    public class AcceleratorCommand : PropCommandBase
    {
        BallControl target;
        public float Duration = 2f;
        public float IncreaseFactor = 1f;
        public AcceleratorCommand(BallControl p, float factor,float dur)
            : base(EPropType.Accelerator, EPropEffectTarget.Ball)
        {
            target = p;
            Duration = dur;
            IncreaseFactor = factor;
        }

        public override void Clear()
        {
            // RemoveTimer matches by delegate equality, and a Completed method group built from
            // the same instance compares equal to the one added in Execute, so this finds that
            // timer.
            mContainer.Updater.RemoveTimer(Completed);
            Completed();
        }
        public override void Completed()
        {
            target.RecoverSpeed(IncreaseFactor);
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            target.ChangeSpeed(IncreaseFactor);
            mContainer.Updater.AddTimer(Duration, false, Completed);
        }
    }

    public class ScaleChangeCommand : PropCommandBase
    {
        BallControl target;
        public float Duration = 2f;
        public float ScaleFactor = 1f;
        private float _originalScale = 1;
        public ScaleChangeCommand(BallControl p, float factor,float dur)
            : base(EPropType.ScaleChanger, EPropEffectTarget.Ball)
        {
            target = p;
            Duration = dur;
            ScaleFactor = factor;
        }

        public override void Clear()
        {
            mContainer.Updater.RemoveTimer(Completed);
            Completed();
        }
        public override void Completed()
        {
            target.RecoverScale(ScaleFactor);
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            target.ChangeScale(ScaleFactor);
            mContainer.Updater.AddTimer(Duration, false, Completed);
        }
    }

    public class TransGateCommand : PropCommandBase
    {
        Rigidbody2D target;
        SpriteRenderer targetSprite;
        Vector3 toPos;
        Tweener tweener;
        Color _originalColor;
        System.Action _callback;
        public TransGateCommand(Rigidbody2D p, SpriteRenderer spt, Vector3 pos, System.Action completed)
            : base(EPropType.TransGate, EPropEffectTarget.Ball)
        {
            target = p;
            targetSprite = spt;
            this.toPos = pos;
            // The colour at construction is what Clear restores if the fades are interrupted.
            _originalColor = spt.color;
            _callback = completed;
        }

        public override void Clear()
        {
            tweener.Kill();
            targetSprite.color = _originalColor;
        }
        public override void Completed()
        {
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            // Fades out in 0.1 s, moves the ball's transform to the exit, then fades back in over
            // 0.1 s; tweener is reassigned for each phase so Clear stops whichever one is running.
            tweener = targetSprite.DOFade(0f, 0.1f).OnComplete(() =>
            {
                target.transform.position = toPos;

                tweener = targetSprite.DOFade(1f, 0.1f).OnComplete(() =>
                {
                    // The command leaves the container before the callback runs.
                    Completed();
                    if (_callback != null)
                        _callback();
                });
            }
            );

        }
    }

    public class PlayerFreezingCommand : PropCommandBase
    {
        PlayerControl target;
        public float Duration = 2f;
        public PlayerFreezingCommand(PlayerControl p, float dur)
            : base(EPropType.PlayerFreezing, p.PlayerIndex == EPlayerIndex.One?  EPropEffectTarget.Player1 : EPropEffectTarget.Player2)
        {
            target = p;
            Duration = dur;
        }

        public override void Clear()
        {
            mContainer.Updater.RemoveTimer(Completed);
            Completed();
        }
        public override void Completed()
        {
            // Only the block state is reset; the player stays still until the next target is set,
            // since freezing cleared its move flag.
            target.SetPlayerBlockState(EPlayerBlockState.None);
            // FightPlayerFreeze is sent with true when the freeze starts and false when it ends, so
            // listeners can pair them.
            Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.FightPlayerFreeze, target.PlayerIndex, false);
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            // Freezing zeroes the velocity and blocks the player's FixedUpdate until Completed
            // sets the state back.
            target.SetPlayerBlockState(EPlayerBlockState.Freezing);
            mContainer.Updater.AddTimer(Duration, false, Completed);
            Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.FightPropTimer,target.PlayerIndex,Duration);
            Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.FightPlayerFreeze, target.PlayerIndex, true);
        }
    }
    
    public class PlayerScaleChangeCommand : PropCommandBase
    {
        PlayerControl target;
        public float Duration = 2f;
        public float ScaleFactor = 0.5f;
        /// <summary>
        /// Takes duration before factor, the reverse of the ball command constructors.
        /// </summary>
        public PlayerScaleChangeCommand(PlayerControl p, float dur, float factor)
            : base(EPropType.PlayerScaleChanger, p.PlayerIndex == EPlayerIndex.One? EPropEffectTarget.Player1 : EPropEffectTarget.Player2)
        {
            target = p;
            Duration = dur;
            ScaleFactor = factor;
        }

        public override void Clear()
        {
            mContainer.Updater.RemoveTimer(Completed);
            Completed();
        }
        public override void Completed()
        {
            target.RecoverScale(ScaleFactor);
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            // Scaling works from the player's recorded base scale, so overlapping scale commands
            // replace each other rather than multiply.
            target.ChangeScale(ScaleFactor);
            mContainer.Updater.AddTimer(Duration, false, Completed);
            Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.FightPropTimer, target.PlayerIndex, Duration);
        }
    }

    public class HitBallSpeedCommand : PropCommandBase
    {
        EPlayerIndex _owner;
        BallControl _ball;
        public float Duration = 2f;
        public float IncreaseFactor = 1f;

        public HitBallSpeedCommand(EPlayerIndex owner, BallControl ball, float factor, float dur)
            : base(EPropType.PlayerHitBallSpeed, owner == EPlayerIndex.One ? EPropEffectTarget.Player1 : EPropEffectTarget.Player2)
        {
            Duration = dur;
            IncreaseFactor = factor;
            _owner = owner;
            _ball = ball;
        }

        public override void Clear()
        {
            mContainer.Updater.RemoveTimer(Completed);
            Completed();
        }
        public override void Completed()
        {
            // Only the hit callback is removed here; the ball speed is left as the hits made it.
            Singleton<FightManager>.Instance.DelPlayerHitCallback(SetSpeed);
            mContainer.RemoveCommand(this);
        }

        public override void Execute()
        {
            mContainer.Updater.AddTimer(Duration, false, Completed);
            // SetSpeed runs on every ball hit for Duration and receives the hitter's index.
            Singleton<FightManager>.Instance.AddPlayerHitCallback(SetSpeed);
            Singleton<MessageCenter>.Instance.SendNotification((uint)MsgIDDefine.FightPropTimer, _owner, Duration);
        }

        /// <summary>
        /// Each hit by the owner multiplies ball speed by the factor and each opponent hit divides
        /// it.
        /// </summary>
        void SetSpeed(EPlayerIndex index)
        {
            // With factor 1.5 an owner hit multiplies the speed by 1.5 and an opponent hit by
            // about 0.667, so one hit of each returns the ball to its earlier speed.
            if(index == _owner)
                _ball.ChangeSpeed(IncreaseFactor);
            else if(index != _owner)
                _ball.ChangeSpeed(1f/ IncreaseFactor);
        }
    }
}
