/*
 * Stores fermentation layer rows and changes their stir, speed and out flags with single-column
 * updates. The setters write only the named column for one Id and leave the rest of the row as it
 * is. Deleting a layer also detaches any tanks that pointed at it. When set through
 * ChangeOutStatus, the out flag stays on one marked layer per tank, which is what GetByOut reads.
 */
namespace LineData
{
    using LineData.Models;
    using System.Collections.Generic;
    using System.Linq;

    public class FermentData : DataBase
    {
        /// <summary>
        /// Values for StirStatus; ChangeStatus also accepts any other integer as given.
        /// </summary>
        public const int STATUS_CLOSE = 0;
        public const int STATUS_OPEN = 1;

        /// <summary>
        /// 单项获取
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public static FermentModel GetOne(int id)
        {
            return GetDb().Queryable<FermentModel>().Where(t => t.Id == id).First();
        }

        /// <summary>
        /// 获取所有发酵层列表
        /// </summary>
        /// <returns></returns>
        public static List<FermentModel> GetList()
        {
            return GetDb().Queryable<FermentModel>().OrderBy(t => t.No).ToList();
        }

        /// <summary>
        /// 新加发酵层
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static int ToAdd(FermentModel data)
        {
            return GetDb().Insertable<FermentModel>(data).ExecuteReturnIdentity();
        }

        /// <summary>
        /// 编辑发酵层
        /// </summary>
        /// <param name="data"></param>
        public static void ToEdit(FermentModel data)
        {
            GetDb().Updateable<FermentModel>(data).ExecuteCommand();
        }

        /// <summary>
        /// 删除发酵层
        /// </summary>
        /// <param name="id"></param>
        public static void ToDelete(int id)
        {
            var db = GetDb();
            // After the row is gone, tanks referring to it get FermentId 0; UpdateColumns limits
            // that write to the FermentId column so the other tank fields keep their values.
            db.Deleteable<FermentModel>().Where(t => t.Id == id).ExecuteCommand();
            db.Updateable(new TankModel { FermentId = 0 }).Where(t => t.FermentId == id).UpdateColumns(t => new { t.FermentId }).ExecuteCommand();
        }

        /// <summary>
        /// 判断编号是否存在
        /// </summary>
        /// <param name="no"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public static bool ExistNo(int no, int id)
        {
            // True when a different layer already has this number; pass the edited layer's Id to
            // exclude it.
            return GetDb().Queryable<FermentModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
        }

        /// <summary>
        /// 获取待显示的发酵层
        /// </summary>
        /// <returns></returns>
        public static List<FermentModel> GetByShow()
        {
            // Only layers with ShowStatus 1, in number order.
            return GetDb().Queryable<FermentModel>().OrderBy(t => t.No).Where(t => t.ShowStatus == 1).ToList();
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void ChangeStatus(int id, int status)
        {
            GetDb().Updateable<FermentModel>().SetColumns(t => new FermentModel { StirStatus = status }).Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 关全部搅拌
        /// </summary>
        public static void CloseAllStir()
        {
            // The always-true filter makes this apply to every layer.
            GetDb().Updateable<FermentModel>().SetColumns(t => new FermentModel { StirStatus = STATUS_CLOSE }).Where(t => true).ExecuteCommand();
        }

        /// <summary>
        /// 修改搅拌转速
        /// </summary>
        /// <param name="id"></param>
        /// <param name="stir"></param>
        public static void ChangeTransportStir(int id, int stir)
        {
            GetDb().Updateable<FermentModel>().SetColumns(t => new FermentModel { TransportStir = stir }).Where(t => t.Id == id).ExecuteCommand();
        }

        public static void ChangeAdvanceStir(int id, int advanceStir)
        {
            GetDb().Updateable<FermentModel>().SetColumns(t => new FermentModel { AdvanceStir = advanceStir }).Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 修改下缸状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void ChangeOutStatus(int id, int tankId, int status)
        {
            var db = GetDb();
            // Setting 1 first clears OutStatus on every layer of tankId, so the layer set here is
            // the only one marked for that tank; other values just write this layer.
            if (status == 1)
            {
                db.Updateable<FermentModel>().SetColumns(t => new FermentModel { OutStatus = 0 }).Where(t => t.TankId == tankId).ExecuteCommand();
            }
            db.Updateable<FermentModel>().SetColumns(t => new FermentModel { OutStatus = status }).Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 根据缸获取发酵层
        /// </summary>
        /// <param name="tankId"></param>
        /// <returns></returns>
        public static FermentModel GetByOut(int tankId)
        {
            // Returns the tank's layer marked out, or null when none is.
            return GetDb().Queryable<FermentModel>().Where(t => t.TankId == tankId).Where(t => t.OutStatus == 1).First();
        }
    }
}
