using LineData.Models;
using Newtonsoft.Json;
using SqlSugar;

/// <summary>
/// Settings for one zone of the line. Every property except FeedWeight goes through Newtonsoft.Json
/// when the settings are saved or loaded.
/// </summary>
public class FieldInfo
{
    public int No { get; set; }
    public double LineLen { get; set; }
    public int Num { get; set; }
    public int GapWeight { get; set; }
    public bool OneGap { get; set; }
    public int Birthday { get; set; }
    public int Stage { get; set; }
    public int LittleNum { get; set; }
    public ushort DeviceAddr { get; set; }
    public ushort DevicePort { get; set; }
    public int DeviceCom { get; set; }
    public int GapSpeed { get; set; }
    public string Tip { get; set; }
    /// <summary>
    /// FeedWeight below carries [JsonIgnore], so it returns as 0 after a reload and has to be
    /// filled in again at run time.
    /// </summary>
    public bool DirectOut { get; set; }

    /// <summary>
    /// 每一区的进料量，不会记录到文件中
    /// </summary>
    [JsonIgnore]
    public double FeedWeight { get; set; }
}

/// <summary>
/// Settings for one device: its address, a count, a start value and the COM id it uses.
/// </summary>
public class DeviceInfo
{
    public int No { get; set; }
    public ushort Addr { get; set; }
    public int Num { get; set; }
    public int Start { get; set; }
    public int ComId { get; set; }
}

/// <summary>
/// Line speed settings. The constructor sets the defaults, and any value in loaded JSON replaces
/// them.
/// </summary>
public class SpeedInfo
{
    /// <summary>
    /// The default weight levels go down (20, 10, 5) as the matching rates go down (40, 35, 30),
    /// all under FastRate 50. Keep that order when changing the defaults so each level stays
    /// between its neighbours.
    /// </summary>
    public SpeedInfo()
    {
        HighWeight = 20;
        MediumWeight = 10;
        LowWeight = 5;
        FastRate = 50;
        HighRate = 40;
        MediumRate = 35;
        LowRate = 30;
        // PushFly, the other Fly values and SwitchRate are not set here, so they start at 0 unless
        // loaded.
        DelayChange = 3000;
        FeedGap = 3;
    }

    public int DelayChange { get; set; }

    /// <summary>
    /// 最快速度
    /// </summary>
    public int FastRate { get; set; }

    /// <summary>
    /// 高指标薄膜总重
    /// </summary>
    public double HighWeight { get; set; }

    /// <summary>
    /// 高指标降速比重
    /// </summary>
    public int HighRate { get; set; }

    /// <summary>
    /// 中指标薄膜总重
    /// </summary>
    public double MediumWeight { get; set; }

    /// <summary>
    /// 中指标降速比重
    /// </summary>
    public int MediumRate { get; set; }

    /// <summary>
    /// 低指标薄膜总重
    /// </summary>
    public double LowWeight { get; set; }

    /// <summary>
    /// 低指标降速比重
    /// </summary>
    public int LowRate { get; set; }

    /// <summary>
    /// 带出速度时的料蛙
    /// </summary>
    public double PushFly { get; set; }

    /// <summary>
    /// 带出速度时废水时的料蛙
    /// </summary>
    public double WaterPushFly { get; set; }

    /// <summary>
    /// 升降区转速时的料蛙
    /// </summary>
    public double AscentFly { get; set; }

    /// <summary>
    /// 升降区转速时已带出时的料蛙
    /// </summary>
    public double AscentSwitchFly { get; set; }

    public double FeedFly { get; set; }

    public double FeedSwitchFly { get; set; }

    public double WaterFly { get; set; }

    public double WaterSwitchFly { get; set; }

    /// <summary>
    /// 升降区间距
    /// </summary>
    public double FeedGap { get; set; }

    /// <summary>
    /// 带出速度切换间比例
    /// </summary>
    public int SwitchRate { get; set; }

    public bool IsSwitchVfp { get; set; }
}

/// <summary>
/// Water settings. They have the same shape as SpeedInfo but higher default weights (40, 30, 20)
/// and lower rates (40, 30, 20).
/// </summary>
public class WaterInfo
{
    public WaterInfo()
    {
        HighWeight = 40;
        MediumWeight = 30;
        LowWeight = 20;
        FastRate = 50;
        HighRate = 40;
        MediumRate = 30;
        LowRate = 20;
        DelayChange = 3000;
    }

    public int DelayChange { get; set; }

    /// <summary>
    /// 最快速度
    /// </summary>
    public int FastRate { get; set; }

    /// <summary>
    /// 高指标薄膜总重
    /// </summary>
    public double HighWeight { get; set; }

    /// <summary>
    /// 高指标降速比重
    /// </summary>
    public int HighRate { get; set; }

    /// <summary>
    /// 中指标薄膜总重
    /// </summary>
    public double MediumWeight { get; set; }

    /// <summary>
    /// 中指标降速比重
    /// </summary>
    public int MediumRate { get; set; }

    /// <summary>
    /// 低指标薄膜总重
    /// </summary>
    public double LowWeight { get; set; }

    /// <summary>
    /// 低指标降速比重
    /// </summary>
    public int LowRate { get; set; }

    /// <summary>
    /// 带出速度切换间比例
    /// </summary>
    public int SwitchRate { get; set; }

    public bool IsSwitchVfp { get; set; }
}

/// <summary>
/// Add-on dosing settings. There is no DelayChange here, and AddedWeight and IsAscentSpeed start at
/// 0 and false.
/// </summary>
public class AttachInfo
{
    public AttachInfo()
    {
        HighWeight = 20;
        MediumWeight = 10;
        LowWeight = 5;
        FastRate = 50;
        HighRate = 40;
        MediumRate = 35;
        LowRate = 30;
    }

    public bool IsAscentSpeed { get; set; }

    /// <summary>
    /// 最快速度
    /// </summary>
    public int FastRate { get; set; }

    /// <summary>
    /// 高指标薄膜总重
    /// </summary>
    public double HighWeight { get; set; }

    /// <summary>
    /// 高指标降速比重
    /// </summary>
    public int HighRate { get; set; }

    /// <summary>
    /// 中指标薄膜总重
    /// </summary>
    public double MediumWeight { get; set; }

    /// <summary>
    /// 中指标降速比重
    /// </summary>
    public int MediumRate { get; set; }

    /// <summary>
    /// 低指标薄膜总重
    /// </summary>
    public double LowWeight { get; set; }

    /// <summary>
    /// 低指标降速比重
    /// </summary>
    public int LowRate { get; set; }

    public double AddedWeight { get; set; }
}
