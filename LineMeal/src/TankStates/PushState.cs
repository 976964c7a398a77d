/*
 * Runs a branch's push actions in PushIndex order, each feed or water push driving the pot down to
 * a target weight while its moved amount is taken from the advance's PushWeight. The first pass of
 * an action starts the Push operation; later passes track weight, adjust speed and check alarms.
 * At the target or on a skip, the operation is stopped on an OptThread while weight keeps being
 * marked. After the last action the ascent and flow positions are recorded, and the job moves to
 * OutState or SupplyState. A clean action either advances or hands over to CleanState.
 */
using System;
using LineData;
using LineData.Models;

namespace LineMeal.TankStates
{
    /// <summary>
    /// 推料状态
    /// </summary>
    public class PushState : State
    {
        /// <summary>
        /// 是否跳过
        /// </summary>
        private bool mIsSkip;
        /// <summary>
        /// True from a push start until Stop; CanSkip needs it together with the weight margin.
        /// </summary>
        private bool mCanSkip;
        /// <summary>
        /// PushStart is written only when empty, so a resumed plan keeps its first start time.
        /// </summary>
        public PushState(MealContext context, TankJob job) : base(context, job)
        {
            Context.SendLog(string.Format("[{0}]:开始推料", Context.TankList[job.TankIndex].No));
            if (string.IsNullOrEmpty(Job.GetPlan().PushStart))
            {
                Job.GetPlan().PushStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            }
        }

