namespace LineAuto
{
    /// <summary>
    /// 做发酵步骤
    /// </summary>
    public enum MakeFermentStep
    {
        /// <summary>
        /// 开始做发酵
        /// </summary>
        Start,
        /// <summary>
        /// 浓清洗
        /// </summary>
        Ascent,
        /// <summary>
        /// 加清水
        /// </summary>
        Water,
        /// <summary>
        /// 加热水
        /// </summary>
        Hot,
        /// <summary>
        /// 配料
        /// </summary>
        Charge,
        /// <summary>
        /// 回水搅拌
        /// </summary>
        Mix,
        /// <summary>
        /// 酵罐进酵
        /// </summary>
        Transport,
        /// <summary>
        /// 清洗配料罐
        /// </summary>
        WashTank,
        /// <summary>
        /// 清洗管道
        /// </summary>
        WashPipe,
        /// <summary>
        /// 结束做发酵
        /// </summary>
        End
    }
}
