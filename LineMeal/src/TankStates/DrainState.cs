/*
 * Drains a tank at the end of a branch and then routes the job to its next state. Handler moves
 * straight to nextStep when the advance has no DrainWeight; otherwise it starts one drain
 * operation and watches it until the target, a skip request or an alarm. In return-water
 * (IsAscent) or fast (IsFast) mode, an advance that is not the last drains down to AscentLocation
 * minus DrainLocation on the return-water scale; every other case empties the tank to the pot
 * weight. Under Context.SaveLock, nextStep picks the next state from the branch position, IsLast,
 * WashPipe and cycle mode, then moves the group on.
 */
using System;
using System.Linq;

namespace LineMeal.TankStates
{
    public class DrainState : State
    {
        /// <summary>
        /// Set by Skip and cleared when Handler ends the drain. A flag set before the drain starts
        /// takes effect on the first monitoring call after the start.
        /// </summary>
        private bool mIsSkip;
        /// <summary>
        /// Set when Handler starts a return-water or fast drain; it picks the return-water scale
        /// and the ascent alarm for the monitoring branch.
        /// </summary>
        private bool mIsAscent;
        public DrainState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始排水,称重:{1:f2}KG", Context.TankList[job.TankIndex].No,job.GetWeightKg()));
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.Drain;
        }
        /// <summary>
        /// 进入下一步
        /// </summary>
        private void nextStep()
        {
            Context.SendLog(string.Format("[{0}]:结束排水,称重:{1:f2}KG,回水称:{2:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg(), Job.GetAscentWeightG() / 1000));

            lock (Context.SaveLock)
            {
                // The job is on its last branch when WorkIndex + 1 reaches BranchOrder.Count; with
                // 3 branches, WorkIndex 2 is the last. Stirring then stops, and the job goes to
                // WashPipeState when WashPipe is 1 outside cycle mode; otherwise gathering is
                // closed and StopState follows.
                if (Job.WorkIndex + 1 >= Job.BranchOrder.Count)
                {
                    Context.OptProxy.StopStir(Job.TankIndex);
                    if (Context.CurrentMeal.WashPipe == 1 && !Context.IsCycle())
                    {
                        Job.CurrentState = new WashPipeState(Context, Job);//最后有冲管道
                        return;
                    }
                    else
                    {
                        Context.DeviceProxy.CloseGather(Job.TankIndex);
                        Job.CurrentState = new StopState(Context, Job);
                    }
                }
                else
                {
                    // With branches left, an advance that is not the last stays on the same plan:
                    // cycle mode goes to OutState with the push, out and field indices reset to
                    // -1, and other modes go to FillState. After the last advance, the job either
                    // washes the pipe or moves to the next plan (PlanIndex + 1), starting with
                    // WaterState.
                    if (!Job.GetAdvance().IsLast)
                    {
                        if (Context.IsCycle())
                        {
                            Job.CurrentState = new OutState(Context, Job);
                            Job.PushIndex = -1;
                            Job.OutIndex = -1;
                            Job.FieldIndex = -1;

                        }
                        else
                        {
                            Job.CurrentState = new FillState(Context, Job);
                        }
                    }
                    else
                    {
                        if (Context.CurrentMeal.WashPipe == 1 && !Context.IsCycle())
                        {
                            Job.CurrentState = new WashPipeState(Context, Job);
                            return;
                        }
                        else
                        {
                            Job.PlanIndex++;
                            Job.CurrentState = new WaterState(Context, Job);
                        }
                    }
                    // WorkIndex advances only on the non-final paths that do not return early.
                    Job.WorkIndex++;
                }
                // Frees the group's tank slot with TankIndex -1 and moves the group to its next
                // branch, holding WorkIndex at the last index: with 3 branches, a WorkIndex of 2
                // stays 2.
                GroupLine group = Job.GetGroup();
                group.TankIndex = -1;
                if (group.WorkIndex + 1 < group.BranchOrder.Count)
                {
                    group.WorkIndex++;
                }
                Context.Save();
            }
        }

        /// <summary>
        /// 处理
        /// </summary>
        public override void Handler()
        {
            // An advance with DrainWeight 0 needs no drain, so the job moves on at once without
            // any command being sent.
            if (Job.GetAdvance().DrainWeight == 0)
            {
                nextStep();
            }
            else
            {
                if (!IsStart)
                {
                    IsStart = true;
                    Job.Speed = Context.Params.DrainSpeed;
                    Job.OptType = LineData.OptData.TYPE_START;
                    // IsAscent is tested before IsFast, so AscentDrain wins when both hold; Stop
                    // repeats the same order, which keeps the stop on the started group.
                    if (Context.IsAscent() && !Job.GetAdvance().IsLast)
                    {
                        // The target here is a level on the return-water scale, not a tank weight.
                        Job.NextWeight = Job.GetAdvance().AscentLocation - Job.GetAdvance().DrainLocation;
                        Job.OptGroup = LineData.OptGroup.AscentDrain.Code;
                        mIsAscent = true;
                    }
                    else if (Context.IsFast() && !Job.GetAdvance().IsLast)
                    {
                        Job.NextWeight = Job.GetAdvance().AscentLocation - Job.GetAdvance().DrainLocation;
                        Job.OptGroup = LineData.OptGroup.FastDrain.Code;
                        mIsAscent = true;
                    }
                    else
                    {
                        Job.NextWeight = Job.GetPotWeight();
                        Job.OptGroup = LineData.OptGroup.Drain.Code;
                    }
                    Job.FlyWeight = 0;
                    Context.OptProxy.Work(Job.TankIndex);
                    // Return-water drains are timed with the ascent alarm. Plain drains log the
                    // operation and target and use the tank alarm.
                    if (mIsAscent)
                    {
                        Job.StartAscentAlarm();
                    }
                    else
                    {
                        Job.GatherOpt("开始管道排水");
                        Job.GatherNext(Job.NextWeight);
                        Job.StartAlarm();
                    }

                }
                else
                {
                    // A plain drain watches the tank scale and an ascent or fast drain the
                    // return-water scale; a pending skip ends the drain in either case.
                    if ((!mIsAscent && (Context.IsDown(Job.TankIndex, Job.NextWeight))) || (mIsAscent && (Context.IsAscentDown(Job.TankIndex, Job.NextWeight)) || mIsSkip))
                    {
                        // The flag is cleared before Stop. If OptError suspends the job, a drain
                        // started again on a later call then runs to its target instead of ending
                        // on the old request.
                        mIsSkip = false;
                        Stop();
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                        }
                        else
                        {
                            nextStep();
                        }
                    }
                    else
                    {
                        // Alarms follow the scale being watched: IsAscentAlarm for return-water or
                        // fast drains and IsAlarm for plain ones, both against Params.DrainAlarm.
                        // Either one suspends the job and logs and uploads a drain alarm.
                        if (mIsAscent)
                        {
                            if (Job.IsAscentAlarm(Context.Params.DrainAlarm))
                            {
                                Job.IsDrainAlarm = true;
                                Job.Suspend();

                                string message = string.Format("罐[{0}]回水排水报警", Context.TankList[Job.TankIndex].No);
                                LineData.LogData.Add("ALARM", LineData.LogData.ALARM_DRAIN, message);
                                Context.NetProxy.UploadLog(message);

                            }
                        }
                        else
                        {
                            if (Job.IsAlarm(Context.Params.DrainAlarm))
                            {
                                Job.IsDrainAlarm = true;
                                Job.Suspend();

                                string message = string.Format("罐[{0}]排水报警", Context.TankList[Job.TankIndex].No);
                                LineData.LogData.Add("ALARM", LineData.LogData.ALARM_DRAIN, message);
                                Context.NetProxy.UploadLog(message);
                            }
                        }
                    }
                }
            }
        }

        public override void Stop()
        {
            Job.GatherOpt("停止管道排水");
            // The group is worked out again from the mode and IsLast rather than from mIsAscent,
            // using the same tests as the start, so the stop reaches the group that was started.
            if (Context.IsAscent() && !Job.GetAdvance().IsLast)
            {
                Job.OptGroup = LineData.OptGroup.AscentDrain.Code;
            }
            else if (Context.IsFast() && !Job.GetAdvance().IsLast)
            {
                Job.OptGroup = LineData.OptGroup.FastDrain.Code;
            }
            else
            {
                Job.OptGroup = LineData.OptGroup.Drain.Code;
            }

            Job.Speed = 0;
            Job.OptType = LineData.OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex);
            IsStart = false;
        }

        /// <summary>
        /// 跳过
        /// </summary>
        public override void Skip()
        {
            // Only records the request; Handler stops the drain on its next monitoring call.
            mIsSkip = true;
        }
        /// <summary>
        /// 是否可跳过
        /// </summary>
        /// <returns></returns>
        public override bool CanSkip()
        {
            // Draining reports itself as skippable in every case.
            return true;
        }

       

        public override bool CanSupply()
        {
            // No supply is offered while the tank is draining.
            return false;
        }
    }

}
