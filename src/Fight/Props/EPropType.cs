/*
 * Prop kinds numbered from 1. The last two have no summary and take 6 and 7 by counting on.
 */
namespace Fight.Props
{
    public enum EPropType
    {
        /// <summary>
        /// 加速器
        /// </summary>
        Accelerator = 1,

        /// <summary>
        /// 玩家挡板冻结
        /// </summary>
        PlayerFreezing,

        /// <summary>
        /// 放大器/缩小器
        /// </summary>
        ScaleChanger,

        /// <summary>
        /// 障碍物
        /// </summary>
        Obstacle,

        /// <summary>
        /// 传送门
        /// </summary>
        TransGate,

        /// <summary>
        /// Implicitly 6 after TransGate at 5. Inserting a member above it shifts this and
        /// PlayerScaleChanger.
        /// </summary>
        PlayerHitBallSpeed,//=6

        PlayerScaleChanger,//=7
    }
}
