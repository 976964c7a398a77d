/*
 * Maps one row of the SqlSugar table "ascent" to a property bag with no behaviour. It holds the
 * row's identity, integer links to other device records, a set of unsigned numbers, weights and
 * integer state flags. No property sets a column name, so SqlSugar matches each property to a
 * column by its own name, and renaming a property changes the column it maps to.
 */
using Newtonsoft.Json;
using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 回水罐
    /// </summary>
    [SugarTable("ascent")]
    public class AscentModel
    {
        /// <summary>
        /// Primary key generated by the database on insert, so a new instance can be inserted with
        /// Id left at 0 and the stored row receives its own value.
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// The column is marked nullable, but the C# type is a non-nullable int, so an instance
        /// built in code without setting this holds 0; the same holds for every nullable int, uint
        /// and double below.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int No { get; set; }

        [SugarColumn(IsNullable = true)]
        public int MainId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int InverterId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int ScaleId { get; set; }
        
        [SugarColumn(IsNullable = true)]
        public int WaterInverterId { get; set; }

        /// <summary>
        /// The unsigned columns from here down cannot hold a negative value; each ranges from 0 to
        /// 4294967295 and is stored as a separate column.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint OutNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint CleanNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint WaterNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint RinsingNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint HotNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint FillNum { get; set; }

        // 循环加水泵
        [SugarColumn(IsNullable = true)]
        public uint LoopNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint PushNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint TransportNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint BackNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint ExpelNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint StirNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint PumpNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public uint WaterPumpNum { get; set; }

        [SugarColumn(IsNullable = true)]
        public int ShowStatus { get; set; }

        /// <summary>
        /// MaxWeight and LastWeight are doubles, so a fractional weight is kept rather than rounded
        /// to a whole number.
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public double MaxWeight { get; set; }

        [SugarColumn(IsNullable = true)]
        public double LastWeight { get; set; }

        [SugarColumn(IsNullable = true)]
        public int IsClean { get; set; }

        [SugarColumn(IsNullable = true)]
        public int IsWater { get; set; }

        [SugarColumn(IsNullable = true)]
        public int IsReflux { get; set; }

        [SugarColumn(IsNullable = true)]
        public int HighLow { get; set; }

        [SugarColumn(IsNullable = true)]
        public int SignalId { get; set; }

        [SugarColumn(IsNullable = true)]
        public int Addr { get; set; }

        [SugarColumn(IsNullable = true)]
        public int StirStatus { get; set; }

        [SugarColumn(IsNullable = true)]
        public int TransportStir { get; set; }

        [SugarColumn(IsNullable = true)]
        public int TransportReflux { get; set; }

        [SugarColumn(IsNullable = true)]
        public int TransportSupply { get; set; }

        [SugarColumn(IsNullable = true)]
        public int TransportRun { get; set; }

        [SugarColumn(IsNullable = true)]
        public int TransportSuspend { get; set; }
    }
}
