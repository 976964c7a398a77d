using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using LineData.Models;
using LineModel;
using Newtonsoft.Json;

namespace LineSlave
{
    /// <summary>
    /// 主机接口: one call per request to the master. A command returns null or "" on success,
    /// otherwise the error text to show.
    /// </summary>
    public static class LineApi
    {
        private const int TIMEOUT = 3000; //ms

        /// <summary>
        /// 主机地址, e.g. http://127.0.0.1:8086/
        /// </summary>
        public static string Url = ConfigurationManager.AppSettings["MasterUrl"];

        public static HostState GetState()
        {
            return get<HostState>("state");
        }

        public static RunInfo GetRun()
        {
            return get<RunInfo>("run");
        }

        public static List<FeedModel> GetFeedList()
        {
            return get<List<FeedModel>>("feed/list");
        }

        public static string FeedUpdate(int day, int weight)
        {
            return send("POST", string.Format("feed/update?day={0}&weight={1}", day, weight));
        }

        public static string FeedDefault()
        {
            return send("POST", "feed/default");
        }

        /// <summary>
        /// 暂停或继续: toggles the group's meal task
        /// </summary>
        public static string MealSuspend(int tankGroupId)
        {
            return send("POST", "meal/suspend?id=" + tankGroupId);
        }

        /// <summary>
        /// 开启或关闭分餐
        /// </summary>
        public static string MealRun(bool isRun, int tankGroupId)
        {
            return send("POST", string.Format("meal/run?id={0}&run={1}", tankGroupId, isRun));
        }

        /// <summary>
        /// 关闭警报
        /// </summary>
        public static string ErrorClose()
        {
            return send("POST", "error/close");
        }

        /// <summary>
        /// 报警列表
        /// </summary>
        public static List<LogModel> GetAlarmList()
        {
            return get<List<LogModel>>("alarm/list");
        }

        /// <summary>
        /// 可用的操作组: name to code
        /// </summary>
        public static Dictionary<string, string> GetOptGroups()
        {
            return get<Dictionary<string, string>>("opt/groups");
        }

        /// <summary>
        /// 手动启动: runs an operation group on a tank (and a branch, or 0 for none)
        /// </summary>
        public static string OptStart(int tankId, int branchId, string optGroup)
        {
            return send("POST", string.Format("opt/start?tank={0}&branch={1}&group={2}", tankId, branchId, Uri.EscapeDataString(optGroup)));
        }

        /// <summary>
        /// 手动停止
        /// </summary>
        public static string OptStop(int tankId)
        {
            return send("POST", "opt/stop?tank=" + tankId);
        }

        /// <summary>
        /// 分餐方案
        /// </summary>
        public static List<MealModel> GetMealList()
        {
            return get<List<MealModel>>("meal/list");
        }

        /// <summary>
        /// 分餐历史, page from 1
        /// </summary>
        public static HistoryPage GetHistory(int page, int size)
        {
            return get<HistoryPage>(string.Format("history?page={0}&size={1}", page, size));
        }

        /// <summary>
        /// 主机设置
        /// </summary>
        public static Dictionary<string, string> GetConfig()
        {
            return get<Dictionary<string, string>>("config/list");
        }

        public static string ConfigUpdate(string key, string value)
        {
            return send("POST", string.Format("config/update?key={0}&value={1}", Uri.EscapeDataString(key), Uri.EscapeDataString(value)));
        }

        private static T get<T>(string path)
        {
            return JsonConvert.DeserializeObject<T>(send("GET", path));
        }

        private static string send(string method, string path)
        {
            var request = (HttpWebRequest)WebRequest.Create(Url + path);
            request.Method = method;
            request.Timeout = TIMEOUT;
            if (method == "POST")
            {
                request.ContentLength = 0;
            }
            using (var response = request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
            {
                return reader.ReadToEnd();
            }
        }
    }
}
