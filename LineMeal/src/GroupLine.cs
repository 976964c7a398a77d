/*
 * Groups branches for a plan: planned counts for each stage, a total, a tank index, a work index,
 * two integer lists and a MaxAscentDrain value.
 */
using System.Collections.Generic;

namespace LineMeal
{
    public class GroupLine
    {
        public GroupLine()
        {
            BranchOrder = new List<int>();
            BranchNo = new List<int>();
            // TankIndex starts at -1 rather than the int default 0, so it reads -1 until something
            // assigns it.
            TankIndex = -1;
        }

        public int GroupId { get; set; }
        //进水数量
        public int PlanWaterNum { get; set; }

        //发酵桶数量
        public int PlanFermentNum { get; set; }

        //调制桶数量
        public int PlanDosingNum { get; set; }

        //炒料桶数量
        public int PlanChargeNum { get; set; }

        public int PlanChargeCleanNum { get; set; }

        //计划中总共的罐子数量
        public int TotalPlan { get; set; }

        public int TankIndex { get; set; }

        public int WorkIndex { get; set; }

        public List<int> BranchOrder { get; set; }

        public List<int> BranchNo { get; set; }
        public double MaxAscentDrain { get; set; }
    }
}
