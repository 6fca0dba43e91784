/*
 * Stage-mode achievement categories numbered from 1, so their values differ from the like-named
 * EAchievementType members.
 */
namespace Achievement
{
    public enum EStageAchieveType
    {
        /// <summary>
        /// 幸运球
        /// </summary>
        LuckeyBall = 1,

        /// <summary>
        /// 倒霉球
        /// </summary>
        TragicBall,

        /// <summary>
        /// 进球高手
        /// </summary>
        GoalMaster,

        /// <summary>
        /// 击球高手
        /// </summary>
        HitMaster
    }
}
