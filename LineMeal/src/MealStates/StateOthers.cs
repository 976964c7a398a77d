/*
 * Drives one tank group's feeding round as a chain of states. Each Handler call does one step and
 * moves on by replacing Context.CurrentState. StartState picks the next enabled plan starting
 * later today, and WaitState holds until its start time while running device pre-checks. FeedState
 * waits for every tank job to reach Stop, saves history, and then either schedules a delayed water
 * round (WaitWaterState, then WaterState) or returns to StartState. EndState clears the meal once
 * and waits for the day to change. Each state's constructor writes its status into Context.Status,
 * and most transitions are saved under Context.SaveLock.
 */
using System;
using System.Linq;

namespace LineMeal.MealStates
{
    /// <summary>
    /// 喂料中操作类
    /// </summary>
    public class FeedState : State
    {
        /// <summary>
        /// 喂料中状态
        /// </summary>
        /// <param name="context">喂料中操作类</param>
        public FeedState(MealContext context) : base(context)
        {

        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override MealStatus GetStatus()
        {
            return MealStatus.Feed;
        }

        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            // Counts the stopped jobs; the feed ends only when every job in JobList is Stop. With
            // an empty JobList, 0 equals Count 0, so the feed ends at once.
            int count = 0;
            foreach (var job in Context.JobList)
            {
                if (job.Status == TankStatus.Stop)
                {
                    count++;
                }
            }
            if (Context.JobList.Count == count)
            {
                // History is saved before the jobs are reset for a water round below.
                Context.SaveHistory();
                //判断是否有掐头去尾处理
                foreach (var branch in LineData.BranchData.GetListByMeal(Context.CurrentMeal.Id, Context.TankGroupId, (int)Context.CurrentMeal.DayCount))
                {
                    // Only branches fed by this meal are changed: each field flagged OneGap gets
                    // its GapWeight cleared to 0 and the branch is saved, so the stored gap does
                    // not carry into the next round.
                    if (branch.IsMeal)
                    {
                        foreach (var field in branch.FieldList)
                        {
                            if (field.OneGap)
                            {
                                field.GapWeight = 0;
                            }
                        }
                        LineData.BranchData.SaveOne(branch);
                    }
                }
                // A water round follows only when the meal has WaterStatus 1 and water weight is
                // left to send out; WaterDelay 10, for example, sets the target ten minutes from
                // now.
                if (Context.CurrentMeal.WaterStatus == 1 && Context.OutWaterWeight > 0)
                {
                    Context.TargetTime = DateTime.Now.AddMinutes(Context.CurrentMeal.WaterDelay);
                    Context.CurrentState = new WaitWaterState(Context);
                    // Each job goes back to its initial step (FieldIndex -1, WorkIndex 0, no tank
                    // state, Status Start) so the tank jobs run again for the water round, and the
                    // group line restarts with no tank picked.
                    foreach (var job in Context.JobList)
                    {
                        job.FieldIndex = -1;
                        job.WorkIndex = 0;
                        job.CurrentState = null;
                        job.Status = TankStatus.Start;
                    }
                    Context.TankGroupLine.WorkIndex = 0;
                    Context.TankGroupLine.TankIndex = -1;
                }
                else
                {
                    Context.CurrentState = new StartState(Context);
                }
                Context.Save();
            }
            Delay();
        }
    }

    /// <summary>
    /// 喂料结束操作类
    /// </summary>
    public class EndState : State
    {
        /// <summary>
        /// Set on the first Handler call so the meal is cleared and saved once per EndState
        /// instance, not every second.
        /// </summary>
        private bool mIsClear;

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">喂料结束操作类</param>
        public EndState(MealContext context) : base(context)
        {
        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override MealStatus GetStatus()
        {
            return MealStatus.End;
        }
        
        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            if (!mIsClear)
            {
                mIsClear = true;
                Context.CurrentMeal = null;
                Context.InitValue();
                Context.Save();
            }
            /* 判断是否有新一批次计划任务 */
            if (Context.DateFlag != DateTime.Now.ToString("yyyyMMdd"))
            {
                // DateFlag holds the yyyyMMdd day stamped when a StartState was built; once the
                // clock passes into a new day the strings differ and planning starts over.
                Context.CurrentState = new StartState(Context);
            }
            Delay();
        }
    }

