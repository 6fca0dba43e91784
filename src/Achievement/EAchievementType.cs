/*
 * Achievement kinds numbered from 1, with each summary giving the stage-mode goal.
 */
namespace Achievement
{
    public enum EAchievementType
    {
        /// <summary>
        /// 关卡模式-闯关成功(胜利)
        /// </summary>
        StagePass = 1,

        /// <summary>
        /// 关卡模式-计时成就 闯关剩余时间
        /// </summary>
        FixedScore,

        /// <summary>
        /// 关卡模式-第一滴血 1个球
        /// </summary>
        FirstBlood,

        /// <summary>
        /// 关卡模式-5级 胜利5次
        /// </summary>
        WinCount,

        /// <summary>
        /// 关卡模式-大快乐 连续开出5次幸运球
        /// </summary>
        LuckeyBall,

        /// <summary>
        /// 关卡模式-失败专业选手 连续开出5次大失败球
        /// </summary>
        TragicBall,

        /// <summary>
        /// 关卡模式-哥本钢根 球开出屏幕1000次
        /// </summary>
        GoalMaster,

        /// <summary>
        /// 关卡模式-冻贱哥 冻结敌人500次
        /// </summary>
        FreezingGoal,

        /// <summary>
        /// 关卡模式-看球看球 打出1000个球
        /// </summary>
        HitMaster,

        /// <summary>
        /// 打出1000个球
        /// </summary>
        HitCount = 10,

        /// <summary>
        /// 关卡模式-吊打阿恩塔 每一关进球数达到4个
        /// </summary>
        GoalCount,

        /// <summary>
        /// 关卡模式-吊打阿恩塔 战胜第一关AI
        /// </summary>
        DefeatAI1,

        /// <summary>
        /// 关卡模式-吊打阿恩塔 战胜第二关AI
        /// </summary>
        DefeatAI2,

        /// <summary>
        /// 关卡模式-吊打阿恩塔 战胜第三关AI
        /// </summary>
        DefeatAI3,

        /// <summary>
        /// 关卡模式-吊打阿恩塔 战胜第四关AI
        /// </summary>
        DefeatAI4
    }
}
