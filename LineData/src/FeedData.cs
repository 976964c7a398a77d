/*
 * Keeps a day-by-day table of feed weights, with one set of rows per group, in a database reached
 * through the SqlSugar client that GetDb returns, and turns an age in days into a weight.
 * GetInitList builds a seed schedule for days 25 to 183 fresh on each call. Init writes it as it
 * is, and Default writes it under a chosen group after deleting that group's rows. Reads return
 * the group's rows in Day order, test for one day, take the highest day, or do a step lookup that
 * picks the nearest listed day at or below the age. The class holds no state of its own: each
 * method that touches the table calls GetDb, and all data lives in the table.
 */
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using SqlSugar;
using LineData.Models;

namespace LineData
{
    /// <summary>
    /// Stores the daily feed amount per bird age in days. Rows are keyed by Group plus Day, and
    /// every read and write here filters on the group.
    /// </summary>
    public class FeedData : DataBase
    {
        /// <summary>
        /// The group strings are stored as they are in the Group column, and every group filter
        /// compares against them exactly. Changing one of these texts would leave rows already
        /// written under the old text out of every group-filtered query. GROUP_NORMAL is also the
        /// default for every public method that takes a group, so a call that omits the argument
        /// works on this group.
        /// </summary>
        public const string GROUP_NORMAL = "NORMAL";        // 普通蛋组
        /// <summary>
        /// In this class, rows for this group are written only by calls that pass it in, for
        /// example Default(GROUP_DELIVER), which copies the whole seed schedule under this name.
        /// </summary>
        public const string GROUP_DELIVER = "DELIVER";      // 调理组
        /// <summary>
        /// Each group keeps its own schedule: a write or delete for a day in one group never
        /// touches the same day in another group.
        /// </summary>
        public const string GROUP_LITTLE = "LITTLE";        // 弱化维持组
        /// <summary>
        /// 获取初始化数据
        /// </summary>
        /// <returns></returns>
        private static List<LineData.Models.FeedModel> GetInitList()
        {
            // Seed table covering days 25 to 183, one row per day, all in the NORMAL group.
            // Weights rise in steps of 50 and level off at 3100 from day 169 onward.
            List<LineData.Models.FeedModel> list = new System.Collections.Generic.List<LineData.Models.FeedModel>();
            // Day 25 is the lowest Day in the seed, so after Init or Default it is the row
            // GetWeigh falls back to for younger ages. Days 25 through 29 all carry 200, so any
            // age up to 29 gives 200.
            list.Add(new FeedModel(){ Day = 25, Group = GROUP_NORMAL, Weight = 200     });
            list.Add(new FeedModel(){ Day = 26, Group = GROUP_NORMAL, Weight = 200     });
            list.Add(new FeedModel(){ Day = 27, Group = GROUP_NORMAL, Weight = 200     });
            list.Add(new FeedModel(){ Day = 28, Group = GROUP_NORMAL, Weight = 200     });
            list.Add(new FeedModel(){ Day = 29, Group = GROUP_NORMAL, Weight = 200     });
            // This is the first step up, from 200 to 250. Because the lookup takes the largest
            // listed day not above the age, day 30 itself already gives 250.
            list.Add(new FeedModel(){ Day = 30, Group = GROUP_NORMAL, Weight = 250     });
            list.Add(new FeedModel(){ Day = 31, Group = GROUP_NORMAL, Weight = 250     });
            // Steps of 50 are not evenly spaced in time. Day 32 and day 33 each rise by 50, while
            // other amounts hold for two or three days, so the schedule cannot be rebuilt from a
            // fixed rate and each row carries its own value.
            list.Add(new FeedModel(){ Day = 32, Group = GROUP_NORMAL, Weight = 300     });
            list.Add(new FeedModel(){ Day = 33, Group = GROUP_NORMAL, Weight = 350     });
            list.Add(new FeedModel(){ Day = 34, Group = GROUP_NORMAL, Weight = 350     });
            list.Add(new FeedModel(){ Day = 35, Group = GROUP_NORMAL, Weight = 400     });
            list.Add(new FeedModel(){ Day = 36, Group = GROUP_NORMAL, Weight = 450     });
            // A row that repeats the previous day's weight, like this day 37 row after day 36,
            // changes no GetWeigh result, since the lookup would fall back to the earlier row
            // anyway. It still counts for GetList, IsExist and the existence check in Import.
            list.Add(new FeedModel(){ Day = 37, Group = GROUP_NORMAL, Weight = 450     });
            list.Add(new FeedModel(){ Day = 38, Group = GROUP_NORMAL, Weight = 500     });
            list.Add(new FeedModel(){ Day = 39, Group = GROUP_NORMAL, Weight = 500     });
            list.Add(new FeedModel(){ Day = 40, Group = GROUP_NORMAL, Weight = 550     });
            list.Add(new FeedModel(){ Day = 41, Group = GROUP_NORMAL, Weight = 550     });
            list.Add(new FeedModel(){ Day = 42, Group = GROUP_NORMAL, Weight = 550     });
            list.Add(new FeedModel(){ Day = 43, Group = GROUP_NORMAL, Weight = 600     });
            list.Add(new FeedModel(){ Day = 44, Group = GROUP_NORMAL, Weight = 600     });
            list.Add(new FeedModel(){ Day = 45, Group = GROUP_NORMAL, Weight = 650     });
            list.Add(new FeedModel(){ Day = 46, Group = GROUP_NORMAL, Weight = 650     });
            list.Add(new FeedModel(){ Day = 47, Group = GROUP_NORMAL, Weight = 700     });
            list.Add(new FeedModel(){ Day = 48, Group = GROUP_NORMAL, Weight = 700     });
            list.Add(new FeedModel(){ Day = 49, Group = GROUP_NORMAL, Weight = 750     });
            list.Add(new FeedModel(){ Day = 50, Group = GROUP_NORMAL, Weight = 750     });
            list.Add(new FeedModel(){ Day = 51, Group = GROUP_NORMAL, Weight = 800     });
            list.Add(new FeedModel(){ Day = 52, Group = GROUP_NORMAL, Weight = 800     });
            list.Add(new FeedModel(){ Day = 53, Group = GROUP_NORMAL, Weight = 850     });
            list.Add(new FeedModel(){ Day = 54, Group = GROUP_NORMAL, Weight = 850     });
            list.Add(new FeedModel(){ Day = 55, Group = GROUP_NORMAL, Weight = 900     });
            list.Add(new FeedModel(){ Day = 56, Group = GROUP_NORMAL, Weight = 900     });
            list.Add(new FeedModel(){ Day = 57, Group = GROUP_NORMAL, Weight = 900     });
            list.Add(new FeedModel(){ Day = 58, Group = GROUP_NORMAL, Weight = 950     });
            list.Add(new FeedModel(){ Day = 59, Group = GROUP_NORMAL, Weight = 950     });
            // From day 60 the amounts reach 1000 and above. GetWeigh returns the stored Weight
            // unchanged, so no scaling or unit conversion happens in this class.
            list.Add(new FeedModel(){ Day = 60, Group = GROUP_NORMAL, Weight = 1000    });
            list.Add(new FeedModel(){ Day = 61, Group = GROUP_NORMAL, Weight = 1000    });
            list.Add(new FeedModel(){ Day = 62, Group = GROUP_NORMAL, Weight = 1050    });
            list.Add(new FeedModel(){ Day = 63, Group = GROUP_NORMAL, Weight = 1050    });
            list.Add(new FeedModel(){ Day = 64, Group = GROUP_NORMAL, Weight = 1100    });
            list.Add(new FeedModel(){ Day = 65, Group = GROUP_NORMAL, Weight = 1100    });
            list.Add(new FeedModel(){ Day = 66, Group = GROUP_NORMAL, Weight = 1100    });
            list.Add(new FeedModel(){ Day = 67, Group = GROUP_NORMAL, Weight = 1150    });
            list.Add(new FeedModel(){ Day = 68, Group = GROUP_NORMAL, Weight = 1150    });
            list.Add(new FeedModel(){ Day = 69, Group = GROUP_NORMAL, Weight = 1200    });
            list.Add(new FeedModel(){ Day = 70, Group = GROUP_NORMAL, Weight = 1200    });
            list.Add(new FeedModel(){ Day = 71, Group = GROUP_NORMAL, Weight = 1200    });
            list.Add(new FeedModel(){ Day = 72, Group = GROUP_NORMAL, Weight = 1250    });
            list.Add(new FeedModel(){ Day = 73, Group = GROUP_NORMAL, Weight = 1250    });
            list.Add(new FeedModel(){ Day = 74, Group = GROUP_NORMAL, Weight = 1250    });
            list.Add(new FeedModel(){ Day = 75, Group = GROUP_NORMAL, Weight = 1300    });
            list.Add(new FeedModel(){ Day = 76, Group = GROUP_NORMAL, Weight = 1300    });
            list.Add(new FeedModel(){ Day = 77, Group = GROUP_NORMAL, Weight = 1300    });
            list.Add(new FeedModel(){ Day = 78, Group = GROUP_NORMAL, Weight = 1350    });
            list.Add(new FeedModel(){ Day = 79, Group = GROUP_NORMAL, Weight = 1350    });
            list.Add(new FeedModel(){ Day = 80, Group = GROUP_NORMAL, Weight = 1350    });
            list.Add(new FeedModel(){ Day = 81, Group = GROUP_NORMAL, Weight = 1400    });
            list.Add(new FeedModel(){ Day = 82, Group = GROUP_NORMAL, Weight = 1400    });
            list.Add(new FeedModel(){ Day = 83, Group = GROUP_NORMAL, Weight = 1400    });
            list.Add(new FeedModel(){ Day = 84, Group = GROUP_NORMAL, Weight = 1450    });
            list.Add(new FeedModel(){ Day = 85, Group = GROUP_NORMAL, Weight = 1450    });
            list.Add(new FeedModel(){ Day = 86, Group = GROUP_NORMAL, Weight = 1450    });
            list.Add(new FeedModel(){ Day = 87, Group = GROUP_NORMAL, Weight = 1500    });
            list.Add(new FeedModel(){ Day = 88, Group = GROUP_NORMAL, Weight = 1500    });
            list.Add(new FeedModel(){ Day = 89, Group = GROUP_NORMAL, Weight = 1500    });
            list.Add(new FeedModel(){ Day = 90, Group = GROUP_NORMAL, Weight = 1550    });
            list.Add(new FeedModel(){ Day = 91, Group = GROUP_NORMAL, Weight = 1550    });
            list.Add(new FeedModel(){ Day = 92, Group = GROUP_NORMAL, Weight = 1550    });
            list.Add(new FeedModel(){ Day = 93, Group = GROUP_NORMAL, Weight = 1600    });
            list.Add(new FeedModel(){ Day = 94, Group = GROUP_NORMAL, Weight = 1600    });
            // Between days 93 and 125 most amounts hold for two days before rising by 50, for
            // example 1600 on days 93 to 94 and 1650 on days 95 to 96.
            list.Add(new FeedModel(){ Day = 95, Group = GROUP_NORMAL, Weight = 1650    });
            list.Add(new FeedModel(){ Day = 96, Group = GROUP_NORMAL, Weight = 1650    });
            list.Add(new FeedModel(){ Day = 97, Group = GROUP_NORMAL, Weight = 1700    });
            list.Add(new FeedModel(){ Day = 98, Group = GROUP_NORMAL, Weight = 1700    });
            list.Add(new FeedModel(){ Day = 99, Group = GROUP_NORMAL, Weight = 1750    });
            list.Add(new FeedModel(){ Day = 100, Group = GROUP_NORMAL, Weight = 1750    });
            list.Add(new FeedModel(){ Day = 101, Group = GROUP_NORMAL, Weight = 1750    });
            list.Add(new FeedModel(){ Day = 102, Group = GROUP_NORMAL, Weight = 1800    });
            list.Add(new FeedModel(){ Day = 103, Group = GROUP_NORMAL, Weight = 1800    });
            list.Add(new FeedModel(){ Day = 104, Group = GROUP_NORMAL, Weight = 1850    });
            list.Add(new FeedModel(){ Day = 105, Group = GROUP_NORMAL, Weight = 1850    });
            list.Add(new FeedModel(){ Day = 106, Group = GROUP_NORMAL, Weight = 1900    });
            list.Add(new FeedModel(){ Day = 107, Group = GROUP_NORMAL, Weight = 1900    });
            list.Add(new FeedModel(){ Day = 108, Group = GROUP_NORMAL, Weight = 1950    });
            list.Add(new FeedModel(){ Day = 109, Group = GROUP_NORMAL, Weight = 1950    });
            list.Add(new FeedModel(){ Day = 110, Group = GROUP_NORMAL, Weight = 2000    });
            list.Add(new FeedModel(){ Day = 111, Group = GROUP_NORMAL, Weight = 2000    });
            list.Add(new FeedModel(){ Day = 112, Group = GROUP_NORMAL, Weight = 2050    });
            list.Add(new FeedModel(){ Day = 113, Group = GROUP_NORMAL, Weight = 2050    });
            list.Add(new FeedModel(){ Day = 114, Group = GROUP_NORMAL, Weight = 2100    });
            list.Add(new FeedModel(){ Day = 115, Group = GROUP_NORMAL, Weight = 2100    });
            list.Add(new FeedModel(){ Day = 116, Group = GROUP_NORMAL, Weight = 2150    });
            list.Add(new FeedModel(){ Day = 117, Group = GROUP_NORMAL, Weight = 2150    });
            list.Add(new FeedModel(){ Day = 118, Group = GROUP_NORMAL, Weight = 2200    });
            list.Add(new FeedModel(){ Day = 119, Group = GROUP_NORMAL, Weight = 2200    });
            list.Add(new FeedModel(){ Day = 120, Group = GROUP_NORMAL, Weight = 2250    });
            list.Add(new FeedModel(){ Day = 121, Group = GROUP_NORMAL, Weight = 2250    });
            list.Add(new FeedModel(){ Day = 122, Group = GROUP_NORMAL, Weight = 2300    });
            list.Add(new FeedModel(){ Day = 123, Group = GROUP_NORMAL, Weight = 2300    });
            list.Add(new FeedModel(){ Day = 124, Group = GROUP_NORMAL, Weight = 2350    });
            list.Add(new FeedModel(){ Day = 125, Group = GROUP_NORMAL, Weight = 2350    });
            list.Add(new FeedModel(){ Day = 126, Group = GROUP_NORMAL, Weight = 2400    });
            list.Add(new FeedModel(){ Day = 127, Group = GROUP_NORMAL, Weight = 2400    });
            list.Add(new FeedModel(){ Day = 128, Group = GROUP_NORMAL, Weight = 2400    });
            list.Add(new FeedModel(){ Day = 129, Group = GROUP_NORMAL, Weight = 2450    });
            list.Add(new FeedModel(){ Day = 130, Group = GROUP_NORMAL, Weight = 2450    });
            list.Add(new FeedModel(){ Day = 131, Group = GROUP_NORMAL, Weight = 2450    });
            // From day 126 to day 164 the amounts come in blocks of three days, each block 50
            // above the one before. For example, 2500 covers days 132 to 134 and 2550 covers days
            // 135 to 137.
            list.Add(new FeedModel(){ Day = 132, Group = GROUP_NORMAL, Weight = 2500    });
            list.Add(new FeedModel(){ Day = 133, Group = GROUP_NORMAL, Weight = 2500    });
            list.Add(new FeedModel(){ Day = 134, Group = GROUP_NORMAL, Weight = 2500    });
            list.Add(new FeedModel(){ Day = 135, Group = GROUP_NORMAL, Weight = 2550    });
            list.Add(new FeedModel(){ Day = 136, Group = GROUP_NORMAL, Weight = 2550    });
            list.Add(new FeedModel(){ Day = 137, Group = GROUP_NORMAL, Weight = 2550    });
            list.Add(new FeedModel(){ Day = 138, Group = GROUP_NORMAL, Weight = 2600    });
            list.Add(new FeedModel(){ Day = 139, Group = GROUP_NORMAL, Weight = 2600    });
            list.Add(new FeedModel(){ Day = 140, Group = GROUP_NORMAL, Weight = 2600    });
            list.Add(new FeedModel(){ Day = 141, Group = GROUP_NORMAL, Weight = 2650    });
            list.Add(new FeedModel(){ Day = 142, Group = GROUP_NORMAL, Weight = 2650    });
            list.Add(new FeedModel(){ Day = 143, Group = GROUP_NORMAL, Weight = 2650    });
            list.Add(new FeedModel(){ Day = 144, Group = GROUP_NORMAL, Weight = 2700    });
            list.Add(new FeedModel(){ Day = 145, Group = GROUP_NORMAL, Weight = 2700    });
            list.Add(new FeedModel(){ Day = 146, Group = GROUP_NORMAL, Weight = 2700    });
            list.Add(new FeedModel(){ Day = 147, Group = GROUP_NORMAL, Weight = 2750    });
            list.Add(new FeedModel(){ Day = 148, Group = GROUP_NORMAL, Weight = 2750    });
            list.Add(new FeedModel(){ Day = 149, Group = GROUP_NORMAL, Weight = 2750    });
            list.Add(new FeedModel(){ Day = 150, Group = GROUP_NORMAL, Weight = 2800    });
            list.Add(new FeedModel(){ Day = 151, Group = GROUP_NORMAL, Weight = 2800    });
            list.Add(new FeedModel(){ Day = 152, Group = GROUP_NORMAL, Weight = 2800    });
            list.Add(new FeedModel(){ Day = 153, Group = GROUP_NORMAL, Weight = 2850    });
            list.Add(new FeedModel(){ Day = 154, Group = GROUP_NORMAL, Weight = 2850    });
            list.Add(new FeedModel(){ Day = 155, Group = GROUP_NORMAL, Weight = 2850    });
            list.Add(new FeedModel(){ Day = 156, Group = GROUP_NORMAL, Weight = 2900    });
            list.Add(new FeedModel(){ Day = 157, Group = GROUP_NORMAL, Weight = 2900    });
            list.Add(new FeedModel(){ Day = 158, Group = GROUP_NORMAL, Weight = 2900    });
            list.Add(new FeedModel(){ Day = 159, Group = GROUP_NORMAL, Weight = 2950    });
            list.Add(new FeedModel(){ Day = 160, Group = GROUP_NORMAL, Weight = 2950    });
            list.Add(new FeedModel(){ Day = 161, Group = GROUP_NORMAL, Weight = 2950    });
            list.Add(new FeedModel(){ Day = 162, Group = GROUP_NORMAL, Weight = 3000    });
            list.Add(new FeedModel(){ Day = 163, Group = GROUP_NORMAL, Weight = 3000    });
            list.Add(new FeedModel(){ Day = 164, Group = GROUP_NORMAL, Weight = 3000    });
            // This block of 3050 spans four days, 165 to 168, one day longer than the blocks
            // before it.
            list.Add(new FeedModel(){ Day = 165, Group = GROUP_NORMAL, Weight = 3050    });
            list.Add(new FeedModel(){ Day = 166, Group = GROUP_NORMAL, Weight = 3050    });
            list.Add(new FeedModel(){ Day = 167, Group = GROUP_NORMAL, Weight = 3050    });
            list.Add(new FeedModel(){ Day = 168, Group = GROUP_NORMAL, Weight = 3050    });
            // All fifteen rows from here to day 183 hold the same amount, so the step lookup gives
            // one value for every age from 169 upward.
            list.Add(new FeedModel(){ Day = 169, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 170, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 171, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 172, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 173, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 174, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 175, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 176, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 177, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 178, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 179, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 180, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 181, Group = GROUP_NORMAL, Weight = 3100    });
            list.Add(new FeedModel(){ Day = 182, Group = GROUP_NORMAL, Weight = 3100    });
            // Day 183 is the highest Day in the seed, so GetLast returns this row for a freshly
            // seeded group. The list holds 159 rows in all, one per day from 25 through 183.
            list.Add(new FeedModel(){ Day = 183, Group = GROUP_NORMAL, Weight = 3100    });
            // A new list of new FeedModel objects is built on every call, so Default can rewrite
            // the Group of each item without affecting the list that a later call returns.
            return list;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init()
        {
            // Inserts the full seed table as it stands, without removing any rows first.
            GetDb().Insertable(GetInitList()).ExecuteCommand();
        }

        /// <summary>
        /// 恢复到初始化数据
        /// </summary>
        public static void Default(string group = GROUP_NORMAL)
        {
            // Delete comes before insert so the group's own rows are cleared before the seed rows
            // go in.
            SqlSugarClient db = GetDb();
            // Only rows whose Group equals the argument are removed, and rows of other groups
            // stay. With the default argument this clears the GROUP_NORMAL schedule, including any
            // days added or changed by hand.
            db.Deleteable<LineData.Models.FeedModel>().Where(t => t.Group == group).ExecuteCommand();
            var list = GetInitList();
            // Each seed row is built with GROUP_NORMAL, so this relabelling is what puts the rows
            // into the requested group. Without it, Default(GROUP_LITTLE) would empty that group
            // and add a second copy of the NORMAL days.
            list.ForEach(t => t.Group = group);
            // All 159 seed rows go in through one insert call, so afterwards the group holds the
            // seed days 25 to 183 with their seed amounts.
            db.Insertable(list).ExecuteCommand();
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="group"></param>
        /// <returns></returns>
        public static List<FeedModel> GetList(string group = GROUP_NORMAL)
        {
            // Sorted by Day so callers get the schedule in age order. The column is named by a
            // string here, so renaming the Day property must also change this text.
            return GetDb().Queryable<LineData.Models.FeedModel>().Where(t => t.Group == group).OrderBy("Day").ToList();
        }

        /// <summary>
        /// 根据日龄获取重量
        /// </summary>
        public static int GetWeigh(int day, string group = GROUP_NORMAL)
        {
            // One client serves both the main lookup and the fallback. The comparison is
            // inclusive, so an age equal to a listed day uses that day's own row. Worked case on
            // the seed schedule: after ToDelete(30), day 30 gives 200 from day 29, while day 31
            // still gives 250 from its own row.
            SqlSugarClient db = GetDb();
            // Step lookup: the row with the largest Day not above the given age applies until the
            // next listed day. With the seed data, day 31 gives 250 (from day 30), day 33 gives
            // 350, and day 200 gives 3100 (from day 183). Days missing from the table inherit the
            // last earlier entry.
            var col = db.Queryable<LineData.Models.FeedModel>()
                         .Where(t => t.Group == group)
                         .Where(it => it.Day <= day)
                         .OrderBy(t => t.Day, OrderByType.Desc)
                         .First();
            // An age before the first listed day has no earlier row. In that case the earliest row
            // is used, so day 10 gives the day 25 amount of 200.
            if(col == null)
                col = db.Queryable<LineData.Models.FeedModel>()
                         .Where(t => t.Group == group)
                         .OrderBy(t => t.Day)
                         .First();
            // A group with no rows at all gives 0.
            return col?.Weight ?? 0;
        }

        /// <summary>
        /// 输入
        /// </summary>
        /// <param name="day"></param>
        /// <param name="weight"></param>
        public static void Import(int day, int weight, string group = GROUP_NORMAL)
        {
            // Import reads before it writes, as two separate database calls, and the choice
            // between insert and update rests on that read.
            SqlSugarClient db = GetDb();
            // Insert or update for one day: a new row is added if the day is absent in this group,
            // otherwise only its weight changes.
            var col = db.Queryable<LineData.Models.FeedModel>().Where(t => t.Day == day).Where(t => t.Group == group).First();
            // A null result means this day has no row in this group. A row for the same day in
            // another group does not stop the insert.
            if(col == null)
            {
                // The new row takes Day, Weight and Group from the arguments. Returning straight
                // after keeps the update below from also running against the row just written.
                db.Insertable(new LineData.Models.FeedModel(){ Day = day, Weight = weight, Group = group }).ExecuteCommand();
                return;
            }
            // Only the Weight column is written, so Day and Group keep their stored values. The
            // filter uses group and day rather than the entity's key.
            db.Updateable(new LineData.Models.FeedModel(){ Weight = weight }).Where(t => t.Group == group && t.Day == day).UpdateColumns(t => new{ t.Weight }).ExecuteCommand();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="day"></param>
        /// <param name="weight"></param>
        public static void Update(int day, int weight, string group = GROUP_NORMAL)
        {
            // Worked case on the seed schedule: Update(20, 500) matches no row, so the table stays
            // as it was and GetWeigh(20) still gives 200 from day 25. Import(20, 500) would
            // instead add the row, so days 20 to 24 give 500, and younger ages also give 500
            // because day 20 becomes the earliest row.
            SqlSugarClient db = GetDb();
            // Changes only the weight of an existing day in this group. If no such row exists,
            // nothing is written and no row is added.
            db.Updateable(new LineData.Models.FeedModel(){ Weight = weight }).Where(t => t.Group == group && t.Day == day).UpdateColumns(t => new{ t.Weight }).ExecuteCommand();
        }

        /// <summary>
        /// 是否存在
        /// </summary>
        /// <param name="day"></param>
        public static bool IsExist(int day, string group = GROUP_NORMAL)
        {
            // A day counts as present only within the given group. The same day in another group
            // does not count.
            var result = GetDb().Queryable<LineData.Models.FeedModel>().Where(t => t.Day == day).Where(t => t.Group == group).First();
            // First yields null when no row matches, so the result is true only when a row has
            // this day and group. Checking here and then calling toAdd or Update gives the same
            // outcome as one Import call, split into two calls.
            return result != null ? true : false;
        }     

        /// <summary>
        /// 添加数据
        /// </summary>
        public static void toAdd(int day, int weight, string group = GROUP_NORMAL)
        {
            // Inserts without first checking whether the day exists. Use Import when the day may
            // already be in the group.
            GetDb().Insertable(new LineData.Models.FeedModel(){ Day = day, Weight = weight, Group = group }).ExecuteCommand();
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        public static void ToDelete(int day, string group = GROUP_NORMAL)
        {
            // Worked case on the seed schedule: deleting day 183 makes GetLast return the day 182
            // row, still 3100. Deleting day 25 makes day 26 the earliest row, so ages below 26
            // then take its 200.
            SqlSugarClient db = GetDb();
            // Removes every row for this day in the group. GetWeigh then falls back to the nearest
            // earlier day for that age.
            db.Deleteable<LineData.Models.FeedModel>().Where(t => t.Day == day).Where(t => t.Group == group).ExecuteCommand();
        }

        /// <summary>
        /// 获取末尾数据
        /// </summary>
        /// <returns></returns>
        public static FeedModel GetLast(string group = GROUP_NORMAL)
        {
            // Returns the row with the highest Day in the group, or null when the group has no
            // rows.
            return GetDb().Queryable<LineData.Models.FeedModel>().Where(t => t.Group == group).OrderBy(t => t.Day, OrderByType.Desc).First();
        }
    }
}
