using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 分配操作类
    /// </summary>
    [SugarTable("branch_switch")]
    public class BranchSwitchModel
    {
        /// <summary>
        /// 分路Id
        /// </summary>
        [SugarColumn(ColumnDescription = "分路Id", IsNullable = true)]
        public int BranchId { get; set; }

        /// <summary>
        /// 分路组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "分路组Id", IsNullable = true)]
        public int BranchGroupId { get; set; }

        /// <summary>
        /// 主板串口
        /// </summary>
        [SugarColumn(ColumnDescription = "主板串口", IsNullable = true)]
        public int MainId { get; set; }

        /// <summary>
        /// 主板进舍阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板进舍阀", IsNullable = true)]
        public uint MainInPort { get; set; }

        /// <summary>
        /// 主板后舍阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板后舍阀", IsNullable = true)]
        public uint MainNextPort { get; set; }

        /// <summary>
        /// 主板出舍阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板出舍阀", IsNullable = true)]
        public uint MainOutPort { get; set; }

        /// <summary>
        /// 主板水推阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板水推阀", IsNullable = true)]
        public uint MainPushPort { get; set; }

        /// <summary>
        /// 主管长度
        /// </summary>
        [SugarColumn(ColumnDescription = "主管长度", IsNullable = true)]
        public double MainLen { get; set; }

        /// <summary>
        /// 进舍长度差
        /// </summary>
        [SugarColumn(ColumnDescription = "进舍长度差", IsNullable = true)]
        public double InLenGap { get; set; }
    }
}
