/*
 * Keeps hot units in the database: lists them by No, fetches one by Id, adds, edits, deletes and
 * checks No for clashes. Deleting a unit also sets HotId to 0 on tanks linked to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public class HotData : DataBase
    {
        public static List<HotModel> GetList() {
            return GetDb().Queryable<HotModel>()
                .OrderBy(t => t.No, OrderByType.Asc)
                .ToList();
        }

        /// <summary>
        /// Gives null when no row has this Id.
        /// </summary>
        public static HotModel GetOne(int id) {
            return GetDb().Queryable<HotModel>().Where(t => (t.Id == id)).First();
        }

        public static int ToAdd(HotModel data) {
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }

        public static void ToEdit(HotModel data) {
            GetDb().Updateable(data).ExecuteCommand();
        }

        /// <summary>
        /// The unit row goes first, then tank links to it are cleared.
        /// </summary>
        public static void ToDelete(int id) {
            var db = GetDb();
            db.Deleteable<HotModel>().Where(t => (t.Id == id)).ExecuteCommand();
            // UpdateColumns limits the write to HotId, leaving the other tank fields as stored.
            db.Updateable<TankModel>(new TankModel { HotId = 0 }).Where(t => t.HotId == id).UpdateColumns(t => new { t.HotId }).ExecuteCommand();
        }

        /// <summary>
        /// Returns true if a different row already holds this No.
        /// </summary>
        public static bool ExistNo(int no, int id) {
            return GetDb().Queryable<HotModel>()
                .Where(t => (t.Id != id))
                .Where(t => (t.No == no)).Count() > 0;
        }
    }
}
