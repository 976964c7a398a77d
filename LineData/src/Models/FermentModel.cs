using SqlSugar;

namespace LineData.Models
{
    /// <summary>
    /// 发酵罐
    /// </summary>
    [SugarTable("ferment")]
    public class FermentModel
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
        public int FermentLock { get; set; }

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
        /// 碱洗阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint RinsingNum { get; set; }

        /// <summary>
        /// 是否有进料
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int IsIn { get; set; }

        /// <summary>
        /// 进料阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint InNum { get; set; }

        /// <summary>
        /// 主板进料阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint MainInNum { get; set; }

        /// <summary>
        /// 进料速度
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int InSpeed { get; set; }

        /// <summary>
        /// 出水重量
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public double WashWeight { get; set; }

        /// <summary>
        /// 出水分钟
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public double MinMake { get; set; }

        /// <summary>
        /// 是否进料搅拌
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int IsLotIn { get; set; }

        /// <summary>
        /// 罐Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int TankId { get; set; }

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
        /// 输送搅拌
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int TransportStir { get; set; }

        /// <summary>
        /// 提前搅拌
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int AdvanceStir { get; set; }

        /// <summary>
        /// 秤Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int ScaleId { get; set; }

        /// <summary>
        /// 是否出料搅拌
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int IsLotOut { get; set; }
            
        /// <summary>
        /// 是否水流搅拌
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int IsLotWater { get; set; }

        /// <summary>
        /// 主板出料阀
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint MainOutNum { get; set; }

        /// <summary>
        /// 出料状态
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int OutStatus { get; set; }

        /// <summary>
        /// 主板Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int OutMainId { get; set; }

        #region 信号灯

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

        /// <summary>
        /// 秤信号灯Id
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int ScaleSignalId { get; set; }

        /// <summary>
        /// 地址
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public int ScaleAddr { get; set; }

        #endregion

        /// <summary>
        /// 发酵
        /// </summary>
        [SugarColumn(IsNullable = true)]
        public uint AscentNum { get; set; }
    }
}
