/*
 * Maps one row of the branch table and keeps its nested data in two forms: JSON text columns that
 * the database stores, and typed lists and parameter objects marked as ignored columns that the
 * ORM neither reads nor writes. Combine parses the text columns into FieldList, DeviceList,
 * SpeedData, WaterData and AttachData once a row has been read. Change writes those objects back
 * into the text, and it has to run before a save for in-memory edits to reach the table. Clone and
 * MakeClone build a copy whose parameter objects and list entries are new instances, while the
 * Group reference is shared.
 */
using Newtonsoft.Json;
using SqlSugar;
using System.Collections.Generic;

namespace LineData.Models
{
    /// <summary>
    /// 分路模型
    /// </summary>
    [SugarTable("branch")]
    public class BranchModel
    {
        /// <summary>
        /// Starts every branch with empty lists and default parameter objects, so code that reads
        /// them on a fresh instance finds non-null values before Combine has ever been called.
        /// </summary>
        public BranchModel()
        {
            FieldList = new List<FieldInfo>();
            DeviceList = new List<DeviceInfo>();
            // SpeedData, WaterData and AttachData are read member by member in MakeClone without a
            // null check, so a branch being cloned needs all three set, which these defaults
            // ensure for a new instance.
            SpeedData = new SpeedInfo();
            WaterData = new WaterInfo();
            AttachData = new AttachInfo();
        }

        /// <summary>
        /// 分路Id
        /// </summary>
        [SugarColumn(IsPrimaryKey = true, IsIdentity = true)]
        public int Id { get; set; }

        /// <summary>
        /// 编号
        /// </summary>
        [SugarColumn(ColumnDescription = "编号", IsNullable = true)]
        public int No { get; set; }

        /// <summary>
        /// 主线组Id
        /// </summary>
        [SugarColumn(ColumnDescription = "组Id", IsNullable = true)]
        public int GroupId { get; set; }

        /// <summary>
        /// 主线长度
        /// </summary>
        [SugarColumn(ColumnDescription = "主管长度", IsNullable = true)]
        public double MainLen { get; set; }

        /// <summary>
        /// 料口数
        /// </summary>
        [SugarColumn(ColumnDescription = "料口数量", IsNullable = true)]
        public int FieldNum { get; set; }
        
        /// <summary>
        /// 分机设备数
        /// </summary>
        [SugarColumn(ColumnDescription = "分机设备数量", IsNullable = true)]
        public int DeviceNum { get; set; }

        /// <summary>
        /// 料口列表
        /// </summary>
        [JsonIgnore]
        [SugarColumn(ColumnDescription = "料口", ColumnDataType = "text", IsNullable = true)]
        public string Fields { get; set; }

        /// <summary>
        /// 分机设备列表
        /// </summary>
        [JsonIgnore]
        [SugarColumn(ColumnDescription = "分机设备", ColumnDataType = "text", IsNullable = true)]
        public string Devices { get; set; }

        /// <summary>
        /// 料量速度
        /// </summary>
        [JsonIgnore]
        [SugarColumn(ColumnDescription = "料量速度", ColumnDataType = "text", IsNullable = true)]
        public string Speeds { get; set; }

        /// <summary>
        /// 附加参数
        /// </summary>
        [JsonIgnore]
        [SugarColumn(ColumnDescription = "附加参数", ColumnDataType = "text", IsNullable = true)]
        public string AttachParams { get; set; }

        /// <summary>
        /// 喂水参数
        /// </summary>
        [JsonIgnore]
        [SugarColumn(ColumnDescription = "喂水参数", ColumnDataType = "text", IsNullable = true)]
        public string WaterParams { get; set; }

        /// <summary>
        /// 猪龄
        /// </summary>
        [SugarColumn(ColumnDescription = "猪龄", IsNullable = true)]
        public int Birthday { get; set; }

        /// <summary>
        /// 排水称重
        /// </summary>
        [SugarColumn(ColumnDescription = "排水重量", IsNullable = true)]
        public double DrainWeight { get; set; }

        /// <summary>
        /// 主分板地址
        /// </summary>
        [SugarColumn(ColumnDescription = "主分板地址", IsNullable = true)]
        public uint DeviceAddr { get; set; }

        /// <summary>
        /// 后舍阀端口
        /// </summary>
        [SugarColumn(ColumnDescription = "后舍阀端口", IsNullable = true)]
        public uint NextPort { get; set; }

        /// <summary>
        /// 水推阀端口
        /// </summary>
        [SugarColumn(ColumnDescription = "水推阀端口", IsNullable = true)]
        public uint PushPort { get; set; }

