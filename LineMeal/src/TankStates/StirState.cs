/*
 * Runs the pre-stir step: it starts the stirrer, waits CurrentMeal.PreStir minutes (2 seconds when
 * imitated), then switches to MixState. Skip ends the wait early, and Stop halts the stirrer so
 * the wait restarts in full.
 */
using System;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 预搅状态：按分餐预搅时长搅拌，然后混合
    /// </summary>
    public class StirState : State
    {
        private bool mIsSkip;

        public StirState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始预搅", Context.TankList[job.TankIndex].No));
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.PreStir;
        }

        private void nextStep()
        {
            Context.SendLog(string.Format("[{0}]:结束预搅", Context.TankList[Job.TankIndex].No));
            lock (Context.SaveLock)
            {
                Job.CurrentState = new MixState(Context, Job);
                Context.Save();
            }
        }

        public override void Handler()
        {
            if (!IsStart)
            {
                // Waits, without starting the timer, until the stirrer reports running.
                if (Job.IsStirAlarm(false))
                {
                    return;
                }
                IsStart = true;
                if (!Context.IsImitated)
                {
                    // PreStir is in minutes; a value of 5 sets the deadline 5 minutes from now.
                    Job.NextTime = DateTime.Now.AddMinutes(Context.CurrentMeal.PreStir);
                }
                else
                {
                    Job.NextTime = DateTime.Now.AddMilliseconds(2000);
                }
            }
            else if (Job.NextTime < DateTime.Now || mIsSkip)
            {
                // The skip flag is cleared before the switch, so it does not carry over.
                mIsSkip = false;
                nextStep();
                return;
            }
            // Also reached on the tick that starts the timer; the branch that switches state
            // returns before getting here.
            Delay();
        }

        public override void Skip()
        {
            mIsSkip = true;
        }

        public override bool CanSkip()
        {
            return true;
        }

        public override void Stop()
        {
            // Clearing IsStart makes the next Handler call start the stirrer again and count the
            // full duration anew.
            Context.OptProxy.StopStir(Job.TankIndex);
            IsStart = false;
        }

        public override bool CanSupply()
        {
            return false;
        }
    }
}
