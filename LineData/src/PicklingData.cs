/*
 * Keeps pickling units in the database. It lists them, adds, edits and deletes them, and finds
 * clashing No values. It also returns the units marked for showing and sets stir status for one
 * unit or for every unit. Deleting a unit also unlinks tanks that reference it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public class PicklingData : DataBase
    {
        /// <summary>
        /// Stir state values used with StirStatus; ChangeStatus does not check that its argument is
        /// one of them.
        /// </summary>
        public const int STATUS_CLOSE = 0;
        public const int STATUS_OPEN = 1;

        public static List<PicklingModel> GetList() {
            return GetDb().Queryable<PicklingModel>()
                .OrderBy(t => t.No, OrderByType.Asc)
                .ToList();
        }

        /// <summary>
        /// The return value is the new row's identity from the database.
        /// </summary>
        public static int ToAdd(PicklingModel data) {
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }


        public static void ToEdit(PicklingModel data) {
            GetDb().Updateable(data).ExecuteCommand();
        }

        /// <summary>
        /// Deletes the unit and then sets PicklingId to 0 on tanks that point at this id. Only that
        /// one column is written.
        /// </summary>
        public static void ToDelete(int id) {
            var db = GetDb();
            db.Deleteable<PicklingModel>().Where(t => (t.Id == id)).ExecuteCommand();
            // Without UpdateColumns the default values of this new TankModel would be written into
            // the tank's other columns too.
            db.Updateable<TankModel>(new TankModel { PicklingId = 0 }).Where(t => t.PicklingId == id).UpdateColumns(t => new { t.PicklingId }).ExecuteCommand();
        }

        /// <summary>
        /// A row whose Id equals id is excluded, so an edited unit does not clash with itself; pass
        /// the unit's own Id when editing.
        /// </summary>
        public static bool ExistNo(int no, int id) {
            return GetDb().Queryable<PicklingModel>()
                .Where(t => (t.Id != id))
                .Where(t => (t.No == no)).Count() > 0;
        }

        /// <summary>
        /// Filters to ShowStatus 1 and sorts by No ascending.
        /// </summary>
        public static List<PicklingModel> GetByShow() {
            return GetDb().Queryable<PicklingModel>()
                .OrderBy(t => t.No, OrderByType.Asc)
                .Where(t => (t.ShowStatus == 1)).ToList();
        }

        /// <summary>
        /// Sets only StirStatus on the row with this Id; other columns stay as stored.
        /// </summary>
        public static void ChangeStatus(int id, int status) {
            GetDb().Updateable<PicklingModel>().SetColumns(t => new PicklingModel {
                StirStatus = status
            }).Where(t => (t.Id == id)).ExecuteCommand();
        }

        /// <summary>
        /// Where(t =&gt; true) matches every row, so all units get STATUS_CLOSE.
        /// </summary>
        public static void CloseAllStir() {
            GetDb().Updateable<PicklingModel>().SetColumns(t => new PicklingModel {
                StirStatus = STATUS_CLOSE
            }).Where(t => true).ExecuteCommand();
        }
    }
}
