/*
 * Runs the meal engine end to end on the simulated Plant and checks its results. setup builds a
 * fresh database with one meal tank group, two tanks and two fed branches. Most tests then either
 * start the engine through MealManager or a bare MealTask and drive it with startMeal, waitFor,
 * histories and steps, or call the tank states' Handler by hand on a context planned by plan. The
 * run log, the meal history rows and the plant's scale weights are the shared state the assertions
 * read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using LineData;
using LineData.Models;
using LineHost;
using LineMeal;
using LineMeal.Contract;
using LineMeal.TankStates;
using LineSlave;
using Xunit;

namespace Line.Tests
{
    /// <summary>
    /// LineMeal's engine run by its own runner on the master stand-in's plant.
    /// </summary>
    public class MealTests
    {
        /// <summary>
        /// Tank group No 1 with tanks No 1 and 2 (pot 50 kg), two branches of two pens of 5 heads aged 60 days
        /// (1000 g/head/day), a meal of 2 a day at water:feed 3 starting in two minutes: 2500 g feed, 10 kg per pen.
        /// </summary>
        private static TankGroupModel setup(int waterLock, int stir, bool fed = true, int pushStatus = 0)
        {
            // Every test begins from an empty database, so ids and log pages hold only what this
            // setup and the test itself write.
            TestDb.Fresh();
            ConfigData.UpdateValue(ConfigData.ALARM_WATER, 2);
            int gid = TankGroupData.AddOne(new TankGroupModel { No = 1, IsMeal = true });
            for (int i = 1; i <= 2; i++)
            {
                // Both tanks start at 50 kg on their own scales (1 and 2); a nonzero waterLock
                // puts them on the same water lock.
                TankData.ToAdd(new TankModel { No = i, GroupId = gid, ScaleId = i, MaxWeight = 500, LastWeight = 50, WaterLock = waterLock });
            }
            int bgid = BranchGroupData.AddOne(new BranchGroupModel { No = 1, MainGroupId = gid });
            var branches = new List<int>();
            for (int i = 1; i <= 2; i++)
            {
                var branch = new BranchModel { No = i, GroupId = bgid, MainLen = 2, Birthday = BranchData.GetBirthday(60), PushStatus = pushStatus };
                branch.FieldList.Add(new FieldInfo { No = 1, Num = 5 });
                branch.FieldList.Add(new FieldInfo { No = 2, Num = 5 });
                branches.Add(BranchData.AddOne(branch));
            }
            // StartTime is counted in minutes of the day, for example 14:30 gives 14 * 60 + 30 + 2
            // = 872. The meal is therefore never due when it is planned, and startMeal has to pull
            // it forward.
            int mealId = MealData.AddOne(new MealModel { TankGroupId = gid, StartTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute + 2, Stir = stir, Scale = 3, DayCount = 2, Status = 1 });
            if (fed)
            {
                // Only when fed is true are the two branches tied to the meal; the test for an
                // unfed meal relies on this being skipped.
                MealData.UpdateBranchRelation(mealId, branches, new List<int> { 2, 2 }, new List<int> { 100, 100 });
            }
            // Lock state is refreshed from the tanks just written, so the waterLock value takes
            // effect before the engine starts.
            LockManager.UpdateLocks();
            return TankGroupData.GetList().Single();
        }

        /// <summary>
        /// Polls the condition every 20 ms and fails the test with the given text once the deadline
        /// passes (60 s by default), instead of blocking forever.
        /// </summary>
        private static void waitFor(Func<bool> condition, string what, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// The meal's start time has come.
        /// </summary>
        private static void startMeal(MealContext context)
        {
            // The context must reach Wait, meaning the meal has been planned, before the start
            // time is moved; otherwise the planning step could overwrite the new values.
            waitFor(() => context.Status == MealStatus.Wait, "the meal to be planned");
            // The start minute is set to now and saved, and TargetTime is put one second in the
            // past. The engine then starts the meal on its next pass instead of waiting out the
            // two minutes setup gave it.
            context.CurrentMeal.StartTime = DateTime.Now.Hour * 60 + DateTime.Now.Minute;
            MealData.SaveOne(context.CurrentMeal);
            context.TargetTime = DateTime.Now.AddSeconds(-1);
        }

        private static List<MealHistoryModel> histories()
        {
            // The history rows written between midnight today and midnight tomorrow; each finished
            // meal in these tests adds one.
            return MealHistoryData.GetByDate(DateTime.Today, DateTime.Today.AddDays(1));
        }

        [Fact]
        public void MealFeedsBothTanksToTheEndAndResumesAfterARestart()
        {
            var group = setup(0, 0);
            var plant = new Plant();
            MealManager.Start(plant.OptFor, plant, plant);
            var context = MealManager.Tasks[group.Id].Context;
            startMeal(context);
            // After planning, each of the two tanks has a job with exactly one plan.
            Assert.Equal(2, context.JobList.Count(j => j.Plans.Count == 1));

            // the host stops while tank 1 feeds its pens and starts again from the saved run
            waitFor(() => context.JobList[0].Status == TankStatus.Out, "tank 1 to feed");
            // Stopping and restarting the manager mid-feed forces it to rebuild the run from the
            // database rather than from the live context.
            MealManager.Stop();
            MealManager.Start(plant.OptFor, plant, plant);
            var task = MealManager.Tasks[group.Id];
            // The restarted task has a new context, yet tank 1 comes back still in Out and
            // suspended, so it waits for Resume rather than going on by itself.
            Assert.NotSame(context, task.Context);
            Assert.Equal(TankStatus.Out, task.Context.JobList[0].Status);
            Assert.True(task.Context.JobList[0].IsSuspend);
            task.Resume();

            // The history row can appear before the day ends, so the two conditions are awaited
            // one after the other.
            waitFor(() => histories().Count == 1, "the history row");
            waitFor(() => task.Context.Status == MealStatus.End, "the day to end");
            MealManager.Stop();

            var history = histories().Single();
            Assert.Equal(2, history.BranchList.Count);
            foreach (var field in history.BranchList.SelectMany(b => b.FieldList))
            {
                // Every pen gets 2500 g of feed and 10000 g in total as planned. The weighed
                // amount may differ by up to 1000 g either way, because the plant only simulates
                // the flow.
                Assert.Equal(2500, field.FeedWeight);
                Assert.Equal(10000, field.TotalWeight);
                Assert.InRange(field.Weight, 9000, 11000);
            }
            foreach (var no in new[] { 1, 2 })
            {
                // Both tanks log the same steps in the same order.
                Assert.Equal(new[] { "开始", "开始加水", "开始加发酵水", "开始加料", "开始加料清洗", "开始混合", "开始推料", "开始下料", "开始排水", "结束" }, steps(no));
            }
        }

        /// <summary>
        /// The steps a tank's run log shows, each once in a row.
        /// </summary>
        private static List<string> steps(int no)
        {
            // The page of run log texts is reversed, so that the sequence begins with the start
            // step as the tests expect.
            var logs = LogData.GetPage(LogData.GROUP_RUN, 1, 1000).Select(t => t.Text).Reverse().ToList();
            var steps = logs.Where(t => t.StartsWith("[" + no + "]:开始") || t == "[" + no + "]:结束")
                .Select(t => t.Split(',')[0].Substring(4)).ToList();
            // Repeats in a row are collapsed, for example a, a, b, a becomes a, b, a, so a step
            // logged on several passes counts once while a step that comes back later still shows.
            return steps.Where((t, i) => i == 0 || steps[i - 1] != t).ToList();
        }

        [Fact]
        public void WaterPushWashesTheTankAndPushesThePipeWithTheWashWater()
        {
            // pushStatus 1 on both branches turns on the water push.
            var group = setup(0, 0, true, 1);
            var plant = new Plant();
            var task = new MealTask(group, plant.OptFor, plant, plant);
            task.Start();
            startMeal(task.Context);
            waitFor(() => histories().Count == 1, "the history row");
            task.Stop();

            // the pipe's 3150 g of feed is pushed out with wash water: the last pen's out goes feed, wash, water
            var plan = task.Context.JobList[0].Plans.Single();
            // The plan's total is 20000 g, the two 10000 g pens of the branch, and CleanWeight is
            // the pipe's 3150 g converted by the context's FeedWaterScale.
            Assert.Equal(20000, plan.TotalWeight, 6);
            Assert.Equal(3150 / task.Context.FeedWaterScale, plan.CleanWeight, 6);
            Assert.Equal(new[] { OutStyle.Feed, OutStyle.Clean, OutStyle.Water }, task.Context.BranchAdvanceList[0].FieldList[1].Outs.Select(o => o.Style).ToArray());
            // Compared with the plain run, a wash step and a second feed-out come after the first
            // feed-out.
            Assert.Equal(new[] { "开始", "开始加水", "开始加发酵水", "开始加料", "开始加料清洗", "开始混合", "开始推料", "开始下料", "开始洗罐", "开始下料", "开始排水", "结束" }, steps(1));
            // the wash fills the tank to pot and CleanWeight, the water push empties it again
            var washed = LogData.GetPage(LogData.GROUP_RUN, 1, 1000).Select(t => t.Text).Single(t => t.StartsWith("[1]:结束洗罐"));
            // The wash's end log carries the weight as its third ':'-separated part with a
            // trailing KG. That weight is turned into grams and must lie between pot plus
            // CleanWeight (less 1 g) and 500 g above it.
            Assert.InRange(double.Parse(washed.Split(':')[2].TrimEnd('K', 'G')) * 1000, 50000 + plan.CleanWeight - 1, 50000 + plan.CleanWeight + 500);
            // At the end the tank is back near its 50 kg pot, at most CleanGap plus 500 g over it.
            Assert.InRange(plant.GetWeight(1), 49500, 50000 + plan.CleanGap + 500);
            // and the last pen gets its share, partly pushed with water
            Assert.InRange(histories().Single().BranchList[0].FieldList[1].Weight, 9000, 11000);
        }

        /// <summary>
        /// Records the operation groups the tanks start and stop.
        /// </summary>
        private class RecordOpt : IOpt
        {
            /// <summary>
            /// The wrapped IOpt that every call is forwarded to after recording.
            /// </summary>
            private readonly IOpt mOpt;
            private readonly MealContext mContext;
            public readonly List<string> Works;

            public RecordOpt(IOpt opt, MealContext context, List<string> works)
            {
                mOpt = opt;
                mContext = context;
                Works = works;
            }

            public void Work(int tankIndex, int branchIndex = -1)
            {
                var job = mContext.JobList[tankIndex];
                // Work may be called from more than one tank, so adding to the list is locked;
                // Works is also the lock object.
                lock (Works)
                {
                    // Each entry is +/- for start/stop, the job's operation group code and the
                    // tank index. For example, the start of the water group on tank index 0 reads
                    // "+WATER0".
                    Works.Add(string.Format("{0}{1}{2}", job.OptType == OptData.TYPE_START ? "+" : "-", job.OptGroup, tankIndex));
                }
                mOpt.Work(tankIndex, branchIndex);
            }

            public bool Port(int tankIndex, int fieldIndex) => mOpt.Port(tankIndex, fieldIndex);
            public void StartStir(int tankIndex, bool isTransport = false) => mOpt.StartStir(tankIndex, isTransport);
            public void StopStir(int tankIndex) => mOpt.StopStir(tankIndex);
            public bool IsStir(int tankIndex) => mOpt.IsStir(tankIndex);
            public bool IsTestWater() => mOpt.IsTestWater();
            public int AddFrequence() => mOpt.AddFrequence();
        }

        [Fact]
        public void TanksSharingAWaterLockTakeTurns()
        {
            // Both tanks share water lock 1.
            var group = setup(1, 0);
            var plant = new Plant();
            var works = new List<string>();
            var task = new MealTask(group, c => new RecordOpt(plant.OptFor(c), c, works), plant, plant);
            task.Start();
            startMeal(task.Context);
            waitFor(() => histories().Count == 1, "the history row");
            task.Stop();

            // Only water entries are kept. Tank 0's stop comes before tank 1's start, so the two
            // tanks never fill water at the same time.
            var water = works.Where(t => t.Contains(OptGroup.Water.Code + "0") || t.Contains(OptGroup.Water.Code + "1")).ToList();
            Assert.Equal(new[] { "+WATER0", "-WATER0", "+WATER1", "-WATER1" }, water);
        }

        [Fact]
        public void AlarmSuspendsTheTankAndOneTapOnThePanelResumes()
        {
            var group = setup(0, 0);
            // With Rate 0 the plant's weights do not move. The test expects this to raise two
            // water alarms, one per tank, given the alarm setting of 2 from setup.
            var plant = new Plant { Rate = 0 };
            MealManager.Start(plant.OptFor, plant, plant);
            LineApi.Url = TestDb.FreeUrl();
            HostApi.Start(plant, LineApi.Url);
            var task = MealManager.Tasks[group.Id];
            startMeal(task.Context);
            waitFor(() => LogData.GetPage(LogData.GROUP_ALARM, 1, 10).Count(t => t.From == LogData.ALARM_WATER) == 2, "the water alarms");
            // Every tank is suspended in the Water state with its water alarm set, and after a
            // short wait still no history row exists.
            Assert.All(task.Context.JobList, j => Assert.True(j.IsSuspend && j.IsWaterAlarm && j.Status == TankStatus.Water));
            Thread.Sleep(300);
            Assert.Empty(histories());

            // the panel shows 继续, and one tap resumes the tanks
            Assert.True(LineApi.GetState().Meal.Tasks[group.Id].IsSuspend);
            // Flow is restored before the tap, so the resumed tanks can finish. An empty string
            // from MealSuspend means the call succeeded, and the panel state then reports the task
            // as no longer suspended.
            plant.Rate = 10000;
            Assert.True(string.IsNullOrEmpty(LineApi.MealSuspend(group.Id)));
            Assert.False(LineApi.GetState().Meal.Tasks[group.Id].IsSuspend);
            waitFor(() => histories().Count == 1, "the history row");
            HostApi.Stop();
            MealManager.Stop();
            Assert.All(histories().Single().BranchList.SelectMany(b => b.FieldList), f => Assert.InRange(f.Weight, 9000, 11000));
        }

        [Fact]
        public void SkipEndsMixingOnlyOnTheTanksTurn()
        {
            // Mixing is set to 10 so both tanks stay in Mix long enough to try skipping.
            var group = setup(0, 10);
            var plant = new Plant();
            var task = new MealTask(group, plant.OptFor, plant, plant);
            task.Start();
            startMeal(task.Context);
            var jobs = task.Context.JobList;
            waitFor(() => jobs.All(j => j.Status == TankStatus.Mix), "both tanks to mix");
            // Tank 2 cannot skip first, even though it is mixing. Skip only succeeds once tank 1
            // can take its turn, and tank 2 can skip after that.
            Assert.False(task.Skip(1));
            waitFor(() => task.Skip(0), "tank 1 to be able to skip");
            waitFor(() => task.Skip(1), "tank 2 to be able to skip", 30);
            waitFor(() => histories().Count == 1, "the history row", 30);
            task.Stop();
        }

        [Fact]
        public void MealWithoutFedBranchWeighsNothingAndGoesBackToStart()
        {
            var group = setup(0, 0, false);
            var plant = new Plant();
            // The task is never started: the test steps the context's state by hand.
            var context = new MealTask(group, plant.OptFor, plant, plant).Context;
            context.CurrentState.Handler();
            // With no fed branch, planning still reaches Wait, with zero weight and no branch
            // order for any tank.
            Assert.Equal(MealStatus.Wait, context.Status);
            Assert.Equal(0, context.TotalWeight);
            Assert.All(context.JobList, j => Assert.Empty(j.BranchOrder));

            // Once the target time has passed, the next pass goes to Start even though there is
            // nothing to feed.
            context.TargetTime = DateTime.Now.AddSeconds(-1);
            context.CurrentState.Handler();
            Assert.Equal(MealStatus.Start, context.Status);
        }

        /// <summary>
        /// Plans the meal of setup's line on a plant that stands still, for one tank state at a time.
        /// </summary>
        private static MealContext plan(Plant plant)
        {
            // The task is built but not started, and one Handler call plans the meal. Tests can
            // then set a single tank state and step it with the plant's weights under their
            // control.
            var context = new MealTask(TankGroupData.GetList().Single(), plant.OptFor, plant, plant).Context;
            context.CurrentState.Handler();
            return context;
        }

        [Fact]
        public void OptThreadRunAgainLeavesTheNewTaskUnmarked()
        {
            var thread = new OptThread();
            var running = new ManualResetEventSlim();
            // The first task signals that it is running and then sleeps 10 s, so the second Run
            // call lands while it is still busy.
            thread.Run(() => { running.Set(); Thread.Sleep(10000); });
            running.Wait();
            thread.Run(() => Thread.Sleep(300));
            // The new 300 ms task must complete without an error, well before the first task would
            // finish.
            waitFor(() => thread.IsCompleted, "the new task");
            Assert.False(thread.IsError, thread.Error?.ToString());
        }

        /// <summary>
        /// Towers 1 to 3, open at the start: CloseTower says whether the tower was open.
        /// </summary>
        private class TowerPlant : Plant, IDevice
        {
            public readonly HashSet<int> Open = new HashSet<int> { 1, 2, 3 };

            public new bool OpenTower(TowerModel tower)
            {
                Open.Add(tower.Id);
                return true;
            }

            /// <summary>
            /// HashSet.Remove returns false when the tower was not in the set, so closing an
            /// already closed tower reports false.
            /// </summary>
            public new bool CloseTower(TowerModel tower) => Open.Remove(tower.Id);
        }

        [Fact]
        public void ChargeSwitchClosesEveryOtherTowerAndTheLastSharedTowerTakesTheRest()
        {
            setup(0, 0);
            var plant = new TowerPlant { Rate = 0 };
            var context = plan(plant);
            // Charge switching is turned on with no delay between towers, and the context is given
            // three towers.
            context.Params.ChargeSwitch = true;
            context.Params.SwitchDelay = 0;
            context.CurrentMeal.ChargeSwitch = 1;
            context.TowerList = new[] { 1, 2, 3 }.Select(i => new TowerModel { Id = i, No = i }).ToList();
            var job = context.JobList[0];

            // no switch list: the first tower takes it all and both others are closed
            job.CurrentState = new ChargeState(context, job);
            // Two passes: with no switch list, tower 1 keeps the whole charge and towers 2 and 3
            // are closed.
            job.CurrentState.Handler();
            job.CurrentState.Handler();
            Assert.Equal(new[] { 1 }, plant.Open);

            // shares of 30 and 40 and none for the last tower: after the first share the second tower takes the rest
            context.CurrentMeal.SwitchList.Add(new SwitchInfo { TowerId = 1, Percent = 30 });
            context.CurrentMeal.SwitchList.Add(new SwitchInfo { TowerId = 2, Percent = 40 });
            job.CurrentState = new ChargeState(context, job);
            // The loop runs at most 10 passes while the job stays in ChargeState. Outside a
            // switch, the tank's scale is set to the job's NextWeight, so each charge target is
            // reached on the next pass.
            for (int i = 0; i < 10 && job.CurrentState is ChargeState; i++)
            {
                job.CurrentState.Handler();
                if (!job.IsSwitch)
                {
                    plant.ImitateWeight(job.GetTank().ScaleId, job.NextWeight);
                }
            }
            Assert.IsType<ChargeCleanState>(job.CurrentState);
            // The run ends in ChargeCleanState with only tower 2 open. This matches the test's
            // name: after tower 1's share, tower 2 takes the rest.
            Assert.Equal(new[] { 2 }, plant.Open);
            var feeding = job.GetPlan();
            // The charge target is the pot weight, less the charge wash water, plus the plan's
            // water and feed.
            Assert.Equal(job.GetPotWeight() - feeding.ChargeCleanWeight + feeding.WaterWeight + feeding.FeedWeight, feeding.ChargeTarget, 6);
        }

        [Fact]
        public void StatesStopTheGroupAndWatchTheScaleOfWhatTheyRun()
        {
            setup(0, 0);
            // Cycle push style is what makes the direct-out pen use the plain out group.
            ConfigData.UpdateValue(ConfigData.PUSH_STYLE, ConfigData.PUSH_CYCLE);
            var plant = new Plant { Rate = 0 };
            var context = plan(plant);
            var job = context.JobList[0];
            int scale = job.GetTank().ScaleId;

            // cycle mode: a pen marked direct-out doses through the plain out group, and its stop goes there too
            job.GetBranch().FieldList[0].DirectOut = true;
            job.CurrentState = new OutState(context, job);
            job.CurrentState.Handler();
            Assert.Equal(OptGroup.Out.Code, job.OptGroup);
            job.CurrentState.Stop();
            Assert.Equal(OptGroup.Out.Code, job.OptGroup);

            // the plain drain of the last advance ends on the tank scale, not on the (empty) return-water scale
            job.GetAdvance().DrainWeight = 5000;
            // 60000 g is above 60000 − 5000, so two passes leave the job in DrainState. Dropping
            // the tank scale to 49000 g then ends the drain in StopState.
            plant.ImitateWeight(scale, 60000);
            job.CurrentState = new DrainState(context, job);
            job.CurrentState.Handler();
            job.CurrentState.Handler();
            Assert.IsType<DrainState>(job.CurrentState);
            plant.ImitateWeight(scale, 49000);
            job.CurrentState.Handler();
            Assert.IsType<StopState>(job.CurrentState);

            // with hot filling off, the hot water a plan still carries is filled as cold water
            Func<double> coldTarget = () =>
            {
                job.CurrentState = new WaterState(context, job);
                job.CurrentState.Handler();
                job.CurrentState.Handler();
                return job.NextWeight;
            };
            double target = coldTarget();
            job.GetPlan().HotWeight = 3000;
            // The target does not change after 3000 g of hot water is added to the plan: that
            // water is filled as cold water.
            Assert.Equal(target, coldTarget());
        }
    }
}
