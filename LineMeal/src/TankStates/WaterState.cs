/*
 * Runs one tank's water-filling phase one tick per Handler call and hands the tank to FermentState
 * when it is done. A shared water lock, taken in plan order, is held across all sub-phases and
 * released only at the end. plan.Water selects the sub-phase. Ascent supplies or refluxes the
 * ascent tank first and then fills back water from it. Rinsing fills clean water, and Hot fills
 * hot water. IsStart separates starting a pump group from watching it, and Stop picks the group to
 * halt from the same flags.
 */
using LineData;
using static LineData.OptGroup;
using LineMeal.Contract;
using System;

namespace LineMeal.TankStates
{
    public class WaterState : State
    {
        /// <summary>
        /// Set once reflux has run its time, so IsReflux turns false and the next start moves on to
        /// filling.
        /// </summary>
        private bool mHasReflux;
        /// <summary>
        /// When reflux started; reflux stops after TransportReflux seconds from here.
        /// </summary>
        private DateTime mRefluxTime;
        /// <summary>
        /// Set once supply is done or found unneeded, so IsSupply turns false for this state
        /// instance.
        /// </summary>
        private bool mHasSupply;
        /// <summary>
        /// True while back-water filling is paused between run periods.
        /// </summary>
        private bool mIsGap;
        /// <summary>
        /// Start of the current run period or pause, timed against TransportRun or TransportSuspend
        /// seconds.
        /// </summary>
        private DateTime mGapTime;

        /// <summary>
        /// 加水状态
        /// </summary>
        /// <param name="job">罐任务工作单元</param>
        public WaterState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始加水,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
            // Set only when empty, so building this state again for the same plan keeps the first
            // start time and WaterDuration covers the whole phase.
            if (string.IsNullOrEmpty(Job.GetPlan().WaterStart))
            {
                Job.GetPlan().WaterStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        /// <summary>
        /// 获取状态
        /// </summary>
        /// <returns></returns>
        public override TankStatus GetStatus()
        {
            return TankStatus.Water;
        }

        /// <summary>
        /// 是否可加水
        /// </summary>
        /// <param name="no">加水锁编号</param>
        /// <returns></returns>
        private bool canWater(int no)
        {
            // A tank may fill when its plan is next in the group's water order, or when the lock
            // already names this tank, which lets it go on after PlanWaterNum has moved past it.
            return Job.GetPlan().OrderNum == Job.GetGroup().PlanWaterNum || LockManager.OptLocks[no].TankId == Job.GetTank().Id;
        }

        /// <summary>
        /// 轮到下一次可加水
        /// </summary>
        private void nextWater()
        {
            // Handler calls this every tick, but only the plan holding the turn advances it: with
            // PlanWaterNum 3, OrderNum 3 moves it to 4 once, and later ticks leave it alone.
            if (Job.GetPlan().OrderNum == Job.GetGroup().PlanWaterNum)
            {
                Job.GetGroup().PlanWaterNum++;
            }
        }

        /// <summary>
        /// 计算下一次目标重量
        /// </summary>
        private void nextWeight()
        {
            // Target scale reading: plan water weight plus AddedTotalWeight, minus ferment, dosing
            // and clean-charge weights and MixDredge, plus the pot weight. For example, 1000 + 200
            // - 50 - 30 - 20 - 10 + 5000 gives 6090 for a Hot fill.
            if (Job.GetPlan().Water == WaterStyle.Hot)
            {
                Job.NextWeight = Job.GetPlan().WaterWeight + Job.GetPlan().AddedTotalWeight - Job.GetPlan().FermentWeight - Job.GetPlan().DosingWeight - Job.GetPlan().ChargeCleanWeight - Context.Params.MixDredge + Job.GetPotWeight();
            }
            else
            {
                // Cold and recycled fills also leave room for HotWeight, which the Hot phase adds
                // afterwards, but only while hot filling is on, as the Hot phase follows only then.
                Job.NextWeight = Job.GetPlan().WaterWeight + Job.GetPlan().AddedTotalWeight - Job.GetPlan().FermentWeight - Job.GetPlan().DosingWeight - (Context.Params.IsHot ? Job.GetPlan().HotWeight : 0) - Job.GetPlan().ChargeCleanWeight - Context.Params.MixDredge + Job.GetPotWeight();
            }
            // Fills stop at NextWeight - FlyWeight, where FlyWeight is WaterFly scaled by 1000;
            // WaterFly 2 stops the fill 2000 below the target to allow for what arrives after the
            // stop.
            Job.FlyWeight = Job.GetTank().WaterFly * 1000;
        }

        /// <summary>
        /// 计算下一个状态
        /// </summary>
        private void nextState()
        {
            // Marks the weight, stores the phase time in whole seconds since WaterStart, and swaps
            // in FermentState, all under SaveLock before saving.
            lock (Context.SaveLock)
            {
                Context.MarkWeight(Job.TankIndex);
                Job.GetPlan().WaterDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().WaterStart)).TotalSeconds;
                Job.CurrentState = new FermentState(Context, Job);
                Context.Save();
            }
        }

