/*
 * Runs a tank's fill step, repeatedly invoked through Handler. It moves on to PushState at once
 * when the branch's PushStatus is 1 or MinFillWeight is 0. Otherwise the first call computes a
 * target weight, sets the fill speed and operation group, and starts the operation through
 * OptProxy. Later calls wait for the target to be reached or a skip, then stop and hand over to
 * PushState. They suspend the job if the stop reports an error, or if the fill alarm time is
 * exceeded.
 */
using LineData;
using LineData.Models;

namespace LineMeal.TankStates
{
    public class FillState: State
    {
        /// <summary>
        /// Set by Skip and read in Handler's completion branch; Stop clears it.
        /// </summary>
        private bool mIsSkip = false;
        public FillState(MealContext context,TankJob job)
            : base(context,job)
        {
            this.Context.SendLog(string.Format("[{0}]:开始注回水", this.Context.TankList[job.TankIndex].No));
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.FillAscent;
        }

        private void nextStep()
        {
            this.Context.MarkWeight(Job.TankIndex);
            // The state swap, the PushIndex reset and the save run under SaveLock together, so a
            // save holds the new state and the reset index as one snapshot.
            lock(Context.SaveLock)
            {
                this.Job.CurrentState = new PushState(this.Context, this.Job);
                this.Job.PushIndex = -1;
                this.Context.Save();
            }
        }
        public override void Handler()
        {
            
            // Bypass path: no fill operation is started, but nextStep still calls MarkWeight.
            if (this.Job.GetBranch().PushStatus == 1 || this.Context.Params.MinFillWeight == 0)
            {
                nextStep();
                return;
            }

            if (!this.IsStart)
            {
                
                // Target is the ascent pot weight plus the branch drain weight, raised to at least
                // the current ascent weight plus MinFillWeight; e.g. pot 5000 + drain 2000 = 7000,
                // but current 6500 + minimum 1000 = 7500, so 7500 is used.
                double weight = this.Job.GetAscentPotWeight() + this.Job.GetAdvance().DrainWeight;
                if (this.Job.GetAscentWeightG() + this.Context.Params.MinFillWeight > weight)
                {
                    weight = this.Job.GetAscentWeightG() + this.Context.Params.MinFillWeight;
                }

                this.IsStart = true;
                this.Job.NextWeight = weight; 
                this.Job.FlyWeight = 0;
                this.Job.Speed = Context.Params.FillSpeed;

                // When neither mode applies, OptGroup keeps whatever value the job already holds.
                if (this.Context.IsAscent())
                {
                    this.Job.OptGroup = OptGroup.AscentFill.Code;
                }
                else if (this.Context.IsFast())
                {
                    this.Job.OptGroup = OptGroup.FastFill.Code;
                }
                

                this.Job.OptType = OptData.TYPE_START;
                this.Context.OptProxy.Work(this.Job.TankIndex,-1);
                // Starts the timing that IsAscentAlarm checks on later calls.
                this.Job.StartAscentAlarm();
            }
            else if(this.Context.IsAscentUp(this.Job.TankIndex,this.Job.NextWeight)
                || this.mIsSkip)
            {
                this.Stop();
                // On an operation error the job is suspended and stays in FillState; because Stop
                // cleared IsStart, the next call starts the fill again.
                if (this.Job.OptError > 0)
                {
                    this.Job.Suspend();
                    return;
                }
                nextStep();
            }
            else if (this.Job.IsAscentAlarm(this.Context.Params.FillAlarm))
            {
                // This path suspends without calling Stop, so IsStart stays true.
                this.Job.IsFillAlarm = true;
                this.Job.Suspend();
                string info = string.Format("罐[{0}]注回水报警", this.Context.TankList[Job.TankIndex].No);
                LogData.Add("ALARM", LogData.ALARM_FILL, info);
                this.Context.NetProxy.UploadLog(info);
            }
        }

        // 跳过
        public override void Skip()
        {
            this.mIsSkip = true;
        }
        public override bool CanSkip()
        {
            return true;
        }

        /// <summary>
        /// Sends a stop with speed 0 under the same group choice as the start. Clearing IsStart and
        /// mIsSkip makes the next Handler call begin a fresh fill.
        /// </summary>
        public override void Stop()
        {
            this.Job.Speed = 0;
            if (this.Context.IsAscent())
            {
                this.Job.OptGroup = OptGroup.AscentFill.Code;
            }
            else if (this.Context.IsFast())
            {
                this.Job.OptGroup = OptGroup.FastFill.Code;
            }
            
            this.Job.OptType = OptData.TYPE_STOP;
            this.Context.OptProxy.Work(this.Job.TankIndex,-1);
            this.IsStart = false;
            this.mIsSkip = false;
        }
        public override bool CanSupply()
        {
            return false;
        }
    }
}
