/*
 * Keeps the automatic jobs that are running, keyed by tank number, and drives each one on its own
 * OptThread. Start registers a job under a lock and starts a loop that calls the job strategy's
 * Work, pausing WORK_DELAY ms between calls. Skip and Stop only set flags that this loop reads, so
 * the strategy is called only from the job's thread. When the loop exits, the job is marked ended
 * and removed, which lets Start accept a new job for that tank.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LineMeal;
using LineAuto.Contract;

namespace LineAuto
{
    /// <summary>
    /// 自动作业上下文：按罐号管理运行中的作业，每个作业一个线程
    /// </summary>
    public class AutoContext
    {
        /// <summary>
        /// 作业循环间隔
        /// </summary>
        public const int WORK_DELAY = 100;

        public AutoContext(IAutoOpt opt, IAutoDevice device)
        {
            OptProxy = opt;
            DeviceProxy = device;
        }

        /// <summary>
        /// 操作代理
        /// </summary>
        public IAutoOpt OptProxy { get; private set; }

        /// <summary>
        /// 设备代理
        /// </summary>
        public IAutoDevice DeviceProxy { get; private set; }

        /// <summary>
        /// 运行中的作业，键为罐号
        /// </summary>
        public Dictionary<int, AutoJob> Jobs { get; } = new Dictionary<int, AutoJob>();

        /// <summary>
        /// 取罐号的作业，没有返回null
        /// </summary>
        public AutoJob GetJob(int tankNo)
        {
            // Locked because job threads remove their entries from Jobs when they finish.
            lock (Jobs)
            {
                AutoJob job;
                Jobs.TryGetValue(tankNo, out job);
                return job;
            }
        }

        /// <summary>
        /// Needs a job registered for tankNo, and compares the current reading of that tank's scale
        /// with weight.
        /// </summary>
        public bool IsUp(int tankNo, double weight)
        {
            return DeviceProxy.GetWeight(GetJob(tankNo).Tank.ScaleId) >= weight;
        }

        public bool IsDown(int tankNo, double weight)
        {
            return DeviceProxy.GetWeight(GetJob(tankNo).Tank.ScaleId) <= weight;
        }

        /// <summary>
        /// 回水罐重量到底
        /// </summary>
        public bool IsAscentDown(int tankNo, double weight)
        {
            return DeviceProxy.GetWeight(GetJob(tankNo).Tank.Ascent.ScaleId) <= weight;
        }

        /// <summary>
        /// 开始作业（Strategy已建好参数已设好），一个罐同时只有一个作业
        /// </summary>
        public void Start(AutoJob job)
        {
            lock (Jobs)
            {
                // A second job for the same tank is rejected, so each tank number has at most one
                // entry.
                if (Jobs.ContainsKey(job.Tank.No))
                {
                    throw new InvalidOperationException(string.Format("罐[{0}]已有自动作业", job.Tank.No));
                }
                Jobs[job.Tank.No] = job;
            }
            // The thread starts after the lock is released, and the loop itself removes the entry
            // when it is done.
            job.Thread = new OptThread();
            job.Thread.Run(() => run(job));
        }

        /// <summary>
        /// 跳过当前步骤
        /// </summary>
        public void Skip(int tankNo)
        {
            AutoJob job = GetJob(tankNo);
            if (job != null)
            {
                job.IsSkip = true;
            }
        }

        /// <summary>
        /// 停止作业
        /// </summary>
        public void Stop(int tankNo)
        {
            AutoJob job = GetJob(tankNo);
            if (job != null)
            {
                job.IsStop = true;
            }
        }

        /// <summary>
        /// 作业循环：Work()直到结束；跳过、停止在本线程处理，结束后关闭当前操作组和搅拌
        /// </summary>
        private void run(AutoJob job)
        {
            try
            {
                while (!job.IsEnd && !job.IsStop)
                {
                    if (job.IsSkip)
                    {
                        // Cleared before calling Skip, so one request skips one step.
                        job.IsSkip = false;
                        job.Strategy.Skip();
                    }
                    job.Strategy.Work();
                    Thread.Sleep(WORK_DELAY);
                }
                // End runs only when the loop exits normally. If Work throws, the finally block
                // still marks the job ended and frees the tank.
                job.Strategy.End();
            }
            finally
            {
                job.End();
                lock (Jobs)
                {
                    Jobs.Remove(job.Tank.No);
                }
            }
        }
    }
}
