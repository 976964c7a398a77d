/*
 * Drains water out of the current branch field by field. It runs only while the group's current
 * branch equals the job's current branch, and claims the group by writing its TankIndex. A field
 * with zero OutWaterWeight is skipped. Otherwise the first call starts an Out or OutSwitch
 * operation toward a target weight, and later calls adjust the speed until the target is reached
 * or a skip. Completion stops the operation, or applies a switch stop when a later field also
 * drains, and advances to the next field. After the last field, the job moves to WaterAddState or
 * StopState.
 */
using System;
using System.Linq;
using LineData.Models;
using LineData;

namespace LineMeal.TankStates
{
    public class WaterOutState : State
    {
        private bool mIsSkip = false;
        /// <summary>
        /// Set by markSwitch when the next start should use the OutSwitch group; cleared once that
        /// start is sent, or by Stop.
        /// </summary>
        private bool mIsSwitch = false;
        public WaterOutState(MealContext context, TankJob job)
            : base(context, job)
        {
            this.Context.SendLog(string.Format("[{0}]:开始下水", this.Context.TankList[job.TankIndex].No));
        }
        public override TankStatus GetStatus()
        {
            return TankStatus.WaterOut;
        }

        /// <summary>
        /// True only when the branch the group is serving is the branch this job is on.
        /// </summary>
        private bool canWork()
        {
            GroupLine group = Job.GetGroup();
            int branch = group.BranchOrder[group.WorkIndex];
            return branch == Job.BranchOrder[Job.WorkIndex];
        }

        

        // 标记切换
        private void markSwitch(BranchAdvance advance)
        {
            BranchModel branch = Job.GetBranch();
            if ((branch.WaterData.SwitchRate > 0 || branch.WaterData.IsSwitchVfp))
            {
                for (int f = Job.FieldIndex+1; f < advance.FieldList.Count; f++)
                {
                    if (advance.FieldList[f].OutWaterWeight > 0)
                    {
                        mIsSwitch = true;
                        return;
                    }
                }
            }  
        }

        // 切换状态停止
        private void switchStop()
        {
            BranchModel branch = Job.GetBranch();
            if (branch.WaterData.IsSwitchVfp)
            {
                // Speed is 0 with IsSwitchVfp, otherwise SwitchRate. mIsSwitch stays true, so the
                // next field starts with the OutSwitch group.
                Job.Speed = 0;
            }
            else
            {
                Job.Speed = branch.WaterData.SwitchRate;
            }

            Job.OptGroup = OptGroup.OutSwitch.Code;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            this.IsStart = false;
        }


        // 下一步
        private void nextStep()
        {
            
            // Called only from nextField inside SaveLock, which saves afterwards.
            if(Job.WorkIndex+1 >= Job.BranchOrder.Count)
            {
                Job.CurrentState = new StopState(Context, Job);
            }
            else
            {
                Job.CurrentState = new WaterAddState(Context, Job);
                Job.WorkIndex++;
            }
            GroupLine group = Job.GetGroup();
            group.TankIndex = -1;
            if (group.WorkIndex+1 < group.BranchOrder.Count)
            {
                group.WorkIndex++;
            }
            
        }

        // 下一个料口
        private void nextField(BranchAdvance branch)
        {
            lock(Context.SaveLock)
            {
                if (Job.FieldIndex + 1 >= branch.FieldList.Count)
                {
                    nextStep();
                    // Reset after nextStep so a later run of this state starts again at field 0;
                    // Handler maps -1 to 0.
                    Job.FieldIndex = -1;
                }
                else
                {
                    Job.FieldIndex++;
                }
                Context.Save();
            }
        }


        /*---改变速度---*/
        private void changeSpeed(double weight)
        {
            int speed = Job.CalcWaterSpeed(weight);
            if (this.Job.Speed != speed)
            {
                int address = Context.TankList[Job.TankIndex].InverterId;
                Context.DeviceProxy.ChangeSpeed(address, speed);
                this.Job.Speed = speed;
            }
        }

        public override void Handler()
        {
            if (!canWork())
            {
                Delay();
                
                return;
            }

            // Claims the group for this tank; nextStep clears it back to -1.
            Job.GetGroup().TankIndex = Job.TankIndex;

            if (Job.FieldIndex == -1)
            {
                Job.FieldIndex = 0;
            }
            BranchAdvance branch = Job.GetAdvance();
            FieldAdvance field = branch.FieldList[Job.FieldIndex];
            

            if (field.OutWaterWeight == 0)
            {
                
                nextField(branch);
                return;
            }

            if (!this.IsStart)
            {
                this.IsStart = true;
                // Target is the branch OutWaterWeight minus the field's WaterPotLocation plus the
                // pot weight; e.g. 10000 − 4000 + 300 = 6300. The initial speed comes from the
                // field's own OutWaterWeight.
                Job.NextWeight = branch.OutWaterWeight - field.WaterPotLocation + Job.GetPotWeight();
                Job.Speed = Job.CalcWaterSpeed(field.OutWaterWeight);
                if (this.mIsSwitch)
                {
                    Job.OptGroup = OptGroup.OutSwitch.Code;
                }
                else
                {
                    Job.OptGroup = OptGroup.Out.Code;
                }
                
                Job.OptType = OptData.TYPE_START;
                Context.OptProxy.Work(Job.TankIndex, -1);
                this.mIsSwitch = false;
                Job.StartAlarm();

            }
            else if(Context.IsDown(this.Job.TankIndex,this.Job.NextWeight) || mIsSkip)
            {
                mIsSkip = false;
                // markSwitch runs before stopping, because its result picks between switchStop and
                // Stop.
                markSwitch(branch);

                if(this.mIsSwitch)
                {
                    switchStop();
                }
                else
                {
                    Stop();
                }
                // On an error the job is suspended with FieldIndex unchanged, so the same field
                // restarts once resumed.
                if (Job.OptError > 0)
                {
                    Job.Suspend();
                    return;
                }
                nextField(branch);
            }
            else
            {
                // 动态改变下水速度
                changeSpeed(Job.GetWeightG() - Job.NextWeight);

                // Field numbers in the alarm text are one-based.
                if (Job.IsAlarm(Context.Params.WaterOutAlarm))
                {
                    Job.IsWaterOutAlarm = true;
                    Job.Suspend();
                    string info = string.Format("罐[{0}]下水报警,分路[{1}],料口[{2}]", Context.TankList[Job.TankIndex].No, Job.BranchNo[Job.WorkIndex], Job.FieldIndex + 1);
                    LogData.Add("ALARM", LogData.ALARM_WATER_OUT, info);
                    Context.NetProxy.UploadLog(info);
                }
                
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
        public override void Stop()
        {
            Job.Speed = 0;
            Job.OptGroup = OptGroup.Out.Code;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            IsStart = false;
            this.mIsSwitch = false; // 切换标记取消
        }
        public override bool CanSupply()
        {
            return false;
        }
    }
}
