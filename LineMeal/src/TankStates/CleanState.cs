/*
 * Runs the tank-cleaning stage of a job as a state that acts on each Handler call. Each call
 * either sets up one filling operation for the current plan.Clean stage or checks the running one
 * against its target weight and the clean alarm. Setup sets NextWeight, FlyWeight, OptGroup, Speed
 * and OptType on the job before OptProxy.Work sends them. IsStart separates setup from monitoring,
 * and Stop clears it so the following stage is set up on the next call. When the rinse target is
 * met, nextStep records overshoot and duration, then swaps in the state chosen by plan.CleanStep
 * and saves under Context.SaveLock.
 */
using System;

namespace LineMeal.TankStates
{
    /// <summary>
    /// Tank state for the cleaning stage; Handler steps plan.Clean from Ascent (return water) to
    /// Water (fresh water) to Clean (rinse), then hands over via nextStep.
    /// </summary>
    public class CleanState : State
    {
        /// <summary>
        /// Logs the start with the current weight and the planned water amount, CleanWeight divided
        /// by 1000 for the KG figure. WashStart is written only when empty, so a CleanState rebuilt
        /// for the same plan keeps the first start time that nextStep later uses for WashDuration.
        /// </summary>
        public CleanState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始洗罐,称重:{1:f2}KG,水量:{2:f2}KG", Context.TankList[job.TankIndex].No, job.GetWeightKg(), job.GetPlan().CleanWeight / 1000));
            if (string.IsNullOrEmpty(Job.GetPlan().WashStart))
            {
                Job.GetPlan().WashStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }
        public override TankStatus GetStatus()
        {
            return TankStatus.Clean;
        }
        /// <summary>
        /// 进入下一步
        /// </summary>
        private void nextStep()
        {
            FeedingPlan plan = Job.GetPlan();
            // Marks the plan as cleaned before the state is replaced, so the Save below stores it.
            plan.IsClean = true;
            // CleanGap is how far the final weight overshot the rinse target, floored at zero:
            // weight 72000, CleanWeight 50000 and pot 20000 give 2000, while a reading of 69000
            // gives -1000 and is stored as 0.
            plan.CleanGap = Job.GetWeightG() - plan.CleanWeight - Job.GetPotWeight();
            if (plan.CleanGap < 0)
            {
                plan.CleanGap = 0;
            }
            Context.MarkWeight(Job.TankIndex);
            Context.SendLog(string.Format("[{0}]:结束洗罐,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
            // The duration, the state swap and Context.Save all happen under SaveLock.
            // WashDuration is whole seconds since the WashStart text, which Convert.ToDateTime
            // reads back from the yyyy-MM-dd HH:mm:ss form written by the constructor.
            lock (Context.SaveLock)
            {
                //记录洗罐时间，量化指标
                Job.GetPlan().WashDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().WashStart)).TotalSeconds;

                // plan.CleanStep picks where the job goes after cleaning: Push hands over to
                // PushState, Out to OutState.
                if (plan.CleanStep == CleanScence.Push)
                {
                    Job.CurrentState = new PushState(Context, Job);
                }
                else if (plan.CleanStep == CleanScence.Out)
                {
                    Job.CurrentState = new OutState(Context, Job);
                }
                Context.Save();
            }
        }
        /// <summary>
        /// 处理
        /// </summary>
        public override void Handler()
        {
            FeedingPlan plan = Job.GetPlan();
            if (plan.Clean == CleanStyle.Ascent)
            {
                // With Params.WashAscent off, this stage is passed over and Water follows on the
                // next call.
                if (Context.Params.WashAscent)
                {
                    if (!IsStart)
                    {
                        double nextWeight = Job.GetPotWeight();

                        // With WashAscentWeight at zero, the return-water target equals the Water
                        // stage target, pot + CleanWeight - WashWeight. If that is not above the
                        // pot weight, both Ascent and Water are passed over and the rinse follows;
                        // for example, CleanWeight 50000 with WashWeight 50000 gives exactly the
                        // pot weight.
                        if (Context.Params.WashAscentWeight == 0)
                        {
                            nextWeight = plan.CleanWeight + Job.GetPotWeight() - Context.Params.WashWeight;
                            if (nextWeight <= Job.GetPotWeight())
                            {
                                plan.Clean = CleanStyle.Clean;
                                return;
                            }
                        }
                        else
                        {
                            // Otherwise the target is pot + WashAscentWeight, capped at the full
                            // cleaning fill pot + CleanWeight: pot 20000, WashAscentWeight 60000
                            // and CleanWeight 50000 give 80000, which is cut to 70000.
                            nextWeight += Context.Params.WashAscentWeight;
                            if (nextWeight > Job.GetPotWeight() + plan.CleanWeight)
                            {
                                nextWeight = Job.GetPotWeight() + plan.CleanWeight;
                            }
                        }
                        // A tank already heavier than the target moves on to Water without any
                        // command being sent.
                        if (Job.GetWeightG() > nextWeight)
                        {
                            plan.Clean = CleanStyle.Water;
                            return;
                        }

                        // IsStart is set so the next call goes to the monitoring branch. Stirring
                        // starts here in every stage, but Stop stops it only when plan.Clean is
                        // Clean, so it keeps running from Ascent through Water to the rinse.
                        IsStart = true;
                        Context.OptProxy.StartStir(Job.TankIndex);
                        Job.NextWeight = nextWeight;
                        // FlyWeight is subtracted from NextWeight in the monitoring check, so the
                        // stop is called for that much before the target itself.
                        Job.FlyWeight = Job.GetTank().WaterFly * 1000;
                        Job.OptGroup = LineData.OptGroup.WaterAscent.Code;
                        Job.Speed = Context.Params.WaterSpeed;
                        Job.OptType = LineData.OptData.TYPE_START;
                        Context.OptProxy.Work(Job.TankIndex);

                        Job.GatherOpt("开始加回水");
                        Job.GatherNext(Job.NextWeight);
                        Job.StartAlarm();
                    }
                    else
                    {
                        // Return water stops either when the return-water scale falls to the
                        // ascent pot weight plus the group's MaxAscentDrain, or when the tank
                        // reaches the target less FlyWeight. Unless OptError is set, Water follows
                        // in both cases.
                        if (Context.IsAscentDown(Job.TankIndex, Job.GetAscentPotWeight() + Job.GetGroup().MaxAscentDrain) || Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight))
                        {
                            // Stop is called while plan.Clean still names this stage, so the stop
                            // uses the same OptGroup as the start. On OptError the job is
                            // suspended and plan.Clean is left unchanged; with IsStart cleared,
                            // the same stage is set up again when Handler next runs.
                            Stop();
                            if (Job.OptError > 0)
                            {
                                Job.Suspend();
                            }
                            else
                            {
                                plan.Clean = CleanStyle.Water;
                            }
                        }
                        else
                        {
                            // While the target is not reached, IsAlarm with Params.CleanAlarm
                            // raises a clean alarm: the job is suspended and the message is added
                            // to the local alarm log and uploaded. The Water and Clean stages
                            // repeat this check.
                            if (Job.IsAlarm(Context.Params.CleanAlarm))
                            {
                                Job.IsCleanAlarm = true;
                                Job.Suspend();

                                string message = string.Format("罐[{0}]洗罐报警", Context.TankList[Job.TankIndex].No);
                                LineData.LogData.Add("ALARM", LineData.LogData.ALARM_CLEAN, message);
                                Context.NetProxy.UploadLog(message);

                            }
                        }
                    }
                }
                else
                {
                    plan.Clean = CleanStyle.Water;
                }
            }
            else if (plan.Clean == CleanStyle.Water)
            {
                if (!IsStart)
                {
                    // The fresh-water target holds back WashWeight of the planned CleanWeight for
                    // the rinse. CleanWeight 50000, WashWeight 10000 and pot 20000 give 60000 here
                    // and 70000 in the Clean stage, so the rinse adds the last 10000. A target not
                    // above the pot weight, or a tank already above it, goes straight to Clean.
                    double nextWeight = plan.CleanWeight + Job.GetPotWeight() - Context.Params.WashWeight;
                    if (nextWeight <= Job.GetPotWeight())
                    {
                        plan.Clean = CleanStyle.Clean;
                        return;
                    }
                    if (Job.GetWeightG() > nextWeight)
                    {
                        plan.Clean = CleanStyle.Clean;
                        return;
                    }

                    IsStart = true;
                    Context.OptProxy.StartStir(Job.TankIndex);
                    Job.NextWeight = nextWeight;
                    Job.FlyWeight = Job.GetTank().WaterFly * 1000;
                    Job.OptGroup = LineData.OptGroup.Water.Code;
                    Job.Speed = Context.Params.WaterSpeed;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.TankIndex);

                    Job.GatherOpt("开始加水");
                    Job.GatherNext(Job.NextWeight);
                    Job.StartAlarm();
                }
                else
                {

                    // Unlike Ascent, only the tank weight ends this stage.
                    if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight))
                    {
                        Stop();
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                        }
                        else
                        {
                            plan.Clean = CleanStyle.Clean;
                        }
                    }
                    else
                    {
                        if (Job.IsAlarm(Context.Params.CleanAlarm))
                        {
                            Job.IsCleanAlarm = true;
                            Job.Suspend();

                            string message = string.Format("罐[{0}]洗罐报警", Context.TankList[Job.TankIndex].No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_CLEAN, message);
                            Context.NetProxy.UploadLog(message);

                        }
                    }
                }
            }
            else if (plan.Clean == CleanStyle.Clean)
            {
                if (!IsStart)
                {
                    // The rinse fills up to the full cleaning weight, pot + CleanWeight. A tank
                    // already above that finishes cleaning at once through nextStep, without
                    // starting a rinse.
                    double nextWeight = plan.CleanWeight + Job.GetPotWeight();
                    if (Job.GetWeightG() > nextWeight)
                    {
                        nextStep();
                        return;
                    }
                    IsStart = true;
                    Context.OptProxy.StartStir(Job.TankIndex);
                    Job.NextWeight = nextWeight;
                    Job.FlyWeight = Job.GetTank().WaterFly * 1000;
                    Job.OptGroup = LineData.OptGroup.Clean.Code;
                    // The rinse runs at ClearSpeed, while both water stages use WaterSpeed.
                    Job.Speed = Context.Params.ClearSpeed;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.TankIndex);

                    Job.GatherOpt("开始清洗");
                    Job.GatherNext(Job.NextWeight);
                    Job.StartAlarm();
                }
                else
                {

                    if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight))
                    {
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
                        if (Job.IsAlarm(Context.Params.CleanAlarm))
                        {
                            Job.IsCleanAlarm = true;
                            Job.Suspend();

                            string message = string.Format("罐[{0}]洗罐报警", Context.TankList[Job.TankIndex].No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_CLEAN, message);
                            Context.NetProxy.UploadLog(message);

                        }
                    }
                }
            }
        }
        /// <summary>
        /// 是否可跳过
        /// </summary>
        /// <returns></returns>
        public override bool CanSkip()
        {
            // Cleaning reports itself as not skippable, and Skip below does nothing.
            return false;
        }
        /// <summary>
        /// 跳过
        /// </summary>
        public override void Skip()
        {
        }

        /// <summary>
        /// Sends the stop to the operation group that matches the current plan.Clean stage, with
        /// speed 0. Only the rinse stage stops the stirrer. IsStart is cleared so the next Handler
        /// call sets up a new operation.
        /// </summary>
        public override void Stop()
        {
            Job.GatherOpt("停止洗罐");
            Job.Speed = 0;
            if (Job.GetPlan().Clean == CleanStyle.Ascent)
            {
                Job.OptGroup = LineData.OptGroup.WaterAscent.Code;
            }
            else if (Job.GetPlan().Clean == CleanStyle.Water)
            {
                Job.OptGroup = LineData.OptGroup.Water.Code;
            }
            else if (Job.GetPlan().Clean == CleanStyle.Clean)
            {
                Context.OptProxy.StopStir(Job.TankIndex);
                Job.OptGroup = LineData.OptGroup.Clean.Code;
            }
            Job.OptType = LineData.OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex);
            IsStart = false;
        }

        public override bool CanSupply()
        {
            // No supply is offered while the tank is cleaning.
            return false;
        }
    }
}
