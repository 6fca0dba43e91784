namespace Fight
{
    /// <summary>
    /// 游戏状态
    /// </summary>
    public enum EGameState
    {
        /// <summary>
        /// 开始战斗-刷新对象
        /// </summary>
        FightStart = 0,

        /// <summary>
        /// 战斗准备中
        /// </summary>
        Prepare,
        /// <summary>
        /// 游戏开始
        /// </summary>
        Begin,

        /// <summary>
        /// 暂停游戏
        /// </summary>
        Pause,

        /// <summary>
        /// 回合结束
        /// </summary>
        End,

        /// <summary>
        /// 游戏结束
        /// </summary>
        GameOver,
        /// <summary>
        /// 退出战斗
        /// </summary>
        FightExit,
    }
}
