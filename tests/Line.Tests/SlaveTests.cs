/*
 * Tests the touch panel's LineApi and its WinForms controls against a master running in the same
 * process. The constructor stores one tank group with two tanks, one branch and one tower. It then
 * starts MealManager and HostApi on a free URL that LineApi is pointed at, and Dispose stops the
 * panel poll, the host and the manager. xUnit creates a new instance for each test, so every test
 * gets a fresh database and servers. The control tests call private event handlers by reflection
 * and read private fields to drive the forms without real input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using LineData;
using LineData.Models;
using LineHost;
using LineMeal;
using LineSlave;
using LineSlave.Controls;
using LineSlave.UI;
using Xunit;

namespace Line.Tests
{
    /// <summary>
    /// The touch panel's LineApi against the master stand-in (HostApi, LineMeal's runner, the simulated plant),
    /// started here on a free loopback port; the panel's controls under a display (Xvfb).
    /// </summary>
    public class SlaveTests : IDisposable
    {
        private readonly Plant mPlant;
        private readonly TankGroupModel mGroup;
        private readonly TankModel mTank;
        private readonly BranchModel mBranch;

        public SlaveTests()
        {
            TestDb.Fresh();
            int gid = TankGroupData.AddOne(new TankGroupModel { No = 3 });
            // Both tanks share water lock 1 and charge lock 2, on scales 51 and 52.
            TankData.ToAdd(new TankModel { No = 5, GroupId = gid, ScaleId = 51, WaterLock = 1, ChargeLock = 2 });
            TankData.ToAdd(new TankModel { No = 6, GroupId = gid, ScaleId = 52, WaterLock = 1, ChargeLock = 2 });
            int bgid = BranchGroupData.AddOne(new BranchGroupModel { No = 7, MainGroupId = gid });
            var branch = new BranchModel { No = 8, GroupId = bgid };
            branch.FieldList.Add(new FieldInfo { No = 1, Num = 12 });
            BranchData.AddOne(branch);
            TowerData.ToAdd(new TowerModel { No = 9, Status = TowerData.STATUS_OPEN });
            mGroup = TankGroupData.GetList().Single();
            mTank = TankData.GetList(gid).First();
            mBranch = BranchData.GetList().Single();

            mPlant = new Plant();
            MealManager.Start(mPlant.OptFor, mPlant, mPlant);
            LineApi.Url = TestDb.FreeUrl();
            HostApi.Start(mPlant, LineApi.Url);
        }

        public void Dispose()
        {
            // The panel poll is stopped first, then the host it polls, then the engine the host
            // reports on.
            ApiManager.Stop();
            HostApi.Stop();
            MealManager.Stop();
        }

        [Fact]
        public void RunViewListsWhatLineDataHolds()
        {
            var run = LineApi.GetRun();
            Assert.Equal(new[] { 3 }, run.TankGroup.Select(t => t.No));
            Assert.Equal(new[] { 5, 6 }, run.TankList.Select(t => t.No));
            Assert.All(run.TankList, t => Assert.Equal(3, t.GroupNo));
            Assert.Equal(8, run.BranchList.Single().No);
            Assert.Equal(7, run.BranchList.Single().Group.No);
            Assert.Equal(12, run.BranchList.Single().FieldList.Single().Num);
            Assert.Equal(9, run.TowerList.Single().No);

            var state = LineApi.GetState();
            // The group was stored without IsMeal, so its task reports no meal; the state also
            // reports the line as not registered.
            Assert.False(state.IsRegister);
            Assert.Equal(3, state.Meal.Contexts[mGroup.Id].TankGroupNo);
            Assert.False(state.Meal.Tasks[mGroup.Id].IsMeal);
        }

        [Fact]
        public void FeedCurveListUpdateAndDefault()
        {
            Assert.Equal(FeedData.GetList().Select(t => t.Weight), LineApi.GetFeedList().Select(t => t.Weight));

            // An empty string means success: day 30 becomes 999 in the database. FeedDefault puts
            // it back to 250.
            Assert.True(string.IsNullOrEmpty(LineApi.FeedUpdate(30, 999)));
            Assert.Equal(999, FeedData.GetList().Single(t => t.Day == 30).Weight);

            Assert.True(string.IsNullOrEmpty(LineApi.FeedDefault()));
            Assert.Equal(250, LineApi.GetFeedList().Single(t => t.Day == 30).Weight);
        }

        [Fact]
        public void MealOnOffAndSuspendChangeTheTask()
        {
            var task = MealManager.Tasks[mGroup.Id];

            Assert.True(string.IsNullOrEmpty(LineApi.MealRun(true, mGroup.Id)));
            Assert.True(task.IsMeal);
            Assert.True(TankGroupData.GetList().Single().IsMeal);

            // MealSuspend toggles: the first call suspends and the second resumes.
            LineApi.MealSuspend(mGroup.Id);
            Assert.True(task.IsSuspend);
            Assert.True(LineApi.GetState().Meal.Tasks[mGroup.Id].IsSuspend);
            LineApi.MealSuspend(mGroup.Id);
            Assert.False(task.IsSuspend);

            // MealRun changes the task and the stored group alike.
            Assert.True(string.IsNullOrEmpty(LineApi.MealRun(false, mGroup.Id)));
            Assert.False(task.IsMeal);
            Assert.False(LineApi.GetState().Meal.Tasks[mGroup.Id].IsMeal);
        }

        [Fact]
        public void ManualOperationStartsAndStopsOnThePlant()
        {
            Assert.Contains(OptGroup.Water.Code, LineApi.GetOptGroups().Values);

            Assert.True(string.IsNullOrEmpty(LineApi.OptStart(mTank.Id, mBranch.Id, OptGroup.Water.Code)));
            double first = mPlant.GetWeight(mTank.ScaleId);
            Thread.Sleep(100);
            // While the water group runs, the tank's scale rises within 100 ms. After OptStop it
            // stays put, and the run view reports the stopped weight in kg to three decimals.
            Assert.True(mPlant.GetWeight(mTank.ScaleId) > first);

            Assert.True(string.IsNullOrEmpty(LineApi.OptStop(mTank.Id)));
            double stopped = mPlant.GetWeight(mTank.ScaleId);
            Thread.Sleep(100);
            Assert.Equal(stopped, mPlant.GetWeight(mTank.ScaleId));
            Assert.Equal(stopped / 1000, LineApi.GetRun().TankList.Single(t => t.Id == mTank.Id).LastWeight, 3);
        }

        [Fact]
        public void FeedUpdateOfAMissingDayIsErrorText()
        {
            // A day not in the feed curve gives error text, and no row is created for it.
            Assert.False(string.IsNullOrEmpty(LineApi.FeedUpdate(5, 100)));
            Assert.DoesNotContain(FeedData.GetList(), t => t.Day == 5);
        }

        private const BindingFlags PRIVATE = BindingFlags.NonPublic | BindingFlags.Instance;

        private static void call(object target, string method)
        {
            // Calls a private handler with the target itself as sender and EventArgs.Empty. It
            // only fits handlers taking (object, EventArgs), and a missing name makes GetMethod
            // return null, so Invoke throws.
            target.GetType().GetMethod(method, PRIVATE).Invoke(target, new object[] { target, EventArgs.Empty });
        }

        /// <summary>
        /// The panel's poll of the master, as Program.Main starts it.
        /// </summary>
        private static void connect()
        {
            // The panel's poll starts here, and the loop waits up to 10 s for it to report a
            // connection.
            ApiManager.Start();
            var end = DateTime.Now.AddSeconds(10);
            while (!ApiManager.IsConnected)
            {
                Assert.True(DateTime.Now < end, "timed out waiting for the master");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void RunViewDisposesTheCardsItDrops()
        {
            connect();
            using (var run = new MealRun())
            {
                // One tick fills vTop and vBranch. The 1 + 2 + 1 + 1 cards match the one group,
                // two tanks, one branch and one tower the constructor stored.
                call(run, "MTimer_Tick");
                var cards = run.Controls.Find("vTop", true).Concat(run.Controls.Find("vBranch", true))
                    .SelectMany(p => p.Controls.Cast<System.Windows.Forms.Control>()).ToList();
                Assert.Equal(1 + 2 + 1 + 1, cards.Count);

                // With the poll stopped, the next tick drops the cards, and every earlier card
                // must then be disposed.
                ApiManager.Stop();
                call(run, "MTimer_Tick");
                Assert.All(cards, c => Assert.True(c.IsDisposed));
            }
        }

        [Fact]
        public void HiddenSettingsRelockTwentyMinutesAfterTheFifthTap()
        {
            connect();
            using (var main = new MainV2())
            {
                main.Show();
                // The main view is opened first, then five taps on the time show the hidden
                // settings.
                call(main, "vMain_Click");
                var settings = main.Controls.Find("vSetting", true).Single();
                for (int i = 0; i < 5; i++)
                {
                    call(main, "vTime_Click");
                }
                Assert.True(settings.Visible);

                // The tap time is moved 21 minutes back, past the 20-minute limit, so the next
                // tick hides the settings again.
                typeof(MainV2).GetField("mSettingTime", PRIVATE).SetValue(main, DateTime.Now.AddMinutes(-21));
                call(main, "MTimer_Tick");
                Assert.False(settings.Visible);
            }
        }

        private class TapButton : CheckButton
        {
            public void Tap()
            {
                // Exposes the protected OnClick so the test can tap the button without a real
                // click.
                OnClick(EventArgs.Empty);
            }
        }

        [Fact]
        public void CheckButtonCancelsWhileIsHandleIsSet()
        {
            var button = new TapButton();
            int changed = 0;
            bool cancel = true;
            // Setting IsHandle from the Changing handler cancels the tap: the button stays
            // unchecked and Changed does not fire.
            button.Changing += (s, e) => button.IsHandle = cancel;
            button.Changed += (s, e) => changed++;

            button.Tap();
            Assert.False(button.IsChecked);
            Assert.Equal(0, changed);

            cancel = false;
            button.Tap();
            Assert.True(button.IsChecked);
            Assert.Equal(1, changed);

            // Set in code (MealFunc's refresh): no event.
            button.IsChecked = false;
            // Setting IsChecked from code fires no Changed, so the count stays 1.
            Assert.Equal(1, changed);
        }

        [Fact]
        public void PasswordRaisesOkOnlyForTheSettingPassword()
        {
            using (var form = new Password())
            {
                bool ok = false;
                form.Ok += () => ok = true;
                // The form is loaded first, then OK is tried with no input and with a wrong one,
                // and neither raises Ok.
                call(form, "Password_Load");
                var input = typeof(Password).GetField("mInput", PRIVATE);

                call(form, "vOk_Click");
                input.SetValue(form, "12345678");
                call(form, "vOk_Click");
                Assert.False(ok);

                // Only the stored setting password raises Ok.
                input.SetValue(form, ConfigData.GetOne(ConfigData.SETTING_PWD));
                call(form, "vOk_Click");
                Assert.True(ok);
            }
        }
    }
}
