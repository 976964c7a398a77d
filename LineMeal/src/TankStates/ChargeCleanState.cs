/*
 * Tank state that adds charge-cleaning liquid to a tank until its weight reaches a target, then
 * hands the job to the stir or mix state. Handler is called repeatedly. The first pass starts
 * stirring and the operation, and later passes watch the weight and the alarm timer. When the tank
 * has a water lock, it first needs its turn in the group's ordered sequence and the lock itself.
 * Context.SaveLock guards the state switch and the save.
 */
using LineData;
using System;

namespace LineMeal.TankStates
{
    public class ChargeCleanState : State
    {
        public ChargeCleanState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始加料清洗,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
            // The start time is written only when empty, so a job that re-enters this state keeps
            // its first start time.
            if (string.IsNullOrEmpty(Job.GetPlan().ChargeCleanStart))
            {
                Job.GetPlan().ChargeCleanStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.ChargeClean;
        }

        /// <summary>
        /// The duration is the whole seconds since ChargeCleanStart. Stir is chosen only when
        /// pre-stir is enabled in the parameters and the current meal has a positive PreStir.
        /// Otherwise the job goes to mix.
        /// </summary>
        private void nextStep()
        {
            Context.SendLog(string.Format("[{0}]:结束加料清洗,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
            lock (Context.SaveLock)
            {
                Job.GetPlan().ChargeCleanDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().ChargeCleanStart)).TotalSeconds;
                if (Context.Params.IsPreStir && Context.CurrentMeal.PreStir > 0)
                {
                    Job.CurrentState = new StirState(Context, Job);
                }
                else
                {
                    Job.CurrentState = new MixState(Context, Job);
                }
                Context.Save();
            }
        }

        /// <summary>
        /// True when this plan is next in the group's charge-clean order, or when the lock entry
        /// for this index already names this tank.
        /// </summary>
        private bool canChargeClean(int no)
        {
            return Job.GetPlan().OrderNum == Job.GetGroup().PlanChargeCleanNum || LockManager.OptLocks[no].TankId == Job.GetTank().Id;
        }

        /// <summary>
        /// Advances the group's counter only while it still equals this plan's order. On later
        /// ticks the order check in canChargeClean no longer matches, so entry relies on its lock
        /// condition.
        /// </summary>
        private void nextChargeClean()
        {
            if (Job.GetPlan().OrderNum == Job.GetGroup().PlanChargeCleanNum)
            {
                Job.GetGroup().PlanChargeCleanNum++;
            }
        }

        public override void Handler()
        {
            // A zero clean weight skips the whole step, and nextStep then records a duration close
            // to zero.
            if (Job.GetPlan().ChargeCleanWeight == 0)
            {
                nextStep();
                return;
            }
            int inputIndex = Job.GetTank().WaterLock;
            // An index of 0 means no lock is needed. Otherwise the checks short-circuit, so
            // Job.Lock is tried only after GetLock and the ordering check pass.
            if (inputIndex == 0 || (Job.GetLock(inputIndex) && canChargeClean(inputIndex) && Job.Lock(inputIndex)))
            {
                nextChargeClean();
                if (!IsStart)
                {
                    IsStart = true;
                    Context.OptProxy.StartStir(Job.TankIndex, false);
                    // Example: total 1000, added 50, MixDredge 20 and pot weight 200 give a target
                    // of 1230. ClearFly is subtracted when the weight is compared.
                    Job.NextWeight = Job.GetPlan().TotalWeight + Job.GetPlan().AddedTotalWeight - Context.Params.MixDredge + Job.GetPotWeight();
                    Job.FlyWeight = Context.Params.ClearFly;
                    Job.OptGroup = OptGroup.Clean.Code;
                    Job.OptType = OptData.TYPE_START;
                    Job.Speed = Context.Params.ClearSpeed;
                    Context.OptProxy.Work(Job.TankIndex, -1);
                    Job.GatherOpt("开始加料清洗");
                    Job.GatherNext(Job.NextWeight);
                    Job.StartAlarm();
                }
                else
                {
                    // Stops once the weight reaches the target minus the fly weight. With a target
                    // of 1230 and a fly of 5, that is 1225.
                    if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight, true))
                    {
                        Stop();
                        // On an operation error the job is suspended before the lock is released
                        // or the state moves on, so the lock stays held.
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                            return;
                        }
                        Context.MarkWeight(Job.TankIndex);
                        Job.Unlock(inputIndex);
                        nextStep();
                    }
                    else
                    {
                        // Raising the alarm suspends the job and writes a local log entry and an
                        // upload with the same message.
                        if (Job.IsAlarm(Context.Params.CleanAlarm))
                        {
                            Job.IsStateAlarm = true;
                            Job.Suspend();
                            var msg = string.Format("罐[{0}]加料清洗报警", Context.TankList[Job.TankIndex].No);
                            LogData.Add("ALARM", LogData.ALARM_CHARGE_CLEAN, msg);
                            Context.NetProxy.UploadLog(msg);
                        }
                    }
                }
            }
            else
            {
                // The lock or the turn is not available, so this tick waits.
                Delay();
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
        /// Resets IsStart, so if the job stays in this state the next Handler call starts the
        /// operation again.
        /// </summary>
        public override void Stop()
        {
            Job.GatherOpt("结束加料清洗");
            Job.Speed = 0;
            Job.OptGroup = OptGroup.Clean.Code;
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
