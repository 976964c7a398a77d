/*
 * Adds clean water to the tank until its weight reaches the branch's water target, then hands the
 * job to WaterOutState. Handler is called repeatedly: the first call, with IsStart false, sets the
 * target and speed and sends the start operation, and later calls poll the weight. Reaching the
 * target sends the stop operation through Stop; if that operation reports an error, the job is
 * suspended instead of moving on. Running past WaterAlarm suspends the job and logs the alarm
 * locally and upstream.
 */
using LineData;
using LineData.Models;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 加水
    /// </summary>
    public class WaterAddState : State
    {
        public WaterAddState(MealContext context, TankJob job)
            : base(context, job)
        {
            this.Context.SendLog(string.Format("[{0}]:开始加水", this.Context.TankList[job.TankIndex].No));
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.WaterAdd;
        }

        

        /// <summary>
        /// The amount added is the branch's total OutWaterWeight, and the weight is then dosed out
        /// by WaterOutState.
        /// </summary>
        public override void Handler()
        {
           
            if (!this.IsStart)
            {
                this.IsStart = true;
                // The target is absolute: water to add plus pot weight. Example: OutWaterWeight
                // 30000 and pot 2000 give 32000.
                Job.NextWeight = Job.GetAdvance().OutWaterWeight + Job.GetPotWeight();
                Job.Speed = Context.Params.WaterSpeed;
                Job.OptGroup = OptGroup.Water.Code;
                Job.OptType = OptData.TYPE_START;
                Context.OptProxy.Work(Job.TankIndex, -1);
                Job.StartAlarm();

            }
            else if(Context.IsUp(Job.TankIndex, Job.NextWeight, true))
            {
                // Stop clears IsStart, so a job suspended on OptError restarts the fill with a
                // freshly computed target when it resumes.
                Stop();
                if (Job.OptError>0)
                {
                    Job.Suspend();
                    return;
                }
                // The switch to WaterOutState is saved under SaveLock, so after a restart the job
                // resumes by dosing out rather than adding water again.
                lock(Context.SaveLock)
                {
                    this.Job.CurrentState = new WaterOutState(this.Context, this.Job);
                    Context.Save();
                }
                
            }
            else if (Job.IsAlarm(Context.Params.WaterAlarm))
            {
                // Stop is not called here, so IsStart stays true and a resumed job goes on polling
                // the same target.
                Job.IsWaterAlarm = true;
                Job.Suspend();
                string info = string.Format("罐[{0}]加清水报警", Context.TankList[Job.TankIndex].No);
                LogData.Add("ALARM", LogData.ALARM_WATER, info);
                Context.NetProxy.UploadLog(info);   
            }
        }

        // 跳过
        public override void Skip()
        {
        }
        public override bool CanSkip()
        {
            return false;
        }
        public override void Stop()
        {
            Job.Speed = 0;
            Job.OptGroup = OptGroup.Water.Code;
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
