/*
 * Reads and writes branch records, their links to meals and groups, and converts between day
 * counts and stored birthday timestamps. Branch rows go through Combine after loading and Change
 * before each insert or update in this class. The list readers attach the branch group and its
 * tank group number to each branch. The meal readers take each branch's day count and percent from
 * the meal link rows. Day values are whole days measured from today's midnight, in seconds since
 * 1970-01-01.
 */
namespace LineData
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using LineData.Models;

    public class BranchData : DataBase
    {
        /// <summary>
        /// Stage values read by GetDay(stage, birthday); any value other than STAGE_NORMAL or
        /// STAGE_PRE is handled like STAGE_BACK.
        /// </summary>
        public const int STAGE_NORMAL = 0;
        public const int STAGE_PRE = 1;
        public const int STAGE_BACK = 2;

        /// <summary>
        /// 自定义格子
        /// </summary>
        /// <param name="no"></param>
        /// <param name="fieldNo"></param>
        /// <param name="num"></param>
        /// <param name="gapWeight"></param>
        /// <returns></returns>
        public static BranchModel UpdateField(int no, int fieldNo, int num, int gapWeight)
        {
            var db = GetDb();
            //获取数据
            var data = db.Queryable<BranchModel>().Where(t => t.No == no).First();
            // Returns null without writing when no branch has this number; the lookup is by No,
            // not by Id.
            if (data == null)
            {
                return null;
            }
            data.Combine();//解析数据

            List<FieldInfo> lf = data.FieldList;
            if (data != null)
            {
                // Every field whose No matches is changed, so duplicates all get the new values;
                // if none matches, the row is still written back unchanged.
                foreach (var item in lf)
                {
                    if (item.No == fieldNo)
                    {
                        item.Num = num;
                        item.GapWeight = gapWeight; //修改数量
                    }
                }
            }

            data.Change();//序列化数据
            db.Updateable(data).ExecuteCommand();

            return data;
        }

        public static bool ExistNo(int no, int id)
        {
            // True when another row already uses this number; passing the edited row's own Id
            // keeps it from counting against itself.
            return GetDb().Queryable<BranchModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
        }

        public static int AddOne(BranchModel data)
        {
            data.Change();
            return GetDb().Insertable<BranchModel>(data).ExecuteReturnIdentity();
        }

        public static void SaveOne(BranchModel data)
        {
            data.Change();
            GetDb().Updateable<BranchModel>(data).ExecuteCommand();
        }

        public static void DeleteOne(int id)
        {
            var db = GetDb();
            // Meal links that point at the branch are removed first, then the branch itself.
            db.Deleteable<MealBranchRelation>().Where(it => it.BrachId == id).ExecuteCommand();
            db.Deleteable<BranchModel>().Where(t => t.Id == id).ExecuteCommand();
        }

        public static List<BranchModel> GetList(List<int> gids = null)
        {
            var db = GetDb();
            List<BranchModel> lt = null;
            // With no filter every branch is returned; otherwise gids are tank group ids, mapped
            // first to the branch groups under them and then to the branches in those groups.
            if (gids == null)
            {
                lt = db.Queryable<BranchModel>().OrderBy("No").ToList();
            }
            else
            {
                List<int> bgids = db.Queryable<BranchGroupModel>().Where(w => gids.Contains(w.TankGroupId)).Select(w => w.Id).ToList();
                lt = db.Queryable<BranchModel>().Where(t => bgids.Contains(t.GroupId)).OrderBy("No").ToList();
            }

            foreach (var item in lt)
            {
                item.Combine();
                // Runs two queries per branch; a missing group or tank group row reads as default
                // values, as in a left join.
                item.Group = db.Queryable<BranchGroupModel>().Where(t => t.Id == item.GroupId).First() ?? new BranchGroupModel();
                item.Group.TankGroupNo = db.Queryable<TankGroupModel>().Where(t => t.Id == item.Group.TankGroupId).First()?.No ?? 0;
            }
            return lt;
        }

        /// <summary>
        /// 获取树枝通过饭单
        /// </summary>
        /// <param name="mealId"></param>
        /// <param name="tankGroupId"></param>
        /// <returns></returns>
        public static List<BranchModel> GetListByMeal(int mealId, int tankGroupId, int dayCount)
        {
            var db = GetDb();
            // Only branches whose group belongs to tankGroupId are listed, whether or not the meal
            // links them.
            List<int> gids = db.Queryable<BranchGroupModel>().Where(w => w.TankGroupId == tankGroupId).Select(w => w.Id).ToList();
            List<BranchModel> lt = db.Queryable<BranchModel>().Where(w => gids.Contains(w.GroupId)).OrderBy(b => b.No).Distinct().Select<BranchModel>().ToList();
            // Keyed by branch id; ToDictionary throws if the meal has two link rows for the same
            // branch.
            var mealBranchs = db.Queryable<MealBranchRelation>().Where(it => it.MealId == mealId).ToList().ToDictionary(it => it.BrachId, it => new MealBranchRelation { BrachId = it.BrachId, DayCount = it.DayCount, Percent = it.Percent, MealId = it.MealId });

            foreach (BranchModel item in lt)
            {
                item.Combine();
                item.Group = db.Queryable<BranchGroupModel>().Where(t => t.Id == item.GroupId).First() ?? new BranchGroupModel();
                item.Group.TankGroupNo = db.Queryable<TankGroupModel>().Where(t => t.Id == item.Group.TankGroupId).First()?.No ?? 0;
                // Linked branches take day count and percent from the link; others get the
                // caller's dayCount and a full 100 percent, with IsMeal left as loaded.
                if (mealBranchs.ContainsKey(item.Id))
                {
                    item.IsMeal = true;
                    item.DayCount = mealBranchs[item.Id].DayCount;
                    item.Percent = mealBranchs[item.Id].Percent;
                }
                else
                {
                    item.DayCount = dayCount;
                    item.Percent = 100;
                }
            }
            return lt;
        }

        /// <summary>
        /// 获取树枝通过饭单
        /// </summary>
        /// <param name="mealId"></param>
        /// <returns></returns>
        public static List<BranchModel> GetListForMeal(int mealId)
        {
            var db = GetDb();
            var mb = db.Queryable<MealBranchRelation>().Where(it => it.MealId == mealId).ToList().ToDictionary(it => it.BrachId, it => new MealBranchRelation { BrachId = it.BrachId, DayCount = it.DayCount, MealId = it.MealId, Percent = it.Percent });
            var bid = mb.Select(t => t.Value.BrachId).ToList();
            // Only linked branches are loaded, so the dictionary lookups below always find their
            // key.
            var lb = db.Queryable<BranchModel>().Where(t => bid.Contains(t.Id)).ToList();
            foreach (var item in lb)
            {
                item.DayCount = mb[item.Id].DayCount;
                item.Percent = mb[item.Id].Percent;
            }
            return lb;
        }

        public static int GetDay(int birthday)
        {
            int d = 0;
            // A birthday of 0 means unset and yields 0 days. Otherwise the difference is truncated
            // toward zero: a birthday three days before today's midnight gives 259200 / 86400 = 3,
            // and one two days ahead gives -2.
            if (birthday != 0)
            {
                d = (getToday() - birthday) / 60 / 60 / 24;
            }
            return d;
        }

        public static int GetBirthday(int day)
        {
            // Inverse of GetDay for whole days: day 5 gives today minus 432000 seconds, and a
            // negative day gives a future time.
            return getToday() - day * 60 * 60 * 24;
        }

        public static int GetDay(int stage, int birthday)
        {
            int d;
            // NORMAL keeps the signed day count; PRE returns days left until the birthday, so -2
            // becomes 2 and a reached birthday gives 0; other stages count days since the
            // birthday, clamping a future one to 0.
            if (stage == STAGE_NORMAL)
            {
                d = GetDay(birthday);
            }
            else if (stage == STAGE_PRE)
            {
                d = GetDay(birthday);
                if (d >= 0)
                {
                    d = 0;
                }
                else
                {
                    d = -d;
                }
            }
            else
            {
                d = GetDay(birthday);
                if (d < 0)
                {
                    d = 0;
                }
            }
            return d;
        }

        private static int getToday()
        {
            // Midnight of the local calendar date, counted in seconds from 1970-01-01 with no time
            // zone adjustment.
            return (int)(new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day) - new DateTime(1970, 1, 1)).TotalSeconds;
        }
    }
}
