using System;
using System.Collections.Generic;
using LineData.Models;

namespace LineData;

public partial class OptData : DataBase
{
    /// <summary>
    /// Pairs a device code with its display name. The static entries below form a fixed catalogue,
    /// grouped by the machine named in each summary.
    /// </summary>
    public class CtrlModel
    {
        /// <summary>
        /// Code is the identifier used in data, and Name is the text shown to users. Each entry's
        /// Code is distinct within this catalogue.
        /// </summary>
        public string? Code { get; set; }
        public string? Name { get; set; }
    }


    /// <summary>
    /// 设备 变频
    /// </summary>
    public static readonly CtrlModel OptVlt = new() { Code = "OPT_VLT", Name = "变频" };

    /// <summary>
    /// 设备 变频水
    /// </summary>
    public static readonly CtrlModel OptVltWater = new() { Code = "OPT_VLT_WATER", Name = "加水变频" };

    /// <summary>
    /// 罐机 加水阀
    /// </summary>
    public static readonly CtrlModel OptTankWater = new() { Code = "OPT_TANK_WATER", Name = "加水阀" };

    /// <summary>
    /// 罐机 清洗阀
    /// </summary>
    public static readonly CtrlModel OptTankClean = new() { Code = "OPT_TANK_CLEAN", Name = "清洗阀" };

    /// <summary>
    /// 罐机 回流阀
    /// </summary>
    public static readonly CtrlModel OptTankBack = new() { Code = "OPT_TANK_BACK", Name = "回流阀" };

    /// <summary>
    /// 罐机 出料阀
    /// </summary>
    public static readonly CtrlModel OptTankOut = new() { Code = "OPT_TANK_OUT", Name = "出料阀" };

    /// <summary>
    /// 罐机 送料阀
    /// </summary>
    public static readonly CtrlModel OptTankTransport = new() { Code = "OPT_TANK_TRANSPORT", Name = "送料阀" };

    /// <summary>
    /// 罐机 清水阀
    /// </summary>
    public static readonly CtrlModel OptTankRinsing = new() { Code = "OPT_TANK_RINSING", Name = "清水阀" };

    /// <summary>
    /// 罐机 热水阀
    /// </summary>
    public static readonly CtrlModel OptTankHot = new() { Code = "OPT_TANK_HOT", Name = "热水阀" };

    /// <summary>
    /// 罐机 搅笼电机
    /// </summary>
    public static readonly CtrlModel OptTankCage = new() { Code = "OPT_TANK_CAGE", Name = "搅笼" };

    /// <summary>
    /// 罐机 进料阀
    /// </summary>
    public static readonly CtrlModel OptTankIn = new() { Code = "OPT_TANK_IN", Name = "进料" };

    /// <summary>
    /// 罐机 料泵
    /// </summary>
    public static readonly CtrlModel OptTankPump = new() { Code = "OPT_TANK_PUMP", Name = "料泵" };

    /// <summary>
    /// 罐机 水泵
    /// </summary>
    public static readonly CtrlModel OptTankWaterPump = new() { Code = "OPT_TANK_PUMP_WATER", Name = "水泵" };

    /// <summary>
    /// 罐机 回路阀
    /// </summary>
    public static readonly CtrlModel OptTankLoop = new() { Code = "OPT_TANK_LOOP", Name = "回路阀" };

    /// <summary>
    /// 罐机 抽水阀
    /// </summary>
    public static readonly CtrlModel OptTankDraw = new() { Code = "OPT_TANK_DRAW", Name = "抽水阀" };

    /// <summary>
    /// 罐机 抽水泵
    /// </summary>
    public static readonly CtrlModel OptTankDrawPump = new() { Code = "OPT_TANK_DRAW_PUMP", Name = "抽水泵" };

    /// <summary>
    /// 罐机 疏通阀
    /// </summary>
    public static readonly CtrlModel OptTankDredge = new() { Code = "OPT_TANK_DREDGE", Name = "疏通阀" };