        /// <summary>
        /// 是否是循环放水
        /// </summary>
        /// <returns></returns>
        private bool isDrawLoop()
        {
            // Clean water goes through the DrawLoop group only when both the draw and water-loop
            // params are on.
            return Context.Params.IsDraw && Context.Params.IsWaterLoop;
        }

        /// <summary>
        /// 是否有回流任务
        /// </summary>
        /// <returns></returns>
        public bool IsReflux()
        {
            // Reflux is due once per state instance when the tank has an ascent with IsReflux 1
            // and a positive TransportReflux time.
            return !mHasReflux && Job.GetTank().Ascent != null && Job.GetTank().Ascent.IsReflux == 1 && Job.GetTank().Ascent.TransportReflux > 0;
        }

        /// <summary>
        /// 是否有补水任务
        /// </summary>
        /// <returns></returns>
        public bool IsSupply()
        {
            // Supply is due once per state instance when the ascent has IsWater 1 and a positive
            // TransportSupply.
            return !mHasSupply && Job.GetTank().Ascent != null && Job.GetTank().Ascent.IsWater == 1 && Job.GetTank().Ascent.TransportSupply > 0;
        }

        public bool needGap()
        {
            // Filling from the ascent tank runs in on/off cycles only when TransportRun and
            // TransportSuspend are both positive.
            return Job.GetTank().Ascent != null && Job.GetTank().Ascent.TransportRun > 0 && Job.GetTank().Ascent.TransportSuspend > 0;
        }
        
