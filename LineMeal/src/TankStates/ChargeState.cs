/*
 * Runs one tank's charge step. Each Handler pass first needs the tank's charge lock and its turn
 * in the group's charge order; otherwise it calls Delay. The first pass that gets through computes
 * a target pot weight, either the plan total or one tower-switch stage, then starts the optional
 * reflux and the charge or water operation. Later passes open a tower whose opening was put off,
 * wait for the weight to reach the target less the fly weight, stop, and either go back for the
 * next tower stage or record the real feed and hand over to ChargeCleanState. Charge or inverter
 * alarms suspend the job.
 */
using System;
using LineData;
using System.Linq;
using LineData.Models;
using System.Threading;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 加料状态
    /// </summary>
    public class ChargeState : State
    {
        /// <summary>
        /// 是否不停料
        /// </summary>
        private bool mIsNoStop;

        /// <summary>
        /// 换塔时间
        /// </summary>
        private DateTime mSwitchTime;

        /// <summary>
        /// Index into Context.TowerList of the tower that Handler opens once mSwitchTime has
        /// passed; set only when switchTower had to close a tower first.
        /// </summary>
        private int mToSwitchIndex;

        /// <summary>
        /// Set when switchTower picks the stage that charges the whole FeedWeight; until then,
        /// reaching a stage target only stops the charge and returns, so the next pass computes the
        /// next stage.
        /// </summary>
        private bool mSwitchEnd;
        /// <summary>
        /// 换塔之前重量
        /// </summary>
        private double mPreWeight;
        /// <summary>
        /// ChargeStart is written only when empty, so a plan resumed in this state keeps its first
        /// start time, which nextState uses for ChargeDuration.
        /// </summary>
        public ChargeState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始加料,称重:{1:f2}KG", Context.TankList[job.TankIndex].No, Job.GetWeightKg()));
            if (string.IsNullOrEmpty(Job.GetPlan().ChargeStart))
            {
                Job.GetPlan().ChargeStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.Charge;
        }
        private bool canCharge(int no)
        {
            // True when this plan is next in the group's charge order, or when the lock is already
            // held by this tank; the second case lets later passes continue after nextCharge has
            // moved the counter on.
            return Job.GetPlan().OrderNum == Job.GetGroup().PlanChargeNum || LockManager.OptLocks[no].TankId == Job.GetTank().Id;
        }
        private void nextCharge()
        {
            // Handler calls this on every pass, but the counter moves only once, on the pass where
            // OrderNum still equals PlanChargeNum; later passes no longer match.
            if (Job.GetPlan().OrderNum == Job.GetGroup().PlanChargeNum)
            {
                Job.GetGroup().PlanChargeNum++;
            }
        }
        /// <summary>
        /// 需要换塔
        /// </summary>
        /// <returns></returns>
        private bool needSwitch() 
        {
            return Context.CurrentMeal.ChargeSwitch == 1 && Context.Params.ChargeSwitch;
        }
        /// <summary>
        /// 返回 加料重量
        /// </summary>
        /// <returns></returns>
        private double switchTower()
        {
            // Baseline that a stage target must exceed: the pot weight on the first stage, or the
            // previous reach weight (grams) plus ChargeFly on later ones.
            double result = Job.GetPotWeight();//当前重量  重算后
            if (mPreWeight > 0)
            {
                result = mPreWeight + Context.Params.ChargeFly;
            }
            double charge = 0;
            // Every stage target is this base plus a cumulative share of FeedWeight. Example: base
            // 1000, FeedWeight 5000, shares 30/50/20: targets 2500, then 5000, then the full 6000
            // with mSwitchEnd set.
            double switchWeight = Job.GetPotWeight() - Job.GetPlan().ChargeCleanWeight + Job.GetPlan().WaterWeight; 
            int totalPer = 0;
            bool isHaveClose = false;
            int toSwitch = -1;
            for (int i = 0; i < Context.TowerList.Count; i++)
            {
                var tower = Context.TowerList[i];
                // With no switch list, the first tower takes the full charge and every other tower
                // is closed.
                if (Context.CurrentMeal.SwitchList.Count == 0)
                {
                    //默认第一塔
                    if (i == 0)
                    {
                        charge = switchWeight + Job.GetPlan().FeedWeight;
                        toSwitch = i;
                        mSwitchEnd = true;
                    }
                    else
                    {
                        isHaveClose |= Context.DeviceProxy.CloseTower(tower);
                    }
                }
                else if (toSwitch == -1)
                {
                    // A tower with no switch entry counts as a zero share; it adds nothing and is
                    // closed unless a stage is already chosen.
                    var s = Context.CurrentMeal.SwitchList.Where(t => t.TowerId == tower.Id).FirstOrDefault();
                    var scale = s  == null? 0: s.Percent;

                    if (scale != 0)
                    {
                        totalPer += scale;

                        //最后一个塔（其后的塔都不占比例） 或者 塔加料溢出
                        if (totalPer >= 100 || i == Context.TowerList.FindLastIndex(t => Context.CurrentMeal.SwitchList.Any(w => w.TowerId == t.Id && w.Percent != 0)))
                        {
                            charge = switchWeight + Job.GetPlan().FeedWeight;
                            mSwitchEnd = true;
                            toSwitch = i;
                        }
                        else
                        {
                            double w = switchWeight + totalPer * Job.GetPlan().FeedWeight / 100;
                            // A stage whose target is not above the baseline is passed over and
                            // its tower closed, so each call moves to the first stage not yet
                            // reached.
                            if (w > result)
                            {
                                charge = w;
                                toSwitch = i;
                            }
                        }
                    }
                    if (toSwitch == -1)
                    {
                        isHaveClose |= Context.DeviceProxy.CloseTower(tower);
                    }
                }
                else
                {
                    // Once a tower is chosen, every tower after it is closed.
                    isHaveClose |= Context.DeviceProxy.CloseTower(tower);
                }
            }

            // isHaveClose is the OR of all CloseTower results; when none returned true, the chosen
            // tower opens now and IsSwitch stays false, so Handler starts charging on this same
            // pass.
            if (!isHaveClose)
            {
                // toSwitch is -1 here only if no tower has a share, so the index into TowerList
                // would be out of range.
                Context.DeviceProxy.OpenTower(Context.TowerList[toSwitch]);
            }
            else
            {
                Job.IsSwitch = true;
                mToSwitchIndex = toSwitch;
                mSwitchTime = DateTime.Now.AddSeconds(Context.Params.SwitchDelay);
            }

            return charge;
        }
        /// <summary>
        /// 执行下一个状态
        /// </summary>
        private void nextState()
        {
            lock (Context.SaveLock)
            {
                // Duration in whole seconds since the ChargeStart string; this is set under
                // SaveLock together with the new state and saved with it.
                Job.GetPlan().ChargeDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().ChargeStart)).TotalSeconds;
                Job.CurrentState = new ChargeCleanState(Context, Job);
                Context.Save();
            }
        }
        public override void Handler()
        {
            //加料
            if (Context.WithoutFeed())
            {
                //跳过加料
                nextState();
                return;
            }
            // lockNo 0 means the tank has no charge lock. Otherwise the job must get the lock,
            // have its turn and take it, evaluated left to right; failing any of these sends the
            // pass to Delay.
            int lockNo = Context.TankList[Job.TankIndex].ChargeLock;
            if (lockNo == 0 || (Job.GetLock(lockNo) && canCharge(lockNo) && Job.Lock(lockNo)))
            {
                //已加盐计划+1
                nextCharge();
                if (!IsStart)
                {
                    //stir alarm
                    if (Job.IsStirAlarm(false))
                    {
                        return;
                    }

                    // IsStart is set only after the stir alarm check passes, so a stir alarm makes
                    // the next pass retry the whole start.
                    IsStart = true;

                    if (needSwitch())
                    {
                        Job.NextWeight = switchTower();

                    }
                    else
                    {
                        // Target without switching. Example: total 6000, added 0, clean 500,
                        // MixDredge 200, pot 1000 gives 6300.
                        Job.NextWeight = Job.GetPlan().TotalWeight + Job.GetPlan().AddedTotalWeight - Job.GetPlan().ChargeCleanWeight - Context.Params.MixDredge + Job.GetPotWeight();
                    }
                    Job.FlyWeight = Context.Params.ChargeFly;
                    //开启水料回流
                    if (Context.Params.IsChargeBack && !Context.OptProxy.IsTestWater())
                    {
                        // Reflux is started only when enabled and not in test-water mode, with
                        // BackSpeed set on the job before Work is called.
                        Job.Speed = Context.Params.BackSpeed;
                        Job.OptGroup = OptGroup.Reflux.Code;
                        Job.OptType = OptData.TYPE_START;
                        Context.OptProxy.Work(Job.TankIndex, -1);
                    }
                    //开始加料
                    if (!Job.IsSwitch)
                    {
                        // In test-water mode the Water group runs at WaterSpeed; otherwise the
                        // Charge group runs with whatever speed the job already holds.
                        if (Context.OptProxy.IsTestWater())
                        {
                            Job.OptGroup = OptGroup.Water.Code;
                            Job.Speed = Context.Params.WaterSpeed;
                        }
                        else
                        {
                            Job.OptGroup = OptGroup.Charge.Code;
                        }
                        Job.OptType = OptData.TYPE_START;
                        Context.OptProxy.Work(Job.TankIndex, -1);
                    }
                    
                    Job.GatherOpt("开始加料");
                    Job.GatherNext(Job.NextWeight);

                    Job.StartAlarm();
                    Job.StartVltAlarm();
                }
                else
                {
                    //==============换塔开始
                    if (needSwitch() && Job.IsSwitch)
                    {
                        if (Context.IsImitated)
                        {
                            // In imitated mode the switch delay is replaced by a 2 s sleep, and
                            // the time is set so the check below passes at once.
                            mSwitchTime = DateTime.Now;
                            Thread.Sleep(2000);
                        }
                        //到时间开塔门
                        if (mSwitchTime < DateTime.Now)
                        {
                            Context.DeviceProxy.OpenTower(Context.TowerList[mToSwitchIndex]);
                            if (Context.OptProxy.IsTestWater())
                            {
                                Job.OptGroup = OptGroup.Water.Code;
                                Job.Speed = Context.Params.WaterSpeed;
                            }
                            else
                            {
                                Job.OptGroup = OptGroup.Charge.Code;
                            }
                            Job.OptType = OptData.TYPE_START;
                            Context.OptProxy.Work(Job.TankIndex, -1);
                            // Cleared so the tower opens and the charge starts only once per
                            // stage.
                            Job.IsSwitch = false;
                        }
                        else
                        {
                            Job.StartAlarm();
                        }
                    }
                    //==============换塔结束
                    //到达重量
                    if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight, true))
                    {

                        // Saved in grams as the baseline for switchTower's next stage.
                        mPreWeight = Job.GetWeightG();

                        if (Context.Params.IsBackNoStop && Job.GetTank().IsCreaming == 0)
                        {
                            // Keeps reflux running through toStop when back-no-stop is enabled and
                            // the tank is not creaming.
                            mIsNoStop = true;
                        }
                        // toStop clears IsStart and IsSwitch, so a return below makes the next
                        // pass begin a fresh stage.
                        toStop();//特殊 需要一下

                        // A device error from the stop suspends the job and leaves the state
                        // unchanged.
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                            return;
                        }

                        if (Context.CurrentMeal.ChargeSwitch == 1 && Context.Params.ChargeSwitch && !mSwitchEnd)
                        {
                            return;
                        }

                        // The reflux that mIsNoStop kept running is stopped here only when a clean
                        // weight or MixDredge follows; otherwise it keeps running into the next
                        // state.
                        if (Job.GetPlan().ChargeCleanWeight > 0 || Context.Params.MixDredge>0)
                        {
                            if (Context.Params.IsChargeBack && Context.Params.IsBackNoStop && !Context.OptProxy.IsTestWater())
                            {
                                Job.Speed = 0;
                                Job.OptGroup = OptGroup.Reflux.Code;
                                Job.OptType = OptData.TYPE_STOP;
                                Context.OptProxy.Work(Job.TankIndex, -1);
                            }

                        }
                        var realFeed = Context.MarkWeight(Job.TankIndex);

                        // realFeed is in grams; ForageData receives kilograms.
                        ForageData.AddOne(realFeed / 1000.0);

                        Job.GetPlan().RealFeedWeight = realFeed;
                        Job.GetPlan().ChargeTarget = Job.NextWeight;
                        Job.GetPlan().ChargeReach = Job.GetWeightG();

                        Job.Unlock(lockNo);
                        Context.SendLog(string.Format("[{0}]:结束加料,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
                        nextState();
                    }
                    else
                    {
                        // Either alarm sets IsChargeAlarm, suspends the job, logs locally and
                        // uploads the same text.
                        if (Job.IsAlarm(Context.Params.ChargeAlarm))
                        {
                            //alarm
                            Job.IsChargeAlarm = true;
                            Job.Suspend();
                            var content = string.Format("罐[{0}]加料报警", Context.TankList[Job.TankIndex].No);
                            LogData.Add("ALARM", LogData.ALARM_CHARGE, content);
                            Context.NetProxy.UploadLog(content);
                        }
                        else if (Job.IsVltAlarm())
                        {
                            Job.IsChargeAlarm = true;
                            Job.Suspend();
                            var content = string.Format("罐[{0}]加料报警,变频器故障。", Context.TankList[Job.TankIndex].No);
                            LogData.Add("ALARM", LogData.ALARM_CHARGE, content);
                            Context.NetProxy.UploadLog(content);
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
        /// Charging cannot be skipped; Skip does nothing.
        /// </summary>
        public override bool CanSkip()
        {
            return false;
        }
        public override void Skip()
        {
        }
        public override void Stop()
        {
            // An external stop clears mIsNoStop first, so toStop also stops the reflux whenever
            // reflux is enabled outside test-water mode.
            mIsNoStop = false;
            toStop();
        }
        private void toStop()
        {
            Job.GatherOpt("停止加料");

            if (Context.OptProxy.IsTestWater())
            {
                Job.OptGroup = OptGroup.Water.Code;
                // Only the water run has its speed zeroed before the stop; the Charge stop keeps
                // the current speed value.
                Job.Speed = 0;
            }
            else
            {
                Job.OptGroup = OptGroup.Charge.Code;
            }
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            //保存设备故障
            var err = Job.OptError;
            //停止回流，如果控制不停料不立刻停止
            if (Context.Params.IsChargeBack && !mIsNoStop && !Context.OptProxy.IsTestWater())
            {
                Job.Speed = 0;
                Job.OptGroup = OptGroup.Reflux.Code;
                Job.OptType = OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.TankIndex, -1);
            }

            if (err > 0)
            {
                //异常不会被覆盖
                Job.OptError = err;
            }
        
            // Resetting these lets the state restart cleanly on the next Handler pass.
            mIsNoStop = false;
            Job.IsSwitch = false;
            IsStart = false;
        }
        public override bool CanSupply()
        {
            return true;
        }
    }
}
