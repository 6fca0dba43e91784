/*
 * Holds one table's effects and its border helper. Win and goal effects play only while the
 * particle setting in ShakePhone is on, and the public GoalEffect and WinEffect fields must be set
 * before those calls.
 */
using UnityEngine;
using Kernel;

namespace Fight
{
    public class TableControl:MonoBehaviour
    {
        public IGoalEffect GoalEffect;
        public IWinEffect WinEffect;
        public BorderTool BorderTool;


        #region IGameWrold
        private void Awake()
        {
            // Needs a child named Border; the helper is built once, when the object wakes.
            BorderTool = new BorderTool(transform.Find("Border"));
        }
        #endregion

        #region Interface

        /// <summary>
        /// 播放游戏胜利特效
        /// </summary>
        public void PlayWinEffect(EPlayerIndex index)
        {
            if (!Singleton<ShakePhone>.Instance.NeedParticle)
            {
                return;
            }
            WinEffect.PlayEffect(index);
        }

        /// <summary>
        /// 播放进球效果
        /// </summary>
        public void PlayGoalEffect(EPlayerIndex index)
        {
            if (!Singleton<ShakePhone>.Instance.NeedParticle)
            {
                return;
            }
            GoalEffect.PlayEffect(index);
        }

        /// <summary>
        /// 关闭球门特效
        /// </summary>
        public void HideGoalEffect()
        {

        }

        /// <summary>
        /// 关闭胜利特效
        /// </summary>
        public void HideWinEffect()
        {
            // Unlike the play calls, hiding ignores the particle setting.
            WinEffect.HideEffect();
        }
        #endregion
    }
}