        /// <summary>
        /// 状态处理
        /// </summary>
        public override void Handler()
        {
            int lockCode = Context.TankList[Job.TankIndex].WaterLock;
            // lockCode 0 means no shared water lock is needed. Otherwise the lock must be
            // obtainable, it must be this plan's turn, and Lock must succeed, checked in that
            // order. Without the lock, the tick only sleeps.
            if (lockCode == 0 || (Job.GetLock(lockCode) && canWater(lockCode) && Job.Lock(lockCode)))
            {
                nextWater();
                var plan = Job.GetPlan();
                if (plan.Water == WaterStyle.Ascent)
                {
                    /* 没启用提液罐，则结束状态 */
                    if (!Context.Params.IsAscent || Job.HasAscent)
                    {
                        // With ascent off, or once this job has done its ascent fill, the Ascent
                        // sub-phase is swapped for Rinsing and saved; the next tick starts clean
                        // water.
                        lock (Context.SaveLock)
                        {
                            plan.Water = WaterStyle.Rinsing;
                            Context.Save();
                        }
                        return;
                    }
                    if (!IsStart)
                    {
                        // With nothing to supply and the ascent tank already down to its pot
                        // weight plus the group's MaxAscentDrain, clean water is used instead.
                        if (!IsSupply() && Context.IsAscentDown(Job.TankIndex, Job.GetAscentPotWeight() + Job.GetGroup().MaxAscentDrain))
                        {
                            lock (Context.SaveLock)
                            {
                                plan.Water = WaterStyle.Rinsing;
                                Context.Save();
                            }
                            return;
                        }

                        // Set before the checks below, so the next tick watches whichever group
                        // was started.
                        IsStart = true;
                        if (IsSupply())
                        {
                            // If the ascent tank is already up to the supply level
                            // (TransportSupply scaled by STATE_DELAY), supply is marked done
                            // without starting a pump, and IsStart is cleared so the next tick
                            // picks reflux or filling.
                            if (Context.IsAscentUp(Job.TankIndex, Job.GetTank().Ascent.TransportSupply * STATE_DELAY))
                            {
                                IsStart = false;
                                mHasSupply = true;
                                return;
                            }
                        }
                        // Only one step starts per pass, in order: supply until mHasSupply is set,
                        // then reflux until mHasReflux is set, then back-water filling.
                        if (IsSupply())
                        {
                            Job.Speed = Context.Params.SupplySpeed;
                            Job.OptGroup = AscentWater.Code;
                            Job.OptType = OptData.TYPE_START;
                            Context.OptProxy.Work(Job.TankIndex);
                            Job.StartAscentAlarm();
                        }else if (IsReflux())
                        {
                            // Reflux time counts from here. When the ascent has a stir number, its
                            // valve on MainId is opened, and Stop closes it again.
                            mRefluxTime = DateTime.Now;
                            if (Job.GetTank().Ascent.StirNum > 0)
                            {
                                Context.DeviceProxy.OpenValve(Job.GetTank().Ascent.MainId, (ushort)Job.GetTank().Ascent.StirNum);
                            }
                            Job.Speed = Context.Params.BackSpeed;
                            Job.OptGroup = AscentReflux.Code;
                            Job.OptType = OptData.TYPE_START;
                            Context.OptProxy.Work(Job.TankIndex);
                        }
                        else
                        {
                            // The first run period of a cycled fill is timed from now.
                            if (needGap() && !mIsGap)
                            {
                                mGapTime = DateTime.Now;
                            }
                            // The target is set before Work, so GatherNext logs the same
                            // NextWeight the stop check uses.
                            nextWeight();
                            Job.Speed = Context.Params.AscentSpeed;
                            Job.OptGroup = WaterAscent.Code;
                            Job.OptType = OptData.TYPE_START;
                            Context.OptProxy.Work(Job.TankIndex);

                            Job.StartAlarm();
                            Job.GatherOpt("开始加回水");
                            Job.GatherNext(Job.NextWeight);
                        }
                    }
                    else
                    {
                        // Supply stops when the ascent tank is up to level. An OptError after Stop
                        // suspends the job with mHasSupply still false, so supply stays due.
                        if (IsSupply())
                        {
                            if (Context.IsAscentUp(Job.TankIndex, Job.GetTank().Ascent.TransportSupply * STATE_DELAY))
                            {
                                Stop();
                                if (Job.OptError > 0)
                                {
                                    Job.Suspend();
                                    return;
                                }
                                mHasSupply = true;
                                return;
                            }
                            // If supply runs past SupplyAlarm, the job is suspended and an alarm
                            // is logged and uploaded; IsStart stays set.
                            if (Job.IsAscentAlarm(Context.Params.SupplyAlarm))
                            {
                                Job.IsStateAlarm = true;
                                Job.Suspend();
                                string msg = string.Format("罐[{0}]加回水补水报警", Context.TankList[Job.TankIndex].No);
                                LogData.Add("ALARM", LogData.ALARM_SUPPLY, msg);
                                Context.NetProxy.UploadLog(msg);
                            }
                        }
                        else if (IsReflux())
                        {
                            // Reflux ends after TransportReflux seconds. mHasReflux is set only
                            // after a Stop without OptError, and Stop has cleared IsStart, so the
                            // next tick moves on to filling.
                            if ((DateTime.Now - mRefluxTime).TotalSeconds > Job.GetTank().Ascent.TransportReflux)
                            {
                                Stop();
                                if (Job.OptError > 0)
                                {
                                    Job.Suspend();
                                    return;
                                }
                                mHasReflux = true;
                            }
                        }
                        else
                        {
                            // isTarget is read first so it still tells whether the stop came from
                            // reaching the weight. The fill stops when the tank reaches the target
                            // or the ascent tank runs low, and this check runs even during a
                            // pause.
                            bool isTarget = Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight, true);
                            if (Context.IsAscentDown(Job.TankIndex, Job.GetAscentPotWeight() + Job.GetGroup().MaxAscentDrain) || isTarget)
                            {
                                Stop();
                                if (Job.OptError > 0)
                                {
                                    Job.Suspend();
                                    return;
                                }
                                Context.MarkWeight(Job.TankIndex);
                                // With more than one tank, HasAscent is set when
                                // Context.IsAscent() or IsFast() holds, so later Ascent passes for
                                // this job switch straight to Rinsing.
                                if (Context.TankList.Count > 1)
                                {
                                    if (Context.IsAscent() || Context.IsFast())
                                    {
                                        Job.HasAscent = true;
                                    }
                                }
                                /* 达到目标重量，加热水，否则回到加清水 */
                                Context.SendLog(string.Format("[{0}]:结束加回水,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
                                // Reaching the weight finishes filling, going through Hot when hot
                                // filling is on and HotWeight > 0. A stop for a low ascent tank
                                // switches to Rinsing so clean water tops up the rest. The water
                                // lock stays held in both cases.
                                if (isTarget)
                                {
                                    /* 加水完成 */
                                    Job.GetPlan().AscentTarget = Job.NextWeight;
                                    Job.GetPlan().AscentReach = Job.GetWeightG();
                                    if (Context.Params.IsHot && Job.GetPlan().HotWeight > 0)
                                    {
                                        lock (Context.SaveLock)
                                        {
                                            plan.Water = WaterStyle.Hot;
                                            Context.Save();
                                        }
                                    }
                                    else
                                    {
                                        // The water lock is released only when the whole water
                                        // phase ends, just before FermentState.
                                        Job.Unlock(lockCode);
                                        nextState();
                                    }
                                }
                                else
                                {
                                    lock (Context.SaveLock)
                                    {
                                        plan.Water = WaterStyle.Rinsing;
                                        Context.Save();
                                    }
                                }
                            }
                            else
                            {
                                // Cycled filling works in two steps. After TransportRun seconds
                                // the inverter is stopped, the pump valve is closed and mIsGap is
                                // set. After TransportSuspend further seconds, IsStart is cleared
                                // so the next tick restarts the fill with a new run period. Run 60
                                // and suspend 30 give roughly 60 s on, 30 s off.
                                if(needGap())
                                {
                                    if (mIsGap)
                                    {
                                        if ((DateTime.Now - mGapTime).TotalSeconds > Job.GetTank().Ascent.TransportSuspend)
                                        {
                                            mIsGap = false;
                                            IsStart = false;
                                            return;
                                        }else
                                        {
                                            // While paused, the alarm check below is skipped.
                                            Delay();
                                            return;
                                        }
                                    }
                                    if (!mIsGap)
                                    {
                                        if ((DateTime.Now - mGapTime).TotalSeconds > Job.GetTank().Ascent.TransportRun)
                                        {
                                            mGapTime = DateTime.Now;
                                            //关闭液下装料机
                                            if (Job.GetTank().Ascent.InverterId > 0)
                                            {
                                                Context.DeviceProxy.StopInverter(Job.GetTank().Ascent.InverterId);
                                                Delay();
                                            }
                                            if (Job.GetTank().Ascent.MainId > 0 && Job.GetTank().Ascent.PumpNum > 0)
                                            {
                                                Context.DeviceProxy.CloseValve(Job.GetTank().Ascent.MainId, (ushort)Job.GetTank().Ascent.PumpNum);
                                            }
                                            mIsGap = true;
                                            return;
                                        }
                                    }
                                }
                                // When IsAlarm trips for WaterAlarm, the job is suspended and a
                                // water alarm is logged and uploaded; IsStart stays set.
                                if (Job.IsAlarm(Context.Params.WaterAlarm))
                                {
                                    Job.IsWaterAlarm = true;
                                    Job.Suspend();
                                    string msg = string.Format("罐[{0}]加回水报警", Context.TankList[Job.TankIndex].No);
                                    LogData.Add("ALARM", LogData.ALARM_WATER, msg);
                                    Context.NetProxy.UploadLog(msg);
                                }
                            }
                        }
                    }
                }
                else if (plan.Water == WaterStyle.Hot)
                {
                    // The first tick computes the target and starts the WaterHot group. Later
                    // ticks stop it at NextWeight - FlyWeight, record target and reading, release
                    // the lock and go to FermentState.
                    if (!IsStart)
                    {
                        IsStart = true;
                        nextWeight();
                        Job.Speed = Context.Params.WaterSpeed;
                        Job.OptGroup = WaterHot.Code;
                        Job.OptType = OptData.TYPE_START;
                        Context.OptProxy.Work(Job.TankIndex);

                        Job.GatherOpt("开始加热水");
                        Job.GatherNext(Job.NextWeight);

                        Job.StartAlarm();
                    }
                    else
                    {
                        if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight, true))
                        {
                            Stop();
                            // A stop with OptError suspends the job before anything is recorded;
                            // Stop has cleared IsStart, so the next pass starts the fill again.
                            if (Job.OptError > 0)
                            {
                                Job.Suspend();
                                return;
                            }
                            /* 加水完成 */
                            Job.GetPlan().HotTarget = Job.NextWeight;
                            Job.GetPlan().HotReach = Job.GetWeightG();
                            Job.Unlock(lockCode);
                            Context.SendLog(string.Format("[{0}]:结束加热水,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
                            nextState();
                        }
                        else
                        {
                            if (Job.IsAlarm(Context.Params.WaterAlarm))
                            {
                                Job.IsWaterAlarm = true;
                                Job.Suspend();
                                string msg = string.Format("罐[{0}]加热水报警", Context.TankList[Job.TankIndex].No);
                                LogData.Add("ALARM", LogData.ALARM_WATER, msg);
                                Context.NetProxy.UploadLog(msg);
                            }
                        }
                    }
                }
                else
                {
                    if (!IsStart)
                    {
                        IsStart = true;
                        nextWeight();
                        // Clean water uses DrawLoop when draw and water loop are both on, else the
                        // Water group, at WaterSpeed either way.
                        if (isDrawLoop())
                        {
                            Job.Speed = Context.Params.WaterSpeed;
                            Job.OptGroup = DrawLoop.Code;
                            Job.OptType = OptData.TYPE_START;
                            Context.OptProxy.Work(Job.TankIndex);
                        }
                        else
                        {
                            Job.Speed = Context.Params.WaterSpeed;
                            Job.OptGroup = Water.Code;
                            Job.OptType = OptData.TYPE_START;
                            Context.OptProxy.Work(Job.TankIndex);
                        }

                        Job.GatherOpt("开始加清水");
                        Job.GatherNext(Job.NextWeight);

                        Job.StartAlarm();
                    }
                    else
                    {
                        if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight, true))
                        {
                            Stop();
                            if (Job.OptError > 0)
                            {
                                Job.Suspend();
                                return;
                            }
                            // The cold target and reading are stored before deciding whether Hot
                            // follows, so both fills are recorded when Hot runs.
                            Job.GetPlan().ColdTarget = Job.NextWeight;
                            Job.GetPlan().ColdReach = Job.GetWeightG();
                            if (Context.Params.IsHot && Job.GetPlan().HotWeight > 0)
                            {
                                lock (Context.SaveLock)
                                {
                                    plan.Water = WaterStyle.Hot;
                                    Context.Save();
                                }
                            }
                            else
                            {
                                /* 加水完成 */
                                Job.Unlock(lockCode);
                                Context.SendLog(string.Format("[{0}]:结束加清水,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
                                nextState();
                            }
                        }
                        else
                        {
                            if (Job.IsAlarm(Context.Params.WaterAlarm))
                            {
                                Job.IsWaterAlarm = true;
                                Job.Suspend();
                                string msg = string.Format("罐[{0}]加清水报警", Context.TankList[Job.TankIndex].No);
                                LogData.Add("ALARM", LogData.ALARM_WATER, msg);
                                Context.NetProxy.UploadLog(msg);
                            }
                        }
                    }
                }
            }
            else
            {
                Delay();
            }
        }

        /// <summary>
        /// 是否可强制跳过
        /// </summary>
        /// <returns></returns>
        public override bool CanSkip()
        {
            // Water filling cannot be skipped, and Skip does nothing.
            return false;
        }

        /// <summary>
        /// 强制跳过
        /// </summary>
        public override void Skip()
        {
            
        }

        /// <summary>
        /// 停止泵机
        /// </summary>
        public override void Stop()
        {
            // Stop picks the pump group from the same plan.Water and IsSupply/IsReflux checks used
            // at start. It must therefore run before mHasSupply or mHasReflux is set, as Handler
            // does.
            if (Job.GetPlan().Water == WaterStyle.Ascent && Context.Params.IsAscent)
            {
                if (IsSupply())
                {
                    Job.OptGroup = AscentWater.Code;
                }else if (IsReflux())
                {
                    if (Job.GetTank().Ascent.StirNum > 0)
                    {
                        // Closes the stir valve opened at reflux start and sets the ascent's
                        // status to 0.
                        Context.DeviceProxy.CloseValve(Job.GetTank().Ascent.MainId, (ushort)Job.GetTank().Ascent.StirNum);
                        AscentData.ChangeStatus(Job.GetTank().Ascent.Id, 0);
                    }
                    Job.OptGroup = AscentReflux.Code;
                }
                else
                {
                    Job.GatherOpt("停止加回水");
                    Job.OptGroup = WaterAscent.Code;
                }
            }
            else if (Job.GetPlan().Water == WaterStyle.Hot && Context.Params.IsHot)
            {
                Job.GatherOpt("停止加热水");
                Job.OptGroup = WaterHot.Code;
            }
            else if (Job.GetPlan().Water == WaterStyle.Rinsing)
            {
                Job.GatherOpt("停止加清水");
                if (isDrawLoop())
                {
                    Job.OptGroup = DrawLoop.Code;
                }
                else
                {
                    Job.OptGroup = Water.Code;
                }
            }
            else
            {
                // No group is running here (for example Ascent while IsAscent is off), so only
                // IsStart is reset.
                IsStart = false;
                return;
            }
            // Speed 0 with TYPE_STOP sends the stop through the same Work call used to start.
            // mIsGap is cleared so the next start does not resume as a pause.
            Job.Speed = 0;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex);
            IsStart = false;
            mIsGap = false;
        }

        public override bool CanSupply()
        {
            return true;
        }
    }
}
