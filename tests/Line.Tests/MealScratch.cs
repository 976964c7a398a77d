using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LineData;
using LineData.Models;
using LineHost;
using LineMeal;
using Xunit;
using Xunit.Abstractions;

namespace Line.Tests
{
    public class MealScratch
    {
        private readonly ITestOutputHelper o;
        public MealScratch(ITestOutputHelper o) { this.o = o; }

        [Theory]
        [InlineData("water")]
        [InlineData("wash")]
        [InlineData("ferment")]
        [InlineData("many")]
        [InlineData("cycle")]
        public void Run(string kind)
        {
            TestDb.Fresh();
            ConfigData.UpdateValue(ConfigData.MODE_TEST, true);
            ConfigData.UpdateValue(ConfigData.PRE_STIR, kind == "ferment");
            ConfigData.UpdateValue(ConfigData.ADD_HOT, kind == "ferment");
            ConfigData.UpdateValue(ConfigData.CHARGE_BACK, kind == "ferment");
            ConfigData.UpdateValue(ConfigData.MANY_BRANCH, kind == "many");
            ConfigData.UpdateValue(ConfigData.MIX_DREDGE, kind == "ferment" ? 3 : 0);
            if (kind == "cycle") ConfigData.UpdateValue(ConfigData.PUSH_STYLE, 3);
            int gid = TankGroupData.AddOne(new TankGroupModel { No = 1, IsMeal = true });
            int fid = 0;
            if (kind == "ferment") { var db = DataManager.GetDb(); fid = db.Insertable(new FermentModel { No = 1, FermentLock = 2, Speed = 30 }).ExecuteReturnIdentity(); }
            for (int i = 1; i <= 2; i++)
                TankData.ToAdd(new TankModel { No = i, GroupId = gid, ScaleId = i, MaxWeight = 500, LastWeight = 50, WaterLock = 1, ChargeLock = 3, ChargeClean = 5, IsHot = 1, FermentId = fid });
            int bgid = BranchGroupData.AddOne(new BranchGroupModel { No = 1, MainGroupId = gid });
            var branches = new List<int>();
            for (int i = 1; i <= 3; i++)
            {
                var branch = new BranchModel { No = i, GroupId = bgid, MainLen = 2, DrainWeight = 1, WashPipeWeight = 5, Birthday = BranchData.GetBirthday(60) };
                branch.FieldList.Add(new FieldInfo { No = 1, Num = 5 });
                branch.FieldList.Add(new FieldInfo { No = 2, Num = 0 });
                branch.FieldList.Add(new FieldInfo { No = 3, Num = 5 });
                branches.Add(BranchData.AddOne(branch));
            }
            int mealId = MealData.AddOne(new MealModel { TankGroupId = gid, StartTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute + 2, Stir = 0, Scale = 3, DayCount = 2, Status = 1,
                WaterStatus = kind == "water" ? 1 : 0, FieldWater = 3, WashPipe = kind == "wash" ? 1 : 0, Ferment = 1, PerFermentWeight = 500, Hot = 1, HotScale = 20, PreStir = 1, ManyFeed = 2 });
            MealData.UpdateBranchRelation(mealId, branches, new List<int> { 2, 2, 2 }, new List<int> { 100, 100, 100 });
            LockManager.UpdateLocks();
            var group = TankGroupData.GetList().Single();
            var plant = new Plant();
            var task = new MealTask(group, plant.OptFor, plant, plant);
            task.Start();
            var c = task.Context;
            var end = DateTime.Now.AddSeconds(90);
            while (c.Status != MealStatus.Wait) { Thread.Sleep(20); Assert.True(DateTime.Now < end); }
            c.CurrentMeal.StartTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute; MealData.SaveOne(c.CurrentMeal);
            c.TargetTime = DateTime.Now.AddSeconds(-1);
            while (c.Status != MealStatus.End && DateTime.Now < end) Thread.Sleep(50);
            task.Stop();
            foreach (var l in LogData.GetPage(LogData.GROUP_RUN, 1, 1000).Select(t => t.CreateTime.ToString("mm:ss.f") + " " + t.Text).Reverse()) o.WriteLine(l);
            foreach (var l in LogData.GetPage(LogData.GROUP_ALARM, 1, 1000).Select(t => t.Text).Reverse()) o.WriteLine("ALARM " + l);
            foreach (var h in MealHistoryData.GetByDate(DateTime.Today, DateTime.Today.AddDays(1))) o.WriteLine(Newtonsoft.Json.JsonConvert.SerializeObject(h));
            Assert.Equal(MealStatus.End, c.Status);
        }
    }
}