    /// <summary>
    /// 喂料等待状态
    /// </summary>
    public class WaitState : State
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">喂料等待上下文数据</param>
        public WaitState(MealContext context) : base(context)
        {

        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override MealStatus GetStatus()
        {
            return MealStatus.Wait;
        }

        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            // Before the start time the handler only runs branch and ascent pre-checks each
            // second; after it the feed begins.
            if (DateTime.Now > Context.TargetTime)
            {
                /* 如果喂料重量为0，直接结束 */
                if (Context.TotalWeight == 0)
                {
                    // A plan with nothing to feed is skipped: StartState only takes plans starting
                    // after the current minute, so this one is not picked again.
                    Context.CurrentState = new StartState(Context);
                    return;
                }
                else
                {
                    // The switch to FeedState and its save happen together under SaveLock, so no
                    // other save under the same lock runs between them.
                    lock (Context.SaveLock)
                    {
                        Context.CurrentState = new FeedState(Context);
                        Context.Save();
                    }
                }
            }
            else
            {
                /* 预检测 */
                Context.DeviceProxy.CheckBranch(false);
                Context.DeviceProxy.CheckAscent();
            }
            Delay();
        }
    }

    /// <summary>
    /// 开始状态
    /// </summary>
    public class StartState : State
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">开始状态上下文数据</param>
        public StartState(MealContext context) : base(context)
        {
            // Stamps the day planning started; EndState compares it with today to detect a new
            // day.
            Context.DateFlag = DateTime.Now.ToString("yyyyMMdd");
        }
        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override MealStatus GetStatus()
        {
            return MealStatus.Start;
        }

        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            lock (Context.SaveLock)
            {
                // An empty plan list ends the round at once, and EndState's Handler runs in this
                // same call so the meal is cleared now.
                var items = LineData.MealData.GetList(Context.TankGroupId);
                /* 查询计划批次是否为空 */
                if (items.Count == 0)
                {
                    Context.CurrentState = new EndState(Context);
                    Context.CurrentState.Handler();
                    return;
                }
                /* 取时间最早的批次，防止管理工代重复计划 */
                var now = (DateTime.Now.Hour * 60 + DateTime.Now.Minute);
                // Scans plans in list order for the first with Status 1 whose StartTime, in
                // minutes since midnight, is strictly after now. At 07:30 now is 450, so a plan at
                // 480 qualifies but one at 450 does not. If the last plan fails too, the round
                // goes to EndState rather than reading past the list.
                var index = -1;
                while (index < items.Count)
                {
                    index++;
                    if (items[index].StartTime > now && items[index].Status == 1)
                    {
                        break;
                    }
                    if (index + 1 == items.Count)
                    {
                        Context.CurrentState = new EndState(Context);
                        Context.CurrentState.Handler();
                        return;
                    }
                }

                Context.CurrentMeal = items[index];
                Context.BuildAdvance();

                /* 初始化目标时间 */
                Context.TargetTime = new DateTime(
                    DateTime.Now.Year,
                    DateTime.Now.Month,
                    DateTime.Now.Day,
                    Context.CurrentMeal.StartTime / 60,
                    Context.CurrentMeal.StartTime % 60,
                    0
                );
                // TargetTime was built as today at hour StartTime/60 and minute StartTime%60, so
                // 480 gives 08:00; WaitState holds until then.
                Context.CurrentState = new WaitState(Context);
                Context.Save();
            }
        }
    }

    /// <summary>
    /// 喂料状态基类
    /// </summary>
    public abstract class State
    {
        /// <summary>
        /// Milliseconds Delay sleeps, giving one 1000 ms pause per Handler call that ends with
        /// Delay.
        /// </summary>
        public const int STATE_DELAY = 1000;

        /// <summary>
        /// 状态处理
        /// </summary>
        public abstract void Handler();

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public abstract MealStatus GetStatus();

        protected MealContext Context { get; private set; }

        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">上下文数据</param>
        public State(MealContext context)
        {
            Context = context;
            // Sets Context.Status when the state is created, so assigning a new state to
            // CurrentState also updates the status. GetStatus overrides here only return a
            // constant and need no derived fields.
            Context.Status = GetStatus();
        }

        /// <summary>
        /// 延时
        /// </summary>
        public void Delay()
        {
            System.Threading.Thread.Sleep(STATE_DELAY);
        }
    }

    /// <summary>
    /// 等待加水状态
    /// </summary>
    public class WaitWaterState : State
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">上下文数据</param>
        public WaitWaterState(MealContext context) : base(context)
        {
        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override MealStatus GetStatus()
        {
            return MealStatus.WaitWater;
        }

        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            // Once the WaterDelay set by FeedState has passed, the water round starts; until then
            // the same pre-checks as in WaitState run.
            if (DateTime.Now > Context.TargetTime)
            {
                lock (Context.SaveLock)
                {
                    Context.CurrentState = new WaterState(Context);
                    Context.Save();
                }
            }
            else
            {
                /* 预检测 */
                Context.DeviceProxy.CheckBranch(false);
                Context.DeviceProxy.CheckAscent();
            }
            Delay();
        }
    }

    /// <summary>
    /// 加水中状态
    /// </summary>
    public class WaterState : State
    {
        /// <summary>
        /// 构造方法
        /// </summary>
        /// <param name="context">上下文数据</param>
        public WaterState(MealContext context) : base(context)
        {
        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override MealStatus GetStatus()
        {
            return MealStatus.Water;
        }

        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            // Uses the same completion count as FeedState. When all jobs are Stop again, planning
            // restarts, this time without saving history or resetting branches.
            int count = 0;
            foreach (var job in Context.JobList)
            {
                if (job.Status == TankStatus.Stop)
                {
                    count++;
                }
            }
            if (Context.JobList.Count == count)
            {
                Context.CurrentState = new StartState(Context);
                Context.Save();
            }
        }
    }
}
