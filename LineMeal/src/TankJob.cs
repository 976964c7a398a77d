/*
 * Tracks the feeding progress of one tank in a group and gives the tank's states helpers that work
 * over the shared MealContext. GetPlan, GetTank, GetBranch and GetAdvance resolve their objects
 * through PlanIndex, TankIndex and BranchOrder[WorkIndex], so those indexes must be in range
 * before any helper is called. Scale and flow readings come from the device proxy, and weights are
 * handled in grams. The stall, flow and speed helpers each keep a private timestamp and mark,
 * which their Start method sets before the matching check is polled. Operation locks in
 * LockManager are claimed and released against this tank's Id.
 */
using System;
using System.Collections.Generic;
using LineData;
using LineData.Models;
using Newtonsoft.Json;

namespace LineMeal
{
    /// <summary>
    /// 罐任务（组内每罐一个）
    /// </summary>
    public class TankJob
    {
        /// <summary>
        /// Time and gram reading of the last weight change larger than AlarmWeight seen by IsAlarm;
        /// StartAlarm sets both.
        /// </summary>
        private DateTime mAlarmTime;
        private double mAlarmWeight;
        /// <summary>
        /// Same pair as mAlarmTime/mAlarmWeight, but for the ascent scale through IsAscentAlarm and
        /// StartAscentAlarm.
        /// </summary>
        private DateTime mAscentAlarmTime;
        private double mAscentAlarmWeight;
        /// <summary>
        /// Last time the flow rate was at or above AlarmFlow; IsFlowAlarm measures its timeout from
        /// here.
        /// </summary>
        private DateTime mFlowTime;
        /// <summary>
        /// Time of the last speed sent by changeSpeed, used to space speed changes at least
        /// DelayChange ms apart.
        /// </summary>
        private DateTime mSpeedTime;

        /// <summary>
        /// The lists start empty, so GetPlan and GetBranch throw until Plans and BranchOrder are
        /// filled; FieldIndex, OutIndex and PushIndex start at -1 rather than at the first list
        /// position 0.
        /// </summary>
        public TankJob()
        {
            Plans = new List<FeedingPlan>();
            BranchOrder = new List<int>();
            BranchNo = new List<int>();
            FieldIndex = -1;
            OutIndex = -1;
            PushIndex = -1;
        }

        /// <summary>
        /// Context and CurrentState are skipped by Json.NET, so a job read back from JSON needs
        /// both set again before any helper runs.
        /// </summary>
        [JsonIgnore]
        public MealContext Context { get; set; }

        /// <summary>
        /// 罐序号（TankList下标）
        /// </summary>
        public int TankIndex { get; set; }

        public TankStatus Status { get; set; }

        [JsonIgnore]
        public TankStates.State CurrentState { get; set; }

        /// <summary>
        /// 是否暂停
        /// </summary>
        public bool IsSuspend { get; set; }

        public List<FeedingPlan> Plans { get; set; }

        /// <summary>
        /// Index into Plans that GetPlan reads.
        /// </summary>
        public int PlanIndex { get; set; }

        /// <summary>
        /// Each entry is an index into Context.BranchList and BranchAdvanceList; WorkIndex selects
        /// the entry in use.
        /// </summary>
        public List<int> BranchOrder { get; set; }

        public List<int> BranchNo { get; set; }

        public int WorkIndex { get; set; }

        public int FieldIndex { get; set; }

        public int OutIndex { get; set; }

        public int PushIndex { get; set; }

        public int ManyIndex { get; set; }

        /// <summary>
        /// Target scale reading that states compare against; FermentState includes the empty-pot
        /// grams from GetPotWeight in it.
        /// </summary>
        public double NextWeight { get; set; }

        /// <summary>
        /// Amount taken off NextWeight when a state checks whether the target is reached.
        /// </summary>
        public double FlyWeight { get; set; }

        public double NextFlow { get; set; }

        /// <summary>
        /// Flow total scaled by 1000 at the last MarkFlow call.
        /// </summary>
        public double PreFlow { get; set; }

        public double PreWeight { get; set; }

        public double PreAscentWeight { get; set; }

        /// <summary>
        /// 开始前重量(KG)
        /// </summary>
        public double ScaleWeight { get; set; }

        /// <summary>
        /// Deadline that StirState waits for.
        /// </summary>
        public DateTime NextTime { get; set; }

