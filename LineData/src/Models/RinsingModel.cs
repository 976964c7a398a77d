using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 碱洗
    /// </summary>
    [SugarTable("rinsing")]
    public class RinsingModel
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
        /// 信号灯Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int SignalId { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int Addr { get; set; }
    }
}
