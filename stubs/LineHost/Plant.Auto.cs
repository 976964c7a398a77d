// 主机控制器的替身：模拟设备的自动作业部分，实现 IAutoDevice、IAutoOpt（用同一组模拟秤）。
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using LineData;
using LineData.Models;
using LineAuto;
using LineAuto.Contract;
using LineAuto.Strategy;

namespace LineHost
{
    public partial class Plant : IAutoDevice, IAutoOpt
    {
        private AutoContext mAuto;

        /// <summary>
        /// 自动作业上下文（用本设备）
        /// </summary>
        public AutoContext Auto
        {
            get { return mAuto ?? (mAuto = new AutoContext(this, this)); }
        }

        /// <summary>
        /// 执行罐作业设定的操作组；酵罐进酵从罐流到发酵罐
        /// </summary>
        void IAutoOpt.Work(int tankNo)
        {
            var job = Auto.GetJob(tankNo);
            bool isStart = job.OptType == OptData.TYPE_START;
            if (job.OptGroup == OptGroup.FermentIn.Code)
            {
                FermentModel ferment = job.FermentIndex > -1 ? job.Tank.FermentList[job.FermentIndex] : job.Tank.Ferment;
                SetFlow(job.Tank.ScaleId, job.OptGroup, isStart ? -1 : 0);
                SetFlow(ferment.ScaleId, job.OptGroup, isStart ? 1 : 0);
            }
            else
            {
                Command(job.Tank, job.OptGroup, isStart);
            }
        }

        void IAutoOpt.StartStir(int tankNo)
        {
            SetStir(Auto.GetJob(tankNo).Tank.Id, true);
        }

        void IAutoOpt.StopStir(int tankNo)
        {
            SetStir(Auto.GetJob(tankNo).Tank.Id, false);
        }

        /// <summary>
        /// 命令行 auto &lt;kind&gt; &lt;tankNo&gt; [属性=值 ...]：在一个罐上运行一个自动作业，打印每一步，结束后返回。
        /// 输入 skip 跳过当前步骤，stop 或 Ctrl+C 停止。
        /// </summary>
        public void RunAuto(string[] args)
        {
            var kind = (AutoKind)Enum.Parse(typeof(AutoKind), args[1], true);
            int no = int.Parse(args[2]);
            var job = new AutoJob { Tank = TankData.GetList(0).First(t => t.No == no) };
            if (kind == AutoKind.MakeFerment)
            {
                job.Strategy = new MakeFermentStrategy(Auto, job);
            }
            else if (kind == AutoKind.Test)
            {
                job.Strategy = new TestStrategy(Auto, job);
            }
            else
            {
                throw new NotSupportedException(kind.ToString());
            }
            // 策略参数，如 TotalWeight=120000（g）MixMinute=0 IsCharge=True
            foreach (var arg in args.Skip(3).Select(a => a.Split('=')))
            {
                var property = job.Strategy.GetType().GetProperty(arg[0]);
                property.SetValue(job.Strategy, Convert.ChangeType(arg[1], property.PropertyType, CultureInfo.InvariantCulture));
            }

            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                Auto.Stop(no);
            };
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    if (line == "skip")
                    {
                        Auto.Skip(no);
                    }
                    else if (line == "stop")
                    {
                        Auto.Stop(no);
                    }
                }
            }) { IsBackground = true }.Start();

            string last = null;
            Func<string> step = () => job.Strategy is MakeFermentStrategy m ? m.Step.ToString() : ((TestStrategy)job.Strategy).Step.ToString();
            Action print = () => Console.WriteLine("{0:HH:mm:ss} 罐[{1}] {2} {3} 罐秤 {4:0} g 发酵罐秤 {5:0} g 搅拌 {6}", DateTime.Now, no, kind,
                last, GetWeight(job.Tank.ScaleId), GetWeight(job.Tank.Ferment?.ScaleId ?? 0), IsStir(job.Tank.Id) ? "开" : "关");
            Auto.Start(job);
            while (!job.Thread.IsCompleted)
            {
                if (step() != last)
                {
                    last = step();
                    print();
                }
                Thread.Sleep(10);
            }
            last = "结束";
            print();
            if (job.Thread.IsError)
            {
                Console.WriteLine(job.Thread.Error);
            }
        }
    }
}