        /// <summary>
        /// Last speed sent or set; changeSpeed sends nothing when the new speed equals this value,
        /// and state Stop methods set it to 0.
        /// </summary>
        public int Speed { get; set; }

        public string OptGroup { get; set; }

        public int OptType { get; set; }

        public int OptError { get; set; }

        public bool HasAscent { get; set; }

        public bool IsSwitch { get; set; }

        /// <summary>
        /// These flags mark which step raised an alarm; Resume clears every one of them.
        /// </summary>
        public bool IsWaterAlarm { get; set; }
        public bool IsChargeAlarm { get; set; }
        public bool IsCleanAlarm { get; set; }
        public bool IsDrainAlarm { get; set; }
        public bool IsFillAlarm { get; set; }
        public bool IsOutAlarm { get; set; }
        public bool IsPushAlarm { get; set; }
        public bool IsStateAlarm { get; set; }
        public bool IsWaterOutAlarm { get; set; }

        public FeedingPlan GetPlan()
        {
            return Plans[PlanIndex];
        }

        public TankModel GetTank()
        {
            return Context.TankList[TankIndex];
        }

        public GroupLine GetGroup()
        {
            return Context.TankGroupLine;
        }

        /// <summary>
        /// Two-level lookup: WorkIndex picks a position in BranchOrder, and the value stored there
        /// indexes BranchList.
        /// </summary>
        public BranchModel GetBranch()
        {
            return Context.BranchList[BranchOrder[WorkIndex]];
        }

        public BranchAdvance GetAdvance()
        {
            return Context.BranchAdvanceList[BranchOrder[WorkIndex]];
        }

        public double GetWeightG()
        {
            return Context.DeviceProxy.GetWeight(GetTank().ScaleId);
        }

        public double GetWeightKg()
        {
            return GetWeightG() / 1000;
        }

        /// <summary>
        /// 空罐重量(g)
        /// </summary>
        public double GetPotWeight()
        {
            // LastWeight is kept in kg, so 12.5 becomes 12500 g, in the same unit as GetWeightG.
            return GetTank().LastWeight * 1000;
        }

        public double GetAscentWeightG()
        {
            // Tanks without an ascent unit report 0, so ascent checks see no weight change.
            return GetTank().Ascent == null ? 0 : Context.DeviceProxy.GetWeight(GetTank().Ascent.ScaleId);
        }

        public double GetAscentPotWeight()
        {
            return GetTank().Ascent == null ? 0 : GetTank().Ascent.LastWeight * 1000;
        }

        /// <summary>
        /// 锁空闲或已被本罐持有
        /// </summary>
        public bool GetLock(int no)
        {
            // Reads the lock without taking DoLock, so it only shows the state at that moment;
            // Lock repeats the check under DoLock before claiming.
            var optLock = LockManager.OptLocks[no];
            return !optLock.IsLocked || optLock.TankId == GetTank().Id;
        }

        /// <summary>
        /// Succeeds again for a tank that already holds the lock, so calling it on every tick while
        /// holding is harmless.
        /// </summary>
        public bool Lock(int no)
        {
            var optLock = LockManager.OptLocks[no];
            lock (optLock.DoLock)
            {
                if (optLock.IsLocked && optLock.TankId != GetTank().Id)
                {
                    return false;
                }
                optLock.IsLocked = true;
                optLock.TankId = GetTank().Id;
                return true;
            }
        }

        public void Unlock(int no)
        {
            OptLock optLock;
            // Lock number 0 means no lock, and a missing table or entry is ignored; only the
            // owning tank can release the lock.
            if (no == 0 || LockManager.OptLocks == null || !LockManager.OptLocks.TryGetValue(no, out optLock))
            {
                return;
            }
            lock (optLock.DoLock)
            {
                if (optLock.TankId == GetTank().Id)
                {
                    optLock.IsLocked = false;
                    optLock.TankId = 0;
                }
            }
        }

        /// <summary>
        /// 暂停：停止当前步骤，恢复后重做该步骤
        /// </summary>
        public void Suspend()
        {
            // The flag is set and the state stopped before Save, so the saved job records the
            // suspension.
            IsSuspend = true;
            CurrentState?.Stop();
            Context.Save();
        }