        /// <summary>
        /// 进舍阀端口
        /// </summary>
        [SugarColumn(ColumnDescription = "进舍阀端口", IsNullable = true)]
        public uint InPort { get; set; }

        /// <summary>
        /// 出舍阀端口
        /// </summary>
        [SugarColumn(ColumnDescription = "出舍阀端口", IsNullable = true)]
        public uint OutPort { get; set; }

        /// <summary>
        /// 排水端口
        /// </summary>
        [SugarColumn(ColumnDescription = "排水阀端口", IsNullable = true)]
        public uint DrainPort { get; set; }

        /// <summary>
        /// 截止端口
        /// </summary>
        [SugarColumn(ColumnDescription = "截止阀端口", IsNullable = true)]
        public uint EndPort { get; set; }

        /// <summary>
        /// 水推后舍端口
        /// </summary>
        [SugarColumn(ColumnDescription = "水推后舍阀端口", IsNullable = true)]
        public uint PushNextPort { get; set; }

        /// <summary>
        /// 关联的分板Id
        /// </summary>
        [SugarColumn(ColumnDescription = "关联分板", IsNullable = true)]
        public int BoardId { get; set; }

        /// <summary>
        /// 水推状态
        /// </summary>
        [SugarColumn(ColumnDescription = "水推状态", IsNullable = true)]
        public int PushStatus { get; set; }

        /// <summary>
        /// 排水状态
        /// </summary>
        [SugarColumn(ColumnDescription = "排水状态", IsNullable = true)]
        public int DrainStatus { get; set; }

        /// <summary>
        /// 显示列
        /// </summary>
        [SugarColumn(ColumnDescription = "显示列", IsNullable = true)]
        public int ViewColumn { get; set; }

        /// <summary>
        /// 主板串口
        /// </summary>
        [SugarColumn(ColumnDescription = "主板串口", IsNullable = true)]
        public int MainId { get; set; }

        /// <summary>
        /// 主板进舍阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板进舍阀", IsNullable = true)]
        public uint MainInPort { get; set; }

        /// <summary>
        /// 主线后舍阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板后舍阀", IsNullable = true)]
        public uint MainNextPort { get; set; }

        /// <summary>
        /// 主板出舍阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板出舍阀", IsNullable = true)]
        public uint MainOutPort { get; set; }

        /// <summary>
        /// 主板水推阀
        /// </summary>
        [SugarColumn(ColumnDescription = "主板水推阀", IsNullable = true)]
        public uint MainPushPort { get; set; }

        /// <summary>
        /// 进舍地址
        /// </summary>
        [SugarColumn(ColumnDescription = "进舍地址", IsNullable = true)]
        public uint InAddr { get; set; }

        /// <summary>
        /// 出舍地址
        /// </summary>
        [SugarColumn(ColumnDescription = "出舍地址", IsNullable = true)]
        public uint OutAddr { get; set; }

        /// <summary>
        /// 出舍通讯
        /// </summary>
        [SugarColumn(ColumnDescription = "出舍通讯", IsNullable = true)]
        public int OutCom { get; set; }

        /// <summary>
        /// 是否单独喂料
        /// </summary>
        [SugarColumn(ColumnDescription = "是否单独喂料", IsNullable = true)]
        public int SingleStatus { get; set; }

        /// <summary>
        /// 主线单位水量
        /// </summary>
        [SugarColumn(ColumnDescription = "主管单位水量", IsNullable = true)]
        public double MainUnitWeight { get; set; }

        /// <summary>
        /// 清洗管道水量
        /// </summary>
        [SugarColumn(ColumnDescription = "清洗管道水量", IsNullable = true)]
        public double WashPipeWeight { get; set; }

        /// <summary>
        /// 循环线全开标志
        /// </summary>
        [SugarColumn(ColumnDescription = "循环线栏位全开", IsNullable = true)]
        public int CycleAllField { get; set; }

