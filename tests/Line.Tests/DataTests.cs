/*
 * Exercises LineData's data classes on the database left by TestDb.Fresh and reads every change
 * back through LineData's own getters. The tests cover seeding and a second InitDatabase run,
 * settings, the feed curve, the links between tank groups, tanks, towers, branches and meals,
 * paged history, logs and samples, operation steps and the version upgrade, unit deletion, and raw
 * SQL through the Ado provider. Ids returned by the add calls wire rows together, and ids one past
 * the last refer to rows that do not exist.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData;
using LineData.Models;
using Xunit;

namespace Line.Tests
{
    /// <summary>
    /// LineData's jobs on a fresh line3.db, then the SqlSugar rules they rest on.
    /// </summary>
    public class DataTests
    {
        [Fact]
        public void InitDatabase_SeedsNewFile_AndKeepsChangesOnTheNextStart()
        {
            TestDb.Fresh();
            Assert.Equal("75", ConfigData.GetOne("DB_VERSION"));
            Assert.Equal("06251112", ConfigData.GetOne(ConfigData.SETTING_PWD));
            Assert.Equal(159, FeedData.GetList().Count);
            int steps = OptData.GetAll().Count;
            Assert.True(steps > 0);

            ConfigData.UpdateValue(ConfigData.SETTING_PWD, "1234");
            FeedData.Update(25, 222);
            // Running InitDatabase again on the same file must leave edited rows alone and add no
            // duplicates: the changed password and the day-25 weight survive, and both counts stay
            // as seeded.
            DataManager.InitDatabase();

            Assert.Equal("1234", ConfigData.GetOne(ConfigData.SETTING_PWD));
            Assert.Equal(222, FeedData.GetWeigh(25));
            Assert.Equal(159, FeedData.GetList().Count);
            Assert.Equal(steps, OptData.GetAll().Count);
        }

        [Fact]
        public void Settings_AreReadAndUpdated()
        {
            TestDb.Fresh();
            ConfigData.UpdateValue(new Dictionary<string, object> { { ConfigData.BACK_SPEED, 40 }, { ConfigData.ADD_HOT, true } });

            // The unknown key is left out of the result, so two entries come back, and the int 40
            // stored above reads back as the string "40".
            var got = ConfigData.GetByKeys(new List<string> { ConfigData.BACK_SPEED, ConfigData.ADD_HOT, "NO_SUCH_KEY" });
            Assert.Equal(2, got.Count);
            Assert.Equal("40", got[ConfigData.BACK_SPEED]);
            Assert.Equal("40", ConfigData.GetOne(ConfigData.BACK_SPEED));
            Assert.Contains(OptGroup.WaterHot.Name, OptGroup.Groups.Keys);
            Assert.All(ConfigData.GetOp().Keys, k => Assert.StartsWith("OP-", k));
        }

        [Fact]
        public void FeedCurve_UpdatesOneDay_AndResetsPerGroup()
        {
            TestDb.Fresh();
            var days = FeedData.GetList().Select(f => f.Day).ToList();
            Assert.Equal(days.OrderBy(d => d), days);
            Assert.Equal(3100, FeedData.GetWeigh(200));

            FeedData.Update(30, 999);
            Assert.Equal(999, FeedData.GetWeigh(30));
            // Default() restores the default group: day 30, set to 999 above, reads 250 again.
            FeedData.Default();
            Assert.Equal(250, FeedData.GetWeigh(30));

            // An extra day-30 row in the deliver group is gone once Default rebuilds that group,
            // which is back to 159 rows with 250 on day 30, while the default group still has 159.
            FeedData.toAdd(30, 111, FeedData.GROUP_DELIVER);
            FeedData.Default(FeedData.GROUP_DELIVER);
            Assert.Equal(159, FeedData.GetList(FeedData.GROUP_DELIVER).Count);
            Assert.Equal(250, FeedData.GetWeigh(30, FeedData.GROUP_DELIVER));
            Assert.Equal(159, FeedData.GetList().Count);
        }

        [Fact]
        public void Tanks_ComeWithTheirGroupNo_AndTowersWithTheirTanks()
        {
            TestDb.Fresh();
            int g1 = TankGroupData.AddOne(new TankGroupModel());
            int g2 = TankGroupData.AddOne(new TankGroupModel());
            TankData.ToAdd(new TankModel { No = 2, GroupId = g2 });
            TankData.ToAdd(new TankModel { No = 1, GroupId = g2 });
            int t3 = TankData.ToAdd(new TankModel { No = 3, GroupId = g1 });

            var all = TankData.GetList();
            // Tank 3 of the first group (No 1) lists ahead of tanks 1 and 2 of the second group
            // (No 2).
            Assert.Equal(new[] { 3, 1, 2 }, all.Select(t => t.No));
            Assert.Equal(new[] { 1, 2, 2 }, all.Select(t => t.GroupNo));
            Assert.Equal(2, TankData.GetList(g2).Count);
            // No 3 counts as taken when the id passed is 0, but not when it is t3, the row that
            // holds it.
            Assert.False(TankData.ExistNo(3, t3));
            Assert.True(TankData.ExistNo(3, 0));

            int tower = TowerData.ToAdd(new TowerModel { No = 1, Status = TowerData.STATUS_OPEN });
            TowerData.UpdateTankRelation(tower, new List<int> { t3 });
            Assert.Equal(t3, TowerData.GetTanks(tower).Single().Id);
            Assert.Equal(tower, TowerData.GetByChecked(t3).Id);
            // The tower is found through tank group g1 because its related tank t3 is in g1; no
            // tank of g2 is on a tower.
            Assert.Equal(tower, TowerData.GetList(new List<int> { g1 }).Single().Id);
            Assert.Empty(TowerData.GetList(new List<int> { g2 }));
        }

        [Fact]
        public void Branches_KeepTheirPensAndPorts()
        {
            TestDb.Fresh();
            int tg = TankGroupData.AddOne(new TankGroupModel());
            int bg = BranchGroupData.AddOne(new BranchGroupModel { No = 1, MainGroupId = tg });
            ComData.ToAdd(new ComModel { No = 1, ComType = ComData.TYPE_BRANCH });
            // ToAdd's result is not used; the board id is read back from the list of branch
            // boards.
            int com = ComData.GetList(ComData.TYPE_BRANCH).Single().Id;

            var branch = new BranchModel { No = 5, GroupId = bg, BoardId = com };
            branch.FieldList.Add(new FieldInfo { No = 1, Num = 10 });
            branch.FieldList.Add(new FieldInfo { No = 2, Num = 20 });
            BranchData.AddOne(branch);
            // Branch No 5's field No 2 becomes Num 25 with GapWeight 300, as the asserts below
            // read back, and field No 1 keeps Num 10.
            BranchData.UpdateField(5, 2, 25, 300);

            var got = BranchData.GetList(new List<int> { tg }).Single();
            Assert.Equal(new[] { 10, 25 }, got.FieldList.Select(f => f.Num));
            Assert.Equal(300, got.FieldList[1].GapWeight);
            Assert.Equal(1, got.Group.TankGroupNo);
            Assert.Equal(1, BranchGroupData.GetList().Single().TankGroupNo);
            Assert.True(BranchGroupData.HasRelation(bg));
            // The board that branch 5 uses cannot be deleted.
            Assert.False(ComData.CanDel(com, ComData.TYPE_BRANCH));

            // a branch whose group, or whose group's tank group, is gone still lists, with defaults
            int lone = BranchGroupData.AddOne(new BranchGroupModel { No = 2, MainGroupId = tg + 1 });
            int b6 = BranchData.AddOne(new BranchModel { No = 6, GroupId = lone });
            int b7 = BranchData.AddOne(new BranchModel { No = 7, GroupId = lone + 1 });
            BranchSubData.AddOne(new BranchSubModel { No = 1, GroupId = lone + 1 });
            // Branches list in the order 5, 6, 7: only branch 5 reaches tank group No 1, and the
            // other two fall back to 0.
            Assert.Equal(new[] { 1, 0, 0 }, BranchData.GetList().Select(b => b.Group.TankGroupNo));
            Assert.Equal(0, BranchSubData.GetList().Single().Group.No);
            // and a row whose Fields or Devices column is null or empty loads with empty lists
            foreach (var (id, text) in new[] { (b6, (string)null), (b7, "") })
            {
                // Fields and Devices are set directly in SQL, to NULL for b6 and to an empty
                // string for b7; the one @text parameter feeds both columns.
                DataManager.GetDb().Ado.ExecuteCommand("UPDATE branch SET Fields = @text, Devices = @text WHERE Id = @id",
                    new SqlSugar.SugarParameter("@text", text), new SqlSugar.SugarParameter("@id", id));
            }
            // Skip(1) leaves out branch 5; the lists are checked on clones of branches 6 and 7.
            Assert.All(BranchData.GetList().Skip(1).Select(b => b.Clone()), b => Assert.Empty(b.FieldList.Concat<object>(b.DeviceList)));
        }

        [Fact]
        public void Meals_KeepTheirBranchRelations()
        {
            TestDb.Fresh();
            int tg = TankGroupData.AddOne(new TankGroupModel());
            int bg = BranchGroupData.AddOne(new BranchGroupModel { No = 1, MainGroupId = tg });
            int b1 = BranchData.AddOne(new BranchModel { No = 1, GroupId = bg });
            int b2 = BranchData.AddOne(new BranchModel { No = 2, GroupId = bg });
            int meal = MealData.AddOne(new MealModel { TankGroupId = tg, StartTime = 600, DayCount = 3 });
            // The three lists run in parallel: b1 joins the meal with DayCount 2 and Percent 80.
            MealData.UpdateBranchRelation(meal, new List<int> { b1 }, new List<int> { 2 }, new List<int> { 80 });

            // b2 is not in the meal and comes back with IsMeal false, the DayCount 3 passed here
            // and Percent 100.
            var branches = BranchData.GetListByMeal(meal, tg, 3);
            Assert.Equal(new[] { true, false }, branches.Select(b => b.IsMeal));
            Assert.Equal(new[] { 2, 3 }, branches.Select(b => b.DayCount));
            Assert.Equal(new[] { 80, 100 }, branches.Select(b => b.Percent));
            Assert.Equal(b1, BranchData.GetListForMeal(meal).Single().Id);
            Assert.Equal(1, MealData.GetList(tg).Single().TankGroupNo);

            // Deleting the meal also removes its branch relations.
            MealData.DeleteOne(meal);
            Assert.Empty(MealData.GetList());
            Assert.Empty(MealData.GetRelations());
        }

        [Fact]
        public void HistoryLogsAndSamples_ArePaged()
        {
            TestDb.Fresh();
            // The window starts a minute back so rows stamped DateTime.Now fall inside it; the
            // group-2 row dated two days ago is outside both the group filter and the window.
            var start = DateTime.Now.AddMinutes(-1);
            for (int i = 1; i <= 3; i++)
            {
                MealHistoryData.AddOne(new MealHistoryModel { TankGroupId = 1, CreateTime = DateTime.Now, FeedWeight = i });
            }
            MealHistoryData.AddOne(new MealHistoryModel { TankGroupId = 2, CreateTime = DateTime.Now.AddDays(-2), FeedWeight = 9 });

            // Page 1 of size 2 for group 1 gives the two newest of three rows, 3 then 2, and sets
            // count to 3.
            var page = MealHistoryData.GetPage(1, 2, out int count, new List<int> { 1 });
            Assert.Equal(3, count);
            Assert.Equal(new[] { 3, 2 }, page.Select(h => h.FeedWeight));
            Assert.Equal(new[] { 3, 2, 1 }, MealHistoryData.GetByDate(start, DateTime.Now.AddMinutes(1)).Select(h => h.FeedWeight));

            foreach (var text in new[] { "a1", "a2", "a3" })
            {
                LogData.Add(LogData.GROUP_ALARM, LogData.ALARM_MIX, text);
            }
            LogData.Add(LogData.GROUP_USER, LogData.USER_MANUAL_STOP, "u1");
            Assert.Equal(3, LogData.GetCount(LogData.GROUP_ALARM));
            // Newest first, page 2 of size 2 holds only the third and oldest alarm, a1.
            Assert.Equal(new[] { "a1" }, LogData.GetPage(LogData.GROUP_ALARM, 2, 2).Select(l => l.Text));
            // DeleteGroup returns the number of rows removed and leaves the user log in place.
            Assert.Equal(3, LogData.DeleteGroup(LogData.GROUP_ALARM));
            Assert.Equal(1, LogData.GetCount(LogData.GROUP_USER));

            for (int i = 1; i <= 5; i++)
            {
                SampleData.Add(SampleData.FROM_WEIGHT, 1, i, "");
            }
            int total = 0;
            // Source 1, page 1, size 2 gives the newest values, 5 and 4, and sets total to all
            // five samples.
            Assert.Equal(new[] { 5.0, 4.0 }, SampleData.Get(1, 1, 2, ref total).Select(s => s.Value));
            Assert.Equal(5, total);

            // a run snapshot whose tank group was deleted reads with group No 0, a missing one as null
            MealDataData.ToAdd(TankGroupData.AddOne(new TankGroupModel()) + 1, "{}");
            var snapshot = MealDataData.GetPage(1, 1).Single();
            Assert.Equal("{}", MealDataData.GetOne(snapshot.Id).Data);
            Assert.Equal(0, MealDataData.GetOne(snapshot.Id).TankGroupNo);
            // No snapshot has the id after the only one, so GetOne gives null.
            Assert.Null(MealDataData.GetOne(snapshot.Id + 1));
        }

        [Fact]
        public void OperationSteps_AreListedByGroup_AndUpgradeKeepsStopSteps()
        {
            TestDb.Fresh();
            var steps = OptData.GetList(OptGroup.WaterHot.Code, OptData.TYPE_START);
            // Steps come back ordered by Sort.
            Assert.Equal(steps.Select(s => s.Sort).OrderBy(s => s), steps.Select(s => s.Sort));
            var on = steps.Where(s => s.OptAction == (int)OptAction.On).ToList();
            Assert.Equal(new[] { OptData.OptTankWaterPump.Code, OptData.OptVltWater.Code, OptData.OptTankWater.Code, OptData.OptTankHot.Code },
                on.Select(s => s.OptCode));
            Assert.Equal(1000, on[1].Delay);
            Assert.Equal(4, steps.Count(s => s.OptAction == (int)OptAction.Off));

            // a file from v64 gets the v65 steps
            DataManager.GetDb().Deleteable<OptModel>().Where(t => t.Group == OptGroup.CycleOut.Code).ExecuteCommand();
            ConfigData.UpdateValue("DB_VERSION", 64);
            DataManager.Upgrade();
            var cycle = OptData.GetList(OptGroup.CycleOut.Code, OptData.TYPE_START);
            Assert.Equal(13, cycle.Count(s => s.OptAction == (int)OptAction.On));
            Assert.Equal(13, cycle.Count(s => s.OptAction == (int)OptAction.Off));
            Assert.Equal("75", ConfigData.GetOne("DB_VERSION"));
        }

        [Fact]
        public void DeletedUnits_UnlinkOnlyTheirOwnColumn()
        {
            TestDb.Fresh();
            int p = PicklingData.ToAdd(new PicklingModel { No = 1 });
            int h = HotData.ToAdd(new HotModel { No = 1 });
            int r = RinsingData.ToAdd(new RinsingModel { No = 1 });
            TankData.ToAdd(new TankModel { No = 1, PicklingId = p, HotId = h, RinsingId = r });

            // Deleting the pickling unit zeroes only the tank's PicklingId; HotId and RinsingId
            // still point at their units.
            PicklingData.ToDelete(p);
            var tank = TankData.Gets().Single();
            Assert.Equal(new[] { 0, h, r }, new[] { tank.PicklingId, tank.HotId, tank.RinsingId });

            HotData.ToDelete(h);
            RinsingData.ToDelete(r);
            tank = TankData.Gets().Single();
            Assert.Equal(new[] { 0, 0 }, new[] { tank.HotId, tank.RinsingId });
        }

        [Fact]
        public void MaxOfNothing_IsZero_SoTheFirstGroupIsNoOne()
        {
            TestDb.Fresh();
            // The first AddOne finds no rows, takes 0 as the largest No and numbers its group 1;
            // the second then gets 2.
            TankGroupData.AddOne(new TankGroupModel());
            TankGroupData.AddOne(new TankGroupModel());
            Assert.Equal(new[] { 1, 2 }, TankGroupData.GetList().Select(g => g.No));
        }

        [Fact]
        public void RawSqlWithParameters_DeletesTheOldestSamplesOfOneSource()
        {
            TestDb.Fresh();
            for (int i = 1; i <= 5; i++)
            {
                SampleData.Add(SampleData.FROM_WEIGHT, 1, i, "");
                SampleData.Add(SampleData.FROM_WEIGHT, 2, i, "");
            }
            // Delete(1, 3) removes the three oldest samples of source 1 (values 1, 2 and 3),
            // leaving 5 and 4, while source 2 keeps all five.
            SampleData.Delete(1, 3);

            int count = 0;
            Assert.Equal(new[] { 5.0, 4.0 }, SampleData.Get(1, 1, 10, ref count).Select(s => s.Value));
            Assert.Equal(5, SampleData.Get(2, 1, 10, ref count).Count);
        }
    }
}
