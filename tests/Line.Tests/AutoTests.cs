/*
 * Runs LineAuto strategies end to end on a LineHost Plant after TestDb.Fresh. Each test builds one
 * tank linked to a ferment tank and a return-water tank, starts an AutoJob through plant.Auto with
 * a strategy built from that job, and polls the strategy's Step and the plant's scale weights with
 * waitFor until the expected state shows or the deadline fails the test. The running job is
 * steered only through plant.Auto's Skip and Stop, and its end is read from job.Thread.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using LineAuto;
using LineAuto.Strategy;
using LineData;
using LineData.Models;
using LineHost;
using Xunit;

namespace Line.Tests
{
    /// <summary>
    /// LineAuto's automatic jobs run by AutoContext on the master stand-in's plant.
    /// </summary>
    public class AutoTests
    {
        /// <summary>
        /// Tank No 1 (scale 1, pot 50 kg) with ferment tank 1 (scale 11) and return-water tank 1 (scale 21, pot 10 kg).
        /// </summary>
        private static Plant setup()
        {
            TestDb.Fresh();
            // The returned ids go into the tank's FermentId and AscentId, tying tank No 1 to the
            // ferment and return-water tanks whose scales, 11 and 21, the tests read.
            int fid = FermentData.ToAdd(new FermentModel { No = 1, ScaleId = 11, InSpeed = 40, WashWeight = 20 });
            int aid = AscentData.ToAdd(new AscentModel { No = 1, ScaleId = 21, LastWeight = 10 });
            TankData.ToAdd(new TankModel { No = 1, ScaleId = 1, LastWeight = 50, FermentId = fid, AscentId = aid });
            return new Plant { Rate = 100000 };
        }

        private static AutoJob start(Plant plant, Func<AutoJob, IStrategy> strategy)
        {
            // setup adds a single tank, so the first entry is tank No 1; the strategy is built
            // only afterwards because its constructor takes the job.
            var job = new AutoJob { Tank = TankData.GetList(0)[0] };
            job.Strategy = strategy(job);
            plant.Auto.Start(job);
            return job;
        }

        private static void waitFor(Func<bool> condition, string what, int seconds = 20)
        {
            // Polls every 5 ms; once the deadline has passed, the next failed check fails the test
            // with the given description.
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                Assert.True(DateTime.Now < end, "timed out waiting for " + what);
                Thread.Sleep(5);
            }
        }

        [Fact]
        public void MakeFermentFillsTheTankAndEmptiesItIntoTheFermentTank()
        {
            var plant = setup();
            var job = start(plant, j => new MakeFermentStrategy(plant.Auto, j) { TotalWeight = 100000, MixMinute = 0 });
            var strategy = (MakeFermentStrategy)job.Strategy;

            waitFor(() => strategy.Step == MakeFermentStep.Mix, "Mix");
            // The 50 kg already in the tank (50000 on this scale) plus TotalWeight 100000 gives
            // 150000 at the start of Mix, with up to 20000 allowed for overshoot.
            Assert.InRange(plant.GetWeight(1), 150000, 170000);
            waitFor(() => job.Thread.IsCompleted, "the end");
            Assert.False(job.Thread.IsError, job.Thread.Error?.ToString());
            Assert.Equal(MakeFermentStep.End, strategy.Step);
            // After emptying, tank No 1 is back near its 50000 start, and the 100000 batch, with
            // up to 20000 of margin, sits on the ferment tank's scale 11.
            Assert.InRange(plant.GetWeight(1), 30000, 50000);
            Assert.InRange(plant.GetWeight(11), 100000, 120000);
            Assert.False(plant.IsStir(job.Tank.Id));
            // A finished job is no longer returned by GetJob.
            Assert.Null(plant.Auto.GetJob(1));
        }

        [Fact]
        public void TestRunPassesEveryStepAndStopsOnStop()
        {
            var plant = setup();
            var job = start(plant, j => new TestStrategy(plant.Auto, j) { WaterWeight = 100000, MixMinute = 0, SleepSeconds = 0 });
            var strategy = (TestStrategy)job.Strategy;
            // Each distinct step seen while polling is appended, so the sixth entry is the second
            // round's Water.
            var steps = new List<TestStep> { TestStep.Start };
            waitFor(() =>
            {
                if (strategy.Step != steps[steps.Count - 1])
                {
                    steps.Add(strategy.Step);
                }
                return steps.Count == 6;
            }, "a second round");
            waitFor(() => plant.GetWeight(1) > 60000, "the second round's water");

            plant.Auto.Stop(1);
            waitFor(() => job.Thread.IsCompleted, "the stop");
            Assert.Equal(new[] { TestStep.Start, TestStep.Water, TestStep.Mix, TestStep.Transport, TestStep.Sleep, TestStep.Water }, steps.ToArray());
            Assert.InRange(plant.GetWeight(11), 100000, 120000);
            // the second round's water is shut off
            double weight = plant.GetWeight(1);
            Thread.Sleep(200);
            Assert.Equal(weight, plant.GetWeight(1));
            Assert.Null(plant.Auto.GetJob(1));
        }

        [Fact]
        public void SkipEndsATimedStepEarly()
        {
            var plant = setup();
            var job = start(plant, j => new TestStrategy(plant.Auto, j) { WaterWeight = 100000, MixMinute = 10, SleepSeconds = 0 });
            var strategy = (TestStrategy)job.Strategy;
            // Waiting for IsStart as well makes Skip land inside the running 10-minute Mix, so
            // reaching Transport within 5 seconds shows that Skip ended it.
            waitFor(() => strategy.Step == TestStep.Mix && strategy.IsStart, "Mix");
            plant.Auto.Skip(1);
            waitFor(() => strategy.Step == TestStep.Transport, "Transport", 5);
            plant.Auto.Stop(1);
            waitFor(() => job.Thread.IsCompleted, "the stop");

            // the return-water fill is skippable too: the tank is then topped up with clean water
            plant = setup();
            // Scale 21 is made to read 1000000, more than the whole 300000 batch.
            plant.ImitateWeight(21, 1000000);
            job = start(plant, j => new MakeFermentStrategy(plant.Auto, j) { TotalWeight = 300000, IsAscent = true });
            var ferment = (MakeFermentStrategy)job.Strategy;
            waitFor(() => ferment.Step == MakeFermentStep.Ascent && plant.GetWeight(1) > 100000, "Ascent");
            plant.Auto.Skip(1);
            waitFor(() => ferment.Step == MakeFermentStep.Water, "Water", 5);
            waitFor(() => ferment.Step == MakeFermentStep.Mix, "Mix");
            // 50000 already in the tank plus TotalWeight 300000 is 350000, with up to 20000 of
            // overshoot allowed.
            Assert.InRange(plant.GetWeight(1), 350000, 370000);
            plant.Auto.Stop(1);
            waitFor(() => job.Thread.IsCompleted, "the stop");
        }
    }
}