    /// <summary>
    /// 罐机 排污阀
    /// </summary>
    public static readonly CtrlModel OptTankExpel = new() { Code = "OPT_TANK_EXPEL", Name = "排污阀" };

    /// <summary>
    /// 罐机 乳化阀
    /// </summary>
    public static readonly CtrlModel OptTankCreaming = new() { Code = "OPT_TANK_CREAMING", Name = "乳化阀" };

    /// <summary>
    /// 罐机 乳化泵
    /// </summary>
    public static readonly CtrlModel OptTankCp = new() { Code = "OPT_TANK_CP", Name = "乳化泵" };

    /// <summary>
    /// 回水机 回水回路阀
    /// </summary>
    public static readonly CtrlModel OptAscentLoop = new() { Code = "OPT_ASCENT_LOOP", Name = "回水回路阀" };

    /// <summary>
    /// 回水机 回水出水阀
    /// </summary>
    public static readonly CtrlModel OptAscentOut = new() { Code = "OPT_ASCENT_OUT", Name = "回水出水阀" };

    /// <summary>
    /// 回水机 回水推水阀
    /// </summary>
    public static readonly CtrlModel OptAscentPush = new() { Code = "OPT_ASCENT_PUSH", Name = "回水推水阀" };

    /// <summary>
    /// 回水机 回水泵
    /// </summary>
    public static readonly CtrlModel OptAscentPump = new() { Code = "OPT_ASCENT_PUMP", Name = "回水泵" };

    /// <summary>
    /// 回水机 回水变频
    /// </summary>
    public static readonly CtrlModel OptAscentVlt = new() { Code = "OPT_ASCENT_VLT", Name = "回水变频" };

    /// <summary>
    /// 回水机 回水清水阀
    /// </summary>
    public static readonly CtrlModel OptAscentRinsing = new() { Code = "OPT_ASCENT_RINSING", Name = "回水清水阀" };

    /// <summary>
    /// 回水机 回水热水阀
    /// </summary>
    public static readonly CtrlModel OptAscentHot = new() { Code = "OPT_ASCENT_HOT", Name = "回水热水阀" };

    /// <summary>
    /// 回水机 回水注水阀
    /// </summary>
    public static readonly CtrlModel OptAscentFill = new() { Code = "OPT_ASCENT_FILL", Name = "回水注水阀" };

    /// <summary>
    /// 回水机 回水水泵
    /// </summary>
    public static readonly CtrlModel OptAscentWaterPump = new() { Code = "OPT_ASCENT_WATER_PUMP", Name = "回水水泵" };

    /// <summary>
    /// 回水机 回水水变频
    /// </summary>
    public static readonly CtrlModel OptAscentWaterVlt = new() { Code = "OPT_ASCENT_WATER_VLT", Name = "回水水变频" };

    /// <summary>
    /// 回水机 回水加水阀
    /// </summary>
    public static readonly CtrlModel OptAscentWater = new() { Code = "OPT_ASCENT_WATER", Name = "回水加水阀" };

    /// <summary>
    /// 回水机 回水清洗阀
    /// </summary>
    public static readonly CtrlModel OptAscentClean = new() { Code = "OPT_ASCENT_CLEAN", Name = "回水清洗阀" };

    /// <summary>
    /// 回水机 回水输水阀
    /// </summary>
    public static readonly CtrlModel OptAscentTransport = new() { Code = "OPT_ASCENT_TRANSPORT", Name = "回水输水阀" };

    /// <summary>
    /// 回水机 回水回流阀
    /// </summary>
    public static readonly CtrlModel OptAscentBack = new() { Code = "OPT_ASCENT_BACK", Name = "回水回流阀" };

    /// <summary>
    /// 回水机 回水排污阀
    /// </summary>
    public static readonly CtrlModel OptAscentExpel = new() { Code = "OPT_ASCENT_EXPEL", Name = "回水排污阀" };

    /// <summary>
    /// 分组机 分组进料阀
    /// </summary>
    public static readonly CtrlModel OptGroupIn = new() { Code = "OPT_GROUP_OUT", Name = "分组进料阀" };

