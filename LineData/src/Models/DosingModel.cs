using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 投料实体类
    /// </summary>
    [SugarTable("dosing")]
    public class DosingModel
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
        /// 变频器单元
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int InverterId { get; set; }

        /// <summary>
        /// 速度
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int Speed { get; set; }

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
        /// 排气阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int Fly { get; set; }

        /// <summary>
        /// 投料锁
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int DosingLock { get; set; }
        
        /// <summary>
        /// 是否有水路
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int IsWater { get; set; }

        /// <summary>
        /// 水路变频器
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int WaterInverterId { get; set; }

        /// <summary>
        /// 水路速度
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int WaterSpeed { get; set; }

        /// <summary>
        /// 水路泵
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint WaterPumpNum { get; set; }

        /// <summary>
        /// 加水阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint WaterNum { get; set; }

        /// <summary>
        /// 热水阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint HotNum { get; set; }

        /// <summary>
        /// 碱洗阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint RinsingNum { get; set; }

        /// <summary>
        /// 排气阀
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

        /// <summary>
        /// 发酵主板Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int AscentMainId { get; set; }

        /// <summary>
        /// 发酵阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint AscentNum { get; set; }

        /// <summary>
        /// 输送主板
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int DeliverMainId { get; set; }
    }
}
