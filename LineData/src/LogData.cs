using LineData.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LineData
{
    public partial class LogData : DataBase
    {
        /// <summary>
        /// 报警类日志
        /// </summary>
        public const string GROUP_ALARM = "ALARM";
        /// <summary>
        /// 设备类日志
        /// </summary>
        public const string GROUP_DEVICE = "DEVICE";
        /// <summary>
        /// 用户类日志
        /// </summary>
        public const string GROUP_USER = "USER";
        /// <summary>
        /// 运行类日志
        /// </summary>
        public const string GROUP_RUN = "RUN";

        /// <summary>
        /// 切换进水阀
        /// </summary>
        public const int ALARM_WATER = 1;
        /// <summary>
        /// 充水
        /// </summary>
        public const int ALARM_CHARGE = 2;
        /// <summary>
        /// 压入发酵罐
        /// </summary>
        public const int ALARM_PUSH = 3;
        /// <summary>
        /// 发酵罐出料
        /// </summary>
        public const int ALARM_OUT = 4;
        /// <summary>
        /// 放料
        /// </summary>
        public const int ALARM_DRAIN = 5;
        /// <summary>
        /// 清洗发酵罐
        /// </summary>
        public const int ALARM_CLEAN = 6;
        /// <summary>
        /// 发酵
        /// </summary>
        public const int ALARM_FERMENT = 7;
        /// <summary>
        /// 投料
        /// </summary>
        public const int ALARM_DOSING = 8;
        /// <summary>
        /// 注满
        /// </summary>
        public const int ALARM_FILL = 9;
        /// <summary>
        /// 注清水
        /// </summary>
        public const int ALARM_WATER_OUT = 10;
        /// <summary>
        /// 供液
        /// </summary>
        public const int ALARM_SUPPLY = 11;
        /// <summary>
        /// 清洗中桶
        /// </summary>
        public const int ALARM_CHARGE_CLEAN = 12;
        /// <summary>
        /// 混料
        /// </summary>
        public const int ALARM_MIX = 13;
        /// <summary>
        /// 自动添加清水
        /// </summary>
        public const int ALARM_AUTO = 20;
        /// <summary>
        /// 设备故障
        /// </summary>
        public const int ALARM_FAULT = 30;
        /// <summary>
        /// 称重故障
        /// </summary>
        public const int ALARM_WEIGHT = 40;
        /// <summary>
        /// 搅拌
        /// </summary>
        public const int ALARM_STIR = 50;


        /// <summary>
        /// 主设备
        /// </summary>
        public const int DEVICE_MAIN = 1;
        /// <summary>
        /// 支设备
        /// </summary>
        public const int DEVICE_BRANCH = 2;
        /// <summary>
        /// 称
        /// </summary>
        public const int DEVICE_SCALE = 3;

        /// <summary>
        /// 人为添加普通日志
        /// </summary>
        public const int USER_NORMAL = 0;
        /// <summary>
        /// 人为操作-手动启动
        /// </summary>
        public const int USER_MANUAL_START = 1;
        /// <summary>
        /// 人为操作-手动停止
        /// </summary>
        public const int USER_MANUAL_STOP = 2;

        /// <summary>
        /// 系统日志
        /// </summary>
        public const int RUN_SYS = 0;
        /// <summary>
        /// 功能日志
        /// </summary>
        public const int RUN_FUNC = 1;

        /// <summary>
        /// Group is expected to be one of the GROUP_ constants, and from a code matching that group
        /// (ALARM_, DEVICE_, USER_ or RUN_). Nothing here checks that pairing, and the from values
        /// overlap between groups, so a code only has meaning together with its group.
        /// </summary>
        public static void Add(string group, int from, string text)
        {
            var db = GetDb();
            db.Insertable(new LogModel()
            {
                Group = group,
                CreateTime = DateTime.Now,
                From = from,
                Text = text,
            }).ExecuteCommand();
        }

        /// <summary>
        /// Only the given group's entries are paged, newest first by descending Id; a group name
        /// with no entries yields an empty list.
        /// </summary>
        public static List<LogModel> GetPage(string group, int index, int size)
        {
            var db = GetDb();
            return db.Queryable<LogModel>().Where(t => t.Group == group).OrderBy(t => t.Id, SqlSugar.OrderByType.Desc).ToPageList(index, size);
        }

        /// <summary>
        /// Counts a single group and is meant to be used with GetPage on the same group to compute
        /// the page total.
        /// </summary>
        public static int GetCount(string group)
        {
            var db = GetDb();
            return db.Queryable<LogModel>().Where(t => t.Group == group).Count();
        }

        /// <summary>
        /// Returns the number of rows deleted; other groups are untouched.
        /// </summary>
        public static int DeleteGroup(string group)
        {
            var db = GetDb();
            return db.Deleteable<LogModel>().Where(t => t.Group == group).ExecuteCommand();
        }
    }
}