        public override TankStatus GetStatus()
        {
            return TankStatus.Push;
        }
        /// <summary>
        /// 改变水料重量
        /// </summary>
        /// <param name="process"></param>
        /// <param name="advance"></param>
        private void changeWeight(PushAction process, BranchAdvance advance)
        {
            var change = Context.MarkWeight(Job.TankIndex);
            if (process.Style == PushStyle.Feed)
            {
                // Feed is taken from PushWeight unscaled; water is scaled by FeedWaterScale.
                advance.PushWeight -= change;
            }
            else
            {
                advance.PushWeight -= change * Context.FeedWaterScale;
            }
        }
        /// <summary>
        /// 下一个状态
        /// </summary>
        private void nextPush(BranchAdvance advance)
        {
            Context.SendLog(string.Format("[{0}]:结束推料", Context.TankList[Job.TankIndex].No));
            // The ascent weight at the end of the push becomes the base that OutState's ascent
            // outs count from.
            advance.AscentLocation = Job.GetAscentWeightG();
            Context.MarkAscentWeight(Job.TankIndex);
            lock (Context.SaveLock)
            {
                if (Job.PushIndex + 1 >= advance.Push.Count)
                {
                    Job.FieldIndex = -1;
                    Job.OutIndex = -1;
                    Job.PushIndex = -1;
                    if (Job.IsFlowCtrl())
                    {
                        Job.MarkFlow();//标记重量
                        // Example: PreFlow 10000, weight 5300, target 5000, scale 1.5: 10000 − 200
                        // = 9800; OutState adds each feed out's PotLocation converted by the scale
                        // to this value.
                        advance.FlowLocation = Job.PreFlow - ((Job.GetWeightG() - Job.NextWeight) / Context.FeedWaterScale);
                    }
                    // Normal mode, or the last advance, goes straight to discharge from the first
                    // field list; otherwise SupplyState follows.
                    if (Context.IsNormal() || Job.GetAdvance().IsLast)
                    {
                        Job.CurrentState = new OutState(Context, Job);
                        Job.ManyIndex = 0;
                    }
                    else
                    {
                        Job.CurrentState = new SupplyState(Context, Job);
                    }
                }
                else
                {
                    Job.PushIndex++;
                }
                Context.Save();
            }
        }
        public override void Handler()
        {
            if (Job.PushIndex == -1)
            {
                Job.PushIndex = 0;
            }
            // The group records this tank on every pass.
            Job.GetGroup().TankIndex = Job.TankIndex;
            var advance = Job.GetAdvance();
            var p = advance.Push[Job.PushIndex];
            var plan = Job.GetPlan();
            if (p.Style == PushStyle.Water || p.Style == PushStyle.Feed)
            {
                if (!IsStart)
                {

                    //===================================================
                    //出料搅拌关闭
                    if (Context.Params.IsPushStir && p.Style == PushStyle.Feed)
                    {
                        // A failed push-stir stop with a stir alarm returns before IsStart is set,
                        // so the start is retried.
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
                    if (p.Style == PushStyle.Feed)
                    {
                        // Targets use the same formulas as OutState: plan totals less the action's
                        // PotLocation plus the current pot weight.
                        Job.NextWeight = plan.TotalWeight + plan.AddedTotalWeight - p.PotLocation + Job.GetPotWeight();
                    }
                    else
                    {
                        Job.NextWeight = plan.CleanWeight + plan.CleanGap - p.PotLocation + Job.GetPotWeight();
                    }
                    Job.FlyWeight = p.FlyWeight;
                    // Speed is computed with a gap speed of 0, unlike discharge.
                    Job.Speed = Job.CalcSpeed(p.PushWeight, 0, false);
                    Job.OptGroup = OptGroup.Push.Code;
                    Job.OptType = OptData.TYPE_START;
                    Context.OptProxy.Work(Job.TankIndex, -1);
                    if (p.Target == 0)
                    {
                        p.Target = Job.NextWeight;
                    }
                    Job.SpeedTime();//速度段记录
                    Job.GatherOpt(string.Format("开始分路{0}推料", Job.GetBranch().No));
                    Job.GatherNext(Job.NextWeight);

                    //stat alarm
                    Job.StartAlarm();

                    mCanSkip = true;
                }
                else
                {
                    // The push ends when the pot falls to the target plus fly weight, or when Skip
                    // was requested.
                    if (Context.IsDown(Job.TankIndex, Job.NextWeight + Job.FlyWeight) || mIsSkip)
                    {
                        //end
                        mIsSkip = false;
                        OptThread stop = new OptThread();
                        stop.Run(() => Stop());
                        // Weight keeps being marked while the stop runs, and a stop error is
                        // rethrown.
                        while (!stop.IsCompleted)
                        {
                            changeWeight(p, advance);
                        }
                        if (stop.IsError)
                        {
                            throw stop.Error;
                        }

                        changeWeight(p, advance);

                        if (Job.OptError > 0)
                        {
                            Job.Suspend();
                            return;
                        }
                        p.Reach = Job.GetWeightG();

                        // nextPush saves the progress under SaveLock, and its Context.Save follows
                        // the reach weight being recorded.
                        nextPush(advance);
                    }
                    else
                    {
                        changeWeight(p, advance);
                        Job.ChangeSpeed(Job.GetWeightG() - Job.NextWeight, 0);

                        //haed stir
                        if (Context.Params.IsPushStir && p.Style == PushStyle.Feed)
                        {
                            Job.StopPushStir();
                        }

                        // A timed-out push sets IsPushAlarm, suspends the job, then logs and
                        // uploads the message.
                        if (Job.IsAlarm(Context.Params.PushAlarm))
                        {
                            //alarm suspend
                            Job.IsPushAlarm = true;
                            Job.Suspend();
                            var content = string.Format("罐[{0}]推料报警,分路[{1}]", Context.TankList[Job.TankIndex].No, Job.BranchNo[Job.WorkIndex]);
                            LogData.Add("ALARM", 4, content);
                            Context.NetProxy.UploadLog(content);
                        }
                    }
                }
            }
            else if (p.Style == PushStyle.Clean)
            {
                mIsSkip = false;
                if (plan.IsClean)
                {
                    nextPush(advance);
                }
                else
                {
                    lock (Context.SaveLock)
                    {
                        // PushDuration is written only on this path into CleanState.
                        Job.GetPlan().PushDuration = (int)(DateTime.Now - Convert.ToDateTime(Job.GetPlan().PushStart)).TotalSeconds;
                        Job.CurrentState = new CleanState(Context, Job);
                        Context.Save();
                    }
                }
            }
        }
        public override void Stop()
        {
            Job.GatherOpt(string.Format("停止分路{0}推料", Job.GetBranch().No));
            Job.Speed = 0;
            Job.OptGroup = OptGroup.Push.Code;
            Job.OptType = OptData.TYPE_STOP;
            Context.OptProxy.Work(Job.TankIndex, -1);
            IsStart = false;
            // No push runs until the next start, so no skip is offered until then.
            mCanSkip = false;
        }
        /// <summary>
        /// 跳过推料
        /// </summary>
        public override void Skip()
        {
            mIsSkip = true;
        }
        public override bool CanSkip()
        {
            // Example: weight 5400, target 5000, PushSkipWeight 500: 400 < 500, so the skip is
            // offered while the push runs.
            return mCanSkip && Job.GetWeightG() - Job.NextWeight < Context.Params.PushSkipWeight;
        }
        public override bool CanSupply()
        {
            return false;
        }
    }
}
