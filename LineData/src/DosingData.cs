/*
 * Keeps dosing units in the database. It lists them by No, adds, edits and deletes them, and
 * checks No for clashes. It also sets the stir status of one unit or of all units, and deleting a
 * unit also unlinks tanks that point at it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public class DosingData : DataBase
    {
        /// <summary>
        /// Values for StirStatus; ChangeStatus takes any int, and CloseAllStir writes STATUS_CLOSE.
        /// </summary>
        public const int STATUS_CLOSE = 0;
        public const int STATUS_OPEN = 1;
        public static List<DosingModel> GetList() {
            return GetDb().Queryable<DosingModel>()
                .OrderBy(t => t.No, OrderByType.Asc)
                .ToList();
        }

        /// <summary>
        /// Returns the identity value the database assigned to the new row.
        /// </summary>
        public static int ToAdd(DosingModel data) {
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }

        public static void ToEdit(DosingModel data) {
            GetDb().Updateable(data).ExecuteCommand();
        }

        public static void ToDelete(int id) {
            var db = GetDb();
            db.Deleteable<DosingModel>().Where(t => (t.Id == id)).ExecuteCommand();
            // Only DosingId is written, so the blank TankModel's other default fields do not
            // overwrite tank data.
            db.Updateable<TankModel>(new TankModel { DosingId = 0 }).Where(t => t.DosingId == id).UpdateColumns(t => new { t.DosingId }).ExecuteCommand();
        }

        /// <summary>
        /// True when a row with a different Id already uses this No; editing Id 5 with No 3 ignores
        /// row 5 itself.
        /// </summary>
        public static bool ExistNo(int no, int id) {
            return GetDb().Queryable<DosingModel>()
                .Where(t => (t.Id != id))
                .Where(t => (t.No == no)).Count() > 0;
        }

        /// <summary>
        /// Only units with ShowStatus equal to 1, lowest No first.
        /// </summary>
        public static List<DosingModel> GetByShow() {
            return GetDb().Queryable<DosingModel>()
                .OrderBy(t => t.No, OrderByType.Asc)
                .Where(t => (t.ShowStatus == 1)).ToList();
        }

        public static void ChangeStatus(int id, int status) {
            GetDb().Updateable<DosingModel>().SetColumns(t => new DosingModel {
                StirStatus = status
            }).Where(t => (t.Id == id)).ExecuteCommand();
        }

        public static void CloseAllStir() {
            // The always-true condition makes the update reach every dosing row.
            GetDb().Updateable<DosingModel>().SetColumns(t => new DosingModel {
                StirStatus = STATUS_CLOSE
            }).Where(t => true).ExecuteCommand();
        }
    }
}
