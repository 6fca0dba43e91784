namespace Fight
{
    /// <summary>
    /// 挡板状态
    /// </summary>
    public enum EPlayerBlockState
    {
        /// <summary>
        /// 无
        /// </summary>
        None,

        /// <summary>
        /// 冻结状态
        /// </summary>
        Freezing
    }
}