        /// <summary>
        /// 恢复
        /// </summary>
        public void Resume()
        {
            // Clears the error and every alarm flag but does not restart anything; a state whose
            // Stop reset IsStart redoes its step on the next Handler call.
            OptError = 0;
            IsWaterAlarm = IsChargeAlarm = IsCleanAlarm = IsDrainAlarm = IsFillAlarm = false;
            IsOutAlarm = IsPushAlarm = IsStateAlarm = IsWaterOutAlarm = false;
            IsSuspend = false;
        }

        /// <summary>
        /// 开始称重监测
        /// </summary>
        public void StartAlarm()
        {
            // Marks the starting point for IsAlarm; without this call, IsAlarm measures from
            // whatever mark was left by a previous step.
            mAlarmTime = DateTime.Now;
            mAlarmWeight = GetWeightG();
        }

        /// <summary>
        /// 超时(s)内重量变化不足 AlarmWeight(KG) 则报警
        /// </summary>
        public bool IsAlarm(int timeout)
        {
            return isStall(timeout, GetWeightG(), ref mAlarmTime, ref mAlarmWeight);
        }

        public void StartAscentAlarm()
        {
            mAscentAlarmTime = DateTime.Now;
            mAscentAlarmWeight = GetAscentWeightG();
        }

        public bool IsAscentAlarm(int timeout)
        {
            return isStall(timeout, GetAscentWeightG(), ref mAscentAlarmTime, ref mAscentAlarmWeight);
        }

        /// <summary>
        /// A timeout of 0 or less turns the check off. A change larger than AlarmWeight kg
        /// (converted to g) moves the mark and resets the timer. For example, with AlarmWeight 0.5
        /// a threshold of 500 g applies, a move from 10000 to 10600 resets the timer, and staying
        /// within 500 g of 10000 for longer than the timeout returns true. Because the mark only
        /// moves on a large change, slow drift adds up against the same mark.
        /// </summary>
        private bool isStall(int timeout, double weight, ref DateTime time, ref double mark)
        {
            if (timeout <= 0)
            {
                return false;
            }
            if (Math.Abs(weight - mark) > Context.Params.AlarmWeight * 1000)
            {
                time = DateTime.Now;
                mark = weight;
                return false;
            }
            return (DateTime.Now - time).TotalSeconds > timeout;
        }

        public void StartVltAlarm()
        {
        }

        /// <summary>
        /// Asks the device directly, so StartVltAlarm has no state to set.
        /// </summary>
        public bool IsVltAlarm()
        {
            return Context.DeviceProxy.IsVltError(GetTank().InverterId);
        }

        public void StartFlowAlarm()
        {
            mFlowTime = DateTime.Now;
        }

        /// <summary>
        /// 流速低于 AlarmFlow 超时(s)则报警
        /// </summary>
        public bool IsFlowAlarm(int timeout)
        {
            // A rate at or above AlarmFlow resets the timer. A low rate raises the alarm only when
            // timeout is positive and the rate has stayed low longer than timeout seconds since
            // the last good rate or StartFlowAlarm.
            double rate, flow;
            Context.DeviceProxy.GetFlow(GetTank().FlowId, out rate, out flow);
            if (rate >= Context.Params.AlarmFlow)
            {
                mFlowTime = DateTime.Now;
                return false;
            }
            return timeout > 0 && (DateTime.Now - mFlowTime).TotalSeconds > timeout;
        }

        public bool HasFlow()
        {
            return GetTank().FlowId > 0;
        }

        public bool IsFlowCtrl()
        {
            return Context.Params.FlowCtrl && HasFlow();
        }

        /// <summary>
        /// 标记流量，返回与上次标记的差
        /// </summary>
        public double MarkFlow()
        {
            double rate, flow;
            Context.DeviceProxy.GetFlow(GetTank().FlowId, out rate, out flow);
            // Scales the total the same way as PreFlow, for example 2.35 to 2350; with PreFlow at
            // 2000 the call returns 350. The first call after PreFlow is 0 returns the whole
            // total.
            flow *= 1000;
            double change = flow - PreFlow;
            PreFlow = flow;
            return change;
        }

