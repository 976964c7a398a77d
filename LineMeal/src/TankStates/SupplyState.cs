/*
 * Tank state that brings the return-water weight up to a target computed from pipe lengths before
 * the job moves to OutState. On its first Handler call it checks whether the target is already met
 * and may skip the pump entirely. Otherwise it starts the supply once, then polls the weight until
 * it reaches the target or the alarm fires.
 */
using LineData;

namespace LineMeal.TankStates
{
    public class SupplyState : State
    {
        /// <summary>
        /// Set after the one-time check for a target that is already met, so that check runs only
        /// on the first Handler call.
        /// </summary>
        private bool mHasJudge;

        public SupplyState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始补回水", Context.TankList[job.TankIndex].No));
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.SupplyAscent;
        }

        /// <summary>
        /// Stores the current ascent weight as the advance location and marks it before the switch
        /// to OutState. The switch and the save happen under SaveLock.
        /// </summary>
        public void nextStep()
        {
            Context.SendLog(string.Format("[{0}]:结束补回水", Context.TankList[Job.TankIndex].No));
            Job.GetAdvance().AscentLocation = Job.GetAscentWeightG();
            Context.MarkAscentWeight(Job.TankIndex);
            lock (Context.SaveLock)
            {
                Job.CurrentState = new OutState(Context, Job);
                Context.Save();
            }
        }

        public override void Handler()
        {
            // Stays 0 when neither fast nor ascent mode applies.
            double targetWeight = 0;
            if (Context.IsFast())
            {
                // Example: pot weight 5000, PipeLen 300 and UnitWaterWeight 50 give 5000 +
                // 300*50/100 = 5150.
                targetWeight = Job.GetAscentPotWeight() + Job.GetAdvance().PipeLen * Context.Params.UnitWaterWeight / 100;
            }
            else if (Context.IsAscent())
            {
                // A positive branch MainUnitWeight overrides UnitWaterWeight for the main length,
                // scaled by 10 rather than divided by 100.
                if (Job.GetBranch().MainUnitWeight > 0)
                {
                    targetWeight = Job.GetAscentPotWeight() + Job.GetAdvance().PipeLen * Context.Params.UnitWaterWeight / 100 + Job.GetAdvance().TotalMainLen * Job.GetBranch().MainUnitWeight * 10;
                }
                else
                {
                    // With PipeLen 300, TotalMainLen 200 and UnitWaterWeight 50: pot weight +
                    // 500*50/100 = pot weight + 250.
                    targetWeight = Job.GetAscentPotWeight() + (Job.GetAdvance().PipeLen + Job.GetAdvance().TotalMainLen) * Context.Params.UnitWaterWeight / 100;
                }
            }
            if (!mHasJudge)
            {
                if (Context.IsAscentUp(Job.TankIndex, targetWeight))
                {
                    nextStep();
                    return;
                }
                else
                {
                    mHasJudge = true;
                }
            }
            // The target is recomputed on every tick, but NextWeight is fixed only here at start,
            // so later ticks compare against the starting target.
            if (!IsStart)
            {
                IsStart = true;
                Job.NextWeight = targetWeight;
                // The fly weight is zero, so the supply stops exactly at the target, unlike the
                // charge-clean fly offset.
                Job.FlyWeight = 0;
                Job.Speed = Context.Params.SupplySpeed;
                Job.OptGroup = OptGroup.AscentWater.Code;
                Job.OptType = OptData.TYPE_START;
                Context.OptProxy.Work(Job.TankIndex, -1);
                Job.StartAscentAlarm();
            }
            else
            {
                if (Context.IsAscentUp(Job.TankIndex, Job.NextWeight))
                {
                    Stop();
                    // An operation error suspends the job and leaves it in this state instead of
                    // advancing.
                    if (Job.OptError > 0)
                    {
                        Job.Suspend();
                        return;
                    }
                    nextStep();
                }
                else
                {
                    // The alarm uses the ascent timer started with StartAscentAlarm, with the
                    // SupplyAlarm parameter as its limit.
                    if (Job.IsAscentAlarm(Context.Params.SupplyAlarm))
                    {
                        Job.IsStateAlarm = true;
                        Job.Suspend();
                        var msg = string.Format("罐[{0}]补回水报警", Context.TankList[Job.TankIndex].No);
                        LogData.Add("ALARM", LogData.ALARM_SUPPLY, msg);
                        Context.NetProxy.UploadLog(msg);
                    }
                }
            }
        }

        public override void Skip()
        {
        }

        public override bool CanSkip()
        {
            return false;
        }

        /// <summary>
        /// Unlike the charge-clean stop, no operation record is gathered. Resetting IsStart lets a
        /// later Handler call restart the supply.
        /// </summary>
        public override void Stop()
        {
            Job.Speed = 0;
            Job.OptGroup = OptGroup.AscentWater.Code;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            IsStart = false;
        }

        public override bool CanSupply()
        {
            return false;
        }
    }
}
