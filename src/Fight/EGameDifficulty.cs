/*
 * Game difficulty levels, from Easy (0) through Normal and Difficult to Crazy (3), in rising
 * order.
 */
namespace Fight
{
    public enum EGameDifficulty
    {
        /// <summary>
        /// 简单
        /// </summary>
        Easy = 0,

        /// <summary>
        /// 中等
        /// </summary>
        Normal,

        /// <summary>
        /// 困难
        /// </summary>
        Difficult,

        /// <summary>
        /// 变态
        /// </summary>
        Crazy,
    }
}
