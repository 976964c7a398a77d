/*
 * Defines the shared shape of a tank-job state. Subclasses implement Handler as a step invoked
 * repeatedly. They use IsStart to tell the call that starts an operation from later calls that
 * check for completion, and move on by replacing Job.CurrentState.
 */
using LineData.Models;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 状态基类
    /// </summary>
    public abstract class State
    {
        /// <summary>
        /// 状态延时
        /// </summary>
        public const int STATE_DELAY = 1000;

        /// <summary>
        /// 处理方法
        /// </summary>
        public abstract void Handler();

        /// <summary>
        /// 停止方法
        /// </summary>
        public abstract void Stop();

        // 跳过
        public abstract void Skip();
        public abstract bool CanSkip();

        // 是否补料
        public abstract bool CanSupply();


        public abstract TankStatus GetStatus();


        protected MealContext Context { get;private set; }
        protected TankJob Job { get; private set; }

 
  
        public State(MealContext context,TankJob job)
        {
            this.Context = context;
            this.Job = job;
            // GetStatus is virtual and runs before the subclass constructor body; the overrides
            // shown return constants, so Job.Status is set correctly.
            this.Job.Status = this.GetStatus();
        }

        // 是否开始
        public bool IsStart { get; set; }

        /// <summary>
        /// Blocks the calling thread rather than yielding; callers use it to pace polling.
        /// </summary>
        public void Delay()
        {
            System.Threading.Thread.Sleep(STATE_DELAY);
        }
    }
}
