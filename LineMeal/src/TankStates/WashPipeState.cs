/*
 * Washes each branch in the plan's BranchOrder, starting at WashPipeIndex. Water of WashPipeWeight
 * is added, then pushed out until the tank returns to its pot weight. plan.IsWashPipe marks the
 * phase: false while adding water, true while pushing. Each phase uses IsStart to start its
 * operation and later calls to detect completion or an alarm. After the last wash branch,
 * nextBranch moves the job to the next plan in WaterState or to StopState. It also releases the
 * group. Progress is saved under SaveLock.
 */
using System;
using System.Linq;
using LineData.Models;
using LineData;

namespace LineMeal.TankStates
{
    public class WashPipeState : State
    {
        public WashPipeState(MealContext context, TankJob job)
            : base(context, job)
        {
           Context.SendLog("开始洗管");
        }
        public override TankStatus GetStatus()
        {
            return TankStatus.WashPipe;
        }

        /*---改变速度---*/
        private void changeSpeed(double weight)
        {
            // Recomputes the speed from the remaining weight and writes the inverter only when the
            // value changes.
            int speed = Job.CalcWaterSpeed(weight);
            if (this.Job.Speed != speed)
            {
                int address = Context.TankList[Job.TankIndex].InverterId;
                Context.DeviceProxy.ChangeSpeed(address, speed);
                this.Job.Speed = speed;
            }
        }


        private void nextBranch(FeedingPlan plan)
        {
            lock (Context.SaveLock)
            {
                // The last wash branch of this plan is done, so the transition is at job level.
                if (plan.WashPipeIndex + 1 >= plan.BranchOrder.Count)
                {
                    // On the job's last branch, stirring stops, the gather closes and the job
                    // ends; otherwise the next plan begins with WaterState.
                    if (Job.WorkIndex + 1 >= Job.BranchOrder.Count)
                    {
                        Context.OptProxy.StopStir(Job.TankIndex);
                        Context.DeviceProxy.CloseGather(Job.TankIndex);
                        Job.CurrentState = new StopState(Context, Job);
                    }
                    else
                    {
                        Job.PlanIndex++;
                        Job.CurrentState = new WaterState(Context, Job);
                        Job.WorkIndex++;
                    }
                    // Releases the group by clearing its TankIndex, and advances the group's
                    // WorkIndex unless it is already on its last branch.
                    GroupLine group = Job.GetGroup();
                    group.TankIndex = -1;
                    if (group.WorkIndex + 1 < group.BranchOrder.Count)
                    {
                        group.WorkIndex++;
                    }
                }
                else
                {
                    // Moves to the next wash branch and resets the phase so the next call starts
                    // adding water.
                    plan.WashPipeIndex++;
                    plan.IsWashPipe = false;
                }
                Context.Save();
            }
        }

        public override void Handler()
        {
            FeedingPlan plan = Job.GetPlan();
           
            BranchModel branch = Context.BranchList[plan.BranchOrder[plan.WashPipeIndex]];
            // A branch with WashPipeWeight 0 is skipped without starting any operation.
            if (branch.WashPipeWeight == 0)
            {
                nextBranch(plan);
                return;
            }
            if(!plan.IsWashPipe)
            {
                if (!IsStart)
                {
                    this.IsStart = true;
                    // Target is WashPipeWeight times 1000 plus the pot weight; e.g. 2 × 1000 + 300
                    // = 2300.
                    Job.NextWeight = branch.WashPipeWeight * 1000 + Job.GetPotWeight();
                    Job.Speed = Context.Params.WaterSpeed;
                    Job.OptGroup = OptGroup.Water.Code;
                    Job.OptType = OptData.TYPE_START;
                    Context.OptProxy.Work(Job.TankIndex, plan.BranchOrder[plan.WashPipeIndex]);
                    Job.StartAlarm();
                }
                else if (Context.IsUp(Job.TankIndex, Job.NextWeight, true))
                {
                    Stop();
                    if (Job.OptError > 0)
                    {
                        Job.Suspend();
                        return;
                    }
                    // Flipping IsWashPipe and saving means the next call, with IsStart already
                    // false from Stop, starts the push phase.
                    lock (Context.SaveLock)
                    {
                        plan.IsWashPipe = true;
                        Context.Save();
                    }
                }
                else if (Job.IsAlarm(Context.Params.WaterAlarm))
                {
                    Job.IsStateAlarm = true;
                    Job.Suspend();
                    string info = string.Format("罐[{0}]清洗管道加水报警", Context.TankList[Job.TankIndex].No);
                    LogData.Add("ALARM", LogData.ALARM_WATER, info);
                    Context.NetProxy.UploadLog(info);
                }
                return;
            }
            if (!IsStart)
            {
                this.IsStart = true;
                // The push phase drains back down to the pot weight.
                Job.NextWeight = Job.GetPotWeight();
                Job.OptGroup = OptGroup.Push.Code;
                Job.OptType = OptData.TYPE_START;
                Context.OptProxy.Work(Job.TankIndex,plan.BranchOrder[plan.WashPipeIndex]);
                Job.StartAlarm();
            }
            else if (Context.IsDown(Job.TankIndex, Job.NextWeight))
            {
                Stop();
                if (Job.OptError > 0)
                {
                    Job.Suspend();
                    return;
                }
                nextBranch(plan);
            }
            else
            { 
                // Passes the weight still above the target, the current weight minus NextWeight,
                // to adjust the pump speed.
                changeSpeed(Job.GetWeightG() - Job.NextWeight);

                if (this.Job.IsAlarm(Context.Params.PushAlarm))
                {
                    Job.IsStateAlarm = true;
                    Job.Suspend();
                    string info = string.Format("罐[{0}]清洗管道推水报警", Context.TankList[Job.TankIndex].No);
                    LogData.Add("ALARM", LogData.ALARM_PUSH, info);
                    Context.NetProxy.UploadLog(info);
                }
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

        /// <summary>
        /// The stop is sent under the group of the current phase: Push when pushing, Water when
        /// adding water.
        /// </summary>
        public override void Stop()
        {
            FeedingPlan plan = Job.GetPlan();
            if (plan.IsWashPipe)
            {
                Job.Speed = 0;
                Job.OptGroup = OptGroup.Push.Code;
                Job.OptType = OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.TankIndex, plan.BranchOrder[plan.WashPipeIndex]);
            }
            else
            {
                Job.Speed = 0;
                Job.OptGroup = OptGroup.Water.Code;
                Job.OptType = OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.TankIndex, plan.BranchOrder[plan.WashPipeIndex]);
            }
            this.IsStart = false;
        }

        public override bool CanSupply()
        {
            return false;
        }
    }
}
