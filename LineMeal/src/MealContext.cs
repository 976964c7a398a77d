/*
 * Holds one tank group's meal run and builds its feeding plan. LoadParams reads the configuration
 * into MealParams and turns kilogram settings into grams. BuildAdvance reloads the params and the
 * group's tanks, branches and towers, then clears the old plan with InitValue. For each branch
 * that feeds, it computes per-field feed, hands the branch to a tank in turn, and writes the tank
 * plan, push actions and per-field out actions, with positions counted in grams drawn from the
 * tank. Save serializes every member not marked JsonIgnore, so the plan lists are what a restart
 * restores. The weight helpers read the TankJob at a tank index in JobList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData;
using LineData.Models;
using LineMeal.Contract;
using Newtonsoft.Json;

namespace LineMeal
{
    /// <summary>
    /// 分餐上下文（每个搅拌组一个）
    /// </summary>
    public class MealContext
    {
        /// <summary>
        /// Starts with empty lists and an empty plan, so a fresh context can be serialized before
        /// any plan exists.
        /// </summary>
        public MealContext()
        {
            TankList = new List<TankModel>();
            BranchList = new List<BranchModel>();
            TowerList = new List<TowerModel>();
            InitValue();
        }

        /// <summary>
        /// 分餐参数
        /// </summary>
        [JsonIgnore]
        public MealParams Params { get; set; }

        [JsonIgnore]
        public IDevice DeviceProxy { get; set; }

        [JsonIgnore]
        public IOpt OptProxy { get; set; }

        [JsonIgnore]
        public INet NetProxy { get; set; }

        /// <summary>
        /// 模拟模式
        /// </summary>
        public bool IsImitated { get; set; }

        /// <summary>
        /// 状态切换与保存锁
        /// </summary>
        [JsonIgnore]
        public object SaveLock { get; } = new object();

        /// <summary>
        /// 搅拌组Id
        /// </summary>
        public int TankGroupId { get; set; }

        /// <summary>
        /// 搅拌组编号
        /// </summary>
        public int TankGroupNo { get; set; }

        /// <summary>
        /// 当前分餐
        /// </summary>
        public MealModel CurrentMeal { get; set; }

        /// <summary>
        /// Not serialized; after a restart it is rebuilt from Status.
        /// </summary>
        [JsonIgnore]
        public MealStates.State CurrentState { get; set; }

        public MealStatus Status { get; set; }

        /// <summary>
        /// 日期标记 yyyyMMdd
        /// </summary>
        public string DateFlag { get; set; }

        public DateTime TargetTime { get; set; }

        public List<TankModel> TankList { get; set; }

        public List<BranchModel> BranchList { get; set; }

        public List<TowerModel> TowerList { get; set; }

        public List<TankJob> JobList { get; set; }

        public GroupLine TankGroupLine { get; set; }

        public List<BranchAdvance> BranchAdvanceList { get; set; }

        /// <summary>
        /// A flat list of per-field plans: entry b × ManyNum() + r holds round r of branch b, and
        /// round 0 is the same list object as BranchAdvanceList[b].FieldList.
        /// </summary>
        public List<List<FieldAdvance>> BranchFieldList { get; set; }

        /// <summary>
        /// 总料重(g)
        /// </summary>
        public double TotalWeight { get; set; }

        /// <summary>
        /// 喂水总重(g)
        /// </summary>
        public double OutWaterWeight { get; set; }

        /// <summary>
        /// Divisor applied to the part of a push or out distance that lies past the end of the mix,
        /// giving the water-side PotLocation; it is set from CurrentMeal.Scale in BuildAdvance.
        /// </summary>
        public double FeedWaterScale { get; set; }

        /// <summary>
        /// 从配置加载分餐参数（KG换算为g）
        /// </summary>
        public void LoadParams()
        {
            // A missing key or a malformed value throws. Params then keeps its previous value,
            // because it is assigned only after every parse in the initializer succeeds.
            var all = ConfigData.GetAll();
            Func<string, string> v = key => all[key].ToString();
            // Values multiplied by 1000 are converted from kilograms to grams. ChargeFly and
            // ClearFly are truncated to whole grams, e.g. 1.2345 kg gives 1234. MinFillWeight and
            // WashWeight are parsed as int first, so they must be whole kilograms.
            Params = new MealParams
            {
                UnitWaterWeight = double.Parse(v(ConfigData.UNIT_WATER_WEIGHT)),
                WaterSpeed = int.Parse(v(ConfigData.WATER_SPEED)),
                BackSpeed = int.Parse(v(ConfigData.BACK_SPEED)),
                ClearSpeed = int.Parse(v(ConfigData.CLEAR_SPEED)),
                DrainSpeed = int.Parse(v(ConfigData.DRAIN_SPEED)),
                FillSpeed = int.Parse(v(ConfigData.FILL_SPEED)),
                SupplySpeed = int.Parse(v(ConfigData.SUPPLY_SPEED)),
                AscentSpeed = int.Parse(v(ConfigData.ASCENT_SPEED)),
                ChargeFly = (int)(double.Parse(v(ConfigData.CHARGE_FLY)) * 1000),
                ClearFly = (int)(double.Parse(v(ConfigData.CLEAR_FLY)) * 1000),
                MinFillWeight = int.Parse(v(ConfigData.MIN_FILL)) * 1000,
                ManyBranch = bool.Parse(v(ConfigData.MANY_BRANCH)),
                IsAscent = bool.Parse(v(ConfigData.ADD_ASCENT)),
                IsHot = bool.Parse(v(ConfigData.ADD_HOT)),
                PushStyle = int.Parse(v(ConfigData.PUSH_STYLE)),
                IsChargeBack = bool.Parse(v(ConfigData.CHARGE_BACK)),
                IsPushStir = bool.Parse(v(ConfigData.PUSH_STIR)),
                DataGather = bool.Parse(v(ConfigData.DATA_GATHER)),
                WashWeight = int.Parse(v(ConfigData.WASH_WEIGHT)) * 1000,
                WashAscent = bool.Parse(v(ConfigData.WASH_ASCENT)),
                WashAscentWeight = double.Parse(v(ConfigData.WASH_ASCENT_WEIGHT)) * 1000,
                IsBackNoStop = bool.Parse(v(ConfigData.BACK_NO_STOP)),
                PushSkipWeight = double.Parse(v(ConfigData.PUSH_SKIP_WEIGHT)) * 1000,
                IsPreStir = bool.Parse(v(ConfigData.PRE_STIR)),
                StopStirKg = double.Parse(v(ConfigData.STOP_STIR)) * 1000,
                ChargeSwitch = bool.Parse(v(ConfigData.CHARGE_SWITCH)),
                SwitchDelay = int.Parse(v(ConfigData.SWITCH_DELAY)),
                IsDraw = bool.Parse(v(ConfigData.DRAW_LOOP)),
                IsWaterLoop = bool.Parse(v(ConfigData.WATER_BACK)),
                OutLimit = bool.Parse(v(ConfigData.OUT_LIMIT)),
                InOpen = bool.Parse(v(ConfigData.IN_OPEN)),
                InNum = int.Parse(v(ConfigData.IN_NUM)),
                InDelay = int.Parse(v(ConfigData.IN_DELAY)),
                OutStat = bool.Parse(v(ConfigData.OUT_STAT)),
                MistakeStat = double.Parse(v(ConfigData.MISTAKE_STAT)),
                OutCorrect = double.Parse(v(ConfigData.OUT_CORRECT)),
                FlowCtrl = bool.Parse(v(ConfigData.FLOW_CTRL)),
                WithoutFeed = bool.Parse(v(ConfigData.WITH_OUT_FEED)),
                MixDredge = double.Parse(v(ConfigData.MIX_DREDGE)) * 1000,
                WaterAlarm = int.Parse(v(ConfigData.ALARM_WATER)),
                ChargeAlarm = int.Parse(v(ConfigData.ALARM_CHARGE)),
                OutAlarm = int.Parse(v(ConfigData.ALARM_OUT)),
                PushAlarm = int.Parse(v(ConfigData.ALARM_PUSH)),
                DrainAlarm = int.Parse(v(ConfigData.ALARM_DRAIN)),
                CleanAlarm = int.Parse(v(ConfigData.ALARM_CLEAN)),
                FermentAlarm = int.Parse(v(ConfigData.ALARM_FERMENT)),
                DosingAlarm = int.Parse(v(ConfigData.ALARM_DOSING)),
                FillAlarm = int.Parse(v(ConfigData.ALARM_FILL)),
                WaterOutAlarm = int.Parse(v(ConfigData.ALARM_WATER_OUT)),
                SupplyAlarm = int.Parse(v(ConfigData.ALARM_SUPPLY)),
                AlarmWeight = int.Parse(v(ConfigData.ALARM_WEIGHT)),
                MixAlarm = int.Parse(v(ConfigData.ALARM_MIX)),
                AlarmFlow = double.Parse(v(ConfigData.ALARM_FLOW)),
                AlarmMixGap = double.Parse(v(ConfigData.ALARM_MIX_GAP)) * 1000,
                FeedStyle = int.Parse(v(ConfigData.FEED_STYLE)),
            };
            // 测试模式即模拟模式
            IsImitated = bool.Parse(v(ConfigData.MODE_TEST));
        }

        /// <summary>
        /// 生成分餐计划
        /// </summary>
        public void BuildAdvance()
        {
            // Reloads the configuration first so the plan uses current settings, then fetches the
            // group's tanks, the branches for this meal and day count, and the towers.
            LoadParams();
            TankList = TankData.GetList(TankGroupId);
            BranchList = BranchData.GetListByMeal(CurrentMeal.Id, TankGroupId, (int)CurrentMeal.DayCount);
            TowerList = TowerData.GetList(new List<int> { TankGroupId });
            FeedWaterScale = Utils.CalcFeedWaterScale(CurrentMeal.Scale);
            // Clears the previous plan. JobList stays empty until the end, which is why the new
            // tank jobs are kept in a local list.
            InitValue();
            // 罐任务在计划做完后才交给罐线程，否则线程会把尚无分路的任务直接结束
            var jobs = new List<TankJob>();
            for (int i = 0; i < TankList.Count; i++)
            {
                jobs.Add(new TankJob { TankIndex = i, Context = this });
            }
            TankGroupLine.GroupId = TankGroupId;
            // Rounds per branch. Every branch gets this many field lists even if it is skipped,
            // which keeps index b × many + r aligned with BranchList.
            int many = ManyNum();
            // Mix multiplier, where feed × scale is the total liquid; e.g. Scale 2 gives 3, so
            // 100000 g of feed makes 300000 g of mix.
            double scale = 1 + CurrentMeal.Scale;
            for (int b = 0; b < BranchList.Count; b++)
            {
                var branch = BranchList[b];
                var advance = new BranchAdvance { Id = branch.Id, Index = b };
                // Added for every branch before the skip check, so BranchAdvanceList[b] always
                // matches BranchList[b]; skipped branches keep TotalWeight 0.
                BranchAdvanceList.Add(advance);
                for (int r = 0; r < many; r++)
                {
                    BranchFieldList.Add(r == 0 ? advance.FieldList : new List<FieldAdvance>());
                }
                // 单栏饲料(g) = 头数 × 日龄饲喂曲线(NORMAL) × 分路百分比 ÷ 日餐次 + 调整量；栏日龄缺省取分路日龄
                var feeds = branch.FieldList.Select(f => f.Num == 0 ? 0 : Math.Max(0, f.Num * FeedData.GetWeigh(BranchData.GetDay(f.Stage, f.Birthday != 0 ? f.Birthday : branch.Birthday))
                    * branch.Percent / 100.0 / Math.Max(1, branch.DayCount) + f.GapWeight)).ToList();
                // A branch that does not feed this meal, has no feed, or has no tank to go to gets
                // no plan and does not advance TotalPlan.
                if (!branch.IsMeal || jobs.Count == 0 || feeds.Sum() <= 0)
                {
                    continue;
                }
                // 每路一罐，按顺序轮流分给组内各罐（一路只有一个进度，且罐模式排水会排空本罐）
                var job = jobs[TankGroupLine.TotalPlan % jobs.Count];
                var tank = job.GetTank();
                // 推料先充满主管：主管长度(m) × 单位水量(KG/m)；循环模式不推料
                double pipe = IsCycle() ? 0 : branch.MainLen * Params.UnitWaterWeight * 1000;
                // Weight already added for this branch, in grams; it reduces the room left in the
                // tank.
                double added = branch.AttachData.AddedWeight * 1000;
                // 水推（分路水推状态）：罐中料液下完后洗罐，用洗罐水把主管中的料液推出，主管不另占罐量
                bool waterPush = branch.PushStatus == 1 && pipe > 0;
                // 超过一罐时按比例减少各栏
                double room = tank.MaxWeight * 1000 - job.GetPotWeight() - added - (waterPush ? 0 : pipe);
                // Scales every field down by the same factor when the mix would not fit. With room
                // 240000 g, feeds totalling 100000 g and scale 3, the factor is 0.8 and the mix
                // becomes 240000 g. A negative room gives factor 0, and a tank with MaxWeight 0 is
                // never scaled.
                if (tank.MaxWeight > 0 && feeds.Sum() * scale > room)
                {
                    double factor = Math.Max(0, room) / (feeds.Sum() * scale);
                    feeds = feeds.Select(f => f * factor).ToList();
                }
                var plan = new FeedingPlan { OrderNum = TankGroupLine.TotalPlan, BranchGroupId = branch.GroupId, AddedTotalWeight = added };
                // The total includes the main pipe fill unless this is a water push. FeedWeight
                // and WaterWeight then split the total by scale, e.g. a total of 320000 g with
                // scale 3 gives about 106667 g feed and 213333 g water.
                plan.TotalWeight = feeds.Sum() * scale + (waterPush ? 0 : pipe);
                plan.FeedWeight = plan.TotalWeight / scale;
                plan.WaterWeight = plan.TotalWeight - plan.FeedWeight;
                // ChargeClean and ChargeCleanMax are in kilograms. The smaller of the two is used
                // (the cap applies only when it is above 0), and that is also capped by the water
                // share; e.g. ChargeClean 30, ChargeCleanMax 20 and 200000 g of water give 20000
                // g.
                plan.ChargeCleanWeight = Math.Min(tank.ChargeCleanMax > 0 ? Math.Min(tank.ChargeClean, tank.ChargeCleanMax) : tank.ChargeClean, plan.WaterWeight / 1000) * 1000;
                if (Params.IsHot && CurrentMeal.Hot == 1 && tank.IsHot == 1)
                {
                    // Hot water is the meal's HotScale percent of the water, but never more than
                    // the water left after charge cleaning.
                    plan.HotWeight = Math.Min(plan.WaterWeight * CurrentMeal.HotScale / 100, plan.WaterWeight - plan.ChargeCleanWeight);
                }
                int heads = branch.FieldList.Sum(f => f.Num);
                if (CurrentMeal.Ferment == 1 && tank.Ferment != null)
                {
                    // Ferment weight is heads times the per-head weight, capped by the water left
                    // after charge cleaning and hot water.
                    plan.FermentWeight = Math.Min(heads * CurrentMeal.PerFermentWeight, plan.WaterWeight - plan.ChargeCleanWeight - plan.HotWeight);
                }
                plan.BranchOrder.Add(b);

                advance.IsLast = true;
                advance.Num = heads;
                advance.DrainWeight = branch.DrainWeight * 1000;
                advance.PipeLen = branch.MainLen;
                advance.TotalMainLen = branch.MainLen;
                advance.TotalWeight = plan.TotalWeight;
                advance.FeedWeight = plan.FeedWeight;
                advance.WaterWeight = plan.WaterWeight;
                advance.HotWeight = plan.HotWeight;
                advance.FermentWeight = plan.FermentWeight;
                // 料液在里程 tail 处用完，其后先洗罐（洗罐水 = 推出主管料液的水量），再按水推里程（折算为水）推料、下料
                double tail = waterPush ? plan.TotalWeight : double.MaxValue;
                plan.CleanWeight = waterPush ? pipe / FeedWaterScale : 0;
                // The feed push covers the pipe but stops at tail, so a water push whose mix is
                // smaller than the pipe pushes only what it has.
                advance.Push.Add(new PushAction { Style = PushStyle.Feed, PotLocation = Math.Min(pipe, tail), PushWeight = Math.Min(pipe, tail), FlyWeight = branch.SpeedData.PushFly * 1000 });
                // 料液不够充满主管时，推料中洗罐（清洗冲洗），再用洗罐水推满主管（加水冲洗）
                if (pipe > tail)
                {
                    // Reachable only for a water push, because tail is otherwise double.MaxValue.
                    // The clean happens during the push, and the rest of the pipe, pipe − tail, is
                    // pushed with water.
                    plan.CleanStep = CleanScence.Push;
                    advance.Push.Add(new PushAction { Style = PushStyle.Clean });
                    advance.Push.Add(new PushAction { Style = PushStyle.Water, PotLocation = (pipe - tail) / FeedWaterScale, PushWeight = pipe - tail, FlyWeight = branch.SpeedData.WaterPushFly * 1000 });
                }
                // 下料里程从满罐起累计；多次饲喂时每轮各下一份
                double location = pipe;
                // Cumulative field water in grams. Each field with animals adds FieldWater kg, and
                // every round of that field records the total up to and including it as
                // WaterPotLocation.
                double water = 0;
                for (int f = 0; f < branch.FieldList.Count; f++)
                {
                    branch.FieldList[f].FeedWeight = feeds[f];
                    if (branch.FieldList[f].Num > 0)
                    {
                        water += CurrentMeal.FieldWater * 1000;
                    }
                    for (int r = 0; r < many; r++)
                    {
                        // Each round gets an equal share, e.g. a 9000 g field over 3 rounds gets
                        // 3000 g of feed per round.
                        var fd = new FieldAdvance { No = branch.FieldList[f].No, FeedWeight = feeds[f] / many, TotalWeight = feeds[f] * scale / many };
                        fd.OutWaterWeight = branch.FieldList[f].Num > 0 ? CurrentMeal.FieldWater * 1000 : 0;
                        fd.WaterPotLocation = water;
                        // Rows are added in field order for every field, even one with no feed, so
                        // row position f matches the branch's FieldList[f].
                        BranchFieldList[b * many + r].Add(fd);
                    }
                }
                // Out positions continue from the pipe fill through every round in order, and
                // fields with no weight get no actions. Example with a water push, pipe 20000 and
                // tail 100000: a 50000 g field feeds from 20000 to 70000. The next 50000 g field
                // feeds up to 100000 (30000 g), then gets the Clean action and a 20000 g water out
                // at PotLocation 20000 ÷ FeedWaterScale.
                for (int r = 0; r < many; r++)
                {
                    foreach (var fd in BranchFieldList[b * many + r].Where(t => t.TotalWeight > 0))
                    {
                        double from = location;
                        location += fd.TotalWeight;
                        if (from < tail)
                        {
                            fd.Outs.Add(new OutAction { Style = OutStyle.Feed, PotLocation = Math.Min(location, tail), PushWeight = Math.Min(location, tail) - from, FlyWeight = branch.SpeedData.FeedFly * 1000 });
                        }
                        // 料液用完后的栏由洗罐水推出：先洗罐（清洗出料），再水推出料（加水出料）
                        if (location > tail)
                        {
                            // Only the first field that runs past the end of the mix triggers the
                            // tank clean, and only if the push step did not already clean.
                            if (plan.CleanStep == CleanScence.None)
                            {
                                plan.CleanStep = CleanScence.Out;
                                fd.Outs.Add(new OutAction { Style = OutStyle.Clean });
                            }
                            fd.Outs.Add(new OutAction { Style = OutStyle.Water, PotLocation = (location - tail) / FeedWaterScale, PushWeight = location - Math.Max(from, tail), FlyWeight = branch.SpeedData.WaterFly * 1000 });
                        }
                    }
                }
                advance.OutWaterWeight = water;

                // The plan goes to the chosen tank, and the group line records the branch order
                // and numbers across all tanks.
                job.Plans.Add(plan);
                job.BranchOrder.Add(b);
                job.BranchNo.Add(branch.No);
                TankGroupLine.BranchOrder.Add(b);
                TankGroupLine.BranchNo.Add(branch.No);
                TankGroupLine.TotalPlan++;
                TotalWeight += plan.TotalWeight;
                OutWaterWeight += advance.OutWaterWeight;
            }
            JobList = jobs;
        }

        /// <summary>
        /// 清空计划
        /// </summary>
        public void InitValue()
        {
            // Assigns new lists instead of clearing the old ones, so code holding the previous
            // JobList reference, such as a tank loop mid-pass, does not see it change.
            JobList = new List<TankJob>();
            TankGroupLine = new GroupLine();
            BranchAdvanceList = new List<BranchAdvance>();
            BranchFieldList = new List<List<FieldAdvance>>();
            TotalWeight = 0;
            OutWaterWeight = 0;
        }

        /// <summary>
        /// 保存运行数据
        /// </summary>
        public void Save()
        {
            // SaveLock orders saves with Reset, which changes the plan under the same lock.
            lock (SaveLock)
            {
                TankGroupData.SaveMealRun(TankGroupId, JsonConvert.SerializeObject(this));
            }
        }

        /// <summary>
        /// 保存分餐记录
        /// </summary>
        public void SaveHistory()
        {
            // The totals are planned feed summed over all tank plans, the planned total, and the
            // real feed recorded on each plan.
            var history = new MealHistoryModel
            {
                MealId = CurrentMeal.Id,
                TankGroupId = TankGroupId,
                TankGroupNo = TankGroupNo,
                DateFlag = DateFlag,
                StartTime = CurrentMeal.StartTime,
                CreateTime = DateTime.Now,
                Scale = CurrentMeal.Scale,
                Percent = CurrentMeal.Percent,
                FeedStyle = Params.FeedStyle,
                FeedWeight = (int)JobList.Sum(j => j.Plans.Sum(p => p.FeedWeight)),
                TotalWeight = (int)TotalWeight,
                RealFeed = (int)JobList.Sum(j => j.Plans.Sum(p => p.RealFeedWeight)),
            };
            int many = ManyNum();
            for (int b = 0; b < BranchList.Count; b++)
            {
                var branch = BranchList[b];
                // Branches without a plan are left out of the history.
                if (BranchAdvanceList[b].TotalWeight == 0)
                {
                    continue;
                }
                var bh = new BranchHistory
                {
                    No = branch.No,
                    Age = BranchData.GetDay(branch.Birthday),
                    Num = BranchAdvanceList[b].Num,
                    FeedWeight = (int)BranchAdvanceList[b].FeedWeight,
                    TotalWeight = (int)BranchAdvanceList[b].TotalWeight,
                    Weight = (int)BranchAdvanceList[b].OutWeight,
                };
                for (int f = 0; f < branch.FieldList.Count; f++)
                {
                    var field = branch.FieldList[f];
                    // Collects this field's row from each round; this works because every round
                    // list has a row for each field, in order.
                    var rounds = Enumerable.Range(0, many).Select(r => BranchFieldList[b * many + r][f]).ToList();
                    bh.FieldList.Add(new FieldHistory
                    {
                        No = field.No,
                        Num = field.Num,
                        Stage = field.Stage,
                        Age = BranchData.GetDay(field.Stage, field.Birthday != 0 ? field.Birthday : branch.Birthday),
                        LittleNum = field.LittleNum,
                        FeedWeight = (int)rounds.Sum(t => t.FeedWeight),
                        TotalWeight = (int)rounds.Sum(t => t.TotalWeight),
                        Weight = (int)rounds.Sum(t => t.Weight),
                    });
                }
                history.BranchList.Add(bh);
                history.Num += bh.Num;
                // Head count and delivered weight accumulate only from branches that have a plan.
                history.Weight += bh.Weight;
            }
            MealHistoryData.AddOne(history);
            // Stored locally first, then the same JSON is uploaded.
            NetProxy.UploadHistory(JsonConvert.SerializeObject(history));
        }

        /// <summary>
        /// 运行日志
        /// </summary>
        public void SendLog(string msg)
        {
            // Writes the run log entry, then uploads the same message.
            LogData.Add(LogData.GROUP_RUN, LogData.RUN_FUNC, msg);
            NetProxy.UploadLog(msg);
        }

        /// <summary>
        /// 多次饲喂次数
        /// </summary>
        public int ManyNum()
        {
            // For example, ManyBranch on with ManyFeed 3 gives 3. ManyFeed 1 or 0, ManyBranch off,
            // or no current meal gives 1.
            return Params.ManyBranch && CurrentMeal != null && CurrentMeal.ManyFeed > 1 ? CurrentMeal.ManyFeed : 1;
        }

        /// <summary>
        /// 不加饲料
        /// </summary>
        public bool WithoutFeed()
        {
            // Both the setting and the meal must allow feeding without feed.
            return Params.WithoutFeed && CurrentMeal.WithoutFeed == 1;
        }

        /// <summary>
        /// The four push styles are exclusive values of Params.PushStyle; cycle mode adds no pipe
        /// fill in BuildAdvance.
        /// </summary>
        public bool IsNormal()
        {
            return Params.PushStyle == ConfigData.PUSH_TANK;
        }

        public bool IsAscent()
        {
            return Params.PushStyle == ConfigData.PUSH_ASCENT;
        }

        public bool IsFast()
        {
            return Params.PushStyle == ConfigData.PUSH_FAST;
        }

        public bool IsCycle()
        {
            return Params.PushStyle == ConfigData.PUSH_CYCLE;
        }

        /// <summary>
        /// 罐重量达到(g)
        /// </summary>
        public bool IsUp(int tankIndex, double weight, bool flag = false)
        {
            // Compares the tank's weight in grams; the index must be inside JobList.
            return JobList[tankIndex].GetWeightG() >= weight;
        }

        /// <summary>
        /// 罐重量降到(g)
        /// </summary>
        public bool IsDown(int tankIndex, double weight)
        {
            return JobList[tankIndex].GetWeightG() <= weight;
        }

        public bool IsAscentUp(int tankIndex, double weight)
        {
            return JobList[tankIndex].GetAscentWeightG() >= weight;
        }

        public bool IsAscentDown(int tankIndex, double weight)
        {
            return JobList[tankIndex].GetAscentWeightG() <= weight;
        }

        /// <summary>
        /// 标记罐重量，返回与上次标记的差(g)
        /// </summary>
        public double MarkWeight(int tankIndex)
        {
            // Returns the change since the last mark and stores the new reading; e.g. a mark of
            // 50000 followed by a reading of 42000 returns −8000, and the next mark starts from
            // 42000.
            var job = JobList[tankIndex];
            double weight = job.GetWeightG();
            double change = weight - job.PreWeight;
            job.PreWeight = weight;
            return change;
        }

        /// <summary>
        /// 标记回水称重量，返回与上次标记的差(g)
        /// </summary>
        public double MarkAscentWeight(int tankIndex)
        {
            // Same as MarkWeight, but on the ascent scale with its own stored reading.
            var job = JobList[tankIndex];
            double weight = job.GetAscentWeightG();
            double change = weight - job.PreAscentWeight;
            job.PreAscentWeight = weight;
            return change;
        }
    }
}
