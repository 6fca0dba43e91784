/*
 * Player slots. None is 0, so One and Two take the values 1 and 2.
 */
namespace Fight
{
    /// <summary>
    /// 玩家编号
    /// </summary>
    public enum EPlayerIndex
    {
        None,
        /// <summary>
        /// 玩家1
        /// </summary>
        One,
        /// <summary>
        /// 玩家2
        /// </summary>
        Two
    }
}