    /// <summary>
    /// 分组机 分组推水阀
    /// </summary>
    public static readonly CtrlModel OptGroupPush = new() { Code = "OPT_GROUP_PUSH", Name = "分组推水阀" };

    /// <summary>
    /// 分组机 分组进连阀 
    /// </summary>
    public static readonly CtrlModel OptGroupLinkIn = new() { Code = "OPT_GROUP_DIVIDE", Name = "分组进连阀" };

    /// <summary>
    /// 分组机 分组推连阀
    /// </summary>
    public static readonly CtrlModel OptGroupLinkPush = new() { Code = "OPT_GROUP_GAP", Name = "分组推连阀" };

    /// <summary>
    /// 分组机 分组回连阀
    /// </summary>
    public static readonly CtrlModel OptGroupLinkLoop = new() { Code = "OPT_GROUP_LOOP", Name = "分组回连阀" };

    /// <summary>
    /// 发酵机 发酵出口阀
    /// </summary>
    public static readonly CtrlModel OptFermentOut = new() { Code = "OPT_FERMENT_OUT", Name = "发酵出口阀" };

    /// <summary>
    /// 发酵机 发酵泵
    /// </summary>
    public static readonly CtrlModel OptFermentPump = new() { Code = "OPT_FERMENT_PUMP", Name = "发酵泵" };

    /// <summary>
    /// 发酵机 发酵变频
    /// </summary>
    public static readonly CtrlModel OptFermentVlt = new() { Code = "OPT_FERMENT_VLT", Name = "发酵变频" };

    /// <summary>
    /// 发酵机 发酵输送阀
    /// </summary>
    public static readonly CtrlModel OptFermentDeliver = new() { Code = "OPT_FERMENT_DELIVER", Name = "发酵输送阀" };

    /// <summary>
    /// 发酵机 发酵水泵
    /// </summary>
    public static readonly CtrlModel OptFermentWaterPump = new() { Code = "OPT_FERMENT_WATER_PUMP", Name = "发酵水泵" };

    /// <summary>
    /// 发酵机 发酵水变频
    /// </summary>
    public static readonly CtrlModel OptFermentWaterVlt = new() { Code = "OPT_FERMENT_WATER_VLT", Name = "发酵水变频" };

    /// <summary>
    /// 发酵机 发酵加水阀
    /// </summary>
    public static readonly CtrlModel OptFermentWater = new() { Code = "OPT_FERMENT_WATER", Name = "发酵加水阀" };

    /// <summary>
    /// 发酵机 发酵清水阀
    /// </summary>
    public static readonly CtrlModel OptFermentRinsing = new() { Code = "OPT_FERMENT_RINSING", Name = "发酵清水阀" };

    /// <summary>
    /// 发酵机 发酵进酵阀
    /// </summary>
    public static readonly CtrlModel OptFermentIn = new() { Code = "OPT_FERMENT_IN", Name = "发酵进酵阀" };

    /// <summary>
    /// 发酵机 发酵排污阀
    /// </summary>
    public static readonly CtrlModel OptFermentExpel = new() { Code = "OPT_FERMENT_EXPEL", Name = "发酵排污阀" };

    /// <summary>
    /// 发酵机 发酵回水阀
    /// </summary>
    public static readonly CtrlModel OptFermentAscent = new() { Code = "OPT_FERMENT_ASCENT", Name = "发酵回水阀" };

    /// <summary>
    /// 加药机 出药阀
    /// </summary>
    public static readonly CtrlModel OptDosingOut = new() { Code = "OPT_DOSING_OUT", Name = "出药阀" };

    /// <summary>
    /// 加药机 加药泵
    /// </summary>
    public static readonly CtrlModel OptDosingPump = new() { Code = "OPT_DOSING_PUMP", Name = "加药泵" };

    /// <summary>
    /// 加药机 加药变频
    /// </summary>
    public static readonly CtrlModel OptDosingVlt = new() { Code = "OPT_DOSING_VLT", Name = "加药变频" };

