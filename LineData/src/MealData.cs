/*
 * Reads and writes meal plans (MealModel) for fermentation tank groups and the MealBranchRelation
 * rows that link each plan to branches. Plans loaded for display have Combine() called and their
 * TankGroupNo filled from TankGroupModel, while AddOne and SaveOne call Change() before writing.
 * Deleting a plan removes its branch relations first.
 */
using LineData.Models;
using System;
using System.Collections.Generic;
using System.Linq;

namespace LineData
{
    public partial class MealData : DataBase
    {
        /// <summary>
        /// 出料阀关
        /// </summary>
        public const int DUMP_CLOSE = 0;
        /// <summary>
        /// 出料阀开
        /// </summary>
        public const int DUMP_OPEN = 1;

        /// <summary>
        /// 获取方案列表
        /// </summary>
        /// <param name="groupId">发酵罐组id，0 获取全部</param>
        /// <returns></returns>
        public static List<MealModel> GetList(int groupId = 0)
        {
            List<MealModel> result = null;
            // Only a positive id filters; 0 or a negative id returns every plan.
            if (groupId > 0)
                result = GetList(new List<int> { groupId });
            else
                result = GetList(null);

            return result;
        }

        /// <summary>
        /// 获取方案列表
        /// </summary>
        /// <param name="gids">发酵罐组id列表，null 获取全部</param>
        /// <returns></returns>
        public static List<MealModel> GetList(List<int> gids)
        {
            var db = GetDb();
            List<MealModel> all = null;
            // A null list returns all plans, while an empty list matches none.
            if (gids == null)
            {
                all = db.Queryable<MealModel>().OrderBy("StartTime").ToList();
            }
            else
            {
                all = db.Queryable<MealModel>().Where(t => gids.Contains(t.TankGroupId)).OrderBy("StartTime").ToList();
            }


            foreach (var item in all)
            {
                item.Combine();
                // This runs one extra query per plan and expects every TankGroupId to exist, since
                // First() yields null for a missing group and reading No then throws.
                item.TankGroupNo = db.Queryable<TankGroupModel>().Where(w => w.Id == item.TankGroupId).First().No; // 转换成发酵罐组编号，方便前端
            }

            // LINQ OrderBy is stable, so plans keep their StartTime order within each group: group
            // numbers 2, 1, 2 with start times a < b < c come out as 1(b), 2(a), 2(c).
            all = all.OrderBy(w => w.TankGroupNo).ToList();

            return all;
        }


        /// <summary>
        /// 获取方案支路关系
        /// </summary>
        /// <returns></returns>
        public static List<MealBranchRelation> GetRelations()
        {
            var db = GetDb();
            return db.Queryable<MealBranchRelation>().ToList();
        }

        /// <summary>
        /// 新建一个方案
        /// </summary>
        /// <param name="data">完整信息</param>
        /// <returns></returns>
        public static int AddOne(MealModel data)
        {
            var db = GetDb();

            data.Change();

            // Returns the database-generated Id of the new plan.
            return db.Insertable<MealModel>(data).ExecuteReturnIdentity();
        }

        /// <summary>
        /// 保存方案
        /// 请注意：方案修改，原有执行中的不能受到影响
        /// </summary>
        /// <param name="data"></param>
        public static void SaveOne(MealModel data)
        {
            var db = GetDb();

            data.Change();

            // Writes all columns of the row matched by data's primary key.
            db.Updateable<MealModel>(data).ExecuteCommand();
        }

        /// <summary>
        /// 修改方案支路关系
        /// </summary>
        /// <param name="ids">所有参与方案支路id</param>
        /// <param name="dayCounts">数量</param>
        /// <param name="percents">百分比</param>
        public static void UpdateBranchRelation(int mealId, List<int> ids, List<int> dayCounts, List<int> percents)
        {
            var db = GetDb();

            // 先删除之前的
            db.Deleteable<MealBranchRelation>().Where(it => it.MealId == mealId).ExecuteCommand();

            var q = new List<MealBranchRelation>();
            // ids, dayCounts and percents are parallel lists, and the latter two must be at least
            // as long as ids. For example, ids [3,5], dayCounts [2,4] and percents [60,40] give
            // two rows: branch 3 with 2 and 60, and branch 5 with 4 and 40.
            for (int i = 0; i < ids.Count; i++)
            {
                q.Add(new MealBranchRelation()
                {
                    BrachId = ids[i],
                    MealId = mealId,
                    DayCount = dayCounts[i],
                    Percent = percents[i],
                });
            }
            db.Insertable<MealBranchRelation>(q).ExecuteCommand();
        }

        /// <summary>
        /// 删除方案
        /// </summary>
        /// <param name="mealId"></param>
        public static void DeleteOne(int mealId)
        {
            var db = GetDb();

            // 先删除支路关系
            db.Deleteable<MealBranchRelation>().Where(it => it.MealId == mealId).ExecuteCommand();
            // 后删除方案
            db.Deleteable<MealModel>().Where(t => t.Id == mealId).ExecuteCommand();
        }
    }
}