        /// <summary>
        /// 搅拌未运行则启动，仍未运行时返回true（等待）
        /// </summary>
        public bool IsStirAlarm(bool isTransport)
        {
            // Sends StartStir on every call while the stirrer is not reported running, then checks
            // again at once; true tells the caller to wait and retry on a later tick.
            if (!Context.OptProxy.IsStir(TankIndex))
            {
                Context.OptProxy.StartStir(TankIndex, isTransport);
            }
            return !Context.OptProxy.IsStir(TankIndex);
        }

        /// <summary>
        /// 停止搅拌
        /// </summary>
        public bool StopPushStir()
        {
            // Stops the stirrer once the net weight (scale minus empty pot) falls below
            // StopStirKg; a value of 0 or less turns this off.
            if (Context.Params.StopStirKg > 0 && Context.Params.StopStirKg > GetWeightG() - GetPotWeight())
            {
                Context.OptProxy.StopStir(TankIndex);
                return true;
            }
            return false;
        }

        /// <summary>
        /// 数据采集：操作
        /// </summary>
        public void GatherOpt(string text)
        {
            // Samples are recorded only when DataGather is on.
            if (Context.Params.DataGather)
            {
                SampleData.Add(SampleData.FROM_OPT, GetTank().No, GetWeightG(), text);
            }
        }

        /// <summary>
        /// 数据采集：目标重量
        /// </summary>
        public void GatherNext(double weight)
        {
            if (Context.Params.DataGather)
            {
                SampleData.Add(SampleData.FROM_NEXT, GetTank().No, weight, "");
            }
        }

        /// <summary>
        /// 速度段记录
        /// </summary>
        public void SpeedTime()
        {
            mSpeedTime = DateTime.Now;
        }

        /// <summary>
        /// 按剩余重量(g)分段取速度
        /// </summary>
        public int CalcSpeed(double weight, int gapSpeed, bool isAscent)
        {
            // Ascent uses AttachData tiers only when IsAscentSpeed is set; otherwise it falls back
            // to SpeedData. For example, with weights 100/50/10 kg, 120 kg gives FastRate, 60
            // gives HighRate, 20 gives MediumRate and 5 gives LowRate, and gapSpeed is then added.
            var kg = weight / 1000;
            var attach = GetBranch().AttachData;
            if (isAscent && attach.IsAscentSpeed)
            {
                return tier(kg, attach.HighWeight, attach.MediumWeight, attach.LowWeight, attach.FastRate, attach.HighRate, attach.MediumRate, attach.LowRate) + gapSpeed;
            }
            var speed = GetBranch().SpeedData;
            return tier(kg, speed.HighWeight, speed.MediumWeight, speed.LowWeight, speed.FastRate, speed.HighRate, speed.MediumRate, speed.LowRate) + gapSpeed;
        }

        public int CalcWaterSpeed(double weight)
        {
            var water = GetBranch().WaterData;
            return tier(weight / 1000, water.HighWeight, water.MediumWeight, water.LowWeight, water.FastRate, water.HighRate, water.MediumRate, water.LowRate);
        }

        /// <summary>
        /// Each bound is exclusive, so a weight exactly equal to high falls into the next tier
        /// down; the tiers only make sense when high &gt; medium &gt; low.
        /// </summary>
        private static int tier(double kg, double high, double medium, double low, int fast, int highRate, int mediumRate, int lowRate)
        {
            if (kg > high)
            {
                return fast;
            }
            if (kg > medium)
            {
                return highRate;
            }
            return kg > low ? mediumRate : lowRate;
        }

        /// <summary>
        /// 调整速度
        /// </summary>
        public void ChangeSpeed(double weight, int gapSpeed)
        {
            changeSpeed(CalcSpeed(weight, gapSpeed, false), GetTank().InverterId);
        }

        public void ChangeAscentSpeed(double weight, int gapSpeed)
        {
            changeSpeed(CalcSpeed(weight, gapSpeed, true), GetTank().Ascent.InverterId);
        }

        private void changeSpeed(int speed, int inverterId)
        {
            // A change that arrives too soon is dropped, not queued, and the next call tries
            // again. The ascent inverter shares Speed, mSpeedTime and SpeedData.DelayChange with
            // the main inverter.
            if (speed != Speed && (DateTime.Now - mSpeedTime).TotalMilliseconds >= GetBranch().SpeedData.DelayChange)
            {
                Context.DeviceProxy.ChangeSpeed(inverterId, speed);
                Speed = speed;
                SpeedTime();
            }
        }
    }
}
