/*
 * Defines a meal row stored in the meal table, the SwitchInfo entries it keeps as JSON text, and a
 * meal_branch table whose rows each pair a meal Id with a branch Id. MealModel keeps SwitchList in
 * memory and Switchs as its stored text column. Combine parses the text into the list after a
 * read, and Change writes the list back before a save. Clone copies each property, but the copy
 * and the source share a single SwitchList instance.
 */
using Newtonsoft.Json;
using SqlSugar;
using System.Collections.Generic;

namespace LineData.Models
{
    /// <summary>
    /// 分餐模型
    /// </summary>
    [SugarTable("meal")]
    public class MealModel
    {
        /// <summary>
        /// Gives a new meal an empty switch list, which Combine leaves in place when the stored
        /// Switchs text is null or empty.
        /// </summary>
        public MealModel()
        {
            SwitchList = new List<SwitchInfo>();
        }
        /// <summary>
        /// 分餐Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 搅拌组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "搅拌组Id", IsNullable = true)]
        public int TankGroupId { get; set; }

        /// <summary>
        /// 开始时间，当天分钟数
        /// </summary>
        [SugarColumn(ColumnDescription = "开始时间，当天分钟数", IsNullable = true)]
        public int StartTime { get; set; }

        /// <summary>
        /// 搅拌时间
        /// </summary>
        [SugarColumn(ColumnDescription = "预搅拌时长", IsNullable = true)]
        public int PreStir { get; set; }

        /// <summary>
        /// 混合时间
        /// </summary>
        [SugarColumn(ColumnDescription = "混合时长", IsNullable = true)]
        public int Stir { get; set; }

        /// <summary>
        /// 水料比
        /// </summary>
        [SugarColumn(ColumnDescription = "水料比", IsNullable = true)]
        public double Scale { get; set; }

        /// <summary>
        /// 加料罐浮动百分比
        /// </summary>
        [SugarColumn(ColumnDescription = "浮动量比", IsNullable = true)]
        public double Percent { get; set; }

        /// <summary>
        /// 每日餐次
        /// </summary>
        [SugarColumn(ColumnDescription = "每日餐次", IsNullable = true)]
        public double DayCount { get; set; }

        /// <summary>
        /// 是否喂水
        /// </summary>
        [SugarColumn(ColumnDescription = "喂水", IsNullable = true)]
        public int WaterStatus { get; set; }

        /// <summary>
        /// 喂水延迟
        /// </summary>
        [SugarColumn(ColumnDescription = "喂水延迟", IsNullable = true)]
        public int WaterDelay { get; set; }

        /// <summary>
        /// 单栏喂水重量
        /// </summary>
        [SugarColumn(ColumnDescription = "单栏喂水重量(KG)", IsNullable = true)]
        public double FieldWater { get; set; }

        /// <summary>
        /// 是否开启
        /// </summary>
        [SugarColumn(ColumnDescription = "开启", IsNullable = true)]
        public int Status { get; set; }

        /// <summary>
        /// 是否加药
        /// </summary>
        [SugarColumn(ColumnDescription = "加药", IsNullable = true)]
        public int Dosing { get; set; }

        /// <summary>
        /// 加药重量
        /// </summary>
        [SugarColumn(ColumnDescription = "加药重量", IsNullable = true)]
        public int DosingWeight { get; set; }

        /// <summary>
        /// 加发酵水
        /// </summary>
        [SugarColumn(ColumnDescription = "加发酵水", IsNullable = true)]
        public int Ferment { get; set; }

        /// <summary>
        /// 单头发酵水重量
        /// </summary>
        [SugarColumn(ColumnDescription = "单头发酵水重量（克）", IsNullable = true)]
        public int PerFermentWeight { get; set; }

        /// <summary>
        /// 加热水
        /// </summary>
        [SugarColumn(ColumnDescription = "加热水", IsNullable = true)]
        public int Hot { get; set; }

        /// <summary>
        /// 加热水比例
        /// </summary>
        [SugarColumn(ColumnDescription = "热水比例", IsNullable = true)]
        public double HotScale { get; set; }

        /// <summary>
        /// 加料是否强切
        /// </summary>
        [SugarColumn(ColumnDescription = "加料切换", IsNullable = true)]
        public int ChargeSwitch { get; set; }

