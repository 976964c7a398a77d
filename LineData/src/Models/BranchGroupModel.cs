using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 分路组
    /// </summary>
    [SugarTable("branch_group")]
    public class BranchGroupModel
    {
        /// <summary>
        /// id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [SugarColumn(ColumnDescription = "编号", IsNullable = true)]
        public int No { get; set; }

        /// <summary>
        /// 搅拌组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "搅拌组Id", IsNullable = true)]
        public int TankGroupId { get; set; }

        /// <summary>
        /// 主搅拌组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "主搅拌组Id", IsNullable = true)]
        public int MainGroupId { get; set; }

        /// <summary>
        /// 备用搅拌组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "备用搅拌组Id", IsNullable = true)]
        public int ReserveGroupId { get; set; }

        /// <summary>
        /// 主板
        /// </summary>
        [SugarColumn(ColumnDescription = "主板", IsNullable = true)]
        public int MainId { get; set; }

        /// <summary>
        /// 进料阀
        /// </summary>
        [SugarColumn(ColumnDescription = "进料阀", IsNullable = true)]
        public uint InNum { get; set; }

        /// <summary>
        /// 推水阀
        /// </summary>
        [SugarColumn(ColumnDescription = "推水阀", IsNullable = true)]
        public uint PushNum { get; set; }

        /// <summary>
        /// 组连状态
        /// </summary>
        [SugarColumn(ColumnDescription = "组连状态", IsNullable = true)]
        public int LinkStatus { get; set; }

        /// <summary>
        /// 进连管长度
        /// </summary>
        [SugarColumn(ColumnDescription = "进连管长度", IsNullable = true)]
        public double LinkLen { get; set; }

        /// <summary>
        /// 推连阀
        /// </summary>
        [SugarColumn(ColumnDescription = "推连阀", IsNullable = true)]
        public uint LinkPushNum { get; set; }

        /// <summary>
        /// 进连阀
        /// </summary>
        [SugarColumn(ColumnDescription = "进连阀", IsNullable = true)]
        public uint LinkInNum { get; set; }

        /// <summary>
        /// 回连阀
        /// </summary>
        [SugarColumn(ColumnDescription = "回连阀", IsNullable = true)]
        public uint LinkLoopNum { get; set; }

        /// <summary>
        /// 推连阀2
        /// </summary>
        [SugarColumn(ColumnDescription = "推连阀2", IsNullable = true)]
        public uint LinkPushNum2 { get; set; }

        /// <summary>
        /// 进连阀2
        /// </summary>
        [SugarColumn(ColumnDescription = "进连阀2", IsNullable = true)]
        public uint LinkInNum2 { get; set; }

        /// <summary>
        /// 回连阀2
        /// </summary>
        [SugarColumn(ColumnDescription = "回连阀2", IsNullable = true)]
        public uint LinkLoopNum2 { get; set; }

        /// <summary>
        /// 搅拌组号
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "搅拌组号", IsNullable = true)]
        public int TankGroupNo { get; set; }
    }
}
