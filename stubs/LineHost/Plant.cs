// 主机控制器的替身：模拟设备（称重随操作组变化、搅拌开关），实现 IDevice、INet 与各组的 IOpt。
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using LineData;
using LineData.Models;
using LineMeal;
using LineMeal.Contract;
using Newtonsoft.Json;

namespace LineHost
{
    /// <summary>
    /// 模拟设备：运行中的操作组按 Rate 改变秤重量
    /// </summary>
    public partial class Plant : IDevice, INet
    {
        private static readonly HashSet<string> TankUp = new HashSet<string> {
            OptGroup.Water.Code, OptGroup.WaterHot.Code, OptGroup.DrawLoop.Code, OptGroup.Charge.Code, OptGroup.Clean.Code,
            OptGroup.Dredge.Code, OptGroup.Ferment.Code, OptGroup.Dosing.Code, OptGroup.WaterAscent.Code };
        private static readonly HashSet<string> TankDown = new HashSet<string> {
            OptGroup.Push.Code, OptGroup.Out.Code, OptGroup.CycleOut.Code, OptGroup.Drain.Code };
        private static readonly HashSet<string> AscentUp = new HashSet<string> {
            OptGroup.AscentWater.Code, OptGroup.AscentFill.Code, OptGroup.FastFill.Code };
        private static readonly HashSet<string> AscentDown = new HashSet<string> {
            OptGroup.AscentOut.Code, OptGroup.FastOut.Code, OptGroup.AscentDrain.Code, OptGroup.FastDrain.Code, OptGroup.WaterAscent.Code };

        /// <summary>
        /// 秤重量(g)，键为秤Id
        /// </summary>
        protected readonly Dictionary<int, double> Weights = new Dictionary<int, double>();
        /// <summary>
        /// 运行中的流量：(秤Id, 操作组) → +1 上升 / -1 下降
        /// </summary>
        protected readonly Dictionary<(int, string), int> Flows = new Dictionary<(int, string), int>();
        /// <summary>
        /// 运行中的搅拌，键为罐Id
        /// </summary>
        protected readonly HashSet<int> Stirs = new HashSet<int>();
        protected readonly object Sync = new object();
        private DateTime mTime = DateTime.Now;
        /// <summary>
        /// 秤重量文件（line3.db 旁边），重启后各秤接着原来的重量
        /// </summary>
        private readonly string mFile = Path.Combine(Path.GetDirectoryName(DataManager.Filename), "scales.json");
        private string mSaved;

        /// <summary>
        /// 各罐、回水罐的秤从空罐重量开始，有秤重量文件时用文件中的重量
        /// </summary>
        public Plant()
        {
            foreach (var tank in TankData.GetList(0))
            {
                Weights[tank.ScaleId] = tank.LastWeight * 1000;
                if (tank.Ascent != null)
                {
                    Weights[tank.Ascent.ScaleId] = tank.Ascent.LastWeight * 1000;
                }
            }
            if (File.Exists(mFile))
            {
                foreach (var weight in JsonConvert.DeserializeObject<Dictionary<int, double>>(File.ReadAllText(mFile)))
                {
                    Weights[weight.Key] = weight.Value;
                }
            }
        }

        /// <summary>
        /// 主机运行时每 0.1 秒把变化的秤重量写入文件；写文件较慢，不在 Sync 内进行，以免拖住读秤的引擎线程
        /// </summary>
        public void KeepSaved()
        {
            new Thread(() =>
            {
                while (true)
                {
                    Thread.Sleep(100);
                    Save();
                }
            }) { IsBackground = true }.Start();
        }

        /// <summary>
        /// 流速(g/s)
        /// </summary>
        public double Rate { get; set; } = 10000;

        /// <summary>
        /// 为一个组的上下文提供操作接口
        /// </summary>
        public IOpt OptFor(MealContext context)
        {
            return new PlantOpt(this, context);
        }

        /// <summary>
        /// 按经过的时间推进各秤重量（调用方持有 Sync）
        /// </summary>
        protected void Advance()
        {
            var now = DateTime.Now;
            double gap = (now - mTime).TotalSeconds * Rate;
            mTime = now;
            foreach (var flow in Flows)
            {
                double weight;
                Weights.TryGetValue(flow.Key.Item1, out weight);
                Weights[flow.Key.Item1] = Math.Max(0, weight + flow.Value * gap);
            }
        }

        /// <summary>
        /// 秤重量有变化时写入秤重量文件
        /// </summary>
        public void Save()
        {
            lock (mFile)
            {
                string text;
                lock (Sync)
                {
                    Advance();
                    text = JsonConvert.SerializeObject(Weights);
                }
                if (text != mSaved)
                {
                    File.WriteAllText(mFile, text);
                    mSaved = text;
                }
            }
        }

