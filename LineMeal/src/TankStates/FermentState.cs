/*
 * Runs the fermented-water step between adding water and charging, one Handler call per tick. A
 * plan with no ferment weight, or a tank with no ferment unit, moves straight to ChargeState.
 * Otherwise the tank must pass its ferment lock and turn order, then it starts the transfer, waits
 * until the scale reaches the target minus the fly weight, marks the weight, releases the lock and
 * moves to ChargeState. An operation error or a stalled weight suspends the job, and FermentStart
 * and FermentDuration record the step's timing on the plan.
 */
using LineData;
using System;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 加发酵水状态：加水之后、加料之前
    /// </summary>
    public class FermentState : State
    {
        public FermentState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始加发酵水,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
            // Set only when empty, so recreating the state after a resume keeps the first start
            // time.
            if (string.IsNullOrEmpty(Job.GetPlan().FermentStart))
            {
                Job.GetPlan().FermentStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.Ferment;
        }

        private bool canFerment(int no)
        {
            // Allowed when the plan's OrderNum is the group's current PlanFermentNum, or when this
            // tank already holds the lock and is continuing.
            return Job.GetPlan().OrderNum == Job.GetGroup().PlanFermentNum || LockManager.OptLocks[no].TankId == Job.GetTank().Id;
        }

        private void nextFerment()
        {
            // Advances the group's counter once for the tank whose turn it was; afterwards
            // OrderNum no longer matches, so later ticks leave the counter alone.
            if (Job.GetPlan().OrderNum == Job.GetGroup().PlanFermentNum)
            {
                Job.GetGroup().PlanFermentNum++;
            }
        }

        private void nextState()
        {
            // Replacing the state and saving happen under SaveLock together.
            lock (Context.SaveLock)
            {
                // FermentStart is stored as a string and parsed back here to get whole elapsed
                // seconds.
                Job.GetPlan().FermentDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().FermentStart)).TotalSeconds;
                Job.CurrentState = new ChargeState(Context, Job);
                Context.Save();
            }
        }

        public override void Handler()
        {
            var plan = Job.GetPlan();
            // The skip path still goes through nextState, using the FermentStart set in the
            // constructor.
            if (plan.FermentWeight == 0 || Job.GetTank().Ferment == null)
            {
                nextState();
                return;
            }
            int no = Job.GetTank().Ferment.FermentLock;
            // Lock number 0 skips locking entirely. Otherwise GetLock, then canFerment, are
            // checked before Lock claims the lock.
            if (no == 0 || (Job.GetLock(no) && canFerment(no) && Job.Lock(no)))
            {
                nextFerment();
                if (!IsStart)
                {
                    IsStart = true;
                    // 目标为加水目标加上发酵水
                    Job.NextWeight = plan.WaterWeight + plan.AddedTotalWeight - plan.DosingWeight - plan.ChargeCleanWeight - Context.Params.MixDredge + Job.GetPotWeight();
                    // FlyWeight is in grams; with NextWeight 250000 and Fly 2, the check below
                    // stops the transfer at 248000.
                    Job.FlyWeight = Job.GetTank().Ferment.Fly * 1000;
                    Job.Speed = Job.GetTank().Ferment.Speed;
                    Job.OptGroup = OptGroup.Ferment.Code;
                    Job.OptType = OptData.TYPE_START;
                    // OptGroup, OptType and Speed are set before Work is called with this tank
                    // index, in the same order as in Stop.
                    Context.OptProxy.Work(Job.TankIndex);
                    Job.GatherOpt("开始加发酵水");
                    Job.GatherNext(Job.NextWeight);
                    // The stall timer counts from the weight at the start of the transfer.
                    Job.StartAlarm();
                }
                else if (Context.IsUp(Job.TankIndex, Job.NextWeight - Job.FlyWeight, true))
                {
                    // Stop runs before the error check, so on error the transfer is already
                    // stopped, the lock is still held and IsStart is false, which redoes the step
                    // after Resume.
                    Stop();
                    if (Job.OptError > 0)
                    {
                        Job.Suspend();
                        return;
                    }
                    plan.FermentTarget = Job.NextWeight;
                    plan.FermentReach = Job.GetWeightG();
                    // 标记后加料的实际料重不含发酵水
                    Context.MarkWeight(Job.TankIndex);
                    // Released only after the weight mark, so the next tank's turn starts after
                    // this tank's reading is recorded.
                    Job.Unlock(no);
                    Context.SendLog(string.Format("[{0}]:结束加发酵水,称重:{1:f2}KG", Context.TankList[Job.TankIndex].No, Job.GetWeightKg()));
                    nextState();
                }
                else if (Job.IsAlarm(Context.Params.FermentAlarm))
                {
                    Job.IsStateAlarm = true;
                    Job.Suspend();
                    string msg = string.Format("罐[{0}]加发酵水报警", Context.TankList[Job.TankIndex].No);
                    LogData.Add("ALARM", LogData.ALARM_FERMENT, msg);
                    Context.NetProxy.UploadLog(msg);
                }
            }
            else
            {
                // Runs while the lock is held by another tank or it is not this plan's turn.
                Delay();
            }
        }

        public override bool CanSkip()
        {
            return false;
        }

        public override void Skip()
        {
        }

        /// <summary>
        /// Resetting IsStart makes the next Handler call start the transfer again with a freshly
        /// computed target and timer.
        /// </summary>
        public override void Stop()
        {
            Job.GatherOpt("停止加发酵水");
            Job.Speed = 0;
            Job.OptGroup = OptGroup.Ferment.Code;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex);
            IsStart = false;
        }

        public override bool CanSupply()
        {
            return true;
        }
    }
}
