namespace LineMeal.Contract
{
    /// <summary>
    /// Sends operation commands for a tank. Callers set the job's OptGroup, OptType and Speed
    /// before calling Work.
    /// </summary>
    public interface IOpt
    {
        /// <summary>
        /// 工作动作
        /// </summary>
        void Work(int tankIndex,int branchIndex = -1);

        /// <summary>
        /// 支管端口处理
        /// </summary>
        /// <param name="tankIndex">罐序号</param>
        /// <param name="fieldIndex">字段序列,-1初始状态</param>
        bool Port(int tankIndex, int fieldIndex);
        /// <summary>
        /// 罐搅拌启动.
        /// </summary>
        /// <param name="tankIndex"></param>
        void StartStir(int tankIndex,bool isTransport = false);
        /// <summary>
        /// Stops the stirrer that StartStir started.
        /// </summary>
        void StopStir(int tankIndex);

        bool IsStir(int tankIndex);

        /// <summary>
        /// 是否有水检测任务
        /// </summary>
        bool IsTestWater();

        int AddFrequence();
    }
}
