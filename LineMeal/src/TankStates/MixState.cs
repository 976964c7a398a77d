/*
 * Runs the mixing stage of a tank job in two phases, driven by repeated Handler calls. When
 * Params.MixDredge is non-zero, a dredge phase first adds water until the tank weighs the plan's
 * total plus added total plus pot weight. A circulation phase then runs reflux or creaming for
 * CurrentMeal.Stir minutes while watching flow, inverter and weight-change alarms. Circulation
 * ends, on time or on a skip request, only while the job's branch is the group's current branch.
 * nextStep then hands the job to FillState, OutState or PushState by production mode under
 * Context.SaveLock.
 */
using System;

namespace LineMeal.TankStates
{
    public class MixState : State
    {
        /// <summary>
        /// Skip request, set only while canFeed holds and cleared when circulation ends.
        /// </summary>
        private bool mIsSkip;
        /// <summary>
        /// Once true it stays true, so Handler does not return to the dredge phase for this state
        /// object.
        /// </summary>
        private bool mHasDredged;
        public MixState(MealContext context, TankJob job) : base(context, job)
        {
            // MixStart is written only when empty, so a rebuilt MixState keeps the first start
            // time.
            Context.SendLog(string.Format("[{0}]:开始混合", Context.TankList[job.TankIndex].No));
            if (string.IsNullOrEmpty(Job.GetPlan().MixStart))
            {
                Job.GetPlan().MixStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        public override TankStatus GetStatus()
        {
            return TankStatus.Mix;
        }
        /// <summary>
        /// True when the group's current branch, its BranchOrder at its WorkIndex, is the same as
        /// the job's current branch. Both ending circulation and accepting a skip wait for this.
        /// </summary>
        private bool canFeed()
        {
            GroupLine group = Job.GetGroup();
            return group.BranchOrder[group.WorkIndex] == Job.BranchOrder[Job.WorkIndex];
        }

        /// <summary>
        /// Alarms when the weight has moved more than AlarmMixGap either way from PreWeight. With
        /// PreWeight 100000 and a gap of 500, readings above 100500 or below 99500 trip it, while
        /// exactly 100500 does not.
        /// </summary>
        private bool isAlarmGap()
        {
            double nowWeight = Job.GetWeightG();
            if (nowWeight - Job.PreWeight > Context.Params.AlarmMixGap || Job.PreWeight - nowWeight > Context.Params.AlarmMixGap)
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 进入下一步
        /// </summary>
        public void nextStep()
        {
            // Ascent or fast mode goes back to FillState. Cycle mode goes to OutState with the
            // push, out and field indices reset to -1. Any other mode goes to PushState from
            // PushIndex -1.
            Context.MarkWeight(Job.TankIndex);
            lock (Context.SaveLock)
            {
                if (Context.IsAscent() || Context.IsFast())
                {
                    Job.CurrentState = new FillState(Context, Job);
                }
                else if (Context.IsCycle())
                {
                    Job.CurrentState = new OutState(Context, Job);
                    Job.PushIndex = -1;
                    Job.OutIndex = -1;
                    Job.FieldIndex = -1;
                }
                else
                {
                    Job.CurrentState = new PushState(Context, Job);
                    Job.PushIndex = -1;
                }
                Context.Save();
            }
        }

        /// <summary>
        /// 处理
        /// </summary>
        public override void Handler()
        {
            // Dredge target is TotalWeight + AddedTotalWeight + pot weight; total 80000, added
            // 5000 and pot 20000 give 105000. The dredge is passed over when MixDredge is 0, or
            // when the tank already holds that weight before anything has started.
            double weightG = Job.GetPlan().TotalWeight + Job.GetPlan().AddedTotalWeight + Job.GetPotWeight();
            if (Context.Params.MixDredge == 0 || (Job.GetWeightG() >= weightG && !IsStart))
            {
                mHasDredged = true;
            }
            if (!mHasDredged)
            {
                if (!IsStart)
                {
                    IsStart = true;
                    // Dredge runs at WaterSpeed with FlyWeight 0, so the check below compares
                    // against the target itself.
                    Job.NextWeight = weightG;
                    Job.FlyWeight = 0;
                    Job.OptGroup = LineData.OptGroup.Dredge.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Job.Speed = Context.Params.WaterSpeed;
                    Context.OptProxy.Work(Job.TankIndex);
                    Job.GatherOpt("开始混合疏通");
                    Job.GatherNext(Job.NextWeight);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight))
                    {
                        // Stop runs while mHasDredged is still false, so it stops the Dredge
                        // group. Setting the flag afterwards, with IsStart cleared by Stop, makes
                        // the next call start circulation. On OptError the job is suspended and
                        // the dredge is started again on a later call.
                        Stop();
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                        }
                        else
                        {
                            Context.MarkWeight(Job.TankIndex);
                            mHasDredged = true;
                        }
                    }
                    else
                    {
                        // Dredge alarms use Params.WaterAlarm and set IsStateAlarm.
                        if (Job.IsAlarm(Context.Params.WaterAlarm))
                        {
                            Job.IsStateAlarm = true;
                            Job.Suspend();

                            string message = string.Format("罐[{0}]混合疏通报警", Context.TankList[Job.TankIndex].No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_MIX, message);
                            Context.NetProxy.UploadLog(message);
                        }
                    }
                }
                return;
            }
            else
            {
                if (!IsStart)
                {
                    // Circulation is not started while IsStirAlarm(false) reports an alarm;
                    // Handler returns and tries again on its next call.
                    if (Job.IsStirAlarm(false))
                    {
                        return;
                    }
                    IsStart = true;
                    Context.MarkWeight(Job.TankIndex);
                    // Imitated runs shorten the mix to two seconds instead of Stir minutes.
                    if (!Context.IsImitated)
                    {
                        Job.NextTime = DateTime.Now.AddMinutes(Context.CurrentMeal.Stir);
                    }
                    else
                    {
                        Job.NextTime = DateTime.Now.AddMilliseconds(2000);
                    }
                    // Tanks with IsCreaming 1 circulate through the Creaming group and others
                    // through Reflux; Stop makes the same choice.
                    if (Job.GetTank().IsCreaming == 1)
                    {
                        Job.OptGroup = LineData.OptGroup.Creaming.Code;
                    }
                    else
                    {
                        Job.OptGroup = LineData.OptGroup.Reflux.Code;
                    }
                    Job.OptType = LineData.OptData.TYPE_START;
                    Job.Speed = Context.Params.BackSpeed;
                    Context.OptProxy.Work(Job.TankIndex);
                    // Flow is watched only when HasFlow is true, while the inverter alarm is
                    // started in every case.
                    if (Job.HasFlow())
                    {
                        Job.StartFlowAlarm();
                    }
                    Job.StartVltAlarm();
                }
                else
                {
                    // When time is up or a skip is pending but the group is on another branch,
                    // circulation keeps running and the alarm checks below still run.
                    if ((Job.NextTime < DateTime.Now || mIsSkip) && canFeed())
                    {
                        mIsSkip = false;
                        Stop();
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                            return;
                        }
                        else
                        {
                            Context.SendLog(string.Format("[{0}]:结束混合", Job.GetTank().No));
                            nextStep();
                        }
                    }
                    else
                    {
                        // At most one alarm is reported per call, tested in the order flow,
                        // inverter, weight gap.
                        if (Job.HasFlow() && Job.IsFlowAlarm(Context.Params.MixAlarm))
                        {
                            Job.IsStateAlarm = true;
                            Job.Suspend();

                            string message = string.Format("罐[{0}]混合报警，流量异常。", Context.TankList[Job.TankIndex].No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_MIX, message);
                            Context.NetProxy.UploadLog(message);
                        }
                        else if (Job.IsVltAlarm())
                        {
                            Job.IsStateAlarm = true;
                            Job.Suspend();

                            string message = string.Format("罐[{0}]混合报警,变频器故障。", Context.TankList[Job.TankIndex].No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_MIX, message);
                            Context.NetProxy.UploadLog(message);
                        }
                        else if (isAlarmGap())
                        {
                            Job.IsStateAlarm = true;
                            Job.Suspend();

                            string message = string.Format("罐[{0}]混合报警,重量变化大。", Context.TankList[Job.TankIndex].No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_MIX, message);
                            Context.NetProxy.UploadLog(message);
                        }
                    }
                }
            }
            // Reached only by circulation calls that did not return early; the dredge phase
            // returns before this.
            Delay();
        }
        /// <summary>
        /// 跳过
        /// </summary>
        public override void Skip()
        {
            // A skip requested while another branch is current is dropped, not kept for later.
            if (canFeed())
            {
                mIsSkip = true;
            }
        }
        /// <summary>
        /// 是否可跳过
        /// </summary>
        /// <returns></returns>
        public override bool CanSkip()
        {
            return canFeed();
        }

        /// <summary>
        /// The group is chosen from mHasDredged and IsCreaming the same way as at start, so Stop
        /// must run before mHasDredged changes.
        /// </summary>
        public override void Stop()
        {
            Job.Speed = 0;
            if (!mHasDredged)
            {
                Job.OptGroup = LineData.OptGroup.Dredge.Code;
            }
            else if (Job.GetTank().IsCreaming == 1)
            {
                Job.OptGroup = LineData.OptGroup.Creaming.Code;
            }
            else
            {
                Job.OptGroup = LineData.OptGroup.Reflux.Code;
            }
            Job.OptType = LineData.OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex);
            IsStart = false;
        }

        public override bool CanSupply()
        {
            return false;
        }
    }
}