        /// <summary>
        /// 开始/停止一个秤上的流量
        /// </summary>
        public void SetFlow(int scaleId, string optGroup, int direction)
        {
            lock (Sync)
            {
                Advance();
                if (direction == 0)
                {
                    Flows.Remove((scaleId, optGroup));
                }
                else
                {
                    Flows[(scaleId, optGroup)] = direction;
                }
            }
        }

        /// <summary>
        /// 罐的操作组开始/停止：改变罐秤与回水罐秤
        /// </summary>
        public void Command(TankModel tank, string optGroup, bool isStart)
        {
            // 下料切换与下料是同一台泵
            if (optGroup == OptGroup.OutSwitch.Code)
            {
                optGroup = OptGroup.Out.Code;
            }
            int up = TankUp.Contains(optGroup) ? 1 : TankDown.Contains(optGroup) ? -1 : 0;
            if (up != 0)
            {
                SetFlow(tank.ScaleId, optGroup, isStart ? up : 0);
            }
            int ascent = AscentUp.Contains(optGroup) ? 1 : AscentDown.Contains(optGroup) ? -1 : 0;
            if (ascent != 0 && tank.Ascent != null)
            {
                SetFlow(tank.Ascent.ScaleId, optGroup, isStart ? ascent : 0);
            }
        }

        public bool IsStir(int tankId)
        {
            lock (Sync)
            {
                return Stirs.Contains(tankId);
            }
        }

        public void SetStir(int tankId, bool isOn)
        {
            lock (Sync)
            {
                if (isOn)
                {
                    Stirs.Add(tankId);
                }
                else
                {
                    Stirs.Remove(tankId);
                }
            }
        }

        public double GetWeight(int id)
        {
            lock (Sync)
            {
                Advance();
                double weight;
                Weights.TryGetValue(id, out weight);
                return weight;
            }
        }

        public void ImitateWeight(int id, double weight)
        {
            lock (Sync)
            {
                Advance();
                Weights[id] = weight;
            }
        }

        public void ChangeSpeed(int id, int speed)
        {
        }

        public bool IsVltError(int id)
        {
            return false;
        }

        public bool OpenTower(TowerModel tower)
        {
            return true;
        }

        public bool CloseTower(TowerModel tower)
        {
            return false;
        }

        public bool OpenValve(int id, ushort num)
        {
            return true;
        }

        public bool StopInverter(int id)
        {
            return true;
        }

        public bool CloseValve(int id, ushort num)
        {
            return true;
        }

        public void CheckBranch(bool toClose = false)
        {
        }

        public void CheckAscent()
        {
        }

        public void GetHighLow(int id, out bool aHigh, out bool aLow, out bool bHigh, out bool bLow)
        {
            aHigh = aLow = bHigh = bLow = false;
        }

        public void OpenGather(int tankIndex)
        {
        }

        public void CloseGather(int tankIndex)
        {
        }

        public void GetFlow(int id, out double rate, out double flow)
        {
            rate = 0;
            flow = 0;
        }

        public void UpdateRun()
        {
        }

        public void UploadHistory(string history)
        {
            Console.WriteLine("{0:HH:mm:ss} 分餐记录 {1}", DateTime.Now, history);
        }

        public void UploadLog(string log)
        {
            Console.WriteLine("{0:HH:mm:ss} {1}", DateTime.Now, log);
        }

        public void UpdateConfig()
        {
        }
    }

    /// <summary>
    /// 一个组的操作接口：执行罐任务设定的操作组
    /// </summary>
    public class PlantOpt : IOpt
    {
        private readonly Plant mPlant;
        private readonly MealContext mContext;

        public PlantOpt(Plant plant, MealContext context)
        {
            mPlant = plant;
            mContext = context;
        }

        public void Work(int tankIndex, int branchIndex = -1)
        {
            var job = mContext.JobList[tankIndex];
            string optGroup = job.OptGroup;
            bool isStart = job.OptType == OptData.TYPE_START;
            job.OptError = 0;
            mPlant.Command(mContext.TankList[tankIndex], optGroup, isStart);
        }

        public bool Port(int tankIndex, int fieldIndex)
        {
            return true;
        }

        public void StartStir(int tankIndex, bool isTransport = false)
        {
            mPlant.SetStir(mContext.TankList[tankIndex].Id, true);
        }

        public void StopStir(int tankIndex)
        {
            mPlant.SetStir(mContext.TankList[tankIndex].Id, false);
        }

        public bool IsStir(int tankIndex)
        {
            return mPlant.IsStir(mContext.TankList[tankIndex].Id);
        }

        public bool IsTestWater()
        {
            return false;
        }

        public int AddFrequence()
        {
            return 0;
        }
    }
}
