/*
 * Terminal state with no transition out. On its first Handler call it reopens the tank's inlet
 * valve if InOpen is set. Every call then sleeps for one delay.
 */
using LineData.Models;
using LineData;

namespace LineMeal.TankStates
{
    public class StopState: State
    {
        /// <summary>
        /// Keeps OpenValve to a single call per StopState instance.
        /// </summary>
        private bool mIsInOpen = false;
        public StopState(MealContext context,TankJob job)
            : base(context,job)
        {
            this.Context.SendLog(string.Format("[{0}]:结束",this.Context.TankList[job.TankIndex].No));
        }
        public override TankStatus GetStatus()
        {
            return TankStatus.Stop;
        }

        public override void Handler()
        {
            if (Context.Params.InOpen && !mIsInOpen)
            {
                int mainId = Job.GetTank().MainId;
                ushort inNum = (ushort)Job.GetTank().InNum;
                Context.DeviceProxy.OpenValve(mainId, inNum);
                mIsInOpen = true;
            }
            // Runs on every call, including the one that opened the valve.
            Delay();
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
        }
        public override bool CanSupply()
        {
            return false;
        }
    }
}
