/*
 * Acts as the entry state of a tank job. A job with no branches goes straight to StopState. In
 * Feed mode it can first cycle the tank's inlet valve, closing it and then opening it, once per
 * Handler call. Once those cycles are done, it records the scale weight, switches to WaterState
 * and opens the gather. Water mode goes straight to WaterAddState. Any other status just waits one
 * delay and checks again on the next call.
 */
using LineData.Models;


namespace LineMeal.TankStates
{
    /// <summary>
    /// 开始状态
    /// </summary>
    public class StartState:State
    {
        /// <summary>
        /// Counts the valve close/open cycles already done in this state, compared against
        /// Params.InNum.
        /// </summary>
        private int mInOpenNum = 0; // 自放开次数
        public StartState(MealContext context, TankJob job)
            : base(context,job)
        {
            this.Context.SendLog(string.Format("[{0}]:开始",this.Context.TankList[job.TankIndex].No));
           
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.Start;
        }

        public override void Handler()
        {
            if (Job.BranchOrder.Count==0)
            {
                this.Job.CurrentState = new StopState(Context, Job);
                return;
            }

            if (this.Context.Status == MealStatus.Feed)
            {
                // One cycle per call: with InNum 2, the first two calls cycle the valve and the
                // third proceeds. If InOpen is off or InNum is 0 or less, the job proceeds on the
                // first call.
                if (Context.Params.InOpen && mInOpenNum < Context.Params.InNum)
                {
                    int mainId = Job.GetTank().MainId;
                    ushort inNum = (ushort)Job.GetTank().InNum;
                    Context.DeviceProxy.CloseValve(mainId, inNum);
                    if (Context.Params.InDelay > 0)
                    {
                        // Both sleeps block the calling thread for InDelay milliseconds, so one
                        // cycle takes twice InDelay.
                        System.Threading.Thread.Sleep(Context.Params.InDelay);
                    }
                    Context.DeviceProxy.OpenValve(mainId, inNum);
                    if (Context.Params.InDelay > 0)
                    {
                        System.Threading.Thread.Sleep(Context.Params.InDelay);
                    }
                    mInOpenNum++;
                }
                else
                {
                    // 记录开始前重量
                    this.Job.ScaleWeight = this.Job.GetWeightKg();

                    this.Job.CurrentState = new WaterState(Context, Job);
                    Context.DeviceProxy.OpenGather(Job.TankIndex);
                }
            }
            else if (this.Context.Status == MealStatus.Water)
            {
                this.Job.CurrentState = new WaterAddState(Context, Job);
            }
            else
            {
                // Any status other than Feed or Water sleeps STATE_DELAY and leaves the job in
                // StartState.
                Delay();
            }
        }

        // 跳过
        public override void Skip()
        {
        }
        public override bool CanSkip()
        {
            // Skip and Stop do nothing here, matching CanSkip returning false.
            return false;
        }

        public override void Stop()
        {
        }
        public override bool CanSupply()
        {
            return false;
        }
    }
}
