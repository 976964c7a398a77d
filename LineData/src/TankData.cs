/*
 * Reads and writes tank rows through the shared database client from DataBase. GetList(int) turns
 * one group id into a group filter and hands it to GetList(List<int>), which joins each tank to
 * its group for GroupNo and then fills each tank's linked ascent, ferment, dosing and pickling
 * records with further per-tank queries. Gets uses the same join and order but returns tanks
 * without the group number or linked records. The remaining methods insert, update and delete
 * tanks, check for duplicate numbers and store a tank's last weight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SqlSugar;
using LineData.Models;
using System.Linq.Expressions;

namespace LineData
{
    /// <summary>
    /// 罐操作类
    /// </summary>
    public class TankData: DataBase
    {
        /// <summary>
        /// 获取所有罐
        /// </summary>
        public static List<TankModel> Gets()
        {
            // Tanks come ordered by their group's No first and then by their own No; there is no
            // Select here, so GroupNo and the linked records are left unset.
            SqlSugarClient db = GetDb();
            return db.Queryable<TankModel, TankGroupModel>((w, t) => new JoinQueryInfos(
                       JoinType.Left, w.GroupId == t.Id
                   )).OrderBy((w, t) => t.No).OrderBy((w, t) => w.No).ToList();
        }

        /// <summary>
        /// 获取所有罐
        /// </summary>
        public static List<TankModel> GetList(int groupId = 0)
        {
            List<int> gids = null;

            // A groupId of 0 or less leaves gids null, which means every group: GetList(3) filters
            // to group 3, while GetList(0) returns all tanks.
            if (groupId > 0)
            {
                gids = new List<int>();
                gids.Add(groupId);
            }
            return GetList(gids);
        }

        /// <summary>
        /// 获取所有罐
        /// </summary>
        public static List<TankModel> GetList(List<int> gids)
        {
            SqlSugarClient db = GetDb();
            // Only a null list selects every tank; an empty list is not treated as all and filters
            // on no group ids.
            bool all = (gids == null);
            // The Select copies the tank columns one by one and takes GroupNo from the joined
            // group's No, so a tank column left out of this list stays at its default in the
            // result.
            List<TankModel> lst = db.Queryable<TankModel,TankGroupModel>((w,t) => new JoinQueryInfos(
                        JoinType.Left, w.GroupId == t.Id
                    )).OrderBy((w, t) => t.No).OrderBy((w, t) => w.No)
                    .Where((w, t) => all || gids.Contains(w.GroupId))
                    .Select((w, t) => new TankModel
                    {
                        AscentId = w.AscentId,
                        BackNum = w.BackNum,
                        CageNum = w.CageNum,
                        CleanNum = w.CleanNum,
                        GroupId = w.GroupId,
                        GroupNo = t.No,
                        Id = w.Id,
                        InNum = w.InNum,
                        InverterId = w.InverterId,
                        LastWeight = w.LastWeight,
                        LoopNum = w.LoopNum,
                        MainId = w.MainId,
                        MaxWeight = w.MaxWeight,
                        No = w.No,
                        OutNum = w.OutNum,
                        PumpNum = w.PumpNum,
                        RinsingNum = w.RinsingNum,
                        HotNum = w.HotNum,
                        ScaleId = w.ScaleId,
                        StirNum = w.StirNum,
                        StirInverterId = w.StirInverterId,
                        StirSpeed = w.StirSpeed,
                        StirTransport = w.StirTransport,
                        TransportNum = w.TransportNum,
                        WaterInverterId = w.WaterInverterId,
                        WaterNum = w.WaterNum,
                        WaterPumpNum = w.WaterPumpNum,
                        DosingId = w.DosingId,
                        FermentId = w.FermentId,
                        PicklingId = w.PicklingId,
                        ChargeLock = w.ChargeLock,
                        WaterLock = w.WaterLock,
                        WaterFly = w.WaterFly,
                        DrawNum = w.DrawNum,
                        DrawPumpNum = w.DrawPumpNum,
                        DredgeNum = w.DredgeNum,
                        Dredge2Num = w.Dredge2Num,
                        ExpelNum = w.ExpelNum,
                        CreamingNum = w.CreamingNum,
                        CreamingPumpNum = w.CreamingPumpNum,
                        IsCreaming = w.IsCreaming,
                        ShowStatus = w.ShowStatus,
                        ChargeClean = w.ChargeClean,
                        ChargeCleanMax = w.ChargeCleanMax,
                        FlowId = w.FlowId,
                        IsHot = w.IsHot
                    }).ToList();
            
            // Each tank can cost up to five more queries here, one for each linked record that has
            // a non-zero id.
            foreach (var item in lst)
            {
                if (item.AscentId != 0)
                {
                    item.Ascent = db.Queryable<AscentModel>().Where(t => t.Id == item.AscentId).First();
                }

                if (item.FermentId != 0)
                {
                    // The ferment is checked for null before its flags are read, since the id may
                    // point to no row.
                    item.Ferment = db.Queryable<FermentModel>().Where(t => t.Id == item.FermentId).First();

                    if (item.Ferment != null)
                    {
                        // When any of the ferment's three lot flags is 1, FermentList is loaded
                        // with every ferment row whose TankId equals this tank's Id, not just the
                        // one named by FermentId.
                        if (item.Ferment.IsLotIn == 1 || item.Ferment.IsLotOut == 1 || item.Ferment.IsLotWater == 1)
                        {
                            item.FermentList = db.Queryable<FermentModel>().Where(t => t.TankId == item.Id).ToList();
                        }
                    }
                }

                if (item.DosingId != 0)
                {
                    item.Dosing = db.Queryable<DosingModel>().Where(t => t.Id == item.DosingId).First();
                }

                // Pickling is loaded only for a positive id, while the other links are loaded for
                // any non-zero id.
                if (item.PicklingId > 0)
                {
                    item.Pickling = db.Queryable<PicklingModel>().Where(t => t.Id == item.PicklingId).First();
                }
            }

            return lst;
        }

        /// <summary>
        /// 添加
        /// </summary>
        public static int ToAdd(TankModel data)
        {
            // Returns the identity the database assigned to the new row.
            return GetDb().Insertable(data).ExecuteReturnIdentity();
        }
        
        /// <summary>
        /// 修改
        /// </summary>
        public static void ToEdit(TankModel data)
        {
            // Writes every mapped column of the row matching data's primary key.
            GetDb().Updateable(data).ExecuteCommand();
        }

        /// <summary>
        /// 删除
        /// </summary>
        public static void ToDelete(int id)
        {
            GetDb().Deleteable<TankModel>().Where(t=>t.Id == id).ExecuteCommand();
        }

        /// <summary>
        /// 存在编号
        /// </summary>
        public static bool ExistNo(int no,int id)
        {
            // Pass the tank's own Id when editing so that its current No is not counted as a
            // duplicate of itself.
            return GetDb().Queryable<TankModel>().Where(t => t.Id != id).Where(t => t.No == no).Count() > 0;
        }

        /// <summary>
        /// 修改重量
        /// </summary>
        public static void ChangeLastWeight(int id,double data)
        {
            // Only LastWeight is written; the other columns of the tank stay as stored.
            GetDb().Updateable<TankModel>().SetColumns(t => new TankModel { LastWeight = data }).Where(t => t.Id == id).ExecuteCommand();
        }
    }
}
