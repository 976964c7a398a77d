/*
 * Runs one tank's ferment-making batch as a step machine that moves forward a little on each Work
 * call. Start loads settings and splits TotalWeight into water, hot water and feed. The batch then
 * goes through a high-concentration wash or a plain water fill, an optional hot fill, an optional
 * charge, timed reflux mixing and a transfer to the ferment tank. A charged batch also gets a tank
 * rinse and a pipe drain before End. Each step has a start branch guarded by IsStart that commands
 * Context.OptProxy, and a running branch that polls weight, time or alarm. Stop must run while
 * Step still names the finishing step.
 */
using System;

namespace LineAuto.Strategy
{
    /// <summary>
    /// 做发酵策略
    /// </summary>
    public class MakeFermentStrategy : IStrategy
    {
        /// <summary>
        /// Params is created here so that loadParams, run from the Start step, has an object to
        /// fill before any step reads speeds or thresholds.
        /// </summary>
        public MakeFermentStrategy(AutoContext context, AutoJob job)
            : base(context, job)
        {
            Params = new LineMeal.MealParams();
        }
        /// <summary>
        /// 配料后回流不停止
        /// </summary>
        private bool mIsNoStop = false;
        /// <summary>
        /// Splits TotalWeight using the solid-liquid ratio Scale and the hot-water percentage
        /// HotScale. Example: TotalWeight 1200, Scale 2 and HotScale 25 give FeedWeight 400,
        /// WaterWeight 800 and HotWaterWeight 200. When IsCharge is false, FeedWeight is not
        /// recomputed, so WaterWeight is TotalWeight minus whatever FeedWeight already held (0 by
        /// default).
        /// </summary>
        private void calc()
        {
            if (IsCharge)
            {
                FeedWeight = TotalWeight / (1 + Scale);
            }
            WaterWeight = TotalWeight - FeedWeight;
            HotWaterWeight = WaterWeight * HotScale / 100;
        }
        /// <summary>
        /// Reads the settings from ConfigData each time a batch starts. A missing or malformed
        /// value makes int.Parse, double.Parse or bool.Parse throw, so Work fails in the Start
        /// step. CHARGE_FLY and STOP_STIR are multiplied by 1000, so 0.5 becomes 500, and ChargeFly
        /// is also truncated to an int.
        /// </summary>
        private void loadParams()
        {
            Params.BackSpeed = int.Parse(LineData.ConfigData.GetOne("BACK_SPEED"));
            Params.WaterSpeed = int.Parse(LineData.ConfigData.GetOne("WATER_SPEED"));
            Params.ChargeFly = (int)(Double.Parse(LineData.ConfigData.GetOne("CHARGE_FLY")) * 1000);
            Params.IsChargeBack = bool.Parse(LineData.ConfigData.GetOne("CHARGE_BACK"));
            Params.IsBackNoStop = bool.Parse(LineData.ConfigData.GetOne("BACK_NO_STOP"));
            Params.StopStirKg = Double.Parse(LineData.ConfigData.GetOne("STOP_STIR")) * 1000;
        }
        /// <summary>
        /// 停止搅拌
        /// </summary>
        /// <returns></returns>
        private bool stopPushStir()
        {
            // Stops stirring once the net weight left on the scale (the reading minus the pot
            // weight) falls below StopStirKg, and returns true when it does. Example: with
            // StopStirKg 500 and a pot of 100, a reading of 900 leaves 800 and stirring continues;
            // at 550 only 450 remain and StopStir is sent. A StopStirKg of 0 or less turns the
            // check off, and the method then always returns false.
            int id = Job.Tank.ScaleId;
            if (Params.StopStirKg > 0)
            {
                if (Params.StopStirKg > Context.DeviceProxy.GetWeight(id) - Job.GetPotWeight())
                {
                    Context.OptProxy.StopStir(Job.Tank.No);
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// 做事情
        /// </summary>
        public override void Work()
        {
            // The Start step only loads the settings, splits the weights and picks the first fill.
            // It sends nothing to the device, so the fill itself starts on the next Work call.
            if (Step == MakeFermentStep.Start)//开始
            {
                CanSkip = false;
                loadParams();
                calc();
                if (IsAscent)
                {
                    Step = MakeFermentStep.Ascent;
                }
                else
                {
                    Step = MakeFermentStep.Water;
                }
            }
            else if (Step == MakeFermentStep.Ascent)//浓清洗
            {
                // Ascent is one of the two skippable steps. A skip sets mIsSkip, and the running
                // branch below treats it like reaching the drop-out weight.
                CanSkip = true;
                if (!IsStart)
                {
                    IsStart = true;
                    if (IsCharge)
                    {
                        // With charging, the cold fill stops short of the full water by the
                        // hot-water share and by the tank's WashWeight times 1000, which is held
                        // back for the later WashTank rinse. Example: pot 100, WaterWeight 800,
                        // HotWaterWeight 200 and WashWeight 0.1 give a target of 600.
                        Job.NextWeight = Job.GetPotWeight() + WaterWeight - HotWaterWeight - Job.Tank.Ferment.WashWeight * 1000;
                    }
                    else
                    {
                        // Without charging the whole TotalWeight is liquid, so the cold target is
                        // the pot weight plus TotalWeight less the hot share.
                        Job.NextWeight = Job.GetPotWeight() - HotWaterWeight + TotalWeight;
                    }
                    // If the hot share covers all the cold water, the target is at or below the
                    // pot weight (for example with HotScale 100), and no cold pump is started.
                    // IsStart is reset so that the Hot step runs its own start branch on the next
                    // call.
                    if (Job.NextWeight <= Job.GetPotWeight() && HotWaterWeight > 0)
                    {
                        IsStart = false;
                        Step = MakeFermentStep.Hot;
                        return;
                    }
                    // Starts the high-concentration water group and arms the job's alarm timer,
                    // which the running branch polls on each call.
                    Job.Speed = this.Params.WaterSpeed;
                    Job.OptGroup = LineData.OptGroup.WaterAscent.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    // A high-concentration wash ends early once the scale drops to the tank's
                    // Ascent.LastWeight (tonnes, times 1000), or on a skip, and then a normal
                    // Water fill follows.
                    bool isDown = mIsSkip || Context.IsAscentDown(Job.Tank.No, Job.Tank.Ascent.LastWeight * 1000);
                    // Both end conditions stop the pump first, while Step is still Ascent, so Stop
                    // halts the WaterAscent group.
                    if (isDown || Context.IsUp(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        if (isDown)
                        {
                            // After an early drop-out the batch goes to the plain Water step,
                            // which starts its own fill with a freshly computed target.
                            Step = MakeFermentStep.Water;
                            return;
                        }
                        // Otherwise the next step follows the same order as after Water: hot water
                        // if there is any, then the charge, else straight to mixing.
                        if (HotWaterWeight > 0)
                        {
                            Step = MakeFermentStep.Hot;
                        }
                        else if (IsCharge)
                        {
                            Step = MakeFermentStep.Charge;
                        }
                        else
                        {
                            Step = MakeFermentStep.Mix;
                        }
                    }
                    else if (Job.IsAlarm())
                    {
                        // The alarm is only logged. The fill keeps running and the check repeats
                        // on the next call.
                        string msg = string.Format("罐[{0}]加清水报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == MakeFermentStep.Water)//清洗
            {
                // The plain water fill uses the same targets and shortcut as Ascent, but it cannot
                // be skipped and ends only when the target weight is reached.
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    if (IsCharge)
                    {
                        Job.NextWeight = Job.GetPotWeight() + WaterWeight - HotWaterWeight - Job.Tank.Ferment.WashWeight * 1000;
                    }
                    else
                    {
                        Job.NextWeight = Job.GetPotWeight() - HotWaterWeight + TotalWeight;
                    }
                    if (Job.NextWeight <= Job.GetPotWeight() && HotWaterWeight > 0)
                    {
                        IsStart = false;
                        Step = MakeFermentStep.Hot;
                        return;
                    }
                    Job.Speed = this.Params.WaterSpeed;
                    Job.OptGroup = LineData.OptGroup.Water.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsUp(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        if (HotWaterWeight > 0)
                        {
                            Step = MakeFermentStep.Hot;
                        }
                        else if (IsCharge)
                        {
                            Step = MakeFermentStep.Charge;
                        }
                        else
                        {
                            Step = MakeFermentStep.Mix;
                        }
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]加清水报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == MakeFermentStep.Hot)//热水
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    if (IsCharge)
                    {
                        // Hot water tops up to the full water amount less WashWeight. If
                        // GetPotWeight returns the same value as in the cold step, the example
                        // above targets 100 + 800 - 100 = 800, which adds the remaining 200.
                        Job.NextWeight = Job.GetPotWeight() + WaterWeight - Job.Tank.Ferment.WashWeight * 1000;
                    }
                    else
                    {
                        // Without charging, the hot fill brings the tank to the pot weight plus
                        // TotalWeight.
                        Job.NextWeight = Job.GetPotWeight() + TotalWeight;
                    }
                    Job.Speed = this.Params.WaterSpeed;
                    Job.OptGroup = LineData.OptGroup.WaterHot.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsUp(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        if (IsCharge)
                        {
                            Step = MakeFermentStep.Charge;
                        }
                        else
                        {
                            Step = MakeFermentStep.Mix;
                        }
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]加热水报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == MakeFermentStep.Charge)//配料
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    // Stirring starts before any material is added. With IsChargeBack, the reflux
                    // pump is started first at BackSpeed, and Job.OptGroup is then overwritten for
                    // the charge command.
                    Context.OptProxy.StartStir(Job.Tank.No);
                    if (Params.IsChargeBack)
                    {
                        Job.Speed = this.Params.BackSpeed;
                        Job.OptGroup = LineData.OptGroup.Reflux.Code;
                        Job.OptType = LineData.OptData.TYPE_START;
                        Context.OptProxy.Work(Job.Tank.No);
                    }
                    // The charge target is the full TotalWeight less the rinse water still to
                    // come, so the feed makes up what the water did not.
                    Job.NextWeight = Job.GetPotWeight() + TotalWeight - Job.Tank.Ferment.WashWeight * 1000;
                    Job.OptGroup = LineData.OptGroup.Charge.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    // Charging ends ChargeFly short of the target. Example: a target of 1100 with
                    // ChargeFly 50 ends the step once the check against 1050 passes.
                    if (Context.IsUp(Job.Tank.No, Job.NextWeight - Params.ChargeFly))
                    {
                        // mIsNoStop must be set before Stop, because Stop reads it to leave reflux
                        // running into the Mix step and then clears it.
                        if (Params.IsBackNoStop)
                        {
                            mIsNoStop = true;
                        }
                        this.Stop();
                        Step = MakeFermentStep.Mix;
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]加料报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == MakeFermentStep.Mix)//回水搅拌
            {
                // Mixing can be skipped. The reflux pump and stirring run until MixMinute minutes
                // have passed since the start branch, or until a skip arrives.
                CanSkip = true;
                if (!IsStart)
                {
                    IsStart = true;
                    Context.OptProxy.StartStir(Job.Tank.No);
                    Job.NextTime = DateTime.Now.AddMinutes(MixMinute);
                    Job.Speed = this.Params.BackSpeed;
                    Job.OptGroup = LineData.OptGroup.Reflux.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                }
                else
                {
                    if (Job.NextTime < DateTime.Now || mIsSkip)
                    {
                        this.Stop();
                        Step = MakeFermentStep.Transport;
                    }
                }
                // Job.Delay is called on every Mix pass, both on the start call and while waiting.
                Job.Delay();
            }
            else if (Step == MakeFermentStep.Transport)//酵罐进酵
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    // If the net weight is already below StopStirKg, stirring is stopped instead
                    // of started.
                    if (!stopPushStir())
                    {
                        Context.OptProxy.StartStir(Job.Tank.No);
                    }
                    // The target is the pot weight itself, so the transfer runs until the tank has
                    // drained back down to it.
                    Job.NextWeight = Job.GetPotWeight();
                    // A FermentIndex above -1 takes the transfer speed from that entry of
                    // FermentList; otherwise the tank's single Ferment setting is used.
                    if (Job.FermentIndex > -1)
                    {
                        Job.Speed = Job.Tank.FermentList[Job.FermentIndex].InSpeed;
                    }
                    else
                    {
                        Job.Speed = Job.Tank.Ferment.InSpeed;
                    }
                    Job.OptGroup = LineData.OptGroup.FermentIn.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsDown(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        // Only a charged batch rinses the tank and the pipe; otherwise the batch
                        // ends here.
                        if (IsCharge)
                        {
                            Step = MakeFermentStep.WashTank;
                        }
                        else
                        {
                            Step = MakeFermentStep.End;
                        }
                    }
                    else
                    {
                        // The stir check repeats on every pass while draining, so stirring stops
                        // as soon as the weight falls below StopStirKg.
                        stopPushStir();
                        if (Job.IsAlarm())
                        {
                            string msg = string.Format("罐[{0}]酵罐进酵报警", Job.Tank.No);
                            LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                        }
                    }
                }
            }
            else if (Step == MakeFermentStep.WashTank)//清洗配料缸
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    Context.OptProxy.StartStir(Job.Tank.No);
                    // The rinse adds back, with stirring on, the WashWeight times 1000 that was
                    // withheld from the earlier fill targets.
                    Job.NextWeight = Job.GetPotWeight() + Job.Tank.Ferment.WashWeight * 1000;
                    Job.Speed = this.Params.WaterSpeed;
                    Job.OptGroup = LineData.OptGroup.Water.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsUp(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        Step = MakeFermentStep.WashPipe;
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]加水报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == MakeFermentStep.WashPipe)//清洗配料管
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    // The rinse water is pumped out through the same ferment-in group and speed
                    // choice as Transport, until the tank is back at the pot weight.
                    Job.NextWeight = Job.GetPotWeight();
                    if (Job.FermentIndex > -1)
                    {
                        Job.Speed = Job.Tank.FermentList[Job.FermentIndex].InSpeed;
                    }
                    else
                    {
                        Job.Speed = Job.Tank.Ferment.InSpeed;
                    }
                    Job.OptGroup = LineData.OptGroup.FermentIn.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsDown(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        Step = MakeFermentStep.End;
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]酵罐进酵报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == MakeFermentStep.End)//结束
            {
                CanSkip = false;
                // Job.End is called on every Work call for as long as Step stays at End.
                Job.End();
            }
        }

        /// <summary>
        /// Skip sets this flag and Ascent and Mix read it. Every Stop clears it, so a skip never
        /// carries into the next step.
        /// </summary>
        private bool mIsSkip = false;
        /// <summary>
        /// 停止
        /// </summary>
        public override void Stop()
        {
            // Sends a stop for the operation group that the current step started, so callers must
            // invoke it before changing Step. Start and End have no group to stop and only reset
            // the flags below.
            if (Step == MakeFermentStep.Water)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.Water.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == MakeFermentStep.Ascent)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.WaterAscent.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == MakeFermentStep.Hot)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.WaterHot.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == MakeFermentStep.Charge)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.Charge.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
                // The reflux pump started for charging is stopped here unless mIsNoStop asks to
                // keep it running into Mix.
                if (Params.IsChargeBack)
                {
                    if (!mIsNoStop)
                    {
                        Job.Speed = 0;
                        Job.OptGroup = LineData.OptGroup.Reflux.Code;
                        Job.OptType = LineData.OptData.TYPE_STOP;
                        Context.OptProxy.Work(Job.Tank.No);
                    }
                }
                mIsNoStop = false;
            }
            else if (Step == MakeFermentStep.Mix)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.Reflux.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == MakeFermentStep.Transport)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.FermentIn.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == MakeFermentStep.WashTank)
            {
                // WashTank is the only step whose Stop also stops stirring.
                Context.OptProxy.StopStir(Job.Tank.No);
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.Water.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == MakeFermentStep.WashPipe)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.FermentIn.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            mIsSkip = false;
            // Clearing IsStart makes the next Work call run the start branch of whatever step is
            // set next.
            IsStart = false;
        }
        /// <summary>
        /// 跳过
        /// </summary>
        public override void Skip()
        {
            // A skip only takes effect while the current step has set CanSkip, which only Ascent
            // and Mix do; elsewhere it is ignored.
            if (CanSkip)
            {
                mIsSkip = true;
            }
        }
        /// <summary>
        /// 结束
        /// </summary>
        public override void End()
        {
            // Stirring is stopped first, then Stop halts the current step's pump group.
            Context.OptProxy.StopStir(Job.Tank.No);
            Stop();
        }
        /// <summary>
        /// 当前步骤
        /// </summary>
        public MakeFermentStep Step { get; set; }
        /// <summary>
        /// 做菌参数
        /// </summary>
        public LineMeal.MealParams Params { get; set; }
        /// <summary>
        /// 总配液重量
        /// </summary>
        public double TotalWeight { get; set; }
        /// <summary>
        /// 固液比
        /// </summary>
        public double Scale { get; set; }
        /// <summary>
        /// 热水比
        /// </summary>
        public double HotScale {get;set;}
        /// <summary>
        /// 搅拌分钟
        /// </summary>
        public int MixMinute { get; set; }
        /// <summary>
        /// 清水重量
        /// </summary>
        public double WaterWeight { get; set; }
        /// <summary>
        /// 热水重量
        /// </summary>
        public double HotWaterWeight { get; set; }
        /// <summary>
        /// 配料重量
        /// </summary>
        public double FeedWeight { get; set; }
        /// <summary>
        /// 是否配料
        /// </summary>
        public bool IsCharge { get; set; }
        /// <summary>
        /// 是否浓清
        /// </summary>
        public bool IsAscent { get; set; }
    }
}
