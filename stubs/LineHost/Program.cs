// 主机控制器的替身：打开自己的 line3.db，在模拟设备上运行分餐引擎，日志打印到控制台。
using System;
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
            var plant = new Plant();
            if (args.Length > 2 && args[0] == "auto")
            {
                plant.RunAuto(args);
                return;
            }
            MealManager.Start(plant.OptFor, plant, plant);
            HostApi.Start(plant);
            Console.WriteLine("LineHost: {0}, 分餐组 {1} 个，Ctrl+C 或关闭输入结束", DataManager.Filename, MealManager.Tasks.Count);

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
                }
                exit.Set();
            }) { IsBackground = true }.Start();
            exit.WaitOne();

            MealManager.Stop();
        }
    }
}
