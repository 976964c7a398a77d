using SqlSugar;
using System;

namespace LineData.Models
{
    /// <summary>
    /// 数据记录模型
    /// </summary>
    [SugarTable("log")]
    public class LogModel
    {
        /// <summary>
        /// 操作记录Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 老分类
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public string Group { get; set; }

        /// <summary>
        /// 从哪里记录的
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int From { get; set; }

        /// <summary>
        /// 文本
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public string Text { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public DateTime CreateTime { get; set; }
    }

    /// <summary>
    /// 饲料模型
    /// </summary>
    [SugarTable("forage")]
    public class ForageModel
    {
        /// <summary>
        /// 记录Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public DateTime CreateTime { get; set; }

        /// <summary>
        /// 日期数值
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public long DateNum { get; set; }

        /// <summary>
        /// 饲料重量
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public double Weight { get; set; }

    }
}
