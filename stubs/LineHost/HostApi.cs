// 主机控制器的替身：HTTP 接口，回答分机（LineSlave 的 LineApi）；每个回答都由项目自己的代码算出，注册永远是“未注册”。
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using LineData;
using LineMeal;
using Newtonsoft.Json;

namespace LineHost
{
    /// <summary>
    /// 分机接口：JSON over HTTP on the loopback address of the ApiUrl setting
    /// </summary>
    public static class HostApi
    {
        /// <summary>
        /// 主机版本（替身）
        /// </summary>
        public const string VERSION = "V1.0";

        private static HttpListener mListener;
        private static Plant mPlant;
        /// <summary>
        /// 手动操作的上下文，键为罐组Id：每罐一个任务，与分餐任务分开
        /// </summary>
        private static readonly Dictionary<int, MealContext> mManual = new Dictionary<int, MealContext>();
        /// <summary>
        /// 已消音的报警条数：报警灯在有更新的报警时亮
        /// </summary>
        private static int mSilenced;

        public static void Start(Plant plant, string url = null)
        {
            mPlant = plant;
            mManual.Clear();
            mSilenced = LogData.GetCount(LogData.GROUP_ALARM);
            mListener = new HttpListener();
            mListener.Prefixes.Add(url ?? ConfigurationManager.AppSettings["ApiUrl"]);
            mListener.Start();
            var listener = mListener;
            new Thread(() => listen(listener)) { IsBackground = true }.Start();
        }

        public static void Stop()
        {
            // Mono's Close alone leaves IsListening true, and listen would spin on GetContext's exception
            mListener.Stop();
            mListener.Close();
        }

        private static void listen(HttpListener listener)
        {
            while (listener.IsListening)
            {
                try
                {
                    var context = listener.GetContext();
                    ThreadPool.QueueUserWorkItem(t => handle(context));
                }
                catch (Exception)
                {
                }
            }
        }

        private static void handle(HttpListenerContext context)
        {
            string body;
            try
            {
                body = answer(context.Request.Url.AbsolutePath.Trim('/'), context.Request.QueryString);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                body = e.Message;
            }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(body);
                context.Response.ContentType = "application/json; charset=utf-8";
                context.Response.ContentLength64 = bytes.Length;
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
            catch (Exception)
            {
                // 请求方已断开，或监听器已应答（例如缺少 Content-Length 的 POST）
            }
        }

        /// <summary>
        /// 查询返回 JSON；命令返回空文本表示成功，否则为错误信息
        /// </summary>
        private static string answer(string path, NameValueCollection q)
        {
            switch (path)
            {
                case "state": return json(getState);
                case "run": return json(getRun);
                case "feed/list": return json(() => FeedData.GetList());
                case "alarm/list": return json(() => LogData.GetPage(LogData.GROUP_ALARM, 1, 100));
                case "opt/groups": return json(() => OptGroup.PowerGroups);
                case "meal/list": return json(() => MealData.GetList());
                case "config/list": return json(ConfigData.GetAll);
                case "history":
                    return json(() =>
                    {
                        int count;
                        var list = MealHistoryData.GetPage(int.Parse(q["page"]), int.Parse(q["size"]), out count);
                        return new { List = list, Count = count };
                    });
                case "feed/update": return command(() => feedUpdate(int.Parse(q["day"]), int.Parse(q["weight"])));
                case "feed/default": return command(() => FeedData.Default());
                case "meal/suspend": return command(() => mealSuspend(int.Parse(q["id"])));
                case "meal/run": return command(() => MealManager.MealRun(int.Parse(q["id"]), bool.Parse(q["run"])));
                case "error/close": return command(errorClose);
                case "opt/start": return command(() => opt(int.Parse(q["tank"]), int.Parse(q["branch"]), q["group"], true));
                case "opt/stop": return command(() => opt(int.Parse(q["tank"]), 0, null, false));
                case "config/update": return command(() => ConfigData.UpdateValue(q["key"], q["value"]));
                default: throw new InvalidOperationException("未知请求:" + path);
            }
        }

        private static string json(Func<object> data)
        {
            // The engine threads change the contexts while they are written out; a write that
            // meets a change is tried again.
            for (int i = 0; ; i++)
            {
                try
                {
                    return JsonConvert.SerializeObject(data());
                }
                catch (InvalidOperationException) when (i < 5)
                {
                    Thread.Sleep(10);
                }
            }
        }

        private static string command(Action action)
        {
            return command(() =>
            {
                action();
                return null;
            });
        }

