/*
 * Records each forage weighing as a ForageModel row and deducts it from the stock total kept as
 * text under the config key FORAGE_WEIGHT; the reads return rows newest-first by Id, as a page, a
 * count or the last few.
 */
using LineData.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LineData
{
    public partial class ForageData : DataBase
    {
        public static void AddOne(double weight)
        {
            // The record is inserted before the stock is read and written back, so a failing parse
            // of FORAGE_WEIGHT still leaves the new row in place.
            var db = GetDb();

            // 增加记录
            db.Insertable(new ForageModel()
            {
                CreateTime = DateTime.Now,
                DateNum = long.Parse(DateTime.Now.ToString("yyyyMMdd")),
                Weight = weight
            }).ExecuteCommand();

            // 减少原料仓存量
            double v = double.Parse(ConfigData.GetOne("FORAGE_WEIGHT"));
            // There is no lower bound: a stock of 10.00 minus a weight of 12.5 stores -2.50.
            v -= weight;
            ConfigData.UpdateValue("FORAGE_WEIGHT", v.ToString("0.00"));
        }

        public static int GetCount()
        {
            var db = GetDb();
            return db.Queryable<ForageModel>().Count();
        }

        public static List<ForageModel> GetPage(int page, int size)
        {
            var db = GetDb();
            return db.Queryable<ForageModel>().OrderBy(t => t.Id, SqlSugar.OrderByType.Desc).ToPageList(page, size);
        }

        public static List<ForageModel> GetLast(int count)
        {
            var db = GetDb();
            return db.Queryable<ForageModel>().OrderBy(t => t.Id, SqlSugar.OrderByType.Desc).Take(count).ToList();
        }
    }
}
