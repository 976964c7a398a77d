using System;
using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 样本数据
    /// </summary>
    [SugarTable("sample")]
    public class SampleModel
    {
        /// <summary>
        /// Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 来源：1塔，2罐，3:发酵罐，4日志
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int From { get; set; }

        /// <summary>
        /// 来源编号
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int FromNo { get; set; }

        /// <summary>
        /// 数值
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public Double Value { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public string Remark { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public DateTime CreateTime { get; set; }
    }
}
