/*
 * Maps the SqlSugar table "tank_group", one row per group, with a number, a flag for whether meal
 * splitting is on, and that split's run data.
 */
using Newtonsoft.Json;
using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 发酵罐组
    /// </summary>
    [SugarTable("tank_group")]
    public class TankGroupModel
    {
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        [SugarColumn(ColumnDescription = "编号", IsNullable = true)]
        public int No { get; set; }

        [SugarColumn(ColumnDescription = "编号", IsNullable = true)]
        public string SubPwd { get; set; }

        [SugarColumn(ColumnDescription = "是否开启分餐", IsNullable = true)]
        public bool IsMeal { get; set; }

        /// <summary>
        /// Declared with the text data type, so the column is created as text instead of SqlSugar's
        /// default string column type.
        /// </summary>
        [SugarColumn(ColumnDataType = "text", ColumnDescription = "分餐运行数据", IsNullable = true)]
        public string MealRun { get; set; }
    }
}
