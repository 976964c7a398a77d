/*
 * Reads every branch switch row, and replaces the whole table with a given list.
 */
using System.Collections.Generic;
using System.Linq;
using LineData.Models;

namespace LineData
{
    public class BranchSwitchData : DataBase
    {
        public static List<BranchSwitchModel> GetList() {
            return GetDb().Queryable<BranchSwitchModel>()
               .ToList();
        }

        public static void UpdateAll(List<BranchSwitchModel> data) {
            var db = GetDb();
            // With no condition this removes every stored row, so the inserted list becomes the
            // full set.
            db.Deleteable<BranchSwitchModel>().ExecuteCommand();
            db.Insertable<BranchSwitchModel>(data).ExecuteCommand();
        }
    }
}
