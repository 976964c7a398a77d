using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.Runtime.Serialization;

namespace LineMeal
{
    /// <summary>
    /// 作业类型枚举
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum TankStatus
    {
        /// <summary>
        /// 开始状态
        /// </summary>
        [EnumMember]
        Start = 0,
        /// <summary>
        /// 加水状态
        /// </summary>
        [EnumMember]
        Water = 1,
        /// <summary>
        /// 配料状态
        /// </summary>
        [EnumMember]
        Charge = 2,
        /// <summary>
        /// 清洗状态
        /// </summary>
        [EnumMember]
        Clean = 3,
        /// <summary>
        /// 搅拌状态
        /// </summary>
        [EnumMember]
        Mix = 4,
        /// <summary>
        /// 管线冲洗
        /// </summary>
        [EnumMember]
        Push = 5,
        /// <summary>
        /// 喂料中
        /// </summary>
        [EnumMember]
        Out = 6,
        /// <summary>
        /// 排料状态
        /// </summary>
        [EnumMember]
        Drain = 7,
        /// <summary>
        /// 停止工作
        /// </summary>
        [EnumMember]
        Stop = 8,
        /// <summary>
        /// Values are stored as strings through StringEnumConverter, so renaming a member breaks
        /// stored data while renumbering does not.
        /// </summary>
        [EnumMember]
        WaterAdd = 9,
        [EnumMember]
        WaterOut = 10,
        [EnumMember]
        FillAscent = 11,
        [EnumMember]
        Ferment = 12,
        [EnumMember]
        Dosing = 13,
        [EnumMember]
        PreStir = 14,
        [EnumMember]
        SupplyAscent = 15,
        [EnumMember]
        ChargeClean = 16,
        [EnumMember]
        WashPipe = 17,
    }

    /// <summary>
    /// 行为状态枚举
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum MealStatus
    {
        /// <summary>
        /// 开始
        /// </summary>
        [EnumMember]
        Start = 0,
        /// <summary>
        /// 等待中
        /// </summary>
        [EnumMember]
        Wait = 1,
        /// <summary>
        /// 喂料中
        /// </summary>
        [EnumMember]
        Feed = 2,
        /// <summary>
        /// 作业完成
        /// </summary>
        [EnumMember]
        End = 3,
        /// <summary>
        /// 准备工作
        /// </summary>
        [EnumMember]
        WaitWater = 4,
        /// <summary>
        /// 工作中
        /// </summary>
        [EnumMember]
        Water = 5,
    }

    /// <summary>
    /// The order of the fill phases within a tank. Ascent can give way to Rinsing, and either can
    /// be followed by Hot.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum WaterStyle
    {
        /// <summary>
        /// 提升
        /// </summary>
        [EnumMember]
        Ascent = 0,
        /// <summary>
        /// 冲洗
        /// </summary>
        [EnumMember]
        Rinsing = 1,
        /// <summary>
        /// 加热
        /// </summary>
        [EnumMember]
        Hot = 2,
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum PushStyle
    {
        /// <summary>
        /// 加水冲洗
        /// </summary>
        [EnumMember]
        Water = 0,
        /// <summary>
        /// 喂料冲洗
        /// </summary>
        [EnumMember]
        Feed = 1,
        /// <summary>
        /// 清洗冲洗
        /// </summary>
        [EnumMember]
        Clean = 2,
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum OutStyle
    {
        /// <summary>
        /// 加水出料
        /// </summary>
        [EnumMember]
        Water = 0,
        /// <summary>
        /// 喂料出料
        /// </summary>
        [EnumMember]
        Feed = 1,
        /// <summary>
        /// 清洗出料
        /// </summary>
        [EnumMember]
        Clean = 2,
        /// <summary>
        /// 液下排液
        /// </summary>
        [EnumMember]
        Ascent = 3,
    }

    [JsonConverter(typeof(StringEnumConverter))]
    public enum CleanStyle
    {
        /// <summary>
        /// 液下清洗
        /// </summary>
        [EnumMember]
        Ascent = 0,
        /// <summary>
        /// 冲洗清洗
        /// </summary>
        [EnumMember]
        Water = 1,
        /// <summary>
        /// 清洗清洗
        /// </summary>
        [EnumMember]
        Clean = 2,
    }

    /// <summary>
    /// 喂料清洗操作类型
    /// </summary>
    public enum CleanScence
    {
        /// <summary>
        /// 无作用
        /// </summary>
        [EnumMember]
        None = 0,
        /// <summary>
        /// 管线冲洗
        /// </summary>
        [EnumMember]
        Push = 1,
        /// <summary>
        /// 排空管线
        /// </summary>
        [EnumMember]
        Out = 2,
    }
}