    /// <summary>
    /// 加药机 加药阀
    /// </summary>
    public static readonly CtrlModel OptDosingDeliver = new() { Code = "OPT_DOSING_DELIVER", Name = "加药阀" };

    /// <summary>
    /// 加药机 药罐回罐阀
    /// </summary>
    public static readonly CtrlModel OptDosingAscent = new() { Code = "OPT_DOSING_ASCENT", Name = "药罐回罐阀" };

    /// <summary>
    /// 加药机 药罐加水阀
    /// </summary>
    public static readonly CtrlModel OptDosingWater = new() { Code = "OPT_DOSING_WATER", Name = "药罐加水阀" };

    /// <summary>
    /// 加药机 药罐水变频
    /// </summary>
    public static readonly CtrlModel OptDosingWaterVlt = new() { Code = "OPT_DOSING_WATER_VLT", Name = "药罐水变频" };

    /// <summary>
    /// 加药机 药罐水泵
    /// </summary>
    public static readonly CtrlModel OptDosingWaterPump = new() { Code = "OPT_DOSING_WATER_PUMP", Name = "药罐水泵" };

    /// <summary>
    /// 加药机 药罐清水阀
    /// </summary>
    public static readonly CtrlModel OptDosingRinsing = new() { Code = "OPT_DOSING_RINSING", Name = "药罐清水阀" };

    /// <summary>
    /// 加药机 药罐热水阀
    /// </summary>
    public static readonly CtrlModel OptDosingHot = new() { Code = "OPT_DOSING_HOT", Name = "药罐热水阀" };

    /// <summary>
    /// 加药机 药罐排污阀
    /// </summary>
    public static readonly CtrlModel OptDosingExpel = new() { Code = "OPT_DOSING_EXPEL", Name = "药罐排污阀" };

    /// <summary>
    /// 酸洗机 酸洗出口阀
    /// </summary>
    public static readonly CtrlModel OptPicklingOut = new() { Code = "OPT_PICKING_OUT", Name = "酸洗出口阀" };

    /// <summary>
    /// 酸洗机 酸洗泵
    /// </summary>
    public static readonly CtrlModel OptPicklingPump = new() { Code = "OPT_PICKING_PUMP", Name = "酸洗泵" };

    /// <summary>
    /// 酸洗机 酸洗输送阀
    /// </summary>
    public static readonly CtrlModel OptPicklingDeliver = new() { Code = "OPT_PICKING_DELIVER", Name = "酸洗输送阀" };

    /// <summary>
    /// 酸洗机 酸洗排污阀
    /// </summary>
    public static readonly CtrlModel OptPicklingExpel = new() { Code = "OPT_PICKING_EXPEL", Name = "酸洗排污阀" };

    /// <summary>
    /// 分路机 前置后舍阀
    /// </summary>
    public static readonly CtrlModel OptBranchPre = new() { Code = "OPT_BRANCH_PRE", Name = "前置后舍阀" };

    /// <summary>
    /// 分路机 前置水推后舍阀
    /// </summary>
    public static readonly CtrlModel OptBranchPushPre = new() { Code = "OPT_BRANCH_PPN", Name = "前置水推后舍" };

    /// <summary>
    /// 分路机 分路进舍阀
    /// </summary>
    public static readonly CtrlModel OptBranchIn = new() { Code = "OPT_BRANCH_IN", Name = "分路进舍阀" };

    /// <summary>
    /// 分路机 分路出舍阀
    /// </summary>
    public static readonly CtrlModel OptBranchOut = new() { Code = "OPT_BRANCH_OUT", Name = "分路出舍阀" };

    /// <summary>
    /// 分路机 分路水推阀
    /// </summary>
    public static readonly CtrlModel OptBranchPush = new() { Code = "OPT_BRANCH_PUSH", Name = "分路水推阀" };

    /// <summary>
    /// 分路机 分路截止阀
    /// </summary>
    public static readonly CtrlModel OptBranchEnd = new() { Code = "OPT_BRANCH_END", Name = "分路截止阀" };

