/*
 * Manages tower rows and their many-to-many links to tanks, held in TowerTankRelation rows.
 * Lookups in either direction go through that link table: from a tank to its towers, from a tower
 * to its tanks, and from tank group ids to the towers serving them. Link sets are replaced
 * wholesale, and deleting a tower removes its links first.
 */
namespace LineData
{
    using LineData.Models;
    using SqlSugar;
    using System.Collections.Generic;
    using System.Linq;

    public class TowerData : DataBase
    {
        /// <summary>
        /// Values for Status; GetByChecked only returns towers with STATUS_OPEN.
        /// </summary>
        public const int STATUS_CLOSE = 0;
        public const int STATUS_OPEN = 1;

        public static List<TowerModel> GetList(List<int> gids = null)
        {
            var db = GetDb();
            List<TowerModel> lts = null;
            if (gids == null) 
            {
                lts = db.Queryable<TowerModel>().OrderBy(t => t.No).ToList();
            }
            else
            {
                // gids are tank group ids: link rows are joined to their tanks and kept when the
                // tank's GroupId is listed, and every tower with at least one such tank is
                // returned once.
                var tids = db.Queryable<TowerTankRelation, TankModel>((w, t) => new JoinQueryInfos(JoinType.Left, w.TankId == t.Id)).Where((w, t) => gids.Contains(t.GroupId)).Select((w, t) => w.TowerId).ToList();
                lts = db.Queryable<TowerModel>().Where(w => tids.Contains(w.Id)).OrderBy(t => t.No).ToList();
            }
            return lts;
        }

        public static TowerModel GetOne(int id)
        {
            return GetDb().Queryable<TowerModel>().Where(t => t.Id == id).First();
        }

        public static int ToAdd(TowerModel data)
        {
            return GetDb().Insertable<TowerModel>(data).ExecuteReturnIdentity();
        }

        public static void ToEdit(TowerModel data)
        {
            GetDb().Updateable<TowerModel>(data).ExecuteCommand();
        }

        public static void ToDelete(int id)
        {
            var db = GetDb();
            db.Deleteable<TowerTankRelation>().Where(it => it.TowerId == id).ExecuteCommand();
            db.Deleteable<TowerModel>().Where(t => t.Id == id).ExecuteCommand();
        }

        public static bool ExistNo(int no, int id)
        {
            // True when another tower already has this number; the edited tower's Id is excluded.
            return GetDb().Queryable<TowerModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
        }

        public static List<int> GetTankIds(int id)
        {
            List<int> tids = new List<int>();
            var lts = GetDb().Queryable<TowerTankRelation>().Where(t => t.TowerId == id).ToList();
            foreach (var item in lts)
            {
                tids.Add(item.TankId);
            }
            return tids;
        }

        /// <summary>
        /// 根据缸获取塔, 塔需要启用
        /// </summary>
        /// <param name="tankId"></param>
        /// <returns></returns>
        public static TowerModel GetByChecked(int tankId)
        {
            // The condition on the link's TankId drops towers with no link, so only enabled towers
            // linked to the tank qualify; with several, First picks one without a set order.
            return GetDb().Queryable<TowerModel, TowerTankRelation>((w, t) => new JoinQueryInfos(JoinType.Left, w.Id == t.TowerId))
                    .Where((w, t) => t.TankId == tankId && w.Status == STATUS_OPEN).First();
        }

        public static List<TowerModel> GetByTank(int tankId)
        {
            // Linked towers for the tank, limited to those with CageNum above zero.
            return GetDb().Queryable<TowerModel, TowerTankRelation>((w, t) => new JoinQueryInfos(JoinType.Left, w.Id == t.TowerId))
                    .Where((w, t) => t.TankId == tankId && w.CageNum > 0).ToList();
        }

        public static List<TankModel> GetTanks(int id)
        {
            return GetDb().Queryable<TankModel, TowerTankRelation>((w, t) => new JoinQueryInfos(JoinType.Left, w.Id == t.TankId))
                .Where((w, t) => t.TowerId == id).ToList();
        }

        public static List<TowerTankRelation> GetRelations()
        {
            return GetDb().Queryable<TowerTankRelation>().ToList();
        }

        public static void UpdateTankRelation(int id, List<int> ids)
        {
            var db = GetDb();
            // Replaces the tower's whole link set: old links are deleted, then one row per id is
            // inserted, so a repeated id gives repeated rows.
            db.Deleteable<TowerTankRelation>().Where(it => it.TowerId == id).ExecuteCommand();

            List<TowerTankRelation> lt = new List<TowerTankRelation>();
            foreach (var item in ids)
            {
                lt.Add(new TowerTankRelation { TankId = item, TowerId = id });
            }
            db.Insertable<TowerTankRelation>(lt).ExecuteCommand();
        }

        /// <summary>
        /// 修改状态
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void ChangeStatus(int id, int status)
        {
            // Writes only the Status column of one tower.
            GetDb().Updateable<TowerModel>().SetColumns(t => new TowerModel { Status = status }).Where(t => t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 设置吊机夯机
        /// </summary>
        /// <param name="id"></param>
        /// <param name="status"></param>
        public static void ChangeAutoHammer(int id, int status)
        {
            // Writes only AutoHammer, with the status value stored as given.
            GetDb().Updateable<TowerModel>().SetColumns(t => new TowerModel { AutoHammer = status }).Where(t => t.Id == id).ExecuteCommand();
        }
    }
}
