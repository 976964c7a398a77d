/*
 * Describes one planned batch: its order number, the weights of the parts that go into it, clean
 * and wash settings, the branch group and branch order it serves, start times and durations for
 * each stage, and target and reach positions for each source. It is a plain data holder, and no
 * property is computed from another. Totals such as TotalWeight are therefore only as right as the
 * code that sets them. Only BranchOrder is given a starting value.
 */
using System.Collections.Generic;
using LineData.Models;

namespace LineMeal
{
    public class FeedingPlan
    {
        public FeedingPlan()
        {
            // BranchOrder is created empty so items can be added at once. Every other property
            // keeps its type default, such as 0, false, null or the enum's zero value.
            BranchOrder = new List<int>();
        }

        /// <summary>
        /// 序号作为计划的顺序号
        /// </summary>
        public int OrderNum { get; set; }

        /// <summary>
        /// 含有水的重量 = 加热(现在变更为后期所有混合的液体)+自来水
        /// </summary>
        public double WaterWeight { get; set; }

        /// <summary>
        /// 含有干料的重量
        /// </summary>
        public double FeedWeight { get; set; }

        /// <summary>
        /// 总重量 = 料+水
        /// </summary>
        public double TotalWeight { get; set; }

        /// <summary>
        /// Kept apart from FeedWeight, and nothing here makes the two equal.
        /// </summary>
        public double RealFeedWeight { get; set; }

        /// <summary>
        /// 温水重量
        /// </summary>
        public double HotWeight { get; set; }

        /// <summary>
        /// 常温发酵重量
        /// </summary>
        public double FermentWeight { get; set; }

        /// <summary>
        /// 调制重量
        /// </summary>
        public double DosingWeight { get; set; }

        public double AscentDrain { get; set; }

        public double CleanWeight { get; set; }

        public WaterStyle Water { get; set; }

        public double ChargeCleanWeight { get; set; }

        public bool IsChargeClean { get; set; }

        public CleanScence CleanStep { get; set; }

        public bool IsClean { get; set; }

        /// <summary>
        /// 当前已经清洗的桶得管道节点
        /// </summary>
        public double CleanGap { get; set; }

        /// <summary>
        /// 当前清洗的方式【中转或时直接清洗】
        /// </summary>
        public CleanStyle Clean { get; set; }

        public int BranchGroupId { get; set; }

        public List<int> BranchOrder { get; set; }

        /// <summary>
        /// 洗管使用的汤桶物理id
        /// </summary>
        public int WashPipeIndex { get; set; }

        public bool IsWashPipe { get; set; }

        public double AddedTotalWeight { get; set; }

        /// <summary>
        /// The stage start times are stored as strings and never parsed here, so their format is
        /// set entirely by the code that writes and reads them.
        /// </summary>
        public string WaterStart { get; set; }

        public string FermentStart { get; set; }

        public string DosingStart { get; set; }

        public string ChargeStart { get; set; }

        public string PushStart { get; set; }

        public string OutStart { get; set; }

        public string WashStart { get; set; }

        public string MixStart { get; set; }

        public string ChargeCleanStart { get; set; }


        /// <summary>
        /// Durations are plain ints with no unit fixed in this class, and nothing ties them to the
        /// matching start strings above.
        /// </summary>
        public int WaterDuration { get; set; }

        public int FermentDuration { get; set; }

        public int DosingDuration { get; set; }

        public int ChargeDuration { get; set; }

        public int PushDuration { get; set; }

        public int OutDuration { get; set; }

        public int WashDuration { get; set; }

        public int ChargeCleanDuration { get; set; }


        /// <summary>
        /// 从常温水出发
        /// 完美状态下常温水管道的终点位置
        /// </summary>
        public double ColdTarget { get; set; }

        /// <summary>
        /// 从常温水出发
        /// 实际常温水管道的终点位置
        /// </summary>
        public double ColdReach { get; set; }


        /// <summary>
        /// 从温水出发
        /// 完美状态下温水管道的终点位置
        /// </summary>
        public double HotTarget { get; set; }

        /// <summary>
        /// 从温水出发
        /// 实际温水管道的终点位置
        /// </summary>
        public double HotReach { get; set; }

        /// <summary>
        /// 从升桶出发
        /// 完美状态下升桶到达的终点位置
        /// </summary>
        public double AscentTarget { get; set; }

        /// <summary>
        /// 从升桶出发
        /// 实际升桶完成后停止位置
        /// </summary>
        public double AscentReach { get; set; }


        /// <summary>
        /// These pairs follow the same target and reach pattern as the cold, hot and ascent pairs
        /// above, and as with those, nothing here relates a reach value to its target.
        /// </summary>
        public double ChargeTarget { get; set; }

        public double ChargeReach { get; set; }


        public double FermentTarget { get; set; }

        public double FermentReach { get; set; }


        public double DosingTarget { get; set; }

        public double DosingReach { get; set; }
    }
}
