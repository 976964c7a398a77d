/*
 * Keeps one MealTask per tank group id. Start stores the providers, refreshes locks and builds a
 * task for every stored group, starting those with meal switched on. MealRun saves the switch and
 * creates any missing task from the stored providers, so it relies on Start having run. Stop stops
 * every task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LineData;
using LineMeal.Contract;

namespace LineMeal
{
    /// <summary>
    /// 分餐管理：每个搅拌组一个任务
    /// </summary>
    public static class MealManager
    {
        private static Func<MealContext, IOpt> mOptFor;
        private static IDevice mDevice;
        private static INet mNet;

        /// <summary>
        /// 任务，键为 TankGroupModel.Id
        /// </summary>
        public static Dictionary<int, MealTask> Tasks { get; } = new Dictionary<int, MealTask>();

        /// <summary>
        /// 启动：建立各组任务，开启分餐的组开始运行
        /// </summary>
        /// <param name="optFor">为一个组的上下文提供操作接口</param>
        public static void Start(Func<MealContext, IOpt> optFor, IDevice device, INet net)
        {
            mOptFor = optFor;
            mDevice = device;
            mNet = net;
            LockManager.UpdateLocks();
            // Rebuilt from the stored groups; each task restores its saved run in its constructor.
            Tasks.Clear();
            foreach (var group in TankGroupData.GetList())
            {
                var task = new MealTask(group, optFor, device, net);
                Tasks[group.Id] = task;
                if (group.IsMeal)
                {
                    task.Start();
                }
            }
        }

        /// <summary>
        /// 开启/停止分餐，停止后重置分餐任务
        /// </summary>
        public static void MealRun(int tankGroupId, bool isMeal)
        {
            // The flag is persisted before the task changes, so a restart follows the new choice.
            TankGroupData.SaveIsMeal(tankGroupId, isMeal);
            MealTask task;
            lock (Tasks)
            {
                if (!Tasks.TryGetValue(tankGroupId, out task))
                {
                    // First throws when no stored group has this id.
                    task = new MealTask(TankGroupData.GetList(new List<int> { tankGroupId }).First(), mOptFor, mDevice, mNet);
                    Tasks[tankGroupId] = task;
                }
            }
            task.IsMeal = isMeal;
            if (isMeal)
            {
                task.Start();
            }
            else
            {
                // Switching off stops the threads, releases the tank locks and clears the plan.
                task.Reset();
            }
        }

        /// <summary>
        /// 停止所有任务
        /// </summary>
        public static void Stop()
        {
            foreach (var task in Tasks.Values)
            {
                task.Stop();
            }
        }
    }
}
