namespace LineAuto
{
    /// <summary>
    /// 步骤
    /// </summary>
    public enum CleanOutStep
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
        /// 排假
        /// </summary>
        Out,
        /// <summary>
        /// 结束
        /// </summary>
        End,
        /// <summary>
        /// 清洗管道
        /// </summary>
        CleanPipe
    }
}
