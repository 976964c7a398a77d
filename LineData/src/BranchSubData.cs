using System;
using System.Collections.Generic;
using System.Linq;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    public class BranchSubData : DataBase
    {
        /// <summary>
        /// Returns true when another row already uses this No. The row with this id is left out, so
        /// an edited row does not clash with itself. Pass 0 for a new row.
        /// </summary>
        public static bool ExistNo(int no,int id) {
            return GetDb().Queryable<BranchSubModel>()
                .Where(t => (t.Id != id))
                .Where(t => (t.No == no)).Count() > 0;
        }

        /// <summary>
        /// Change() runs before the insert so the model's fields are brought up to date before they
        /// are written.
        /// </summary>
        public static int AddOne(BranchSubModel data) {
            data.Change();
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }

        public static void SaveOne(BranchSubModel data) {
            data.Change();
            GetDb().Updateable(data).ExecuteCommand();
        }

        public static void DeleteOne(int id) {
            GetDb().Deleteable<BranchSubModel>().Where(t => (t.Id == id)).ExecuteCommand();
        }

        /// <summary>
        /// Rows come back in No order. Each row gets Combine() and then its group, with that
        /// group's tank group No, using two extra queries per row; a missing row reads as default
        /// values.
        /// </summary>
        public static List<BranchSubModel> GetList(List<int> gids = null) {
            var db = GetDb();
            var list = db.Queryable<BranchSubModel>().OrderBy("No").ToList();

            foreach (var item in list) {
                item.Combine();
                item.Group = db.Queryable<BranchGroupModel>().Where(t => t.Id == item.GroupId).First() ?? new BranchGroupModel();
                item.Group.TankGroupNo = db.Queryable<TankGroupModel>().Where(t => t.Id == item.Group.TankGroupId).First()?.No ?? 0;
            }
            return list;
        }
    }
}
