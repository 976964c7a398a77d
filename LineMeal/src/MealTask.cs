/*
 * Runs one tank group's meal with one thread for the group's meal state and one thread per tank
 * for that tank's state. Each thread calls its current state's Handler until mRun clears. The
 * constructor restores the context from the group's saved JSON, reattaches the proxies and
 * configuration, rebuilds every tank state from its saved status, retakes locks and, if
 * configured, suspends tanks that were mid-run. Suspend pauses both kinds of loop, and each tank
 * thread stops its devices once per pause. Stop joins the threads and saves the context; Reset
 * also releases the tank locks and clears the plan.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LineData;
using LineData.Models;
using LineMeal.Contract;
using Newtonsoft.Json;

namespace LineMeal
{
    /// <summary>
    /// 分餐任务（每个搅拌组一个）：一个分餐状态线程，每罐一个罐状态线程
    /// </summary>
    public class MealTask
    {
        /// <summary>
        /// Cleared by Stop and read by every loop on each pass, hence volatile.
        /// </summary>
        private volatile bool mRun;
        private readonly List<Thread> mThreads = new List<Thread>();

        /// <summary>
        /// 创建任务，有运行数据时从 TankGroupModel.MealRun 恢复
        /// </summary>
        public MealTask(TankGroupModel group, Func<MealContext, IOpt> optFor, IDevice device, INet net)
        {
            TankGroupId = group.Id;
            IsMeal = group.IsMeal;
            MealContext context = null;
            if (!string.IsNullOrEmpty(group.MealRun))
            {
                context = JsonConvert.DeserializeObject<MealContext>(group.MealRun);
                // 保存前同一个料口列表在 BranchAdvanceList 与 BranchFieldList 中，读回后重新指向同一个
                int many = context.BranchAdvanceList.Count == 0 ? 0 : context.BranchFieldList.Count / context.BranchAdvanceList.Count;
                for (int i = 0; i < context.BranchAdvanceList.Count; i++)
                {
                    var fields = JsonConvert.SerializeObject(context.BranchAdvanceList[i].FieldList);
                    // JSON returns the shared list as two separate copies. The round whose
                    // serialized content matches the branch's FieldList is replaced by that
                    // instance, so updates reach both. If none match, FirstOrDefault gives round
                    // 0.
                    int round = Enumerable.Range(0, many).FirstOrDefault(r => JsonConvert.SerializeObject(context.BranchFieldList[i * many + r]) == fields);
                    context.BranchFieldList[i * many + round] = context.BranchAdvanceList[i].FieldList;
                }
            }
            if (context == null)
            {
                // No saved run, so a fresh context is built with only the group's tanks.
                context = new MealContext { TankGroupId = group.Id, TankList = TankData.GetList(group.Id) };
            }
            context.TankGroupNo = group.No;
            context.DeviceProxy = device;
            context.NetProxy = net;
            // Called with the context after the other proxies are set.
            context.OptProxy = optFor(context);
            // Params is not serialized, so it always comes from the current configuration.
            context.LoadParams();
            bool restartSuspend = bool.Parse(ConfigData.GetOne(ConfigData.RESTART_SUSPEND));
            foreach (var job in context.JobList)
            {
                job.Context = context;
                // States are rebuilt from the saved status. Start and unknown statuses give null,
                // which jobLoop replaces with a StartState.
                job.CurrentState = tankState(context, job);
                relock(job);
                // 重启后运行中的罐暂停，待人工继续
                if (restartSuspend && job.Status != TankStatus.Start && job.Status != TankStatus.Stop)
                {
                    job.IsSuspend = true;
                }
            }
            context.CurrentState = mealState(context);
            Context = context;
        }

        public int TankGroupId { get; private set; }

        /// <summary>
        /// 是否开启分餐
        /// </summary>
        public bool IsMeal { get; set; }

        /// <summary>
        /// 是否暂停
        /// </summary>
        public bool IsSuspend { get; private set; }

        [JsonIgnore]
        public MealContext Context { get; private set; }

        /// <summary>
        /// 启动分餐线程
        /// </summary>
        public void Start()
        {
            // Calling Start twice does not add threads.
            if (mRun)
            {
                return;
            }
            mRun = true;
            mThreads.Clear();
            mThreads.Add(new Thread(mealLoop) { IsBackground = true });
            for (int i = 0; i < Context.TankList.Count; i++)
            {
                // A per-iteration copy, so each thread gets its own tank index.
                int index = i;
                // One thread per tank in TankList, even if JobList is shorter; such a thread idles
                // until a job exists at its index.
                mThreads.Add(new Thread(() => jobLoop(index)) { IsBackground = true });
            }
            mThreads.ForEach(t => t.Start());
        }

        /// <summary>
        /// 停止线程与设备
        /// </summary>
        public void Stop()
        {
            // No threads were started, so there is nothing to stop or save.
            if (mThreads.Count == 0)
            {
                return;
            }
            mRun = false;
            // Waits up to 5 seconds per thread. The threads are background, so one still running
            // does not keep the process alive, and the context is saved afterwards.
            mThreads.ForEach(t => t.Join(5000));
            mThreads.Clear();
            Context.Save();
        }

        public void Suspend()
        {
            IsSuspend = true;
        }

        /// <summary>
        /// 继续，同时恢复报警暂停的罐
        /// </summary>
        public void Resume()
        {
            foreach (var job in Context.JobList)
            {
                job.Resume();
            }
            IsSuspend = false;
        }

        /// <summary>
        /// 跳过罐的当前步骤
        /// </summary>
        public bool Skip(int tankIndex)
        {
            // An index past JobList, a null state, or a state that refuses skipping returns false.
            var state = Context.JobList.Count > tankIndex ? Context.JobList[tankIndex].CurrentState : null;
            if (state == null || !state.CanSkip())
            {
                return false;
            }
            state.Skip();
            return true;
        }

        /// <summary>
        /// 停止分餐并重置任务
        /// </summary>
        internal void Reset()
        {
            // Threads are stopped first, so no loop changes the plan while it is cleared.
            Stop();
            lock (Context.SaveLock)
            {
                foreach (var job in Context.JobList)
                {
                    var tank = job.GetTank();
                    job.Unlock(tank.WaterLock);
                    job.Unlock(tank.ChargeLock);
                    // Passes 0 when the tank has no ferment unit.
                    job.Unlock(tank.Ferment == null ? 0 : tank.Ferment.FermentLock);
                }
                Context.CurrentMeal = null;
                Context.InitValue();
                // The meal state machine restarts from StartState with no current meal.
                Context.CurrentState = new MealStates.StartState(Context);
                Context.Save();
            }
            IsSuspend = false;
        }

        private void mealLoop()
        {
            while (mRun)
            {
                try
                {
                    if (!IsSuspend)
                    {
                        // While suspended, the meal state is left untouched and the loop keeps
                        // polling every 100 ms.
                        Context.CurrentState.Handler();
                    }
                }
                catch (Exception e)
                {
                    Context.SendLog(string.Format("分餐{0}:{1}", Context.TankGroupNo, e.Message));
                    // An error adds a 1 s pause before the normal 100 ms, so a repeating failure
                    // logs at most about once a second.
                    Thread.Sleep(1000);
                }
                Thread.Sleep(100);
            }
        }

        private void jobLoop(int index)
        {
            bool isHalt = false;
            while (mRun)
            {
                // Read again on each pass, because BuildAdvance and Reset replace JobList.
                var jobs = Context.JobList;
                var job = index < jobs.Count ? jobs[index] : null;
                if (job == null || job.IsSuspend || IsSuspend)
                {
                    // 暂停时由本线程停止设备，继续后重做当前步骤
                    if (IsSuspend && !isHalt && job != null && !job.IsSuspend)
                    {
                        job.CurrentState?.Stop();
                        isHalt = true;
                    }
                    Thread.Sleep(200);
                    continue;
                }
                isHalt = false;
                try
                {
                    if (job.CurrentState == null)
                    {
                        // A job without a state starts at StartState.
                        job.CurrentState = new TankStates.StartState(Context, job);
                    }
                    job.CurrentState.Handler();
                }
                catch (Exception e)
                {
                    Context.SendLog(string.Format("[{0}]:{1}", Context.TankList[index].No, e.Message));
                    // A failure suspends only this tank; Resume on the task resumes every job.
                    job.IsSuspend = true;
                }
                Thread.Sleep(20);
            }
            // 停止时由本线程即刻停止设备，不等分餐线程的延时（其间设备仍在出料）
            var last = index < Context.JobList.Count ? Context.JobList[index] : null;
            last?.CurrentState?.Stop();
        }

        /// <summary>
        /// 重启前已轮到的罐重新持有它的锁（LockManager.UpdateLocks 清空了锁）
        /// </summary>
        private static void relock(TankJob job)
        {
            // No plan is left for this tank, so there is nothing to relock.
            if (job.Plans.Count <= job.PlanIndex)
            {
                return;
            }
            var plan = job.GetPlan();
            var group = job.GetGroup();
            var tank = job.GetTank();
            int no = 0;
            // Relocks only tanks whose plan order is below the group's counter for that step. For
            // example, a Water tank with OrderNum 2 and PlanWaterNum 3 retakes WaterLock, but with
            // PlanWaterNum 2 it does not.
            if ((job.Status == TankStatus.Water && plan.OrderNum < group.PlanWaterNum) || (job.Status == TankStatus.ChargeClean && plan.OrderNum < group.PlanChargeCleanNum))
            {
                no = tank.WaterLock;
            }
            else if (job.Status == TankStatus.Charge && plan.OrderNum < group.PlanChargeNum)
            {
                no = tank.ChargeLock;
            }
            else if (job.Status == TankStatus.Ferment && tank.Ferment != null && plan.OrderNum < group.PlanFermentNum)
            {
                no = tank.Ferment.FermentLock;
            }
            if (no != 0)
            {
                job.Lock(no);
            }
        }

        private static MealStates.State mealState(MealContext context)
        {
            switch (context.Status)
            {
                case MealStatus.Wait: return new MealStates.WaitState(context);
                case MealStatus.Feed: return new MealStates.FeedState(context);
                case MealStatus.End: return new MealStates.EndState(context);
                case MealStatus.WaitWater: return new MealStates.WaitWaterState(context);
                case MealStatus.Water: return new MealStates.WaterState(context);
                // Start and any unlisted status begin at StartState.
                default: return new MealStates.StartState(context);
            }
        }

        private static TankStates.State tankState(MealContext context, TankJob job)
        {
            switch (job.Status)
            {
                case TankStatus.Water: return new TankStates.WaterState(context, job);
                case TankStatus.Ferment: return new TankStates.FermentState(context, job);
                case TankStatus.Charge: return new TankStates.ChargeState(context, job);
                case TankStatus.ChargeClean: return new TankStates.ChargeCleanState(context, job);
                case TankStatus.PreStir: return new TankStates.StirState(context, job);
                case TankStatus.Mix: return new TankStates.MixState(context, job);
                case TankStatus.FillAscent: return new TankStates.FillState(context, job);
                case TankStatus.Push: return new TankStates.PushState(context, job);
                case TankStatus.SupplyAscent: return new TankStates.SupplyState(context, job);
                case TankStatus.Out: return new TankStates.OutState(context, job);
                case TankStatus.Clean: return new TankStates.CleanState(context, job);
                case TankStatus.Drain: return new TankStates.DrainState(context, job);
                case TankStatus.WashPipe: return new TankStates.WashPipeState(context, job);
                case TankStatus.WaterAdd: return new TankStates.WaterAddState(context, job);
                case TankStatus.WaterOut: return new TankStates.WaterOutState(context, job);
                case TankStatus.Stop: return new TankStates.StopState(context, job);
                default: return null;
            }
        }
    }
}
