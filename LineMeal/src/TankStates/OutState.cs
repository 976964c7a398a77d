/*
 * Drives the tank's discharge through the current branch advance, walking FieldIndex over its
 * fields and OutIndex over each field's Outs. Each out is a feed or water dose controlled by
 * weight or by flow meter, an ascent dose, or a clean step. The first pass of an out sets its
 * target and starts the operation. Later passes post weight changes into the advance and field
 * totals, adjust speed and check alarms. When the end is reached, the operation is stopped on an
 * OptThread while weight keeps being marked; the amount is then checked against the field and
 * either the out is retried or the next one begins. After the last field, either the next field
 * list for this branch is loaded or the job moves to DrainState. mIsSwitch, mIsSkip and mTry carry
 * between passes.
 */
using System;
using LineData;
using System.Linq;
using LineData.Models;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 出料状态
    /// </summary>
    public class OutState : State
    {
        /// <summary>
        /// 是否分路衔接
        /// </summary>
        private bool mIsSwitch;

        /// <summary>
        /// 跳过
        /// </summary>
        private bool mIsSkip;

        /// <summary>
        /// 关门跳重试次数
        /// </summary>
        private const int TRY_NUM = 3;

        /// <summary>
        /// 已经关门跳次数
        /// </summary>
        private int mTry;

        /// <summary>
        /// True while a feed out ends on the flow meter reading (NextFlow) instead of pot weight;
        /// it is reset at every feed/water start.
        /// </summary>
        private bool mIsFlow;

        public OutState(MealContext context, TankJob job) : base(context, job)
        {
            // OutStart is written only when empty, so it stays the start of the whole discharge;
            // nextCondition measures OutDuration from it after every out.
            Context.SendLog(string.Format("[{0}]:开始下料", Context.TankList[job.TankIndex].No));
            if (string.IsNullOrEmpty(Job.GetPlan().OutStart))
            {
                Job.GetPlan().OutStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.Out;
        }

        /// <summary>
        /// 进入下一个状态
        /// </summary>
        /// <param name="advance"></param>
        private void nextCondition(BranchAdvance advance, FieldAdvance fd)
        {
            lock (Context.SaveLock)
            {
                Job.GetPlan().OutDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().OutStart)).TotalSeconds;

                // On the field's last out, control passes to nextField; otherwise the next out
                // runs, and Handler starts it because Stop or switchStop has cleared IsStart.
                if (Job.OutIndex + 1 >= fd.Outs.Count)
                {
                    nextField(advance);
                }
                else
                {
                    Job.OutIndex++;
                }
                Context.Save();
            }
        }

        /// <summary>
        /// 进入下一个料口
        /// </summary>
        /// <param name="branch"></param>
        private void nextField(BranchAdvance branch)
        {
            //更改下料重量
            if (!Context.Params.OutStat && branch.FieldList[Job.FieldIndex].TotalWeight > 0)
            {
                // Weight counts down as feed is dosed, so gap is what is left versus the total in
                // grams.
                var gap = branch.FieldList[Job.FieldIndex].Weight - branch.FieldList[Job.FieldIndex].TotalWeight;
                // The field weight is rewritten only when the gap is within ±MistakeStat kg,
                // converted to grams; larger gaps leave it untouched.
                if (gap <= Context.Params.MistakeStat * 1000 && gap >= -Context.Params.MistakeStat * 1000)
                {
                    //上位机纠错值
                    if (Context.Params.OutCorrect!=0)
                    {
                        // The gap in kg is clamped to ±OutCorrect, or rounded to 0.1 when inside
                        // that range.
                        double diff = (branch.FieldList[Job.FieldIndex].Weight - branch.FieldList[Job.FieldIndex].TotalWeight) / 1000.0;
                        if (diff > Context.Params.OutCorrect) diff = Context.Params.OutCorrect;
                        else if (diff < -Context.Params.OutCorrect) diff = -Context.Params.OutCorrect;
                        else diff = Math.Round(diff, 1);

                        // Example: TotalWeight 12345, Weight 12645, OutCorrect 0.2: diff 0.3 is
                        // clamped to 0.2, giving 12300 + 200 = 12500.
                        branch.FieldList[Job.FieldIndex].Weight = Math.Round(branch.FieldList[Job.FieldIndex].TotalWeight / 100) * 100 + diff * 1000;
                    }
                    else
                    {
                        branch.FieldList[Job.FieldIndex].Weight = Math.Round(branch.FieldList[Job.FieldIndex].TotalWeight / 100) * 100;
                    }
                }
            }
            if (Job.FieldIndex + 1 >= branch.FieldList.Count)
            {
                //下料结束
                Context.SendLog(string.Format("[{0}]:下料结束", Context.TankList[Job.TankIndex].No));
                bool isEnd = true;
                // ManyNum above 1 means each branch has several field lists, kept at BranchOrder ×
                // maxNum + ManyIndex. Example: maxNum 2, order 3, ManyIndex 1 gives list 7.
                var maxNum = Context.ManyNum();
                if (maxNum>1)
                {
                    if (Job.ManyIndex + 1 < maxNum)
                    {
                        Job.ManyIndex++;
                        isEnd = false;
                        Context.BranchAdvanceList[Job.BranchOrder[Job.WorkIndex]].FieldList = Context.BranchFieldList[Job.BranchOrder[Job.WorkIndex] * maxNum + Job.ManyIndex];
                    }
                }
                if (isEnd)
                {
                    // The indexes return to -1 in both cases; Handler turns -1 into 0 on the next
                    // pass, so the next list or state starts from its first field.
                    Job.CurrentState = new DrainState(Context, Job);
                    Job.FieldIndex = -1;
                    Job.OutIndex = -1;
                }
                else
                {
                    Job.FieldIndex = -1;
                    Job.OutIndex = -1;
                }
            }
            else
            {
                // OutIndex returns to -1 so the next field starts from its first out.
                Job.OutIndex = -1;
                Job.FieldIndex++;
            }
        }

        /// <summary>
        /// 改变水料的重量
        /// </summary>
        /// <param name="process"></param>
        /// <param name="advance"></param>
        private void changeWeight(OutAction process, BranchAdvance advance, FieldAdvance fd)
        {
            // Called repeatedly, and each result is added into the totals, so the totals move by
            // every increment that MarkWeight reports. MarkWeight is called even in flow mode.
            var change = Context.MarkWeight(Job.TankIndex);
            if (process.Style == OutStyle.Feed)
            {
                //料重量
                if (mIsFlow)
                {
                    double c;
                    // In flow mode the flow increment, scaled by FeedWaterScale, is added instead
                    // of the weight change being subtracted.
                    c = Job.MarkFlow() * Context.FeedWaterScale;
                    advance.OutWeight += c;//总下料重量
                    fd.Weight += c;//料口重量
                    fd.StatWeight += c;//料口统计重量
                }
                else
                {
                    advance.OutWeight -= change;//总下料重量
                    fd.Weight -= change;//料口重量
                    fd.StatWeight -= change;//料口统计重量
                }
            }
            else
            {
                //水重量
                var weight = change * Context.FeedWaterScale;
                advance.OutWeight -= weight;
                fd.Weight -= weight;
                fd.StatWeight -= weight;
            }
        }

        /// <summary>
        /// 改变上升重量
        /// </summary>
        /// <param name="advance"></param>
        /// <param name="fd"></param>
        private void changeAscentWeight(BranchAdvance advance, FieldAdvance fd)
        {
            // Same bookkeeping for ascent outs, fed by MarkAscentWeight and always scaled by
            // FeedWaterScale.
            var weight = Context.MarkAscentWeight(Job.TankIndex) * Context.FeedWaterScale;
            advance.OutWeight -= weight;
            fd.Weight -= weight;
            fd.StatWeight -= weight;
        }

        /// <summary>
        /// 检查误差
        /// </summary>
        /// <returns></returns>
        private bool isGap(FieldAdvance fd)
        {
            double total = 0;
            // Sums the planned PushWeight of every out up to the current one.
            for (int i = 0; i <= Job.OutIndex; i++)
            {
                total += fd.Outs[i].PushWeight;
            }
            // Example: planned 5000 + 3000 = 8000, field weight 7000, FeedGap 0.5: 1000 > 500, so
            // IsStart is cleared and the out reruns. After TRY_NUM retries, or after a skip, the
            // job moves on and mTry resets.
            if (!mIsSkip && (total - fd.Weight) > Context.BranchList[Job.BranchOrder[Job.WorkIndex]].SpeedData.FeedGap * 1000 && mTry < TRY_NUM)
            {
                IsStart = false;
                mTry++;
                return true;
            }
            mTry = 0;
            return false;
        }
        /// <summary>
        /// 标记结束状态
        /// </summary>
        private void markSwitch(OutAction process,BranchAdvance advance, FieldAdvance fd)
        {
            var branch = Job.GetBranch();
            // Linking applies only when the branch has a SwitchRate or uses VFP switching, and
            // only on a field's last out.
            if (branch.SpeedData.SwitchRate > 0 || branch.SpeedData.IsSwitchVfp)
            {
                if (fd.Outs.Count == Job.OutIndex + 1)
                {
                    // Finds the next field that has weight; linking is set only if that field's
                    // first out has the same style as this one.
                    for (int i = Job.FieldIndex + 1; i < advance.FieldList.Count; i++)
                    {
                        var f = advance.FieldList[i];
                        if (f.TotalWeight > 0)
                        {
                            if (f.Outs.First().Style != process.Style)
                            {
                                return;
                            }
                            else
                            {
                                mIsSwitch = true;
                                return;
                            }
                        }
                    }
                }
            }
         
            
        }
        /// <summary>
        /// 衔接停止
        /// </summary>
        private void switchStop()
        {
            var branch = Job.GetBranch();
            if (branch.SpeedData.IsSwitchVfp)
            {
                // With VFP switching the speed drops to 0; otherwise it drops to SwitchRate.
                // mIsSwitch is left set, so the next start uses the OutSwitch group.
                Job.Speed = 0;
            }
            else
            {
                Job.Speed = branch.SpeedData.SwitchRate;
            }
            Job.OptGroup = OptGroup.OutSwitch.Code;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            IsStart = false;
        }
        private bool reachFlow(double next)
        {
            double flow;
            double time;
            Context.DeviceProxy.GetFlow(Job.GetTank().FlowId, out flow, out time);
            // The meter value is scaled by 1000 before comparison with NextFlow.
            flow *= 1000;
            return flow >= next;
        }
        public override void Handler()
        {
            // -1 marks a fresh field or out (see nextField); the first pass turns it into 0.
            if (Job.FieldIndex == -1)
            {
                Job.FieldIndex = 0;
            }
            if (Job.OutIndex==-1)
            {
                Job.OutIndex = 0;
            }
            //当前下料
            var advance = Job.GetAdvance();
            var fd = advance.FieldList[Job.FieldIndex];
            // Fields with no total weight are skipped at once without starting anything.
            if (fd.TotalWeight == 0)
            {
                nextField(advance);
                return;
            }
            //当前操作
            var p = fd.Outs[Job.OutIndex];
            var plan = Job.GetPlan();
            if (p.Style == OutStyle.Feed || p.Style == OutStyle.Water)
            {
                if (!IsStart)
                {
                    //出料停止搅拌操作
                    if (Context.Params.IsPushStir && p.Style == OutStyle.Feed)
                    {
                        // If the push stir does not stop and a stir alarm is raised, the pass
                        // returns before IsStart is set, so the start is retried.
                        if (!Job.StopPushStir() && Job.IsStirAlarm(true))
                        {
                            return;
                        }
                    }
                    else
                    {
                        Context.OptProxy.StopStir(Job.TankIndex);
                    }
                    IsStart = true;
                    mIsFlow = false;
                    if (p.Style == OutStyle.Feed)
                    {
                        // Example: total 6000, added 0, PotLocation 2000, pot 1000: target 5000,
                        // and the out ends at 5000 plus fly weight.
                        Job.NextWeight = plan.TotalWeight + plan.AddedTotalWeight - p.PotLocation + Job.GetPotWeight();
                        if (Job.IsFlowCtrl())
                        {
                            // The flow target is the FlowLocation recorded at the end of the push
                            // plus this out's PotLocation converted by FeedWaterScale.
                            Job.NextFlow = advance.FlowLocation + p.PotLocation / Context.FeedWaterScale;
                            mIsFlow = true;
                        }
                    }
                    else
                    {
                        Job.NextWeight = plan.CleanWeight + plan.CleanGap - p.PotLocation + Job.GetPotWeight();
                    }
                    Job.FlyWeight = p.FlyWeight;

                    var gapSpeed = Job.GetBranch().FieldList[Job.FieldIndex].GapSpeed;
                    Job.Speed = Job.CalcSpeed(p.PushWeight, gapSpeed, false);
                    // Group priority is linked-out first, then cycle output for fields without
                    // DirectOut, then plain output.
                    if (mIsSwitch)
                    {
                        Job.OptGroup = OptGroup.OutSwitch.Code;
                    }
                    else if (Context.IsCycle() && !Job.GetBranch().FieldList[Job.FieldIndex].DirectOut)
                    {
                        Job.OptGroup = OptGroup.CycleOut.Code;
                    }
                    else
                    {
                        Job.OptGroup = OptGroup.Out.Code;
                    }

                    // Target keeps its first value, so a restart caused by isGap does not
                    // overwrite it.
                    if (p.Target == 0)
                    {
                        p.Target = Job.NextWeight;
                    }

                    Job.OptType = OptData.TYPE_START;
                    Context.OptProxy.Work(Job.TankIndex, -1);
                    //循环模式
                    if (Context.IsCycle() && Job.GetBranch().CycleAllField==1)
                    {
                        // In cycle-all-field mode every other field with weight is also opened
                        // through Port.
                        for (int i = 0; i < advance.FieldList.Count; i++)
                        {
                            if (advance.FieldList[i].TotalWeight > 0 && Job.FieldIndex != i)
                            {
                                Context.OptProxy.Port(Job.TankIndex, i);
                            }
                        }
                    }

                    // The link flag affects only this one start.
                    mIsSwitch = false;
                    Job.SpeedTime();//速度段记录
                    Job.GatherOpt(string.Format("开始分路{0}料口{1}下料", Job.GetBranch().No, Job.FieldIndex + 1));
                    Job.GatherNext(Job.NextWeight);

                    //stat alarm
                    Job.StartAlarm();
                }
                else
                {
                    bool isEnd = false;
                    if (mIsFlow)
                    {
                        isEnd = reachFlow(Job.NextFlow);
                    }
                    else
                    {
                        isEnd = Context.IsDown(Job.TankIndex, Job.NextWeight + Job.FlyWeight);
                    }
                    if (isEnd || mIsSkip)
                    {
                        // In cycle-all-field mode only the last weighted field stops the
                        // operation; earlier fields advance while it keeps running.
                        bool isLast = true;
                        //下料结束，循环下料，等所有料下完，停止下料
                        if (Context.IsCycle() && Job.GetBranch().CycleAllField==1)
                        {
                            for (int i = Job.FieldIndex+1; i < advance.FieldList.Count; i++)
                            {
                                if (advance.FieldList[i].TotalWeight > 0)
                                {
                                    isLast = false;
                                    break;
                                }
                            }
                        }

                        //end
                        if (isLast)
                        {
                            // markSwitch runs before the stop so that the stop thread chooses
                            // switchStop or Stop.
                            markSwitch(p, advance, fd);
                            OptThread stop = new OptThread();
                            stop.Run(() => {
                                if (mIsSwitch)
                                {
                                    switchStop();
                                }
                                else
                                {
                                    Stop();
                                }
                            });
                            // Weight keeps being marked while the stop runs, so material that
                            // falls during the stop is counted; a stop error is rethrown here.
                            while (!stop.IsCompleted)
                            {
                                changeWeight(p, advance,fd);
                            }
                            if (stop.IsError)
                            {
                                throw stop.Error;
                            }
                        }
                        // A final mark catches any change after the stop thread finished.
                        changeWeight(p, advance, fd);
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                            return;
                        }
                        p.Reach = Job.GetWeightG();

                        // A retry leaves the indexes as they are, so the next pass restarts the
                        // same out.
                        if (isGap(fd) == true)
                        {
                            //路下料
                            return;
                        }
                        mIsSkip = false;
                        nextCondition(advance, fd);
                    }
                    else
                    {
                        changeWeight(p, advance, fd);
                        var gapSpeed = Job.GetBranch().FieldList[Job.FieldIndex].GapSpeed;
                        // Speed is adjusted from the remaining weight above the target.
                        Job.ChangeSpeed(Job.GetWeightG() - Job.NextWeight, gapSpeed);

                        //head stir
                        if (Context.Params.IsPushStir && p.Style == OutStyle.Feed)
                        {
                            Job.StopPushStir();
                        }

                        // A timed-out out sets IsOutAlarm, suspends the job and logs the branch
                        // and 1-based field number.
                        if (Job.IsAlarm(Context.Params.OutAlarm))
                        {
                            Job.IsOutAlarm = true;
                            //alarm suspned
                            Job.Suspend();
                            var content = string.Format("罐[{0}]下料报警,分路[{1}],料口[{2}]",Context.TankList[Job.TankIndex].No,Job.BranchNo[Job.WorkIndex],Job.FieldIndex+1);
                            LogData.Add("ALARM", LogData.ALARM_OUT, content);
                            Context.NetProxy.UploadLog(content);
                        }
                    }
                }
            }
            else if (p.Style == OutStyle.Ascent)
            {
                if (!IsStart)
                {
                    IsStart = true;
                    //==============================
                    //上升搅拌
                    Context.OptProxy.StartStir(Job.TankIndex, true);
                    // Ascent targets count from the AscentLocation that PushState recorded, less
                    // this out's PotLocation.
                    Job.NextWeight = advance.AscentLocation - p.PotLocation;
                    Job.FlyWeight =p.FlyWeight;

                    var gapSpeed = Job.GetBranch().FieldList[Job.FieldIndex].GapSpeed;
                    Job.Speed = Job.CalcSpeed(p.PushWeight, gapSpeed, true);
                    // When neither the linked, ascent nor fast mode applies, OptGroup is left as
                    // it was.
                    if (mIsSwitch)
                    {
                        Job.OptGroup = OptGroup.OutSwitch.Code;
                    }
                    else if (Context.IsAscent())
                    {
                        Job.OptGroup = OptGroup.AscentOut.Code;
                    }
                    else if (Context.IsFast())
                    {
                        Job.OptGroup = OptGroup.FastOut.Code;
                    }

                    if (p.Target == 0)
                    {
                        p.Target = Job.NextWeight;
                    }
                    Job.OptType = OptData.TYPE_START;
                    Context.OptProxy.Work(Job.TankIndex, -1);

                    mIsSwitch = false;
                    Job.SpeedTime();//速度段记录
                    Job.GatherOpt(string.Format("开始分路{0}料口{1}下料", Job.GetBranch().No, Job.FieldIndex + 1));
                    Job.GatherNext(Job.NextWeight);

                    //stat alarm
                    Job.StartAscentAlarm();
                }
                else
                {
                    // Ascent outs always stop at the end, with no cycle-all-field check.
                    if (Context.IsAscentDown(Job.TankIndex, Job.NextWeight + Job.FlyWeight) || mIsSkip)
                    {
                        //end
                        markSwitch(p, advance, fd);
                        OptThread stop = new OptThread();
                        stop.Run(() => {
                            if (mIsSwitch)
                            {
                                //流程衔接
                                switchStop();
                            }
                            else
                            {
                                Stop();
                            }
                        });
                        while (!stop.IsCompleted)
                        {
                            changeAscentWeight(advance,fd);
                        }
                        if (stop.IsError)
                        {
                            throw stop.Error;
                        }
                        changeAscentWeight(advance, fd);
                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                            return;
                        }
                        p.Reach = Job.GetAscentWeightG();

                        if (isGap(fd) == true)
                        {
                            //路下料
                            return;
                        }
                        mIsSkip = false;
                        nextCondition(advance, fd);
                    }
                    else
                    {
                        changeAscentWeight(advance, fd);
                        var gapSpeed = Job.GetBranch().FieldList[Job.FieldIndex].GapSpeed;
                        Job.ChangeAscentSpeed(Job.GetAscentWeightG() - Job.NextWeight, gapSpeed);
                        if (Job.IsAscentAlarm(Context.Params.OutAlarm))
                        {
                            Job.IsOutAlarm = true;
                            //alarm suspned
                            Job.Suspend();
                            var content = string.Format("罐[{0}]下料报警,分路[{1}],料口[{2}]", Context.TankList[Job.TankIndex].No, Job.BranchNo[Job.WorkIndex], Job.FieldIndex + 1);
                            LogData.Add("ALARM", LogData.ALARM_OUT, content);
                            Context.NetProxy.UploadLog(content);
                        }
                    }
                }
            }
            else if (p.Style == OutStyle.Clean)
            {
                mIsSkip = false;
                // When the plan's IsClean is set, the clean step is passed over; otherwise the job
                // enters CleanState under SaveLock.
                if (plan.IsClean)
                {
                    nextCondition(advance, fd);
                }
                else
                {
                    lock (Context.SaveLock)
                    {
                        Job.CurrentState = new CleanState(Context, Job);
                        Context.Save();
                    }
                }
            }
        }
        public override void Stop()
        {
            // Same index normalisation as Handler, so Stop can run before the first pass.
            if (Job.FieldIndex == -1)
            {
                Job.FieldIndex = 0;
            }
            if (Job.OutIndex==-1)
            {
                Job.OutIndex = 0;
            }
            if (Job.GetAdvance().FieldList[Job.FieldIndex].TotalWeight == 0)
            {
                return;
            }
            Job.GatherOpt(string.Format("停止分路{0}料口{1}下料", Job.GetBranch().No, Job.FieldIndex + 1));
            var p = Job.GetAdvance().FieldList[Job.FieldIndex].Outs[Job.OutIndex];
            Job.Speed = 0;
            // The stop group follows the same rules as the start, without the OutSwitch case;
            // zero-weight fields issue no stop.
            if (p.Style == OutStyle.Ascent)
            {
                if (Context.IsAscent())
                {
                    Job.OptGroup = OptGroup.AscentOut.Code;
                }
                else if (Context.IsFast())
                {
                    Job.OptGroup = OptGroup.FastOut.Code;
                }
            }
            else
            {
                if (Context.IsCycle() && !Job.GetBranch().FieldList[Job.FieldIndex].DirectOut)
                {
                    Job.OptGroup = OptGroup.CycleOut.Code;
                }
                else
                {
                    Job.OptGroup = OptGroup.Out.Code;
                }
            }
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            //结束所有料口
            if (Context.IsCycle() && Job.GetBranch().CycleAllField == 1)
            {
                var advance = Job.GetAdvance();
                for (int i = 0; i < advance.FieldList.Count; i++)
                {
                    if (advance.FieldList[i].TotalWeight > 0 && Job.FieldIndex != i)
                    {
                        Context.OptProxy.Port(Job.TankIndex, i);
                    }
                }
            }
            IsStart = false;
            mIsSwitch = false;
        }
        /// <summary>
        /// The flag is read on the next pass, which treats the out as ended; it is cleared once the
        /// job advances.
        /// </summary>
        public override void Skip()
        {
            mIsSkip = true;
        }

        public override bool CanSkip()
        {
            return true;
        }
        public override bool CanSupply()
        {
            return false;
        }
    }
}