        /// <summary>
        /// 切换配置
        /// </summary>
        [JsonIgnore]
        [SugarColumn(ColumnDescription = "切换配置", ColumnDataType = "text", IsNullable = true)]
        public string Switchs { get; set; }

        /// <summary>
        /// 多次饲喂次数
        /// </summary>
        [SugarColumn(ColumnDescription = "多次饲喂次数", IsNullable = true)]
        public int ManyFeed { get; set; }

        /// <summary>
        /// 不加饲料
        /// </summary>
        [SugarColumn(ColumnDescription = "不加饲料", IsNullable = true)]
        public int WithoutFeed { get; set; }

        /// <summary>
        /// 清水发酵水料比
        /// </summary>
        [SugarColumn(ColumnDescription = "清水与发酵水比例", IsNullable = true)]
        public double WaterScale { get; set; }

        /// <summary>
        /// 是否清洗管道
        /// </summary>
        [SugarColumn(ColumnDescription = "清洗管道", IsNullable = true)]
        public int WashPipe { get; set; }

        /// <summary>
        /// 搅拌组编号
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public int TankGroupNo { get; set; }

        /// <summary>
        /// 切换集合
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public List<SwitchInfo> SwitchList { get; set; }

        /// <summary>
        /// 组合
        /// </summary>
        public void Combine()
        {
            // Null or empty text leaves SwitchList as it is rather than resetting it, so on an
            // object whose list was already filled the old list survives; non-empty text replaces
            // the list entirely, and the JSON literal null sets it to null.
            if (!string.IsNullOrEmpty(Switchs))
            {
                SwitchList = JsonConvert.DeserializeObject<List<SwitchInfo>>(Switchs);
            }
        }

        /// <summary>
        /// 更改
        /// </summary>
        public void Change()
        {
            // SwitchList is an ignored column, so edits to it are stored only after this call; a
            // null list is written as the text null.
            Switchs = JsonConvert.SerializeObject(SwitchList);
        }

        /// <summary>
        /// 创建新的
        /// </summary>
        public MealModel Clone()
        {
            // The copy is shallow: Switchs is an immutable string, but SwitchList is assigned by
            // reference, so adding, removing or editing a SwitchInfo through the clone also
            // changes the source. Every other property, including the ignored TankGroupNo, is
            // copied by value.
            return new MealModel()
            {
                Id = Id,
                StartTime = StartTime,
                Stir = Stir,
                Scale = Scale,
                Percent = Percent,
                WaterDelay = WaterDelay,
                FieldWater = FieldWater,
                Status = Status,
                Dosing = Dosing,
                DosingWeight = DosingWeight,
                DayCount = DayCount,
                WaterStatus = WaterStatus,
                Ferment = Ferment,
                PerFermentWeight = PerFermentWeight,
                Hot = Hot,
                HotScale = HotScale,
                TankGroupId = TankGroupId,
                TankGroupNo = TankGroupNo,
                PreStir = PreStir,
                ChargeSwitch = ChargeSwitch,
                Switchs = Switchs,
                SwitchList = SwitchList,
                ManyFeed = ManyFeed,
                WithoutFeed = WithoutFeed,
                WaterScale = WaterScale,
                WashPipe = WashPipe,
            };
        }
    }

    /// <summary>
    /// Element type of SwitchList, stored as an entry of the JSON array that Change writes into
    /// Switchs; a property renamed here no longer matches text saved earlier and comes back at its
    /// default when Combine parses that text.
    /// </summary>
    public class SwitchInfo
    {
        public int TowerId { get; set; }

        public int TowerNo { get; set; }

        /// <summary>
        /// Percent is an int here, while MealModel.Percent is a double.
        /// </summary>
        public int Percent { get; set; }
    }

    /// <summary>
    /// Link table whose rows each pair a MealId with a BrachId; no member is marked as primary key,
    /// and only DayCount and Percent are declared nullable.
    /// </summary>
    [SugarTable("meal_branch")]
    public class MealBranchRelation
    {
        public int MealId { get; set; }

        public int BrachId { get; set; }

        /// <summary>
        /// DayCount and Percent here share their names with BranchModel's DayCount and Percent,
        /// which are ignored columns and so are not stored in the branch table itself.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int DayCount { get; set; }

        [SugarColumn(IsNullable = true)]
        public int Percent { get; set; }
    }
}
