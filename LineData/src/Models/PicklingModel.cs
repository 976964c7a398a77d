using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 酸洗实体类
    /// </summary>
    [SugarTable("pickling")]
    public class PicklingModel
    {
        /// <summary>
        /// Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int No { get; set; }

        /// <summary>
        /// 主板
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int MainId { get; set; }

        /// <summary>
        /// 出料阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint OutNum { get; set; }

        /// <summary>
        /// 送料阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint DeliverNum { get; set; }

        /// <summary>
        /// 泵
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint PumpNum { get; set; }

        /// <summary>
        /// 排气
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint ExpelNum { get; set; }

        /// <summary>
        /// 显示状态
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int ShowStatus { get; set; }

        /// <summary>
        /// 搅拌阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint StirNum { get; set; }

        /// <summary>
        /// 搅拌状态
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int StirStatus { get; set; }
    }
}
