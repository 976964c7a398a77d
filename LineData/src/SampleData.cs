/*
 * Records sample values stamped with the local time, pages through one source's samples newest
 * first, and trims the oldest ones. The trim uses SQLite rowid, LIMIT and VACUUM.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public class SampleData : DataBase
    {
        /// <summary>
        /// Source kinds stored in From; Get and Delete filter on FromNo only, not on From.
        /// </summary>
        public const int FROM_WEIGHT = 0;
        public const int FROM_VLT = 1;
        public const int FROM_OPT = 2;
        public const int FROM_NEXT = 3;
        public const int FROM_MAIN = 4;
        public const int FROM_BOARD = 5;
        public static void Add(int from, int fromNo, double value, string remark) {
            GetDb().Insertable(new SampleModel {
                FromNo = fromNo,
                CreateTime = DateTime.Now,
                From = from,
                Remark = remark,
                Value = value
            }).ExecuteCommand();
        }

        /// <summary>
        /// Newest first by Id; count receives the total number of matching rows for paging.
        /// </summary>
        public static List<SampleModel> Get(int fromNo, int page, int size, ref int count) {
            return GetDb().Queryable<SampleModel>()
                .OrderBy(t => t.Id, OrderByType.Desc)
                .Where(t => t.FromNo == fromNo)
                .ToPageList(page, size, ref count);
        }

        public static void Delete(int fromNo, int num) {
            var db = GetDb();
            // Deletes the num lowest-id rows for fromNo; with ids 10, 11 and 12 and num 2, rows 10
            // and 11 go. In SQLite a negative LIMIT has no bound, so a negative num removes all of
            // that source's rows.
            db.Ado.ExecuteCommand("delete from sample where FromNo=@fromNo and rowid in (select rowid from sample where FromNo=@fromNo order by id limit 0,@num)",
                new List<SugarParameter> {
                    new SugarParameter("@fromNo", fromNo),
                    new SugarParameter("@num", num)
                });
            // VACUUM rebuilds the whole database file to free the space the delete left, on every
            // call.
            db.Ado.ExecuteCommand("VACUUM");
        }
    }
}