        /// <summary>
        /// 料口列表
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "料口列表")]
        public List<FieldInfo> FieldList { get; set; }

        /// <summary>
        /// 分机设备列表
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "分机设备列表")]
        public List<DeviceInfo> DeviceList { get; set; }

        /// <summary>
        /// 料量速度数据
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "料量速度")]
        public SpeedInfo SpeedData { get; set; }

        /// <summary>
        /// 附加数据
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "附加参数")]
        public AttachInfo AttachData { get; set; }

        /// <summary>
        /// 喂水参数
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "喂水参数")]
        public WaterInfo WaterData { get; set; }

        /// <summary>
        /// 是否分餐
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "是否分餐")]
        public bool IsMeal { get; set; }

        /// <summary>
        /// 日餐次
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "日餐次")]
        public int DayCount { get; set; }

        /// <summary>
        /// 百分比
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "百分比")]
        public int Percent { get; set; }

        /// <summary>
        /// 料线组
        /// </summary>
        [SugarColumn(IsIgnore = true, ColumnDescription = "组")]
        public BranchGroupModel Group { get; set; }

        /// <summary>
        /// 组合
        /// </summary>
        public void Combine()
        {
            // An empty, missing or "null" Fields or Devices column falls back to an empty list, so
            // a later MakeClone can loop over it.
            FieldList = JsonConvert.DeserializeObject<List<FieldInfo>>(Fields ?? "") ?? new List<FieldInfo>();
            DeviceList = JsonConvert.DeserializeObject<List<DeviceInfo>>(Devices ?? "") ?? new List<DeviceInfo>();
            // Unlike the two lists, the three parameter objects are parsed only when their text is
            // non-empty; null or empty text gives a fresh default object, and any other text goes
            // to the JSON parser as is, so malformed text throws out of Combine and leaves the
            // later objects unparsed.
            if (string.IsNullOrEmpty(Speeds))
            {
                SpeedData = new SpeedInfo();
            }
            else
            {
                // Stored text that is the JSON literal null parses to null here rather than to a
                // default SpeedInfo.
                SpeedData = JsonConvert.DeserializeObject<SpeedInfo>(Speeds);
            }

            // Same rule as for Speeds: only null or empty WaterParams falls back to a default
            // WaterInfo.
            if (string.IsNullOrEmpty(WaterParams))
            {
                WaterData = new WaterInfo();
            }
            else
            {
                WaterData = JsonConvert.DeserializeObject<WaterInfo>(WaterParams);
            }
            
            // Same rule again for AttachParams and AttachInfo.
            if (string.IsNullOrEmpty(AttachParams))
            {
                AttachData = new AttachInfo();
            }
            else
            {
                AttachData = JsonConvert.DeserializeObject<AttachInfo>(AttachParams);
            }
        }

        /// <summary>
        /// 更改
        /// </summary>
        public void Change()
        {
            // FieldList and the other typed properties are ignored columns, so this call is the
            // only way their edits reach the stored text; it rewrites all five columns each time,
            // even if only one object changed.
            Fields = JsonConvert.SerializeObject(FieldList);
            Devices = JsonConvert.SerializeObject(DeviceList);
            Speeds = JsonConvert.SerializeObject(SpeedData);
            WaterParams = JsonConvert.SerializeObject(WaterData);
            // Serializing a null object yields the text null, which Combine later parses back to
            // null for the three parameter objects and to an empty list for the two lists.
            AttachParams = JsonConvert.SerializeObject(AttachData);
        }

        /// <summary>
        /// 克隆
        /// </summary>
        public BranchModel Clone()
        {
            // The constructor defaults of the new instance are overwritten by MakeClone, including
            // the lists, which MakeClone replaces with fresh ones.
            BranchModel data = new BranchModel();
            MakeClone(data);
            return data;
        }

        /// <summary>
        /// clone
        /// </summary>
        public void MakeClone(BranchModel data)
        {
            // Copies into a target the caller supplies, so an object already held elsewhere can be
            // refreshed in place; Id is copied as well, so the copy names the same branch row as
            // the source.
            data.Id = Id;
            data.No = No;
            data.MainLen = MainLen;
            data.Birthday = Birthday;
            data.DrainWeight = DrainWeight;
            data.DeviceNum = DeviceNum;
            data.FieldNum = FieldNum;
            // The JSON text columns are copied as they stand and independently of the typed lists
            // copied below, so if the source's lists were edited without a Change call, the copy
            // holds the older text next to the newer lists.
            data.Devices = Devices;
            data.Fields = Fields;
            data.Speeds = Speeds;
            data.WaterParams = WaterParams;
            data.AttachParams = AttachParams;
            data.DeviceAddr = DeviceAddr;
            data.NextPort = NextPort;
            data.PushPort = PushPort;
            data.InPort = InPort;
            data.OutPort = OutPort;
            data.EndPort = EndPort;
            data.DrainPort = DrainPort;
            data.PushNextPort = PushNextPort;
            data.BoardId = BoardId;
            data.GroupId = GroupId;
            // Group is assigned by reference, so the source and the copy point at the same
            // BranchGroupModel and a change made to it through either one is seen by both.
            data.Group = Group;
            data.PushStatus = PushStatus;
            data.DrainStatus = DrainStatus;
            data.ViewColumn = ViewColumn;
            data.MainId = MainId;
            data.MainInPort = MainInPort;
            data.MainNextPort = MainNextPort;
            data.MainOutPort = MainOutPort;
            data.MainPushPort = MainPushPort;
            data.OutAddr = OutAddr;
            data.OutCom = OutCom;
            data.InAddr = InAddr;
            data.SingleStatus = SingleStatus;
            // DayCount, Percent and IsMeal are ignored columns, yet they are carried over so the
            // copy keeps values a caller set in memory.
            data.DayCount = DayCount;
            data.Percent = Percent;
            data.MainUnitWeight = MainUnitWeight;
            data.WashPipeWeight = WashPipeWeight;
            data.CycleAllField = CycleAllField;
            data.IsMeal = IsMeal;
            // Builds a new SpeedInfo from the members listed, so changing the copy's speed
            // settings leaves the source untouched; any SpeedInfo member not listed here keeps its
            // default in the copy.
            data.SpeedData = new SpeedInfo()
            {
                DelayChange = SpeedData.DelayChange,
                FastRate = SpeedData.FastRate,
                HighRate = SpeedData.HighRate,
                HighWeight = SpeedData.HighWeight,
                MediumRate = SpeedData.MediumRate,
                MediumWeight = SpeedData.MediumWeight,
                LowRate = SpeedData.LowRate,
                LowWeight = SpeedData.LowWeight,
                AscentFly = SpeedData.AscentFly,
                FeedFly = SpeedData.FeedFly,
                PushFly = SpeedData.PushFly,
                WaterFly = SpeedData.WaterFly,
                WaterPushFly = SpeedData.WaterPushFly,
                AscentSwitchFly = SpeedData.AscentSwitchFly,
                FeedSwitchFly = SpeedData.FeedSwitchFly,
                WaterSwitchFly = SpeedData.WaterSwitchFly,
                FeedGap = SpeedData.FeedGap,
                SwitchRate = SpeedData.SwitchRate,
                IsSwitchVfp = SpeedData.IsSwitchVfp
            };
            // WaterInfo is rebuilt the same way from its ten listed members, so the copy and the
            // source never share a water parameter object.
            data.WaterData = new WaterInfo()
            {
                DelayChange = WaterData.DelayChange,
                FastRate = WaterData.FastRate,
                HighRate = WaterData.HighRate,
                HighWeight = WaterData.HighWeight,
                MediumRate = WaterData.MediumRate,
                MediumWeight = WaterData.MediumWeight,
                LowRate = WaterData.LowRate,
                LowWeight = WaterData.LowWeight,
                SwitchRate = WaterData.SwitchRate,
                IsSwitchVfp = WaterData.IsSwitchVfp
            };
            // AttachInfo is rebuilt from its nine listed members, which gives the copy its own
            // attach parameters.
            data.AttachData = new AttachInfo()
            {
                FastRate = AttachData.FastRate,
                HighRate = AttachData.HighRate,
                HighWeight = AttachData.HighWeight,
                MediumRate = AttachData.MediumRate,
                MediumWeight = AttachData.MediumWeight,
                LowRate = AttachData.LowRate,
                LowWeight = AttachData.LowWeight,
                IsAscentSpeed = AttachData.IsAscentSpeed,
                AddedWeight = AttachData.AddedWeight
            };
            // The target's lists are replaced rather than appended to, so any entries it held
            // before the call are dropped and never mixed with the source's.
            data.FieldList = new List<FieldInfo>();
            data.DeviceList = new List<DeviceInfo>();
            // Each field entry becomes a new FieldInfo, so the copy's list can be reordered or
            // edited without touching the source; an empty source list gives an empty copy.
            foreach (var item in FieldList)
            {
                // Only the members named in this initializer are carried over; any other FieldInfo
                // member is left at its default in the copy.
                data.FieldList.Add(new FieldInfo()
                {
                    LineLen = item.LineLen,
                    No = item.No,
                    Num = item.Num,
                    DeviceAddr = item.DeviceAddr,
                    DevicePort = item.DevicePort,
                    DeviceCom = item.DeviceCom,
                    GapWeight = item.GapWeight,
                    GapSpeed = item.GapSpeed,
                    OneGap = item.OneGap,
                    Tip = item.Tip,
                    Birthday = item.Birthday,
                    LittleNum = item.LittleNum,
                    Stage = item.Stage,
                    DirectOut = item.DirectOut
                });
            }

            // Device entries are rebuilt one by one in the same way, keeping the source's order,
            // so index positions match between source and copy.
            foreach (var item in DeviceList)
            {
                // Only No, Addr, Num, Start and ComId are copied into each new DeviceInfo.
                data.DeviceList.Add(new DeviceInfo()
                {
                    No = item.No,
                    Addr = item.Addr,
                    Num = item.Num,
                    Start = item.Start,
                    ComId = item.ComId
                });
            }
        }
    }
}
