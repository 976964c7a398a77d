/*
 * Keeps rinsing units in the database: lists them by No, fetches one by Id, adds, edits, deletes
 * and checks No for clashes. A delete also sets RinsingId to 0 on every tank that referenced the
 * removed unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public class RinsingData : DataBase
    {
        public static List<RinsingModel> GetList() {
            return GetDb().Queryable<RinsingModel>()
                .OrderBy(t => t.No, OrderByType.Asc)
                .ToList();
        }

        /// <summary>
        /// Returns null if no rinsing row has this Id.
        /// </summary>
        public static RinsingModel GetOne(int id) {
            return GetDb().Queryable<RinsingModel>().Where(t => (t.Id == id)).First();
        }

        public static int ToAdd(RinsingModel data) {
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }


        public static void ToEdit(RinsingModel data) {
            GetDb().Updateable(data).ExecuteCommand();
        }

        /// <summary>
        /// The unit row is removed first, and then the tank links to it are cleared.
        /// </summary>
        public static void ToDelete(int id) {
            var db = GetDb();
            db.Deleteable<RinsingModel>().Where(t => (t.Id == id)).ExecuteCommand();
            // Restricted to RinsingId, so the blank TankModel's other fields are not written over
            // tank data.
            db.Updateable<TankModel>(new TankModel { RinsingId = 0 }).Where(t => t.RinsingId == id).UpdateColumns(t => new { t.RinsingId }).ExecuteCommand();
        }

        /// <summary>
        /// True when another row, one whose Id is not id, already uses No.
        /// </summary>
        public static bool ExistNo(int no, int id) {
            return GetDb().Queryable<RinsingModel>()
                .Where(t => (t.Id != id))
                .Where(t => (t.No == no)).Count() > 0;
        }
    }
}
