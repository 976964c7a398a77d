namespace LineAuto.Contract
{
    /// <summary>
    /// 自动作业接口
    /// </summary>
    public interface IAutoOpt
    {
        /// <summary>
        /// 做事情
        /// </summary>
        /// <param name="tankNo">工位号</param>
        void Work(int tankNo);
        /// <summary>
        /// 开始搅拌
        /// </summary>
        /// <param name="tankNo"></param>
        void StartStir(int tankNo);
        /// <summary>
        /// 停止搅拌
        /// </summary>
        /// <param name="tankNo"></param>
        void StopStir(int tankNo);
    }
}
