namespace Fight.Props
{
    /// <summary>
    /// 道具作用目标
    /// </summary>
    public enum EPropEffectTarget
    {
        /// <summary>
        /// 玩家1
        /// </summary>
        Player1 = 0,

        /// <summary>
        /// 玩家2
        /// </summary>
        Player2,

        /// <summary>
        /// 小球
        /// </summary>
        Ball,
    }
}
