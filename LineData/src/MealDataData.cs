/*
 * Stores timestamped data strings per tank group as MealDataModel rows and reads them back with
 * the group's display number attached, newest first when paged.
 */
using LineData.Models;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LineData
{
    public partial class MealDataData : DataBase
    {
        public static List<MealDataModel> GetPage(int index, int size)
        {
            // The left join keeps snapshots whose tank group no longer exists and reports
            // TankGroupNo 0 for them.
            var db = GetDb();

            // 左连表进行查询
            return db.Queryable<MealDataModel, TankGroupModel>((w, t) =>
                    new JoinQueryInfos(JoinType.Left, w.TankGroupId == t.Id))
                    .OrderBy((w, t) => w.Id, OrderByType.Desc)
                    .Select((w, t) => new MealDataModel()
                    {
                        Id = w.Id,
                        Data = w.Data,
                        CreateTime = w.CreateTime,
                        TankGroupId = w.TankGroupId,
                        TankGroupNo = t == null ? 0 : t.No
                    }).ToPageList(index, size);
        }

        public static int GetCount()
        {
            // Counts without the join; since a left join drops no rows, this matches the total
            // that GetPage pages through.
            return GetDb().Queryable<MealDataModel>().Count();
        }

        public static void ToAdd(int groupId, string data)
        {
            // CreateTime is the local clock at the time of insert.
            GetDb().Insertable<MealDataModel>(new MealDataModel()
            {
                TankGroupId = groupId,
                Data = data,
                CreateTime = DateTime.Now
            }).ExecuteCommand();
        }

        /// <summary>
        /// Unlike GetPage, this uses two queries: first the snapshot by Id, then its tank group.
        /// </summary>
        public static MealDataModel GetOne(int id)
        {
            var db = GetDb();
            // As in GetPage, a missing tank group leaves TankGroupNo 0; a missing snapshot gives
            // null.
            var data = db.Queryable<MealDataModel>().Where(t => t.Id == id).First();
            if (data != null)
            {
                data.TankGroupNo = db.Queryable<TankGroupModel>().Where(t => t.Id == data.TankGroupId).First()?.No ?? 0;
            }
            return data;
        }
    }
}
