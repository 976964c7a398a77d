namespace LineAuto.Strategy
{
    /// <summary>
    /// 自动策略基类
    /// </summary>
    public abstract class IStrategy
    {
        public IStrategy(AutoContext context, AutoJob job)
        {
            this.Context = context;
            this.Job = job;
        }

        protected AutoContext Context { get; private set; }
        protected AutoJob Job { get; private set; }

        // 是否开始
        public bool IsStart { get; set; }

        // 是否可跳过
        public bool CanSkip { get; set; }

        /// <summary>
        /// 做事情
        /// </summary>
        public abstract void Work();

        /// <summary>
        /// 停止
        /// </summary>
        public abstract void Stop();

        /// <summary>
        /// 跳过
        /// </summary>
        public abstract void Skip();

        /// <summary>
        /// 结束
        /// </summary>
        public abstract void End();
    }
}
