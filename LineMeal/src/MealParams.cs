/*
 * Holds a flat set of mutable settings for the feeding line: speeds, flags, weights, thresholds
 * and alarm values. Each one is a plain auto-property with no validation, events or cross-checks.
 * Callers create an instance, assign the values they need and read them back elsewhere. Any
 * property left unassigned reads as zero or false, except PushSkipWeight, which the constructor
 * sets to 20000. Ranges and consistency are not enforced, so a negative speed or a contradictory
 * pair of flags is stored as given.
 */
namespace LineMeal
{
    /// <summary>
    /// The class keeps no static state, so each instance is independent and changing one never
    /// affects another.
    /// </summary>
    public class MealParams
    {
        /// <summary>
        /// PushSkipWeight defaults to 20000; every other setting starts at its type default (zero
        /// or false) until assigned.
        /// </summary>
        public MealParams()
        {
            //默认跳过推高
            PushSkipWeight = 20000;
        }

        /// <summary>
        /// Stored as a double, so fractional weights keep their precision, unlike the int weight
        /// settings such as MinFillWeight and WashWeight.
        /// </summary>
        public double UnitWaterWeight
        {
            get;
            set;
        }

        /// <summary>
        /// All the speed settings are ints that default to zero, and nothing here rejects zero or
        /// negative values, so consumers must decide what zero means.
        /// </summary>
        public int WaterSpeed
        {
            get;
            set;
        }

        public int BackSpeed
        {
            get;
            set;
        }

        public int ClearSpeed
        {
            get;
            set;
        }

        public int DrainSpeed
        {
            get;
            set;
        }

        public int FillSpeed
        {
            get;
            set;
        }

        public int SupplySpeed
        {
            get;
            set;
        }

        public int AscentSpeed
        {
            get;
            set;
        }

        public int ChargeFly
        {
            get;
            set;
        }

        public int ClearFly
        {
            get;
            set;
        }

        public int MinFillWeight
        {
            get;
            set;
        }

        public bool ManyBranch
        {
            get;
            set;
        }

        public bool IsAscent
        {
            get;
            set;
        }

        public bool IsHot
        {
            get;
            set;
        }

        /// <summary>
        /// A plain int rather than an enum, so any integer can be assigned; which codes are valid
        /// is left entirely to the code that reads it.
        /// </summary>
        public int PushStyle
        {
            get;
            set;
        }

        public bool IsChargeBack
        {
            get;
            set;
        }

        public bool IsPushStir
        {
            get;
            set;
        }

        public bool DataGather
        {
            get;
            set;
        }

        public int WashWeight
        {
            get;
            set;
        }

        public bool WashAscent
        {
            get;
            set;
        }

        /// <summary>
        /// Set independently of the WashAscent flag; no link between the two is enforced here.
        /// </summary>
        public double WashAscentWeight
        {
            get;
            set;
        }

        public bool IsBackNoStop
        {
            get;
            set;
        }

        /// <summary>
        /// Object-initializer assignments run after the constructor body, so an initializer value
        /// replaces the 20000 default.
        /// </summary>
        public double PushSkipWeight
        {
            get;
            set;
        }

        public bool IsPreStir
        {
            get;
            set;
        }

        /// <summary>
        /// 当料桶重量小于这个里程值时停止搅拌
        /// </summary>
        public double StopStirKg
        {
            get;
            set;
        }


        /// <summary>
        /// 拌料中途待料桶没有重量则切换为下一个桶
        /// </summary>
        public bool ChargeSwitch
        {
            get;
            set;
        }

        /// <summary>
        /// Used together with ChargeSwitch; the unit is not fixed by this class.
        /// </summary>
        public int SwitchDelay
        {
            // An unassigned SwitchDelay reads as zero.
            get;
            set;
        }

        

        /// <summary>
        /// 是否启用试拉管路
        /// </summary>
        public bool IsDraw
        {
            get;
            set;
        }

        /// <summary>
        /// 是否启用循环排水
        /// </summary>
        public bool IsWaterLoop
        {
            get;
            set;
        }

        /// <summary>
        /// 是否启用断点
        /// </summary>
        public bool OutLimit
        {
            // Despite its name, this flag enables breakpoint handling.
            get;
            set;
        }

        /// <summary>
        /// 是否启动入栏使用的估算逻辑
        /// </summary>
        public bool InOpen
        {
            get;
            set;
        }

        /// <summary>
        /// 当入栏栏数小于这个值的时候，不使用估算逻辑
        /// </summary>
        public int InNum
        {
            get;
            set;
        }

        /// <summary>
        /// 排空后延滞的时间
        /// </summary>
        public int InDelay
        {
            get;
            set;
        }

        /// <summary>
        /// 是否启用下料改进逻辑
        /// </summary>
        public bool OutStat
        {
            get;
            set;
        }

        /// <summary>
        /// 下料改进误差值
        /// </summary>
        public double MistakeStat
        {
            // Both MistakeStat and OutCorrect start at 0.0. A zero correction ratio is stored
            // unchanged, so anything that multiplies by OutCorrect gets zero until it is assigned.
            get;
            set;
        }

        /// <summary>
        /// 下料修正比例
        /// </summary>
        public double OutCorrect
        {
            get;
            set;
        }

        public bool FlowCtrl
        {
            get;
            set;
        }

        public bool WithoutFeed
        {
            get;
            set;
        }

        public double MixDredge
        {
            get;
            set;
        }

        /// <summary>
        /// All the alarm settings here are ints that default to zero, while AlarmFlow and
        /// AlarmMixGap below are doubles.
        /// </summary>
        public int WaterAlarm{get;set;}
        public int ChargeAlarm{get;set;}
        public int OutAlarm{get;set;}
        public int PushAlarm{get;set;}
        public int DrainAlarm{get;set;}
        public int CleanAlarm{get;set;}
        public int FermentAlarm{get;set;}
        public int DosingAlarm { get; set; }
        public int FillAlarm{get;set;}
        public int WaterOutAlarm{get;set;}
        public int SupplyAlarm{get;set;}
        public int AlarmWeight { get; set; }

        public int MixAlarm
        {
            get;
            set;
        }

        public double AlarmFlow
        {
            get;
            set;
        }
        public double AlarmMixGap
        {
            get;
            set;
        }
        /// <summary>
        /// Like PushStyle, an unconstrained int code with a default of zero.
        /// </summary>
        public int FeedStyle
        {
            get;
            set;
        }
    }
}
