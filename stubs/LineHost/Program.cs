// 主机控制器的替身：打开自己的 line3.db，在模拟设备上运行分餐引擎，日志打印到控制台。
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using LineData;
using LineMeal;

namespace LineHost
{
    public class Program
    {
        public static void Main(string[] args)
        {
            // line3.db 在程序旁边（DataManager.Filename 的默认位置）
            DataManager.InitDatabase();
            if (args.Length > 0 && args[0] == "layout")
            {
                Layout.Write();
                return;
            }
            var plant = new Plant();
            plant.KeepSaved();
            if (args.Length > 0 && args[0] == "auto")
            {
                if (args.Length < 3)
                {
                    Console.WriteLine("用法: LineHost.exe auto <MakeFerment|Test> <tankNo> [Name=value ...]");
                    return;
                }
                plant.RunAuto(args);
                plant.Save();
                return;
            }
            MealManager.Start(plant.OptFor, plant, plant);
            HostApi.Start(plant);
            Console.WriteLine("LineHost: {0}, 分餐组 {1} 个，Ctrl+C 或关闭输入结束；命令 skip <罐号>、rate <g/s>", DataManager.Filename, MealManager.Tasks.Count);

            var exit = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                exit.Set();
            };
            new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    command(plant, line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                }
                exit.Set();
            }) { IsBackground = true }.Start();
            exit.WaitOne();

            MealManager.Stop();
            plant.Save();
        }

        /// <summary>
        /// 主机自己画面上的操作：skip &lt;罐号&gt; 跳过该罐可跳过的步骤；rate &lt;g/s&gt; 设备流速（0 为所有流量停住，如阀门卡住）
        /// </summary>
        private static void command(Plant plant, string[] words)
        {
            int no;
            double rate;
            if (words.Length == 2 && words[0] == "skip" && int.TryParse(words[1], out no))
            {
                var task = MealManager.Tasks.Values.FirstOrDefault(t => t.Context.TankList.Any(k => k.No == no));
                bool isSkip = task != null && task.Skip(task.Context.TankList.FindIndex(k => k.No == no));
                Console.WriteLine(isSkip ? "罐[{0}] 当前步骤已结束" : "罐[{0}] 没有可跳过的步骤", no);
            }
            else if (words.Length == 2 && words[0] == "rate" && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out rate))
            {
                plant.Rate = rate;
                Console.WriteLine("流速 {0} g/s", rate);
            }
            else
            {
                Console.WriteLine("命令: skip <罐号> | rate <g/s>");
            }
        }
    }
}
