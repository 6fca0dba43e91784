/*
 * Impact effect kinds: a ball striking a wall or a player.
 */
namespace Fight
{
    public enum EPunchEffectType
    {
        /// <summary>
        /// 球撞到墙壁
        /// </summary>
        Ball_Wall,

        /// <summary>
        /// 球撞到玩家
        /// </summary>
        Ball_Player,
    }
}
