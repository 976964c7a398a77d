/*
 * Reads and writes AscentModel rows through SqlSugar, getting the database handle from the
 * inherited GetDb on every call. Each method builds and runs its own query or command at once, so
 * calls stand alone and nothing is cached between them. List, add, edit and delete work on whole
 * records. The Change methods and CloseAllStir each write a single column and leave the rest of
 * the row unchanged.
 */
using System;
using System.Collections.Generic;
using LineData.Models;
using SqlSugar;

namespace LineData
{
    /// <summary>
    /// Every member is static and used without an instance; all state lives in the database.
    /// </summary>
    public class AscentData : DataBase
    {
        /// <summary>
        /// 回罐类型列表
        /// </summary>
        /// <returns></returns>
        public static List<AscentModel> GetList()
        {
            // Returns every row sorted by No ascending; an empty table gives an empty list.
            return GetDb().Queryable<AscentModel>()
               .OrderBy(t => t.No, OrderByType.Asc)
               .ToList();
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="data"></param>
        public static int ToAdd(AscentModel data)
        {
            // ExecuteReturnIdentity inserts the row and returns the identity value the database
            // generated for it.
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }

        /// <summary>
        /// 编辑
        /// </summary>
        /// <param name="data"></param>
        public static void ToEdit(AscentModel data)
        {
            // Updateable with an entity finds the row by primary key and writes all of its
            // columns. data must therefore carry the existing Id and every field filled in, or
            // blank fields overwrite stored values.
            GetDb().Updateable(data).ExecuteCommand();
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        public static void ToDelete(int id)
        {
            var db = GetDb();

            // The record is removed first, then every TankModel whose AscentId equals id gets
            // AscentId 0. UpdateColumns limits that update to AscentId, so the other tank columns
            // keep their values. An id that does not exist deletes nothing but still clears tanks
            // that refer to it.
            db.Deleteable<AscentModel>().Where(t => t.Id == id).ExecuteCommand();

            //回罐类型置空
            db.Updateable(new TankModel { AscentId = 0 }).Where(t => t.AscentId == id).UpdateColumns(t => new { t.AscentId }).ExecuteCommand();
        }

        /// <summary>
        /// 编号是否存在
        /// </summary>
        /// <param name="no"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool ExistNo(int no, int id)
        {
            // True when another row already uses no; leaving out the row's own Id lets an edit
            // keep its number. Example: with rows {Id 3, No 5} and {Id 4, No 6}, ExistNo(5, 3) is
            // false and ExistNo(6, 3) is true.
            return GetDb().Queryable<AscentModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
        }

        /// <summary>
        /// 罐配置列表
        /// </summary>
        /// <returns></returns>
        public static List<AscentModel> GetByShow()
        {
            // Same order as GetList, but keeps only rows whose ShowStatus is exactly 1.
            return GetDb().Queryable<AscentModel>()
           .OrderBy(t => t.No, OrderByType.Asc)
           .Where(t => t.ShowStatus == 1)
           .ToList();
        }

        /// <summary>
        /// 更改搅拌状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void ChangeStatus(int id, int status)
        {
            // SetColumns writes only StirStatus, on the row with this Id; an unknown id updates
            // nothing.
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { StirStatus = status })
                .Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 关闭所有搅拌
        /// </summary>
        public static void CloseAllStir()
        {
            // The always-true filter makes the update reach every row, so StirStatus becomes 0
            // across the table.
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { StirStatus = 0 })
                .Where(t => true).ExecuteCommand();
        }
        /// <summary>
        /// 修改中转罐搅拌
        /// </summary>
        /// <param name="id"></param>
        /// <param name="stir"></param>
        public static void ChangeTransportStir(int id, int stir)
        {
            // This and the setters below share one pattern: one column, one row chosen by Id, and
            // no check that the row exists.
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { TransportStir = stir })
                .Where(t => t.Id == id).ExecuteCommand();
        }
        /// <summary>
        /// 设置中转罐回流标记
        /// </summary>
        /// <param name="id"></param>
        /// <param name="transportReflux"></param>
        public static void ChangeTransportReflux(int id, int transportReflux)
        {
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { TransportReflux = transportReflux })
                .Where(t => t.Id == id).ExecuteCommand();
        }



        /// <summary>
        /// 设置中转供料标记
        /// </summary>
        /// <param name="id"></param>
        /// <param name="transportSupply"></param>
        public static void ChangeTransportSupply(int id, int transportSupply)
        {
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { TransportSupply = transportSupply })
                .Where(t => t.Id == id).ExecuteCommand();
        }


        /// <summary>
        /// 运行
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public static void ChangeTransportRun(int id, int data)
        {
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { TransportRun = data })
                .Where(t => t.Id == id).ExecuteCommand();
        }


        /// <summary>
        /// 保持
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public static void ChangeTransportSuspend(int id, int data)
        {
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { TransportSuspend = data })
                .Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 最后加料重量
        /// </summary>
        /// <param name="id"></param>
        /// <param name="data"></param>
        public static void ChangeLastWeight(int id, double data)
        {
            // Stores the weight as given; no range or sign check is made.
            GetDb().Updateable<AscentModel>()
                .SetColumns(t => new AscentModel { LastWeight = data })
                .Where(t => t.Id == id).ExecuteCommand();
        }
    }
}
