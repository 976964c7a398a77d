/*
 * Keeps a history of meal-plan records (MealHistoryModel) with add, delete, paged and date-range
 * reads, each read optionally limited to a list of tank group ids. Change() runs on each record
 * before it is inserted and Combine() on each record read back, and both reads order by Id
 * descending.
 */
using LineData.Models;
using SqlSugar;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LineData
{
    public partial class MealHistoryData : DataBase
    {
        public static int AddOne(MealHistoryModel data)
        {
            data.Change();
            return GetDb().Insertable<MealHistoryModel>(data).ExecuteReturnIdentity();
        }

        public static void DeleteOne(int id)
        {
            GetDb().Deleteable<MealHistoryModel>().Where(t => t.Id == id).ExecuteCommand();
        }

        public static List<MealHistoryModel> GetPage(int page, int size, out int count, List<int> gids = null)
        {
            // ToPageList fills count through ref with the number of matching rows before paging,
            // and a ref argument must already hold a value.
            count = 0;
            var db = GetDb();
            List<MealHistoryModel> result = null;
            if (gids == null)
            {
                result = db.Queryable<MealHistoryModel>().OrderBy(s => s.Id, OrderByType.Desc).ToPageList(page, size, ref count);
            }
            else
            {
                // An empty gids list matches no rows, unlike null, which means all groups.
                result = db.Queryable<MealHistoryModel>().Where(s => gids.Contains(s.TankGroupId)).OrderBy(s => s.Id, OrderByType.Desc).ToPageList(page, size, ref count);
            }

            foreach (var item in result)
            {
                item.Combine();
            }
            return result;
        }

        public static List<MealHistoryModel> GetByDate(DateTime start, DateTime end, List<int> gids = null)
        {
            var db = GetDb();
            List<MealHistoryModel> result = null;
            if (gids == null)
            {
                // The range is half-open, with start included and end excluded, so midnight to the
                // next midnight covers exactly one day; the results are not paged.
                result = db.Queryable<MealHistoryModel>().OrderBy(s => s.Id, OrderByType.Desc).Where(t => t.CreateTime >= start && t.CreateTime < end).ToList();
            }
            else
            {
                result = db.Queryable<MealHistoryModel>().Where(s => gids.Contains(s.TankGroupId)).OrderBy(s => s.Id, OrderByType.Desc).Where(t => t.CreateTime >= start && t.CreateTime < end).ToList();
            }

            foreach (var item in result)
            {
                item.Combine();
            }
            return result;
        }
    }
}
