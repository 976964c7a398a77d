using System;
using LineData;
using LineData.Models;
using LineAuto.Strategy;

namespace LineAuto
{
    /// <summary>
    /// 自动作业（一个罐一个）
    /// </summary>
    public class AutoJob
    {
        /// <summary>
        /// 作业延时
        /// </summary>
        public const int JOB_DELAY = 1000;

        public AutoJob()
        {
            FermentIndex = -1;
        }

        /// <summary>
        /// 策略
        /// </summary>
        public IStrategy Strategy { get; set; }

        /// <summary>
        /// 罐
        /// </summary>
        public TankModel Tank { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        public int Speed { get; set; }

        /// <summary>
        /// 操作组
        /// </summary>
        public string OptGroup { get; set; }

        /// <summary>
        /// 操作类型 0开始 1停止
        /// </summary>
        public int OptType { get; set; }

        /// <summary>
        /// 目标重量
        /// </summary>
        public double NextWeight { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime NextTime { get; set; }

        /// <summary>
        /// 发酵罐序号，-1用罐的默认发酵罐
        /// </summary>
        public int FermentIndex { get; set; }

        /// <summary>
        /// 是否结束
        /// </summary>
        public bool IsEnd { get; private set; }

        /// <summary>
        /// 作业线程，出错见IsError/Error
        /// </summary>
        public LineMeal.OptThread Thread { get; set; }

        // 请求跳过、停止，由作业线程处理
        public bool IsSkip { get; set; }
        public bool IsStop { get; set; }

        private DateTime mAlarmTime;
        private int mAlarmMinute;

        /// <summary>
        /// 空罐重量
        /// </summary>
        public double GetPotWeight()
        {
            return Tank.LastWeight * 1000;
        }

        /// <summary>
        /// 开始报警计时
        /// </summary>
        public void StartAlarm()
        {
            mAlarmTime = DateTime.Now;
            mAlarmMinute = int.Parse(ConfigData.GetOne(ConfigData.ALARM_AUTO));
        }

        /// <summary>
        /// 步骤超过自动报警时间（ALARM_AUTO分钟）；报警后重新计时
        /// </summary>
        public bool IsAlarm()
        {
            if (mAlarmTime.AddMinutes(mAlarmMinute) < DateTime.Now)
            {
                mAlarmTime = DateTime.Now;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 延时
        /// </summary>
        public void Delay()
        {
            System.Threading.Thread.Sleep(JOB_DELAY);
        }

        /// <summary>
        /// 结束作业
        /// </summary>
        public void End()
        {
            IsEnd = true;
        }
    }
}
