using Newtonsoft.Json;
using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 配置模型
    /// </summary>
    [SugarTable("config")]
    public class ConfigModel
    {
        /// <summary>
        /// 配置键
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, ColumnDescription = "配置键")]
        public string Key { get; set; }

        /// <summary>
        /// 配置值
        /// </summary>
        [SugarColumn(ColumnDescription = "配置值", IsNullable = true, ColumnDataType = "text")]
        public string Value { get; set; }
    }
}
