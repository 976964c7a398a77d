/*
 * Manages tank group rows: listing them by No, optionally limited to a set of ids, giving new
 * groups the next free number, checking number clashes and references from branch groups, and
 * updating single flags or fields. HasRelation is meant to be asked before DeleteOne, which
 * removes the row without looking at branch groups.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SqlSugar;
using LineData.Models;

namespace LineData
{
    /// <summary>
    /// 罐组数据
    /// </summary>
    public class TankGroupData : DataBase
    {
        /// <summary>
        /// 获取集合
        /// </summary>
        public static List<TankGroupModel> GetList(List<int> gids = null)
        {
            List<TankGroupModel> lst = null;
            SqlSugarClient db = GetDb();

            // A null list returns every group; a non-null list, even an empty one, filters on its
            // ids.
            if (gids == null)
            {
                lst = db.Queryable<TankGroupModel>().OrderBy("No").ToList();
            }
            else
            {
                lst = db.Queryable<TankGroupModel>().Where(w => gids.Contains(w.Id)).OrderBy("No").ToList();
            }

            return lst;
        }

        /// <summary>
        /// 存在编号
        /// </summary>
        public static bool ExistNo(int no, int id)
        {
            return GetDb().Queryable<TankGroupModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
        }
        
        /// <summary>
        /// 添加
        /// </summary>
        public static int AddOne(TankGroupModel data)
        {
            SqlSugarClient db = GetDb();
            // A No of 0 asks for automatic numbering: with groups numbered up to 4 the new group
            // gets 5, and with no groups Max gives 0 so it gets 1.
            if (data.No == 0)
            {
                int no = db.Queryable<TankGroupModel>().Max(t => t.No);

                if (no == 0)
                {
                    data.No = 1;
                }
                else
                {
                    data.No = no + 1;
                }
            }
            return db.Insertable(data).ExecuteReturnIdentity();
        }

        /// <summary>
        /// 保存
        /// </summary>
        public static void SaveOne(TankGroupModel data)
        {
            GetDb().Updateable(data).ExecuteCommand();
        }

        /// <summary>
        /// 有引用
        /// </summary>
        public static bool HasRelation(int id)
        {
            // A tank group counts as in use when any branch group names it in TankGroupId.
            return GetDb().Queryable<BranchGroupModel>().Where(t => t.TankGroupId == id).Count() > 0;
        }
        
        /// <summary>
        /// 删除
        /// </summary>
        public static void DeleteOne(int id)
        {
            GetDb().Deleteable<TankGroupModel>().Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 保存配餐运行
        /// </summary>
        public static void SaveMealRun(int id, string mealRun)
        {
            // Only the MealRun column of the row with this id is written, so the other fields of
            // the new model, left at their defaults, do not overwrite stored values.
            GetDb().Updateable(new TankGroupModel { MealRun = mealRun }).Where(t => t.Id == id).
                UpdateColumns(t => new { t.MealRun }).ExecuteCommand();
        }

        /// <summary>
        /// 保存配餐模式
        /// </summary>
        public static void SaveIsMeal(int id, bool isMeal)
        {
            // Likewise only IsMeal is written for the given id.
            GetDb().Updateable(new TankGroupModel { IsMeal = isMeal }).Where(t => t.Id == id).
                UpdateColumns(t => new { t.IsMeal }).ExecuteCommand();
        }
    }
}
