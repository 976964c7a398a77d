using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 操作记录模型
    /// </summary>
    [SugarTable("opt")]
    public class OptModel
    {
        /// <summary>
        /// 操作记录Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        [SugarColumn(ColumnDescription = "操作组", IsNullable = true)]
        public string Group { get; set; }

        /// <summary>
        /// 操作名称
        /// </summary>
        [SugarColumn(ColumnDescription = "操作名称", IsNullable = true)]
        public string OptName { get; set; }

        /// <summary>
        /// 操作码
        /// </summary>
        [SugarColumn(ColumnDescription = "操作码", IsNullable = true)]
        public string OptCode { get; set; }

        /// <summary>
        /// 类型，开始，停止
        /// </summary>
        [SugarColumn(ColumnDescription = "开始停止类别", IsNullable = true)]
        public int OptType { get; set; }

        /// <summary>
        /// 操作具体类型
        /// </summary>
        [SugarColumn(ColumnDescription = "打开关闭操作", IsNullable = true)]
        public int OptAction { get; set; }

        /// <summary>
        /// 延迟时间
        /// </summary>
        [SugarColumn(ColumnDescription = "延迟", IsNullable = true)]
        public int Delay { get; set; }

        /// <summary>
        /// 操作步骤的类型排序
        /// </summary>
        [SugarColumn(ColumnDescription = "顺序", IsNullable = true)]
        public int Sort { get; set; }
    }
}