    /// <summary>
    /// 分路机 分路排水阀
    /// </summary>
    public static readonly CtrlModel OptBranchDrain = new() { Code = "OPT_BRANCH_DRAIN", Name = "分路排水阀" };

    /// <summary>
    /// 料口阀
    /// </summary>
    public static readonly CtrlModel OptField = new() { Code = "OPT_FIELD", Name = "料口阀" };

    /// <summary>
    /// Seeds settings. Each item is inserted only when no row with the same Group, OptType,
    /// OptAction and OptCode already exists, so running it again with the same list adds nothing.
    /// Existing rows are never updated here.
    /// </summary>
    public static void UpgradeList(List<OptModel> opts)
    {
        var db = GetDb();

        // Every item costs one lookup, plus one insert if it is missing. A step's On and Off rows
        // share Group, OptType and OptCode, so OptAction is part of the key.
        foreach (var item in opts)
        {
            // First() returns null when nothing matches. That null is the only signal used to
            // decide whether to insert.
            if (db.Queryable<OptModel>()
                .Where(it => it.Group == item.Group)
                .Where(it => it.OptType == item.OptType)
                .Where(it => it.OptAction == item.OptAction)
                .Where(it => it.OptCode == item.OptCode)
                .First() == null)
            {
                db.Insertable(item).ExecuteCommand();
            }
        }
    }

    /// <summary>
    /// Returns the settings of one group and type in ascending Sort order. Entries with equal Sort
    /// values have no defined order between them. No match gives an empty list.
    /// </summary>
    public static List<OptModel> GetList(string group, int type)
    {
        return GetDb().Queryable<OptModel>()
            .Where(t => t.Group == group)
            .Where(t => t.OptType == type)
            .OrderBy(t => t.Sort)
            .ToList();
    }

    public static List<OptModel> GetAll()
    {
        return GetDb().Queryable<OptModel>().ToList();
    }

    /// <summary>
    /// Writes every entry in list back to its existing row. The rows are matched by the model's
    /// primary key, not by the Group, OptType and OptCode key used elsewhere in this class.
    /// </summary>
    public static void Update(List<OptModel> list)
    {
        var db = GetDb();
        db.Updateable(list).ExecuteCommand();
    }

    /// <summary>
    /// Makes sure exactly one row exists for the (OptCode, Group, OptType) key of opt. If there are
    /// none, opt is inserted. If there are several, all of them are replaced by opt. If there is
    /// exactly one, that row is left as it is and opt's values are not written.
    /// </summary>
    public static void UpdateByExsit(OptModel opt)
    {
        var db = GetDb();
        var cnt = db.Queryable<OptModel>()
            .Where(t => t.OptCode == opt.OptCode)
            .Where(t => t.Group == opt.Group)
            .Where(t => t.OptType == opt.OptType)
            .Count();
        // No match means nothing needs cleaning up, so this returns right after the insert.
        if (cnt == 0)
        {
            db.Insertable(opt).ExecuteCommand();
            return;
        }

        // Duplicates are removed by deleting every row for the key and inserting opt once, so the
        // key ends up with a single row. Any values that only the old rows held, including their
        // Sort, are lost.
        if (cnt > 1)
        {
            // The delete uses the same three key conditions as the count above. If they differ,
            // rows could be left behind or removed wrongly.
            db.Deleteable<OptModel>()
                .Where(t => t.OptCode == opt.OptCode)
                .Where(t => t.Group == opt.Group)
                .Where(t => t.OptType == opt.OptType)
                .ExecuteCommand();
            // The insert happens only after the delete. If the order were reversed, the new row
            // would be deleted along with the duplicates.
            db.Insertable(opt).ExecuteCommand();
        }
    }

    /// <summary>
    /// Deletes every row matching the three values, so duplicates of that key are removed together.
    /// Nothing happens if there is no match.
    /// </summary>
    public static void DeleteOne(string group, int optType, string optCode)
    {
        GetDb().Deleteable<OptModel>()
            .Where(t => t.Group == group)
            .Where(t => t.OptType == optType)
            .Where(t => t.OptCode == optCode)
            .ExecuteCommand();
    }
}