        private static string command(Func<string> action)
        {
            try
            {
                return action() ?? "";
            }
            catch (Exception e)
            {
                return e.Message;
            }
        }

        private static object getState()
        {
            var tasks = MealManager.Tasks.Values.ToList();
            return new
            {
                Version = VERSION,
                IsRegister = false,
                Net = new { IsLogin = false },
                Device = new
                {
                    IsDebug = bool.Parse(ConfigData.GetOne(ConfigData.MODE_DEBUG)),
                    IsFault = ComData.GetList().Any(t => mPlant.IsVltError(t.Id))
                },
                Meal = new
                {
                    IsTestWater = tasks.Any(t => t.Context.OptProxy.IsTestWater()),
                    HasFault = tasks.Any(isSuspend),
                    // 报警暂停了罐也显示为暂停，分机点一次“继续”即恢复
                    Tasks = tasks.ToDictionary(t => t.TankGroupId, t => new { t.IsMeal, IsSuspend = isSuspend(t) }),
                    Contexts = tasks.ToDictionary(t => t.TankGroupId, t => t.Context)
                },
                ErrorLight = new { IsOpen = LogData.GetCount(LogData.GROUP_ALARM) > mSilenced }
            };
        }

        private static object getRun()
        {
            var tanks = TankData.GetList(0);
            foreach (var tank in tanks)
            {
                // 罐的当前称重(KG)
                tank.LastWeight = mPlant.GetWeight(tank.ScaleId) / 1000;
            }
            return new { TankGroup = TankGroupData.GetList(), TankList = tanks, BranchList = BranchData.GetList(), TowerList = TowerData.GetList() };
        }

        private static string feedUpdate(int day, int weight)
        {
            if (!FeedData.IsExist(day))
            {
                return string.Format("天龄{0}不存在", day);
            }
            FeedData.Update(day, weight);
            return null;
        }

        /// <summary>
        /// 任务暂停或有罐报警暂停
        /// </summary>
        private static bool isSuspend(MealTask task)
        {
            return task.IsSuspend || task.Context.JobList.Any(j => j.IsSuspend);
        }

        private static string mealSuspend(int tankGroupId)
        {
            MealTask task;
            if (!MealManager.Tasks.TryGetValue(tankGroupId, out task))
            {
                return "分餐任务不存在";
            }
            if (isSuspend(task))
            {
                task.Resume();
            }
            else
            {
                task.Suspend();
            }
            return null;
        }

        /// <summary>
        /// 关闭警报：断开报警输出（板 ERROR_MAIN，端口 ERROR_PORT）
        /// </summary>
        private static void errorClose()
        {
            mPlant.CloseValve(int.Parse(ConfigData.GetOne(ConfigData.ERROR_MAIN)), ushort.Parse(ConfigData.GetOne(ConfigData.ERROR_PORT)));
            mSilenced = LogData.GetCount(LogData.GROUP_ALARM);
        }

        /// <summary>
        /// 手动操作：罐任务设定操作组后由设备的 IOpt 执行，停止时结束该罐正在运行的操作组
        /// </summary>
        private static string opt(int tankId, int branchId, string optGroup, bool isStart)
        {
            var tank = TankData.GetList(0).FirstOrDefault(t => t.Id == tankId);
            if (tank == null)
            {
                return "罐不存在";
            }
            MealContext context;
            lock (mManual)
            {
                if (!mManual.TryGetValue(tank.GroupId, out context))
                {
                    context = new MealContext { TankGroupId = tank.GroupId, TankList = TankData.GetList(tank.GroupId), BranchList = BranchData.GetList(new List<int> { tank.GroupId }) };
                    context.JobList = context.TankList.Select((t, i) => new TankJob { TankIndex = i, Context = context, Status = TankStatus.Stop }).ToList();
                    context.OptProxy = mPlant.OptFor(context);
                    mManual[tank.GroupId] = context;
                }
            }
            int tankIndex = context.TankList.FindIndex(t => t.Id == tankId);
            var job = context.JobList[tankIndex];
            if (!isStart && job.OptGroup == null)
            {
                return "没有运行中的操作";
            }
            if (job.OptGroup != null)
            {
                // 一个罐同时只运行一个操作组
                job.OptType = OptData.TYPE_STOP;
                context.OptProxy.Work(tankIndex);
                job.OptGroup = null;
            }
            if (isStart)
            {
                job.OptGroup = optGroup;
                job.OptType = OptData.TYPE_START;
                context.OptProxy.Work(tankIndex, context.BranchList.FindIndex(t => t.Id == branchId));
            }
            return null;
        }
    }
}
