using System.Collections.Generic;
using LineData.Models;

namespace LineModel
{
    /// <summary>
    /// 主机状态: the master's state as ApiManager last read it; a new object on every poll.
    /// </summary>
    public class HostState
    {
        public string Version { get; set; }
        public bool IsRegister { get; set; }
        public NetState Net { get; set; }
        public DeviceState Device { get; set; }
        public MealState Meal { get; set; }
        public LightState ErrorLight { get; set; }
    }

    /// <summary>
    /// 网络状态
    /// </summary>
    public class NetState
    {
        public bool IsLogin { get; set; }
    }

    /// <summary>
    /// 设备状态
    /// </summary>
    public class DeviceState
    {
        public bool IsDebug { get; set; }
        public bool IsFault { get; set; }
    }

    /// <summary>
    /// 分餐状态: Tasks and Contexts are keyed by TankGroupModel.Id.
    /// </summary>
    public class MealState
    {
        public bool IsTestWater { get; set; }
        public bool HasFault { get; set; }
        public Dictionary<int, MealTaskState> Tasks { get; set; }
        public Dictionary<int, LineMeal.MealContext> Contexts { get; set; }
    }

    /// <summary>
    /// 分餐任务
    /// </summary>
    public class MealTaskState
    {
        public bool IsMeal { get; set; }
        public bool IsSuspend { get; set; }
    }

    /// <summary>
    /// 报警灯
    /// </summary>
    public class LightState
    {
        public bool IsOpen { get; set; }
    }

    /// <summary>
    /// 运行概况: the groups, tanks, branches and towers of the master.
    /// </summary>
    public class RunInfo
    {
        public List<TankGroupModel> TankGroup { get; set; }
        public List<TankModel> TankList { get; set; }
        public List<BranchModel> BranchList { get; set; }
        public List<TowerModel> TowerList { get; set; }
    }

    /// <summary>
    /// 分餐历史的一页
    /// </summary>
    public class HistoryPage
    {
        public List<MealHistoryModel> List { get; set; }
        public int Count { get; set; }
    }
}
