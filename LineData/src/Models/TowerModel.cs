/*
 * Maps the SqlSugar table "tower", one row per unit, with its group number, unsigned numbers, last
 * weight and integer status and hammer settings, and has no behaviour.
 */
using Newtonsoft.Json;
using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 摘格罐
    /// </summary>
    [SugarTable("tower")]
    public class TowerModel
    {
        /// <summary>
        /// Identity primary key assigned by the database on insert.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        [SugarColumn(IsNullable = true)]
        public int No { get; set; }

        /// <summary>
        /// 分组编号
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int GroupNo { get; set; }

        [SugarColumn(IsNullable = true)]
        public int IsInc { get; set; }

        [SugarColumn(IsNullable = true)]
        public int SignalId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int Addr { get; set; }

        /// <summary>
        /// Stored as a double, so a fractional weight is kept.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public double LastWeight { get; set; }

        [SugarColumn(IsNullable = true)]
        public int MainId { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint OutNum { get; set; }

        // 摘格笼
        [SugarColumn(IsNullable = true)]
        public uint CageNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public int Status { get; set; }

        /// <summary>
        /// HammerNum is unsigned like OutNum and CageNum, while the hammer open, close and auto
        /// values below are signed ints.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint HammerNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public int HammerOpen { get; set; }

        [SugarColumn(IsNullable = true)]
        public int HammerClose { get; set; }

        [SugarColumn(IsNullable = true)]
        public int AutoHammer { get; set; }
    }
}
