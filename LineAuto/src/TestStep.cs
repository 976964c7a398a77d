namespace LineAuto
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum TestStep
    {
        /// <summary>
        /// 开始
        /// </summary>
        Start,
        /// <summary>
        /// 清洗
        /// </summary>
        Water,
        /// <summary>
        /// 回水搅拌
        /// </summary>
        Mix,
        /// <summary>
        /// 酵罐进酵
        /// </summary>
        Transport,
        /// <summary>
        /// 休眠
        /// </summary>
        Sleep,
        /// <summary>
        /// 结束
        /// </summary>
        End
    }
}
