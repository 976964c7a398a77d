/*
 * Runs a repeating test cycle for one tank as a step machine driven by repeated Work calls. The
 * cycle is a water fill of WaterWeight, timed reflux mixing with stirring, a transfer back down to
 * the pot weight, then a pause of SleepSeconds before the next fill. Each step starts its device
 * operation once, guarded by IsStart, and later calls poll the scale, clock or alarm until the
 * step finishes. Stop halts the current step's group and resets IsStart and the skip flag, so it
 * is called before Step changes.
 */
using System;

namespace LineAuto.Strategy
{
    /// <summary>
    /// 测试流程
    /// </summary>
    public class TestStrategy : IStrategy
    {
        /// <summary>
        /// Params is created here so that loadParams, run in the Start step, has an object to fill.
        /// </summary>
        public TestStrategy(AutoContext context, AutoJob job)
            : base(context, job)
        {
            Params = new LineMeal.MealParams();
        }

        public override void End()
        {
            // Ending goes through Stop. For Mix and Transport, that also stops stirring.
            Stop();
        }
        /// <summary>
        /// 参数
        /// </summary>
        public LineMeal.MealParams Params { get; set; }
        /// <summary>
        /// 跳过
        /// </summary>
        private bool mIsSkip = false;
        /// <summary>
        /// 跳过
        /// </summary>
        public override void Skip()
        {
            // Only Mix and Sleep set CanSkip, so a skip is ignored during the fill and the
            // transfer.
            if (CanSkip)
            {
                mIsSkip = true;
            }
        }
        /// <summary>
        /// 状态
        /// </summary>
        public TestStep Step { get; set; }
        /// <summary>
        /// 停止
        /// </summary>
        public override void Stop()
        {
            // Steps with no branch here (Start, Sleep and End) only have their flags reset.
            if (Step == TestStep.Water)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.WaterAscent.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
            }
            else if (Step == TestStep.Mix)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.Reflux.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
                Context.OptProxy.StopStir(Job.Tank.No);
            }
            else if (Step == TestStep.Transport)
            {
                Job.Speed = 0;
                Job.OptGroup = LineData.OptGroup.FermentIn.Code;
                Job.OptType = LineData.OptData.TYPE_STOP;
                Context.OptProxy.Work(Job.Tank.No);
                Context.OptProxy.StopStir(Job.Tank.No);
                Context.OptProxy.StopStir(Job.Tank.No);
            }
            IsStart = false;
            mIsSkip = false;
        }

        /// <summary>
        /// Only the two pump speeds are read. A missing or malformed setting makes int.Parse throw
        /// in the Start step.
        /// </summary>
        private void loadParams()
        {
            Params.WaterSpeed = int.Parse(LineData.ConfigData.GetOne("WATER_SPEED"));
            Params.BackSpeed = int.Parse(LineData.ConfigData.GetOne("BACK_SPEED"));
        }
        /// <summary>
        /// 清水重量
        /// </summary>
        public double WaterWeight { get; set; }
        /// <summary>
        /// 搅拌分钟
        /// </summary>
        public int MixMinute { get; set; }
        /// <summary>
        /// 休眠秒
        /// </summary>
        public int SleepSeconds { get; set; }
        public override void Work()
        {
            if (Step == TestStep.Start)
            {
                CanSkip = false;
                loadParams();
                Step = TestStep.Water;
            }
            else if (Step == TestStep.Water)//清洗
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    // WaterWeight is added as it is, with no ratio or rinse share taken off.
                    Job.NextWeight = Job.GetPotWeight() + WaterWeight;
                    Job.Speed = this.Params.WaterSpeed;
                    Job.OptGroup = LineData.OptGroup.WaterAscent.Code;
                    Job.OptType = LineData.OptData.TYPE_START;
                    Context.OptProxy.Work(Job.Tank.No);
                    Job.StartAlarm();
                }
                else
                {
                    if (Context.IsUp(Job.Tank.No, Job.NextWeight))
                    {
                        this.Stop();
                        Step = TestStep.Mix;
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]加回水报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == TestStep.Mix)//回水搅拌
            {
                CanSkip = true;
                if (!IsStart)
                {
                    IsStart = true;
                    Context.OptProxy.StartStir(Job.Tank.No);
                    // The mix ends MixMinute minutes after this start, or earlier on a skip.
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
                        Step = TestStep.Transport;
                    }
                }
                Job.Delay();
            }
            else if (Step == TestStep.Transport)//酵罐进酵
            {
                CanSkip = false;
                if (!IsStart)
                {
                    IsStart = true;
                    Context.OptProxy.StartStir(Job.Tank.No);
                    // Draining runs until the scale is back at the pot weight.
                    Job.NextWeight = Job.GetPotWeight();
                    Job.Speed = Job.Tank.Ferment.InSpeed;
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
                        Step = TestStep.Sleep;
                    }
                    else if (Job.IsAlarm())
                    {
                        string msg = string.Format("罐[{0}]酵罐进酵报警", Job.Tank.No);
                        LineData.LogData.Add("ALARM", LineData.LogData.ALARM_AUTO, msg);
                    }
                }
            }
            else if (Step == TestStep.Sleep)
            {
                CanSkip = true;
                if (!IsStart)
                {
                    IsStart = true;
                    // The pause only waits and sends no device command. Afterwards the cycle
                    // restarts at Water.
                    Job.NextTime = DateTime.Now.AddSeconds(SleepSeconds);
                }
                else
                {
                    if (Job.NextTime < DateTime.Now || mIsSkip)
                    {
                        this.Stop();
                        // Returning to Water makes the cycle repeat; no branch of Work moves to
                        // End.
                        Step = TestStep.Water;
                    }
                }
            }
            else if (Step == TestStep.End)//结束
            {
                CanSkip = false;
                Job.End();
            }
        }
    }
}
