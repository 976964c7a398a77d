using Newtonsoft.Json;
using SqlSugar;
using System;
using System.Collections.Generic;

namespace LineData.Models
{
    /// <summary>
    /// 分餐数据模型
    /// </summary>
    [SugarTable("meal_data")]
    public class MealDataModel
    {
        /// <summary>
        /// mealId
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 数据
        /// </summary>
        [SugarColumn(ColumnDataType = "text", IsNullable = true)]
        public string Data { get; set; }

        /// <summary>
        /// 搅拌组Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int TankGroupId { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 搅拌组编号
        /// </summary>
        [SugarColumn(IsIgnore = true)]
        public int TankGroupNo { get; set; }
    }

    /// <summary>
    /// 分餐记录模型
    /// </summary>
    [SugarTable("meal_history")]
    public class MealHistoryModel
    {
        /// <summary>
        /// BranchList starts empty so a new record can be filled and passed to Change without
        /// calling Combine first.
        /// </summary>
        public MealHistoryModel()
        {
            BranchList = new List<BranchHistory>();
        }

        /// <summary>
        /// 记录Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 分餐Id
        /// </summary>
        [SugarColumn(ColumnDescription = "分餐Id", IsNullable = true)]
        public int MealId { get; set; }

        /// <summary>
        /// 搅拌组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "搅拌组Id", IsNullable = true)]
        public int TankGroupId { get; set; }

        /// <summary>
        /// 搅拌组编号
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "罐组编号")]
        public int TankGroupNo { get; set; }

        /// <summary>
        /// 日期
        /// </summary>
        [SugarColumn(ColumnDescription = "日期", IsNullable = true)]
        public string DateFlag { get; set; }

        /// <summary>
        /// 搅拌开始时间
        /// </summary>
        [SugarColumn(ColumnDescription = "开始时间", IsNullable = true)]
        public int StartTime { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [SugarColumn(ColumnDescription = "创建时间", IsNullable = true)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 饲料
        /// </summary>
        [SugarColumn(ColumnDescription = "饲料总量", IsNullable = true)]
        public int FeedWeight { get; set; }

        /// <summary>
        /// 比例
        /// </summary>
        [SugarColumn(ColumnDescription = "水料比", IsNullable = true)]
        public double Scale { get; set; }

        /// <summary>
        /// 浮动
        /// </summary>
        [SugarColumn(ColumnDescription = "百分比", IsNullable = true)]
        public double Percent { get; set; }

        /// <summary>
        /// 总重量
        /// </summary>
        [SugarColumn(ColumnDescription = "下料总量", IsNullable = true)]
        public int TotalWeight { get; set; }

        /// <summary>
        /// 实际下料总量
        /// </summary>
        [SugarColumn(ColumnDescription = "实际下料总量", IsNullable = true)]
        public int Weight { get; set; }

        /// <summary>
        /// 实际饲料
        /// </summary>
        [SugarColumn(ColumnDescription = "实际饲料总量", IsNullable = true)]
        public int RealFeed { get; set; }

        /// <summary>
        /// 总饲喂头数
        /// </summary>
        [SugarColumn(ColumnDescription = "总饲喂头数", IsNullable = true)]
        public int Num { get; set; }

        /// <summary>
        /// 饲喂方式
        /// </summary>
        [SugarColumn(ColumnDescription = "饲喂方式", IsNullable = true)]
        public int FeedStyle { get; set; }

        /// <summary>
        /// 分路下料
        /// </summary>
        [SugarColumn(ColumnDescription = "分路下料数据", ColumnDataType = "text", IsNullable = true)]
        [JsonIgnore]
        public string Branches { get; set; }

        /// <summary>
        /// The working list behind the Branches column; not stored itself, it only reaches the
        /// table through Change.
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "分路下料列表")]
        public List<BranchHistory> BranchList { get; set; }

        /// <summary>
        /// 扩展数据
        /// </summary>
        [SugarColumn(ColumnDescription = "扩展数据", ColumnDataType = "text", IsNullable = true)]
        public string Ext { get; set; }

        /// <summary>
        /// Restores BranchList from the Branches column. There is no empty check here: JSON text
        /// "null" gives a null list and replaces the empty one set in the constructor, so readers
        /// of BranchList must allow for null after loading such a row.
        /// </summary>
        public void Combine()
        {
            BranchList = JsonConvert.DeserializeObject<List<BranchHistory>>(Branches);
        }

        /// <summary>
        /// Must run before saving, because only the Branches JSON text is stored. A null BranchList
        /// is written as the JSON text "null".
        /// </summary>
        public void Change()
        {
            Branches = JsonConvert.SerializeObject(BranchList);
        }
    }

    /// <summary>
    /// 分路数据
    /// </summary>
    public class BranchHistory
    {
        /// <summary>
        /// FieldList starts empty, so an entry built in code can take field rows straight away and
        /// serializes as an empty array rather than null.
        /// </summary>
        public BranchHistory()
        {
            FieldList = new List<FieldHistory>();   
        }
        /// <summary>
        /// 分路编号
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// 分路年龄
        /// </summary>
        public int Age { get; set; }

        /// <summary>
        /// 饲养头数
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 饲料重量
        /// </summary>
        public int FeedWeight { get; set; }

        /// <summary>
        /// 实际饲料量
        /// </summary>
        public int TotalWeight { get; set; }

        /// <summary>
        /// 分路总重量
        /// </summary>
        public int Weight { get; set; }

        /// <summary>
        /// 料口数据
        /// </summary>
        public List<FieldHistory> FieldList { get; set; }

        /// <summary>
        /// 饲料块数
        /// </summary>
        [JsonIgnore]
        public string Tip { get; set; }
    }

    /// <summary>
    /// 料口数据
    /// </summary>
    public class FieldHistory
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int No { get; set; }

        /// <summary>
        /// 饲料量
        /// </summary>
        public int FeedWeight { get; set; }

        /// <summary>
        /// 总料量
        /// </summary>
        public int TotalWeight { get; set; }

        /// <summary>
        /// 重量
        /// </summary>
        public int Weight { get; set; }

        /// <summary>
        /// 头数
        /// </summary>
        public int Num { get; set; }

        /// <summary>
        /// 阶段
        /// </summary>
        public int Stage { get; set; }

        /// <summary>
        /// 猪龄
        /// </summary>
        public int Age { get; set; }

        /// <summary>
        /// 小猪号数
        /// </summary>
        public int LittleNum { get; set; }
    }
}
